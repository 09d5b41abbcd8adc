/*
 * Maps between the service's ShadowSync work item model and the app's Job model in both
 * directions, and builds checkout requests. CreateJobFromWorkItem unpacks a container's work item
 * and turns each absent collection or settings object into an empty or default one. It splits the
 * appointment into a date and a time, and it calls the Create* helpers for each nested part.
 * CreateWorkItem goes the other way: it rejoins the appointment, maps delivery-type codes back to
 * URIs and rebuilds the nested constructs inline rather than through those helpers. The
 * database-entity overloads turn locally stored associates, visits and orders into the same Job
 * types, so code downstream need not know where a value came from.
 */
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Associate = Solridex.InScribe.Subsystems.Job.Associate;
using Authenticator = Solridex.InScribe.Subsystems.Job.Authenticator;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using Dictation = Solridex.InScribe.Subsystems.Job.Dictation;
using Field = Solridex.InScribe.Subsystems.Job.Field;
using Patient = Solridex.InScribe.Subsystems.Job.Patient;
using PatientOrder = Solridex.InScribe.Subsystems.Job.PatientOrder;
using PatientVisit = Solridex.InScribe.Subsystems.Job.PatientVisit;
using PoolSettings = Solridex.InScribe.Subsystems.Job.PoolSettings;
using QAFeedbackRating = Solridex.InScribe.Subsystems.Job.QAFeedbackRating;
using QARatingSettings = Solridex.InScribe.Subsystems.Job.QARatingSettings;

namespace Solridex.InScribe
{
    /// <summary>
    /// The part of ModelFactory that the transfer of jobs needs (work item to job and back, the
    /// checkout), apart so that it builds without the rest, which waits on the view models.
    /// </summary>
    public static partial class ModelFactory
    {
        #region Public Methods
        /// <summary>
        /// Given a work item container, will build a Job model object.
        /// </summary>
        /// <param name="workItemContainer">The work item container to use when building the model.</param>
        public static Job CreateJobFromWorkItem(WorkItemContainer workItemContainer)
        {
            // A null container throws here, and the lines below read workItem's members without
            // checking it, so both the container and its Content must be non-null.
            WorkItem workItem = workItemContainer.Content;

            // The defaults are empty strings, not null, so a work item with no Data block still
            // gives the job a non-null order number and user fields. A Data block whose members
            // are null passes those nulls through unchanged.
            string orderNumber = string.Empty;
            string userField1 = string.Empty;
            string userField2 = string.Empty;
            string userField3 = string.Empty;
            string userField4 = string.Empty;
            string userField5 = string.Empty;

            // All six values come from the one Data construct; CreateWorkItem rebuilds that same
            // construct from the job's six matching properties.
            var data = workItem.Data;
            if (data != null)
            {
                orderNumber = data.OrderNumber;
                userField1 = data.UserField1;
                userField2 = data.UserField2;
                userField3 = data.UserField3;
                userField4 = data.UserField4;
                userField5 = data.UserField5;
            }

            // Both stay null when the work item has no appointment, and CreateWorkItem then sends
            // no appointment back, because it tests AppointmentDate first.
            DateTime? appointmentDate = null;
            DateTime? appointmentTime = null;

            if (workItem.AppointmentDate != null)
            {
                // Taken as this machine's local time, the zone in which CreateWorkItem turns the
                // job's dates back into moments, so the moment is kept.
                appointmentDate = workItem.AppointmentDate.Value.LocalDateTime.Date;
                // The time is stored as default(DateTime) plus the time of day, so it has no
                // meaningful calendar date of its own. For example, a local time of 14:30 gives a
                // value whose date part is that of default(DateTime) and whose TimeOfDay is 14:30.
                // CreateWorkItem reads only TimeOfDay from it.
                appointmentTime = default(DateTime) + workItem.AppointmentDate.Value.LocalDateTime.TimeOfDay;
            }

            // Here and below, an absent collection becomes an empty list, so code working on the
            // job can enumerate Associates, Authenticators, Tags, fields and orders without null
            // checks.
            List<Associate> associates;
            if (workItem.Associates == null)
            {
                associates = new List<Associate>();
            }
            else
            {
                // Every associate that arrives with the work item is marked
                // AssociateCreationType.Normal; the database overload instead takes the creation
                // type from its caller.
                associates = workItem.Associates.Select(i => CreateAssociate(i, AssociateCreationType.Normal)).ToList();
            }

            // Additional authenticators keep the order the work item lists them in.
            List<Authenticator> authenticators;
            if (workItem.AdditionalAuthenticators == null)
            {
                authenticators = new List<Authenticator>();
            }
            else
            {
                // This resolves to the private Authentication overload, which keeps only the
                // authorizer URI and the name; the job Authenticator's other name parts stay
                // unset.
                authenticators = workItem.AdditionalAuthenticators.Select(i => CreateAuthenticator(i)).ToList();
            }

            List<Uri> tags;
            if (workItem.Tags == null)
            {
                tags = new List<Uri>();
            }
            else
            {
                // The tags are copied into a new list, which the job wraps again in an
                // ObservableCollection, so later edits to the job's tags do not change the work
                // item's list.
                tags = new List<Uri>(workItem.Tags);
            }

            List<Field> fields;
            if (workItem.OptionalVariables == null)
            {
                fields = new List<Field>();
            }
            else
            {
                // Each optional variable becomes a name/value Field, in the same order; a null
                // entry in the list would throw inside CreateField.
                fields = workItem.OptionalVariables.Select(i => CreateField(i)).ToList();
            }

            // Without QA settings from the service, the job gets a settings object with ratings
            // off, feedback ungraded and that choice locked. The result is never null, so the
            // job's QARatingSettings can be read without a check.
            QARatingSettings qaRatingSettings;
            if (workItem.QARatingSettings == null)
            {
                qaRatingSettings = new QARatingSettings
                {
                    CanChangeIsFeedbackGraded = false,
                    IsFeedbackGraded = false,
                    RatingsEnabled = false,
                    Program = null
                };
            }
            else
            {
                // The service's four QA members are copied through unchanged.
                qaRatingSettings = CreateQARatingSettings(workItem.QARatingSettings);
            }

            // Orders follow the same empty-list rule as the collections above; the list is wrapped
            // in an ObservableCollection when the job is built.
            List<PatientOrder> patientOrders;
            if (workItem.PatientOrders == null)
            {
                patientOrders = new List<PatientOrder>();
            }
            else
            {
                // Each order goes through the ShadowSync overload of CreatePatientOrder, a
                // field-for-field copy.
                patientOrders = workItem.PatientOrders.Select(i => CreatePatientOrder(i)).ToList();
            }

            // The properties fall into three groups. Links come from the container, and RemoteId
            // is the container's Id. Content comes from the work item, with nullable flags read as
            // false. Editing state starts fresh: IsDone, IsModified and IsSplit are false, the
            // character counters and playback position are zero, the revision history string is
            // empty, and there are no media types or notes. DateDictated is converted to this
            // machine's local time, unlike DateDictationReceived and DueDate, which pass through
            // as they are.
            Job job = new Job
            {
                PackageURL = workItemContainer.PackageURL,
                EditMediaURL = workItemContainer.EditMediaURL,
                DictationURL = workItemContainer.DictationURL,
                CorrectionDictationURL = workItemContainer.CorrectionDictationURL,
                TranscriptionURL = workItemContainer.TranscriptionURL,
                WorkItemHistoryURL = workItemContainer.WorkItemHistoryURL,
                QAProgramURL = workItemContainer.QAProgramURL,
                ClientURL = workItemContainer.ClientURL,
                DateDictated = workItem.DateDictated?.LocalDateTime,
                AppointmentDate = appointmentDate,
                AppointmentTime = appointmentTime,
                Comments = workItem.Comments,
                DictationLength = workItem.DictationLength,
                DictationMaxPlaybackPosition = TimeSpan.Zero,
                IsDone = false,
                OrderNumber = orderNumber,
                Patient = workItem.Patient == null ? new Patient() : CreatePatient(workItem.Patient),
                PatientVisit = workItem.PatientVisit == null ? null : CreatePatientVisit(workItem.PatientVisit),
                PoolSettings = workItem.PoolSettings == null ? new PoolSettings() : CreatePoolSettings(workItem.PoolSettings),
                QARatingSettings = qaRatingSettings,
                RemoteId = workItemContainer.Id,
                Client = workItem.Client,
                Author = workItem.Author,
                DocumentType = workItem.DocumentType,
                Location = workItem.Location,
                HeaderConfiguration = workItem.HeaderConfiguration,
                HeaderConfigurationURL = workItemContainer.HeaderConfigurationURL,
                PatientLetter = workItem.PatientLetter,
                TranscriptionID = workItem.TranscriptionID,
                OriginalTranscriptionID = workItem.OriginalTranscriptionID,
                AppendTranscriptionID = workItem.AppendTranscriptionID == 0 ? null : workItem.AppendTranscriptionID,
                CorrectionTranscriptionID = workItem.CorrectionTranscriptionID,
                DateDictationReceived = workItem.DateDictationReceived,
                DueDate = workItem.DueDate,
                Priority = workItem.Priority,
                UserField1 = userField1,
                UserField2 = userField2,
                UserField3 = userField3,
                UserField4 = userField4,
                UserField5 = userField5,
                IsMarkedForClientReview = workItem.IsMarkedForClientReview ?? false,
                IsMarkedForQA = workItem.IsMarkedForQA ?? false,
                IsSplit = false,
                WasSplit = workItem.WasSplit ?? false,
                WorkflowOverride = workItem.WorkflowOverride,
                RevisionHistoryInitials = workItem.Initials,
                RevisionHistoryString = "",
                IsModified = false,
                TranscriptionContentType = workItem.ContentType,
                DictationMediaType = null,
                CorrectionDictationMediaType = null,
                MTNotesEntry = null,
                AutoTextCharacters = 0,
                TemplateQTVisibleCharacters = 0,
                TemplateQTNonVisibleCharacters = 0,
                TotalActiveTime = workItem.TotalActiveTime,
                InitialIdleTime = workItem.InitialIdleTime,
                TotalIdleTime = workItem.TotalIdleTime,
                AudioPlayed = workItem.AudioPlayed,
                AudioPlayedFully = workItem.AudioPlayedFully,

                Associates = associates,
                Authenticators = authenticators,
                Tags = new System.Collections.ObjectModel.ObservableCollection<Uri>(tags),
                DiscreteDataFields = fields,
                DictationIndex = workItem.DictationIndex,
                PatientOrders = new System.Collections.ObjectModel.ObservableCollection<PatientOrder>(patientOrders),

                // Workitem values that are not editable.
                Description = workItem.Description,
                AdmitDate = workItem.AdmitDate,
                DischargeDate = workItem.DischargeDate,
                AccountNumber = workItem.AccountNumber,
                Bed = workItem.Bed,
                Floor = workItem.Floor,
                PatientLocation = workItem.PatientLocation,
                Dictation = workItem.Dictation == null ? null : CreateDictation(workItem.Dictation)
            };
            // The job always has Patient, PoolSettings and QARatingSettings set, while
            // PatientVisit and Dictation stay null when the work item lacks them. An
            // AppendTranscriptionID of 0 is stored as null, and CreateWorkItem writes that null
            // back.
            return job;
        }

        /// <summary>
        /// Converts a ShadowSync Associate to a Job Associate
        /// </summary>
        /// <param name="associate">The ShadowSync associate to convert.</param>
        public static Associate CreateAssociate(Solridex.ShadowSync.Model.Associate associate, AssociateCreationType associateCreationType)
        {
            // The work item names the delivery type by a key that
            // AssociateDeliveryTypes.TryGetValue turns into the integer code the job keeps.
            // CreateWorkItem turns the code back into a URI with TryGetUri.
            int associateDeliveryType;

            if (associate.DeliveryType == null || !AssociateDeliveryTypes.TryGetValue(associate.DeliveryType, out associateDeliveryType))
            {
                // Should always default to be mail if the type can't be matched.
                associateDeliveryType = AssociateDeliveryTypes.Mail;
            }

            // Name and Address are optional constructs, so each of their parts becomes null when
            // its construct is missing. Nullable flags become false when absent, and
            // AssociateTypes is copied into a new list or left null.
            return new Associate
            {
                Id = associate.Id,
                AddAssociate = associate.AddToDB ?? false,
                IsPrimary = associate.IsPrimary ?? false,
                AutoFax = associate.AutoFax ?? false,
                BusinessName = associate.BusinessName,
                Code = associate.Code,
                Email = associate.Email,
                Fax = associate.Fax,
                Phone = associate.Phone,
                Greeting = associate.Greeting,
                IsInformal = associate.IsInformal ?? false,
                IsPCPForPatient = associate.IsPCP ?? false,
                ReferralLocation = associate.ReferralLocation,
                ReferralUser = associate.ReferralUser,
                Specialty = associate.Specialty,
                FirstName = associate.Name == null ? null : associate.Name.First,
                MiddleName = associate.Name == null ? null : associate.Name.Middle,
                LastName = associate.Name == null ? null : associate.Name.Last,
                FullName = associate.Name == null ? null : associate.Name.FullName,
                Prefix = associate.Name == null ? null : associate.Name.Prefix,
                Suffix = associate.Name == null ? null : associate.Name.Suffix,
                Company = associate.Company == null ? null : associate.Company,
                Address1 = associate.Address == null ? null : associate.Address.Address1,
                Address2 = associate.Address == null ? null : associate.Address.Address2,
                Address3 = associate.Address == null ? null : associate.Address.Address3,
                City = associate.Address == null ? null : associate.Address.City,
                State = associate.Address == null ? null : associate.Address.State,
                ZipCode = associate.Address == null ? null : associate.Address.ZipCode,
                Country = associate.Address == null ? null : associate.Address.Country,
                DeliveryType = associateDeliveryType,
                AssociateTypes = associate.AssociateTypes == null ? null : associate.AssociateTypes.ToList(),
                AssociateCreationType = associateCreationType
            };
        }

        /// <summary>
        /// Converts a Database ClientAssociate to a Job Associate
        /// </summary>
        /// <param name="associate">The database client associate to convert.</param>
        public static Associate CreateAssociate(ClientAssociate associate, AssociateCreationType associateCreationType)
        {
            // This is the same fallback as the ShadowSync overload, so the job's DeliveryType is
            // never left unset whatever the stored entity holds.
            int associateDeliveryType;

            if (associate.DeliveryType == null || !AssociateDeliveryTypes.TryGetValue(associate.DeliveryType, out associateDeliveryType))
            {
                // Should always default to be mail if the type can't be matched.
                associateDeliveryType = AssociateDeliveryTypes.Mail;
            }

            // An associate built from a stored client associate is never primary here. Its name
            // and address parts are flat members, so no sub-objects need null guards, and the
            // creation type is whatever the caller passes.
            return new Associate
            {
                Id = associate.Id,
                AddAssociate = associate.AddAssociate ?? false,
                IsPrimary = false,
                AutoFax = associate.AutoFax ?? false,
                BusinessName = associate.BusinessName,
                Code = associate.Code,
                Email = associate.Email,
                Fax = associate.Fax,
                Phone = associate.Phone,
                Greeting = associate.Greeting,
                IsInformal = associate.IsInformal ?? false,
                IsPCPForPatient = associate.IsPCPForPatient ?? false,
                ReferralLocation = associate.ReferralLocation,
                ReferralUser = associate.ReferralUser,
                Specialty = associate.Specialty,
                FirstName = associate.FirstName,
                MiddleName = associate.MiddleName,
                LastName = associate.LastName,
                FullName = associate.FullName,
                Prefix = associate.Prefix,
                Suffix = associate.Suffix,
                Company = associate.Company,
                Address1 = associate.Address1,
                Address2 = associate.Address2,
                Address3 = associate.Address3,
                City = associate.City,
                State = associate.State,
                ZipCode = associate.ZipCode,
                Country = associate.Country,
                DeliveryType = associateDeliveryType,
                AssociateTypes = associate.AssociateTypes == null ? null : associate.AssociateTypes.ToList(),
                AssociateCreationType = associateCreationType
            };
        }

        /// <summary>
        /// Converts a ShadowSync OptionalVariable to a Job Field.
        /// </summary>
        /// <param name="optionalVariable">The ShadowSync optional variable to convert.</param>
        private static Field CreateField(OptionalVariable optionalVariable)
        {
            // CreateJobFromWorkItem calls this once per optional variable; CreateWorkItem builds
            // OptionalVariable objects back inline, not through a helper.
            return new Field { Name = optionalVariable.Name, Value = optionalVariable.Value };
        }

        /// <summary>
        /// Converts a ShadowSync Patient to a Job Patient.
        /// </summary>
        /// <param name="patient">The ShadowSync patient to convert.</param>
        public static Patient CreatePatient(ShadowSync.Model.Patient patient)
        {
            // Birthdate and AppointmentDate take the value's DateTime part without the
            // LocalDateTime conversion used for DateDictated. Name, Address and Data each guard
            // against a missing construct, and the user fields here become null rather than the
            // empty strings the job-level user fields get.
            return new Patient()
            {
                Birthdate = patient.Birthdate?.DateTime,
                Code = patient.Code,
                Gender = patient.Gender,
                AppointmentDate = patient.AppointmentDate?.DateTime,
                HomePhone = patient.HomePhone,
                WorkPhone = patient.WorkPhone,
                Company = patient.Company,
                AddToDB = patient.AddToDB,

                // Name object
                FullName = (patient.Name == null) ? null : patient.Name.FullName,
                FirstName = (patient.Name == null) ? null : patient.Name.First,
                MiddleName = (patient.Name == null) ? null : patient.Name.Middle,
                LastName = (patient.Name == null) ? null : patient.Name.Last,

                //Address objcet
                Address1 = (patient.Address == null) ? null : patient.Address.Address1,
                Address2 = (patient.Address == null) ? null : patient.Address.Address2,
                Address3 = (patient.Address == null) ? null : patient.Address.Address3,
                City = (patient.Address == null) ? null : patient.Address.City,
                State = (patient.Address == null) ? null : patient.Address.State,
                ZipCode = (patient.Address == null) ? null : patient.Address.ZipCode,

                //UserFields object
                OrderNumber = (patient.Data == null) ? null : patient.Data.OrderNumber,
                UserField1 = (patient.Data == null) ? null : patient.Data.UserField1,
                UserField2 = (patient.Data == null) ? null : patient.Data.UserField2,
                UserField3 = (patient.Data == null) ? null : patient.Data.UserField3,
                UserField4 = (patient.Data == null) ? null : patient.Data.UserField4,
                UserField5 = (patient.Data == null) ? null : patient.Data.UserField5,

                // Properties that are not editable.
                Id = patient.Id
            };
        }

        /// <summary>
        /// Converts a ShadowSync PatientVisit to a Job PatientVisit.
        /// </summary>
        /// <param name="patientVisit">The ShadowSync patient visit to convert.</param>
        public static PatientVisit CreatePatientVisit(ShadowSync.Model.PatientVisit patientVisit)
        {
            // This is a straight copy of the visit members, with no nested constructs to guard,
            // and the visit's Patient reference is carried as given. A null patientVisit throws,
            // which is why CreateJobFromWorkItem checks before calling.
            return new PatientVisit()
            {
                AccountNumber = patientVisit.AccountNumber,
                AdmitDate = patientVisit.AdmitDate,
                AdmittingPhysician = patientVisit.AdmittingPhysician,
                AppointmentDate = patientVisit.AppointmentDate,
                AppointmentStatusID = patientVisit.AppointmentStatusID,
                AttendingPhysician = patientVisit.AttendingPhysician,
                Bed = patientVisit.Bed,
                ConsultingPhysician = patientVisit.ConsultingPhysician,
                Description = patientVisit.Description,
                DischargeDate = patientVisit.DischargeDate,
                Facility = patientVisit.Facility,
                Floor = patientVisit.Floor,
                Id = patientVisit.Id,
                Location = patientVisit.Location,
                OrderNumber = patientVisit.OrderNumber,
                Patient = patientVisit.Patient,
                PatientClass = patientVisit.PatientClass,
                PatientLocation = patientVisit.PatientLocation,
                PatientType = patientVisit.PatientType,
                PrimaryCarePhysician = patientVisit.PrimaryCarePhysician,
                ReferringPhysician = patientVisit.ReferringPhysician,
                Room = patientVisit.Room,
                Type = patientVisit.Type,
                UserField1 = patientVisit.UserField1,
                UserField2 = patientVisit.UserField2,
                UserField3 = patientVisit.UserField3,
                UserField4 = patientVisit.UserField4,
                UserField5 = patientVisit.UserField5,
                AppointmentClientCode = patientVisit.AppointmentClientCode
            };
        }

        /// <summary>
        /// Converts a Database Patient visit to a Job PatientVisit.
        /// </summary>
        /// <param name="patientVisit">The database patient visit to convert.</param>
        public static PatientVisit CreatePatientVisit(ClientPatientVisit patientVisit)
        {
            // It mirrors the ShadowSync overload member for member, so a visit taken from the
            // local database and one that came with the work item give the same kind of job visit.
            return new PatientVisit()
            {
                AccountNumber = patientVisit.AccountNumber,
                AdmitDate = patientVisit.AdmitDate,
                AdmittingPhysician = patientVisit.AdmittingPhysician,
                AppointmentDate = patientVisit.AppointmentDate,
                AppointmentStatusID = patientVisit.AppointmentStatusID,
                AttendingPhysician = patientVisit.AttendingPhysician,
                Bed = patientVisit.Bed,
                ConsultingPhysician = patientVisit.ConsultingPhysician,
                Description = patientVisit.Description,
                DischargeDate = patientVisit.DischargeDate,
                Facility = patientVisit.Facility,
                Floor = patientVisit.Floor,
                Id = patientVisit.Id,
                Location = patientVisit.Location,
                OrderNumber = patientVisit.OrderNumber,
                Patient = patientVisit.Patient,
                PatientClass = patientVisit.PatientClass,
                PatientLocation = patientVisit.PatientLocation,
                PatientType = patientVisit.PatientType,
                PrimaryCarePhysician = patientVisit.PrimaryCarePhysician,
                ReferringPhysician = patientVisit.ReferringPhysician,
                Room = patientVisit.Room,
                Type = patientVisit.Type,
                UserField1 = patientVisit.UserField1,
                UserField2 = patientVisit.UserField2,
                UserField3 = patientVisit.UserField3,
                UserField4 = patientVisit.UserField4,
                UserField5 = patientVisit.UserField5,
                AppointmentClientCode = patientVisit.AppointmentClientCode
            };
        }

        /// <summary>
        /// Converts a PatientOrder from a workitem into a Job PatientOrder
        /// </summary>
        public static PatientOrder CreatePatientOrder(ShadowSync.Model.PatientOrder patientOrder)
        {
            // This is a flat copy of the order. CreateJobFromWorkItem calls it once per order, and
            // its null check covers only the list, not the entries.
            return new PatientOrder()
            {
                AccessionNumber = patientOrder.AccessionNumber,
                AccountNumber = patientOrder.AccountNumber,
                Appointment = patientOrder.Appointment,
                DateObserved = patientOrder.DateObserved,
                DateRequested = patientOrder.DateRequested,
                Description = patientOrder.Description,
                Id = patientOrder.Id,
                ItemCode = patientOrder.ItemCode,
                Notes = patientOrder.Notes,
                OrderNumber = patientOrder.OrderNumber,
                OrderStatusCode = patientOrder.OrderStatusCode,
                Patient = patientOrder.Patient,
                UserField1 = patientOrder.UserField1,
                UserField2 = patientOrder.UserField2,
                UserField3 = patientOrder.UserField3,
                UserField4 = patientOrder.UserField4,
                UserField5 = patientOrder.UserField5,
                OrderingPhysician = patientOrder.OrderingPhysician
            };
        }

        /// <summary>
        /// Converts the patient order database entity to a job entity.
        /// </summary>
        public static PatientOrder CreatePatientOrder(ClientPatientOrder patientOrder)
        {
            // The database counterpart of the order copy above keeps the same members, so either
            // source gives an equivalent job order.
            return new PatientOrder()
            {
                AccessionNumber = patientOrder.AccessionNumber,
                AccountNumber = patientOrder.AccountNumber,
                Appointment = patientOrder.Appointment,
                DateObserved = patientOrder.DateObserved,
                DateRequested = patientOrder.DateRequested,
                Description = patientOrder.Description,
                Id = patientOrder.Id,
                ItemCode = patientOrder.ItemCode,
                Notes = patientOrder.Notes,
                OrderNumber = patientOrder.OrderNumber,
                OrderStatusCode = patientOrder.OrderStatusCode,
                Patient = patientOrder.Patient,
                UserField1 = patientOrder.UserField1,
                UserField2 = patientOrder.UserField2,
                UserField3 = patientOrder.UserField3,
                UserField4 = patientOrder.UserField4,
                UserField5 = patientOrder.UserField5,
                OrderingPhysician = patientOrder.OrderingPhysician
            };
        }

        /// <summary>
        /// Converts a ShadowSync PoolSettings to a Job PoolSettings.
        /// </summary>
        /// <param name="workItemPoolSettings">The ShadowSync pool settings to convert.</param>
        private static PoolSettings CreatePoolSettings(ShadowSync.Model.PoolSettings workItemPoolSettings)
        {
            // The pool permissions and artifact options are copied one to one. CreateWorkItem
            // reads the same fifteen members back into its nullable locals, so they survive a
            // round trip.
            return new PoolSettings
            {
                CanChooseQALevel = workItemPoolSettings.CanChooseQALevel,
                CanCorrect = workItemPoolSettings.CanCorrect,
                CanDeliverToClient = workItemPoolSettings.CanDeliverToClient,
                CanInvalidate = workItemPoolSettings.CanInvalidate,
                CanViewPrior = workItemPoolSettings.CanViewPrior,
                CanPrint = workItemPoolSettings.CanPrint,
                MarkPriorAsQT = workItemPoolSettings.MarkPriorAsQT,
                QAIsOptional = workItemPoolSettings.QAIsOptional,
                DefaultWorkflowOverride = workItemPoolSettings.DefaultWorkflowOverride,
                QAPercent = workItemPoolSettings.QAPercent,
                AlwaysLoadFirstPatientVisitArtifact = workItemPoolSettings.AlwaysLoadFirstPatientVisitArtifact,
                AlwaysShowSinglePatientArtifactFromAuthorListing = workItemPoolSettings.AlwaysShowSinglePatientArtifactFromAuthorListing,
                AlwaysShowSinglePatientRelatedArtifact = workItemPoolSettings.AlwaysShowSinglePatientRelatedArtifact,
                AlwaysSearchForPatientRelatedArtifactsOnLoad = workItemPoolSettings.AlwaysSearchForPatientRelatedArtifactsOnLoad,
                AlwaysShowSinglePatientArtifact = workItemPoolSettings.AlwaysShowSinglePatientArtifact
            };
        }

        /// <summary>
        /// Converts a ShadowSync QARatingSettings to a Job QARatingSettings.
        /// </summary>
        /// <param name="workItemQARatingSettings">The ShadowSync QA rating settings to convert.</param>
        private static QARatingSettings CreateQARatingSettings(ShadowSync.Model.QARatingSettings workItemQARatingSettings)
        {
            // CreateJobFromWorkItem calls this only when the work item carries QA settings, and
            // builds its all-off default otherwise.
            return new QARatingSettings
            {
                Program = workItemQARatingSettings.Program,
                CanChangeIsFeedbackGraded = workItemQARatingSettings.CanChangeIsFeedbackGraded,
                IsFeedbackGraded = workItemQARatingSettings.IsFeedbackGraded,
                RatingsEnabled = workItemQARatingSettings.RatingsEnabled
            };
        }

        /// <summary>
        /// Converts a job into a ShadowSync WorkItem.
        /// </summary>
        /// <param name="job">The Job to convert to a ShadowSync WorkItem.</param>
        public static WorkItem CreateWorkItem(Job job)
        {
            // With no date there is no appointment, even if a time is set. With a date but no
            // time, the date value is sent as it is, including any time it holds. With both, the
            // date's midnight plus the time's TimeOfDay is used, so a time of 14:30 gives that day
            // at 14:30. The DateTime then converts to DateTimeOffset by its Kind, taking this
            // machine's offset for Local or Unspecified values, which matches the LocalDateTime
            // read in CreateJobFromWorkItem.
            DateTimeOffset? workItemAppointmentDate = job.AppointmentDate == null ? null : (DateTimeOffset?)(job.AppointmentTime == null ? job.AppointmentDate.Value : job.AppointmentDate.Value.Date + ((DateTime)job.AppointmentTime).TimeOfDay);

            // These are nullable, so a job without PoolSettings sends a settings construct whose
            // members are all null rather than false or zero.
            bool? canChooseQALevel = null;
            bool? canCorrect = null;
            bool? canDeliverToClient = null;
            bool? canInvalidate = null;
            bool? canViewPrior = null;
            bool? canPrint = null;
            bool? markPriorAsQT = null;
            bool? qaOptional = null;
            int? qaPercent = null;
            Uri defaultWorkflowOverride = null;
            bool? alwaysShowSinglePatientRelatedArtifact = null;
            bool? alwaysShowSinglePatientArtifactFromAuthorListing = null;
            bool? alwaysLoadFirstPatientVisitArtifact = null;
            bool? alwaysSearchForPatientRelatedArtifactsOnLoad = null;
            bool? alwaysShowSinglePatientArtifact = null;

            // When the job has pool settings, each member is read once into its local, and the
            // locals feed the work item's new PoolSettings construct below.
            if (job.PoolSettings != null)
            {
                canChooseQALevel = job.PoolSettings.CanChooseQALevel;
                canCorrect = job.PoolSettings.CanCorrect;
                canDeliverToClient = job.PoolSettings.CanDeliverToClient;
                canInvalidate = job.PoolSettings.CanInvalidate;
                canViewPrior = job.PoolSettings.CanViewPrior;
                canPrint = job.PoolSettings.CanPrint;
                markPriorAsQT = job.PoolSettings.MarkPriorAsQT;
                qaOptional = job.PoolSettings.QAIsOptional;
                qaPercent = job.PoolSettings.QAPercent;
                defaultWorkflowOverride = job.PoolSettings.DefaultWorkflowOverride;
                alwaysShowSinglePatientRelatedArtifact = job.PoolSettings.AlwaysShowSinglePatientRelatedArtifact;
                alwaysShowSinglePatientArtifactFromAuthorListing = job.PoolSettings.AlwaysShowSinglePatientArtifactFromAuthorListing;
                alwaysLoadFirstPatientVisitArtifact = job.PoolSettings.AlwaysLoadFirstPatientVisitArtifact;
                alwaysSearchForPatientRelatedArtifactsOnLoad = job.PoolSettings.AlwaysSearchForPatientRelatedArtifactsOnLoad;
                alwaysShowSinglePatientArtifact = job.PoolSettings.AlwaysShowSinglePatientArtifact;
            }

            // The QA rating settings follow the same pattern: four nulls when the job has none.
            Uri qaRatingProgram = null;
            bool? isFeedbackGraded = null;
            bool? canChangeIsFeedbackGraded = null;
            bool? ratingsEnabled = null;

            // Only these four members are sent; the job's own all-off default from
            // CreateJobFromWorkItem goes back as explicit false values with a null program.
            if (job.QARatingSettings != null)
            {
                qaRatingProgram = job.QARatingSettings.Program;
                isFeedbackGraded = job.QARatingSettings.IsFeedbackGraded;
                canChangeIsFeedbackGraded = job.QARatingSettings.CanChangeIsFeedbackGraded;
                ratingsEnabled = job.QARatingSettings.RatingsEnabled;
            }

            // PoolSettings, QARatingSettings and Data are always built, even when the job has none
            // of them, while Patient, PatientVisit and the lists below are set only when the job
            // has them. IsModified falls back to false when the job's value is null, and Tags are
            // copied into a new list.
            WorkItem workItem = new WorkItem
            {
                TranscriptionID = job.TranscriptionID,
                OriginalTranscriptionID = job.OriginalTranscriptionID,
                AppendTranscriptionID = job.AppendTranscriptionID,
                CorrectionTranscriptionID = job.CorrectionTranscriptionID,
                Client = job.Client,
                Author = job.Author,
                DocumentType = job.DocumentType,
                Location = job.Location,
                PatientLetter = job.PatientLetter,
                AppointmentDate = workItemAppointmentDate,
                DateDictated = job.DateDictated,
                IsMarkedForClientReview = job.IsMarkedForClientReview,
                IsMarkedForQA = job.IsMarkedForQA,
                WorkflowOverride = job.WorkflowOverride,
                IsModified = job.IsModified ?? false,
                WasSplit = job.WasSplit,
                ContentType = job.TranscriptionContentType,
                TotalIdleTime = job.TotalIdleTime,
                TotalActiveTime = job.TotalActiveTime,
                InitialIdleTime = job.InitialIdleTime,
                AudioPlayed = job.AudioPlayed,
                AudioPlayedFully = job.AudioPlayedFully,
                Data = new UserFieldsConstruct
                {
                    OrderNumber = job.OrderNumber,
                    UserField1 = job.UserField1,
                    UserField2 = job.UserField2,
                    UserField3 = job.UserField3,
                    UserField4 = job.UserField4,
                    UserField5 = job.UserField5
                },
                PoolSettings = new ShadowSync.Model.PoolSettings
                {
                    CanChooseQALevel = canChooseQALevel,
                    CanCorrect = canCorrect,
                    CanDeliverToClient = canDeliverToClient,
                    CanInvalidate = canInvalidate,
                    CanViewPrior = canViewPrior,
                    CanPrint = canPrint,
                    DefaultWorkflowOverride = defaultWorkflowOverride,
                    MarkPriorAsQT = markPriorAsQT,
                    QAIsOptional = qaOptional,
                    QAPercent = qaPercent,
                    AlwaysLoadFirstPatientVisitArtifact = alwaysLoadFirstPatientVisitArtifact,
                    AlwaysSearchForPatientRelatedArtifactsOnLoad = alwaysSearchForPatientRelatedArtifactsOnLoad,
                    AlwaysShowSinglePatientArtifactFromAuthorListing = alwaysShowSinglePatientArtifactFromAuthorListing,
                    AlwaysShowSinglePatientArtifact = alwaysShowSinglePatientArtifact,
                    AlwaysShowSinglePatientRelatedArtifact = alwaysShowSinglePatientRelatedArtifact
                },
                QARatingSettings = new ShadowSync.Model.QARatingSettings
                {
                    CanChangeIsFeedbackGraded = canChangeIsFeedbackGraded,
                    IsFeedbackGraded = isFeedbackGraded,
                    Program = qaRatingProgram,
                    RatingsEnabled = ratingsEnabled
                },
                Comments = job.Comments,
                Tags = job.Tags == null ? null : new List<Uri>(job.Tags),
                AutoTextCharacters = job.AutoTextCharacters,
                TemplateQTVisibleCharacters = job.TemplateQTVisibleCharacters,
                TemplateQTNonVisibleCharacters = job.TemplateQTNonVisibleCharacters,
                DictationIndex = job.DictationIndex,

                // Workitem values that are not editable.
                Description = job.Description,
                AdmitDate = job.AdmitDate,
                DischargeDate = job.DischargeDate,
                AccountNumber = job.AccountNumber,
                Bed = job.Bed,
                Floor = job.Floor,
                PatientLocation = job.PatientLocation
            };

            // The work item's Patient is set only when the job has one; CreateJobFromWorkItem
            // always supplies one, so it is null only if something cleared it.
            if (job.Patient != null)
            {
                // Name, Address and Data are always created here, even when each of their parts is
                // null, so the service receives the constructs that CreatePatient treats as
                // optional.
                workItem.Patient = new ShadowSync.Model.Patient
                {
                    AppointmentDate = job.Patient.AppointmentDate,
                    Birthdate = job.Patient.Birthdate,
                    Code = job.Patient.Code,
                    Id = job.Patient.Id,
                    Gender = job.Patient.Gender,
                    WorkPhone = job.Patient.WorkPhone,
                    HomePhone = job.Patient.HomePhone,
                    Company = job.Patient.Company,
                    Name = new NameConstruct()
                    {
                        FullName = job.Patient.FullName,
                        First = job.Patient.FirstName,
                        Middle = job.Patient.MiddleName,
                        Last = job.Patient.LastName
                    },
                    Address = new AddressConstruct()
                    {
                        Address1 = job.Patient.Address1,
                        Address2 = job.Patient.Address2,
                        Address3 = job.Patient.Address3,
                        City = job.Patient.City,
                        State = job.Patient.State,
                        ZipCode = job.Patient.ZipCode
                    },
                    Data = new UserFieldsConstruct()
                    {
                        OrderNumber = job.Patient.OrderNumber,
                        UserField1 = job.Patient.UserField1,
                        UserField2 = job.Patient.UserField2,
                        UserField3 = job.Patient.UserField3,
                        UserField4 = job.Patient.UserField4,
                        UserField5 = job.Patient.UserField5
                    },
                    AddToDB = job.Patient.AddToDB
                };
            }

            // This is a field-for-field copy of the visit, the reverse of CreatePatientVisit. It
            // is skipped when the job has no visit, which leaves the work item's PatientVisit
            // unset.
            if (job.PatientVisit != null)
            {
                workItem.PatientVisit = new ShadowSync.Model.PatientVisit()
                {
                    AccountNumber = job.PatientVisit.AccountNumber,
                    AdmitDate = job.PatientVisit.AdmitDate,
                    AdmittingPhysician = job.PatientVisit.AdmittingPhysician,
                    AppointmentDate = job.PatientVisit.AppointmentDate,
                    AttendingPhysician = job.PatientVisit.AttendingPhysician,
                    Bed = job.PatientVisit.Bed,
                    ConsultingPhysician = job.PatientVisit.ConsultingPhysician,
                    Description = job.PatientVisit.Description,
                    DischargeDate = job.PatientVisit.DischargeDate,
                    Facility = job.PatientVisit.Facility,
                    Floor = job.PatientVisit.Floor,
                    Id = job.PatientVisit.Id,
                    Location = job.PatientVisit.Location,
                    OrderNumber = job.PatientVisit.OrderNumber,
                    Patient = job.PatientVisit.Patient,
                    PatientClass = job.PatientVisit.PatientClass,
                    PatientLocation = job.PatientVisit.PatientLocation,
                    PatientType = job.PatientVisit.PatientType,
                    ReferringPhysician = job.PatientVisit.ReferringPhysician,
                    Room = job.PatientVisit.Room,
                    Type = job.PatientVisit.Type,
                    UserField1 = job.PatientVisit.UserField1,
                    UserField2 = job.PatientVisit.UserField2,
                    UserField3 = job.PatientVisit.UserField3,
                    UserField4 = job.PatientVisit.UserField4,
                    UserField5 = job.PatientVisit.UserField5,
                    PrimaryCarePhysician = job.PatientVisit.PrimaryCarePhysician,
                    AppointmentStatusID = job.PatientVisit.AppointmentStatusID,
                    AppointmentClientCode = job.PatientVisit.AppointmentClientCode
                };
            }

            // Each job associate is rebuilt as a ShadowSync associate, in the job's order; a null
            // Associates list sends none.
            if (job.Associates != null)
            {
                var workItemAssociates = new List<ShadowSync.Model.Associate>();
                foreach (Associate associate in job.Associates)
                {
                    Uri associateDeliveryType;

                    // This reverses the lookup in CreateAssociate: a missing code, or one
                    // TryGetUri does not know, is sent as the mail URI, so every associate leaves
                    // with a delivery type.
                    if (!associate.DeliveryType.HasValue || !AssociateDeliveryTypes.TryGetUri(associate.DeliveryType.Value, out associateDeliveryType))
                    {
                        associateDeliveryType = AssociateDeliveryTypes.MailUri;
                    }

                    // Address and Name are always created here, and AssociateTypes is copied into
                    // a new list or left null. The job-side AssociateCreationType is not sent.
                    var workItemAssociate = new ShadowSync.Model.Associate
                    {
                        Address = new AddressConstruct()
                        {
                            Address1 = associate.Address1,
                            Address2 = associate.Address2,
                            Address3 = associate.Address3,
                            City = associate.City,
                            State = associate.State,
                            ZipCode = associate.ZipCode,
                            Country = associate.Country
                        },
                        AddToDB = associate.AddAssociate,
                        AssociateTypes = associate.AssociateTypes == null ? null : new List<Uri>(associate.AssociateTypes),
                        AutoFax = associate.AutoFax,
                        BusinessName = associate.BusinessName,
                        Company = associate.Company,
                        Code = associate.Code,
                        Id = associate.Id,
                        DeliveryType = associateDeliveryType,
                        Email = associate.Email,
                        Fax = associate.Fax,
                        IsPCP = associate.IsPCPForPatient,
                        IsInformal = associate.IsInformal,
                        IsPrimary = associate.IsPrimary,
                        Greeting = associate.Greeting,
                        Name = new NameConstruct()
                        {
                            First = associate.FirstName,
                            Middle = associate.MiddleName,
                            Last = associate.LastName,
                            FullName = associate.FullName,
                            Prefix = associate.Prefix,
                            Suffix = associate.Suffix
                        },
                        Phone = associate.Phone,
                        Specialty = associate.Specialty,
                        ReferralLocation = associate.ReferralLocation,
                        ReferralUser = associate.ReferralUser
                    };

                    workItemAssociates.Add(workItemAssociate);
                }

                // The list replaces the work item's Associates as a whole once every job associate
                // has been converted.
                workItem.Associates = workItemAssociates;
            }

            // Discrete data fields go back as optional variables with the same names and values,
            // in the job's order.
            if (job.DiscreteDataFields != null)
            {
                var workItemDiscreteDataFields = new List<OptionalVariable>();
                foreach (Field field in job.DiscreteDataFields)
                {

                    OptionalVariable workItemField = new OptionalVariable
                    {
                        Name = field.Name,
                        Value = field.Value
                    };
                    workItemDiscreteDataFields.Add(workItemField);
                }

                workItem.OptionalVariables = workItemDiscreteDataFields;
            }

            // CreateJobFromWorkItem never fills QAFeedbackRatings, so any ratings here were set on
            // the job by other code.
            if (job.QAFeedbackRatings != null)
            {
                var workItemFeedbackRatings = new List<ShadowSync.Model.QAFeedbackRating>();
                foreach (QAFeedbackRating rating in job.QAFeedbackRatings)
                {

                    // Notes is sent as Comment and RatingId as QARating; DictationTime and
                    // ErrorMarker keep their names.
                    ShadowSync.Model.QAFeedbackRating workItemRating = new ShadowSync.Model.QAFeedbackRating
                    {
                        Comment = rating.Notes,
                        DictationTime = rating.DictationTime,
                        ErrorMarker = rating.ErrorMarker,
                        QARating = rating.RatingId
                    };

                    workItemFeedbackRatings.Add(workItemRating);
                }

                workItem.QAFeedbackRatings = workItemFeedbackRatings;
            }

            // Only the authorizer URI and full name are sent, the same two members the private
            // CreateAuthenticator reads back. The first, middle and last names, prefix, suffix and
            // comma setting stay on the job.
            if (job.Authenticators != null)
            {
                var workItemAuthenticators = new List<ShadowSync.Model.Authentication>();
                foreach (Authenticator authenticator in job.Authenticators)
                {
                    // The authenticator's Uri becomes Authorizer and its FullName becomes Name.
                    workItemAuthenticators.Add(new ShadowSync.Model.Authentication()
                    {
                        Authorizer = authenticator.Uri,
                        Name = authenticator.FullName
                    });
                }

                workItem.AdditionalAuthenticators = workItemAuthenticators;
            }

            // The orders are copied member for member, reversing CreatePatientOrder, and the job's
            // ObservableCollection is enumerated into a plain list.
            if (job.PatientOrders != null)
            {
                var workItemPatientOrders = new List<ShadowSync.Model.PatientOrder>();
                foreach (PatientOrder patientOrder in job.PatientOrders)
                {
                    ShadowSync.Model.PatientOrder workItemPatientOrder = new ShadowSync.Model.PatientOrder
                    {
                        AccessionNumber = patientOrder.AccessionNumber,
                        AccountNumber = patientOrder.AccountNumber,
                        Appointment = patientOrder.Appointment,
                        DateObserved = patientOrder.DateObserved,
                        DateRequested = patientOrder.DateRequested,
                        Description = patientOrder.Description,
                        Id = patientOrder.Id,
                        ItemCode = patientOrder.ItemCode,
                        Notes = patientOrder.Notes,
                        OrderNumber = patientOrder.OrderNumber,
                        OrderStatusCode = patientOrder.OrderStatusCode,
                        Patient = patientOrder.Patient,
                        UserField1 = patientOrder.UserField1,
                        UserField2 = patientOrder.UserField2,
                        UserField3 = patientOrder.UserField3,
                        UserField4 = patientOrder.UserField4,
                        UserField5 = patientOrder.UserField5,
                        OrderingPhysician = patientOrder.OrderingPhysician
                    };
                    workItemPatientOrders.Add(workItemPatientOrder);
                }

                workItem.PatientOrders = workItemPatientOrders;
            }

            // Collections that were null on the job are left unset on the work item rather than
            // sent as empty lists.
            return workItem;
        }
        #endregion

        /// <summary>
        /// Creates a ShadowSync checkout model object from a job.
        /// </summary>
        public static Checkout CreateCheckout(List<Uri> checkoutJobs)
        {
            // This overload asks for work items of the header configuration type, the only type it
            // requests, alongside the listed local work items.
            var checkout = new Checkout();
            checkout.WorkItemTypes = new List<Uri> { HeaderConfigurationWorkItemType };
            checkout.LocalWorkItems = checkoutJobs;
            return checkout;
        }

        /// <summary>
        /// Creates a ShadowSync checkout model object from a job.
        /// </summary>
        public static Checkout CreateCheckout(List<Uri> checkoutJobs, Uri client, int transcription, int correctionTID)
        {
            // This overload sets no WorkItemTypes; instead it describes a correction of one
            // transcription for the given client.
            var checkout = new Checkout();
            checkout.LocalWorkItems = checkoutJobs;
            // The transcription parameter becomes OriginalTranscriptionID, and correctionTID
            // becomes CorrectionTranscriptionID.
            checkout.CorrectionItem = new CorrectionItem() { Client = client, OriginalTranscriptionID = transcription, CorrectionTranscriptionID = correctionTID };

            return checkout;
        }

        /// <summary>
        /// Converts a Database ClientUser to an Job Authenticator.
        /// </summary>
        /// <param name="signature">The entity to convert.</param>
        public static Solridex.InScribe.Subsystems.Job.Authenticator CreateAuthenticator(ClientUser signature)
        {
            // It builds a full authenticator from a stored user: the user's Id becomes the Uri,
            // and every name part and the comma-before-suffix flag are copied. The Authentication
            // overload below has only a name and a URI to work with.
            return new Authenticator()
            {
                Uri = signature.Id,
                FullName = signature.FullName,
                FirstName = signature.FirstName,
                MiddleName = signature.MiddleName,
                LastName = signature.LastName,
                Prefix = signature.Prefix,
                Suffix = signature.Suffix,
                UseCommaBeforeSuffix = signature.UseCommaBeforeSuffix
            };
        }

        /// <summary>
        /// The service's Authentication has only a name and an authorizer, so the rest of the
        /// authenticator stays at its defaults; CreateWorkItem sends back these same two.
        /// </summary>
        private static Solridex.InScribe.Subsystems.Job.Authenticator CreateAuthenticator(Authentication authentication)
        {
            return new Authenticator()
            {
                FullName = authentication.Name,
                Uri = authentication.Authorizer
            };
        }

        /// <summary>
        /// Converts a ShadowSync.Model.DictationInfo into a Job.Dictation
        /// </summary>
        public static Dictation CreateDictation(ShadowSync.Model.DictationInfo dictationInfo)
        {
            // Null input returns null instead of throwing, even though CreateJobFromWorkItem
            // already checks before calling.
            Dictation dictation = null;
            if (dictationInfo != null)
            {
                // A missing Data construct leaves the order number and all five user fields null;
                // Patient is stored as PatientId.
                dictation = new Dictation()
                {
                    AccountNumber = dictationInfo.AccountNumber,
                    AppointmentDate = dictationInfo.AppointmentDate,
                    Client = dictationInfo.Client,
                    Comment = dictationInfo.Comment,
                    DictationSource = dictationInfo.DictationSource,
                    DocumentType = dictationInfo.DocumentType,
                    IsStat = dictationInfo.IsStat,
                    Location = dictationInfo.Location,
                    OrderNumber = dictationInfo.Data?.OrderNumber,
                    PatientId = dictationInfo.Patient,
                    User = dictationInfo.User,
                    UserField1 = dictationInfo.Data?.UserField1,
                    UserField2 = dictationInfo.Data?.UserField2,
                    UserField3 = dictationInfo.Data?.UserField3,
                    UserField4 = dictationInfo.Data?.UserField4,
                    UserField5 = dictationInfo.Data?.UserField5
                };
            }

            return dictation;
        }

        /// <summary>
        /// The Header Configuration URI.
        /// </summary>
        public static readonly Uri HeaderConfigurationWorkItemType = new Uri("http://atom.solridex.com/WorkItemType/HeaderConfiguration");
    }
}
