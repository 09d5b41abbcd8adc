/*
 * Turns subsystem entities, service containers and settings records into the view model objects
 * that the InScribe screens and lists bind to. Most methods copy properties into a new object,
 * sometimes turning a null flag into false or a null count into 0. A smaller group resolves stored
 * keys through the database subsystem, the transfer subsystem or the training proxy. That way a
 * job row or pool item shows a client code, a formatted author name, a document type title and a
 * lesson instead of raw keys. Person names go through the NameExtensions formatters,
 * first-name-first or last-name-first, and fall back to FullName. Calls share only the subsystems
 * the caller passes in, and they need no fixed order.
 */
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.Database.Entities;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using ClientLabels = Solridex.InScribe.Subsystems.Database.Entities.ClientLabels;
using TranscriptionTag = Solridex.InScribe.Subsystems.Database.Entities.TranscriptionTag;
using Solridex.InScribe.Subsystems.Job;
using Associate = Solridex.InScribe.Subsystems.Job.Associate;
using QAFeedbackRating = Solridex.InScribe.Subsystems.Job.QAFeedbackRating;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.TrainingProxy;
using Lesson = Solridex.InScribe.TrainingProxy.Entities.Lesson;
using Program = Solridex.InScribe.TrainingProxy.Entities.Program;
using Solridex.InScribe.ViewModels;
using Solridex.ShadowSync.Model;
using Solridex.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.Subsystems.Backup.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;

namespace Solridex.InScribe
{
    /// <summary>
    /// This is a stateless set of mappers from entities and service containers to screen view
    /// models. Each Create method returns a new instance. Each Refresh method updates an existing
    /// instance in place, so that UI bindings keep their object.
    /// </summary>
    public static class ViewModelFactory
    {
        /// <summary>
        /// Fills one row of the available-jobs list in three stages. Plain job fields are copied in
        /// the initializer. TranscriptionInfo is then derived from the ID fields. Finally the
        /// display columns are resolved one by one through the database subsystem and the training
        /// proxy. RefreshAvailableJobViewModel builds its values by calling this method, so a new
        /// column set here only stays current after a refresh if it is also copied there.
        /// </summary>
        public static AvailableJobViewModel CreateAvailableJobViewModel(Job job,
                                                                        JobSubsystem jobSubsystem,
                                                                        DatabaseSubsystem databaseSubsystem,
                                                                        Solridex.InScribe.Subsystems.Transfer.TransferSubsystem transferSubsystem,
                                                                        Solridex.InScribe.Subsystems.Training.TrainingSubsystem trainingSubsystem,
                                                                        bool? showDocumentTypesByDescription)
        {
            // IsUpload and IsUploading both come from the same IsUploadingJob call on the transfer
            // subsystem.
            var availableJob = new AvailableJobViewModel
            {
                DateDictated = job.DateDictated,
                DictationLength = job.DictationLength,
                LocalId = job.LocalId,
                RemoteId = job.RemoteId,
                TranscriptionID = job.TranscriptionID,
                Priority = job.Priority,
                DueDate = job.DueDate,
                IsDone = job.IsDone,
                IsUpload = transferSubsystem.IsUploadingJob(job),
                IsUploading = transferSubsystem.IsUploadingJob(job),
                DateQueued = job.DateQueued,
            };

            // TranscriptionInfo comes from the first rule that applies. An existing transcription
            // ID shows the ID itself. Otherwise a non-zero original ID shows "Split from 123" when
            // the job is split and "Copy of 123" when it is not. Otherwise the text is "New".
            if (job.TranscriptionID.HasValue)
            {
                availableJob.TranscriptionInfo = job.TranscriptionID.Value.ToString();
            }
            else if ((job.OriginalTranscriptionID ?? 0) != 0)
            {
                // The check above proves that OriginalTranscriptionID has a non-zero value, so
                // reading .Value here cannot fail. For example, IsSplit true with original ID 812
                // gives "Split from 812", and IsSplit false with the same ID gives "Copy of 812".
                availableJob.TranscriptionInfo = $"{(job.IsSplit ? "Split from" : "Copy of")} {job.OriginalTranscriptionID.Value}";
            }
            else
            {
                // An original ID of 0 is treated like a missing one. A job with no TranscriptionID
                // and OriginalTranscriptionID 0 therefore reads "New", not "Copy of 0".
                availableJob.TranscriptionInfo = "New";
            }

            // Each lookup's out variable is declared ahead of its if block and read only inside
            // the branch where the Try call returned true.
            Client client;
            // Each display column is filled only when its key is non-null and the database lookup
            // succeeds. Otherwise the column keeps its default, so a missing client, author,
            // document type or location shows up as an empty column rather than an error.
            if (null != job.Client)
            {
                if (databaseSubsystem.TryGetClient(job.Client, out client))
                {
                    // Only the client's Code reaches this text column. The address fields that
                    // CreateClientViewModel copies are not used for the job row.
                    availableJob.Client = client.Code;
                }
            }

            ClientUser clientUser;
            if (null != job.Author)
            {
                // The author key is resolved to a client user record. If the database does not
                // know the key, Author keeps its default and no name formatting runs.
                if (databaseSubsystem.TryGetClientUser(job.Author, out clientUser))
                {
                    // The formatted clinician name is used first. When the formatter returns null,
                    // the stored FullName is shown instead. A null UseCommaBeforeSuffix counts as
                    // false.
                    availableJob.Author = NameExtensions.GetClinicianFullName(clientUser.FirstName, clientUser.MiddleName, clientUser.LastName, clientUser.Suffix, clientUser.UseCommaBeforeSuffix ?? false) ?? clientUser.FullName;
                }
            }

            ClientDocumentType clientDocumentType;
            if (null != job.DocumentType)
            {
                // The document type lookup runs whatever the display flag is. The flag only
                // decides which field of the found record is shown.
                if (databaseSubsystem.TryGetClientDocumentType(job.DocumentType, out clientDocumentType))
                {
                    // A null showDocumentTypesByDescription counts as false, so the Code is shown
                    // unless the caller asks for descriptions.
                    availableJob.DocumentType = (showDocumentTypesByDescription ?? false) ? clientDocumentType.Name : clientDocumentType.Code;
                }
            }

            ClientLocation clientLocation;
            if (null != job.Location)
            {
                if (databaseSubsystem.TryGetClientLocation(job.Location, out clientLocation))
                {
                    // Locations are always shown by Name. Unlike document types, no flag switches
                    // this column to a code.
                    availableJob.Location = clientLocation.Name;
                }
            }

            // The training proxy is fetched for every job, even one without a training program.
            var trainingProxy = trainingSubsystem.GetProxy();
            Program program;
            if (null != job.TrainingProgram)
            {
                // The program key is resolved through the training proxy, not the database
                // subsystem. A program that the proxy cannot find leaves LessonName and
                // LessonTopic unset, and so does a job with no TrainingProgram.
                if (trainingProxy.TryGetProgram(job.TrainingProgram, out program))
                {
                    // The lesson is matched by Id inside the resolved program. When no lesson
                    // matches, the lesson name and topic stay unset even though the program was
                    // found.
                    var lesson = program.Lessons.Where(i => i.Id == job.TrainingLesson).FirstOrDefault();
                    // FirstOrDefault returns null when Lessons has no entry with the job's
                    // TrainingLesson, and this check handles that case. When several lessons share
                    // that Id, the first one in the program's order is used.
                    if (null != lesson)
                    {
                        // Name and Topic come from the same matched lesson, so the two columns
                        // cannot describe different lessons.
                        availableJob.LessonName = lesson.Name;
                        availableJob.LessonTopic = lesson.Topic;
                    }
                }

            }

            // Each call returns a new instance that nothing here keeps a reference to, so the
            // caller owns it.
            return availableJob;
        }

        /// <summary>
        /// Takes the same subsystem arguments as CreateAvailableJobViewModel and passes them on
        /// unchanged. A caller can therefore switch a row between document type codes and names by
        /// refreshing it with a different showDocumentTypesByDescription.
        /// </summary>
        public static void RefreshAvailableJobViewModel(AvailableJobViewModel availableJob,
                                                        JobSubsystem jobSubsystem,
                                                        DatabaseSubsystem databaseSubsystem,
                                                        Solridex.InScribe.Subsystems.Transfer.TransferSubsystem transferSubsystem,
                                                        Solridex.InScribe.Subsystems.Training.TrainingSubsystem trainingSubsystem,
                                                        bool? showDocumentTypesByDescription)
        {
            // The view model is matched to its job by LocalId among the jobs loaded right now. If
            // no loaded job has that LocalId, the view model is left exactly as it was.
            var job = jobSubsystem.GetLoadedJobs().FirstOrDefault(i => i.LocalId == availableJob.LocalId);
            // The early return also skips every database and training lookup. Refreshing a row
            // whose job is no longer loaded therefore costs only the search through the loaded
            // jobs.
            if (job == null)
            {
                return;
            }

            // A new view model is built and its values are then copied onto the existing instance.
            // This keeps the object that the UI is bound to. It also means this method makes the
            // same subsystem lookups that creation does.
            var refreshedAvailableJob = CreateAvailableJobViewModel(job,
                                                                    jobSubsystem,
                                                                    databaseSubsystem,
                                                                    transferSubsystem,
                                                                    trainingSubsystem,
                                                                    showDocumentTypesByDescription);

            // Only the fields listed here are refreshed. LocalId, DateQueued, LessonName and
            // LessonTopic keep the values they had when the view model was created.
            availableJob.Author = refreshedAvailableJob.Author;
            // These scalar values come straight from the reloaded job, so any change to them in
            // the job subsystem shows up after a refresh.
            availableJob.DateDictated = refreshedAvailableJob.DateDictated;
            availableJob.DictationLength = refreshedAvailableJob.DictationLength;
            // Client, DocumentType and Location are copied even when the new lookup failed. A
            // column that resolved at creation but no longer resolves goes back to its default and
            // does not keep the old text.
            availableJob.Client = refreshedAvailableJob.Client;
            availableJob.DocumentType = refreshedAvailableJob.DocumentType;
            availableJob.Location = refreshedAvailableJob.Location;
            // RemoteId and TranscriptionID are refreshed, so IDs assigned after the row was
            // created appear without rebuilding the row.
            availableJob.RemoteId = refreshedAvailableJob.RemoteId;
            availableJob.TranscriptionID = refreshedAvailableJob.TranscriptionID;
            availableJob.Priority = refreshedAvailableJob.Priority;
            availableJob.DueDate = refreshedAvailableJob.DueDate;
            availableJob.IsDone = refreshedAvailableJob.IsDone;
            // Both upload flags take the new IsUploadingJob result, so a job that started or
            // stopped uploading since creation shows its current state.
            availableJob.IsUpload = refreshedAvailableJob.IsUpload;
            availableJob.IsUploading = refreshedAvailableJob.IsUploading;
            // TranscriptionInfo is recomputed with the creation rules. For example, a row that
            // read "New" changes to "4567" once the job gains TranscriptionID 4567.
            availableJob.TranscriptionInfo = refreshedAvailableJob.TranscriptionInfo;
        }

        /// <summary>
        /// Each row makes its own GetLoadedJobs call and its own search by LocalId. The work
        /// therefore grows with the number of rows times the number of loaded jobs.
        /// </summary>
        public static void RefreshAvailableJobViewModels(IEnumerable<AvailableJobViewModel> availableJobs,
                                                        JobSubsystem jobSubsystem,
                                                        DatabaseSubsystem databaseSubsystem,
                                                        Solridex.InScribe.Subsystems.Transfer.TransferSubsystem transferSubsystem,
                                                        Solridex.InScribe.Subsystems.Training.TrainingSubsystem trainingSubsystem,
                                                        bool? showDocumentTypesByDescription)
        {
            // A null collection is a no-op. Inside a non-null collection each item is looked up
            // separately, and items with no loaded job are skipped quietly.
            if (availableJobs == null)
            {
                return;
            }
            // The collection is enumerated once and each row is updated in place, so the caller's
            // collection keeps the same items in the same order.
            foreach (var availableJob in availableJobs)
            {
                // Rows are refreshed one at a time with the same settings. An exception from one
                // refresh ends the loop: earlier rows are already refreshed and later ones are
                // left as they were.
                RefreshAvailableJobViewModel(availableJob,
                                            jobSubsystem,
                                            databaseSubsystem,
                                            transferSubsystem,
                                            trainingSubsystem,
                                            showDocumentTypesByDescription);
            }
        }

        /// <summary>
        /// DisplayName has two orders. With displayByFirstName true it is first-name-first.
        /// Otherwise it is last-name-first. Both fall back to FullName when the formatter returns
        /// null. Id comes from the signature's Uri.
        /// </summary>
        public static AuthenticatorViewModel CreateAuthenticatorViewModel(Solridex.InScribe.Subsystems.Job.Authenticator signature, bool displayByFirstName)
        {
            // Prefix is copied onto the view model but is not passed to either name formatter, so
            // it never appears in DisplayName.
            var authenticatorVM = new AuthenticatorViewModel
            {
                Id = signature.Uri,
                FullName = signature.FullName,
                FirstName = signature.FirstName,
                MiddleName = signature.MiddleName,
                LastName = signature.LastName,
                Prefix = signature.Prefix,
                Suffix = signature.Suffix
            };

            // Both branches pass the same five values (first, middle, last, suffix and the comma
            // flag) and differ only in the formatter that orders them.
            if (displayByFirstName)
            {
                authenticatorVM.DisplayName = NameExtensions.GetClinicianFullName(signature.FirstName, signature.MiddleName, signature.LastName, signature.Suffix, signature.UseCommaBeforeSuffix ?? false) ?? signature.FullName;
            }
            else
            {
                authenticatorVM.DisplayName = NameExtensions.GetClinicianByLastNameAndFirstName(signature.FirstName, signature.MiddleName, signature.LastName, signature.Suffix, signature.UseCommaBeforeSuffix ?? false) ?? signature.FullName;
            }

            return authenticatorVM;
        }

        /// <summary>
        /// Copies a comment tag's Id, Name and Color one to one, with no lookup and no defaults.
        /// </summary>
        public static CommentTagViewModel CreateCommentTagViewModel(TranscriptionTag entity)
        {
            return new CommentTagViewModel
            {
                Id = entity.Id,
                Name = entity.Name,
                Color = entity.Color
            };
        }

        /// <summary>
        /// An associate with no delivery type, or with one that AssociateDeliveryTypes cannot map
        /// to a URI, is shown with the mail delivery URI. DeliveryType on the view model is
        /// therefore never null from this overload.
        /// </summary>
        public static AssociateViewModel CreateAssociateViewModel(Associate associate, DatabaseSubsystem databaseSubsystem)
        {
            // TryGetUri runs only when a delivery type is present, because of the short-circuit.
            // The out variable is always assigned before it is used.
            if (!associate.DeliveryType.HasValue || !AssociateDeliveryTypes.TryGetUri(associate.DeliveryType.Value, out var deliveryTypeUri)) deliveryTypeUri = AssociateDeliveryTypes.MailUri;

            // Apart from DeliveryType, every value here is copied as it is, including IsPrimary
            // and AssociateCreationType. The ClientAssociate overload instead forces IsPrimary to
            // false and takes the creation type from its caller.
            var associateViewModel = new AssociateViewModel
            {
                Id = associate.Id,
                Code = associate.Code,
                BusinessName = associate.BusinessName,
                DeliveryType = deliveryTypeUri,
                AutoFax = associate.AutoFax,
                Email = associate.Email,
                Fax = associate.Fax,
                Greeting = associate.Greeting,
                Phone = associate.Phone,
                Specialty = associate.Specialty,
                AddAssociate = associate.AddAssociate,
                IsPCPForPatient = associate.IsPCPForPatient,
                IsInformal = associate.IsInformal,
                AssociateCreationType = associate.AssociateCreationType,
                IsPrimary = associate.IsPrimary,
                FullName = associate.FullName,
                FirstName = associate.FirstName,
                LastName = associate.LastName,
                MiddleName = associate.MiddleName,
                Prefix = associate.Prefix,
                Suffix = associate.Suffix,
                Company = associate.Company,
                Address1 = associate.Address1,
                Address2 = associate.Address2,
                Address3 = associate.Address3,
                City = associate.City,
                State = associate.State,
                ZipCode = associate.ZipCode,
                ReferralLocation = associate.ReferralLocation,
                ReferralUser = associate.ReferralUser
            };

            // Associate type URIs that the database cannot resolve are dropped quietly, so the
            // list can be shorter than associate.AssociateTypes. A null list gives an empty
            // collection, not null.
            var associateTypeViewModels = new List<AssociateTypeViewModel>();
            // Each URI is resolved separately, and the view models that survive keep the order of
            // associate.AssociateTypes.
            if (associate.AssociateTypes != null)
            {
                foreach (var associateTypeUri in associate.AssociateTypes)
                {
                    ClientAssociateType clientAssociateType;
                    // A URI listed twice resolves twice and adds two view models, so duplicates in
                    // the source stay duplicated.
                    if (databaseSubsystem.TryGetClientAssociateType(associateTypeUri, out clientAssociateType))
                    {
                        var associateTypeViewModel = CreateAssociateTypeViewModel(clientAssociateType);
                        associateTypeViewModels.Add(associateTypeViewModel);
                    }
                }
            }

            // The ObservableCollection is filled once from the finished list, so every resolved
            // type is present before the view model is returned.
            associateViewModel.AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(associateTypeViewModels);
            return associateViewModel;
        }

        /// <summary>
        /// This overload builds the view model from a client associate record. Its null flags
        /// become false, and it is never primary. The creation type is given by the caller instead
        /// of being read from the record. DeliveryType is copied as is, with no mail fallback.
        /// </summary>
        public static AssociateViewModel CreateAssociateViewModel(this ClientAssociate associate, AssociateCreationType associateCreationType, DatabaseSubsystem databaseSubsystem)
        {
            // Nullable flags on the record become false here. For example, a record with AutoFax
            // null and IsInformal true gives AutoFax false and IsInformal true.
            var associateViewModel = new AssociateViewModel
            {
                Id = associate.Id,
                Code = associate.Code,
                BusinessName = associate.BusinessName,
                DeliveryType = associate.DeliveryType,
                AutoFax = associate.AutoFax ?? false,
                Email = associate.Email,
                Fax = associate.Fax,
                Greeting = associate.Greeting,
                Phone = associate.Phone,
                Specialty = associate.Specialty,
                AddAssociate = associate.AddAssociate ?? false,
                IsPCPForPatient = associate.IsPCPForPatient ?? false,
                IsInformal = associate.IsInformal ?? false,
                AssociateCreationType = associateCreationType,
                IsPrimary = false,
                FullName = associate.FullName,
                FirstName = associate.FirstName,
                LastName = associate.LastName,
                MiddleName = associate.MiddleName,
                Prefix = associate.Prefix,
                Suffix = associate.Suffix,
                Company = associate.Company,
                Address1 = associate.Address1,
                Address2 = associate.Address2,
                Address3 = associate.Address3,
                City = associate.City,
                State = associate.State,
                ZipCode = associate.ZipCode,
                ReferralUser = associate.ReferralUser,
                ReferralLocation = associate.ReferralLocation,
            };

            // This follows the same rule as the other overload: unresolved type URIs are skipped,
            // and AssociateTypes is never null.
            var associateTypeViewModels = new List<AssociateTypeViewModel>();
            // Type URIs are resolved in source order, and the resulting list keeps that order.
            if (associate.AssociateTypes != null)
            {
                foreach (var associateTypeUri in associate.AssociateTypes)
                {
                    ClientAssociateType clientAssociateType;
                    // As in the other overload, a URI listed twice gives two equal view models;
                    // nothing here removes duplicates.
                    if (databaseSubsystem.TryGetClientAssociateType(associateTypeUri, out clientAssociateType))
                    {
                        var associateTypeViewModel = CreateAssociateTypeViewModel(clientAssociateType);
                        associateTypeViewModels.Add(associateTypeViewModel);
                    }
                }
            }

            associateViewModel.AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(associateTypeViewModels);
            return associateViewModel;
        }

        /// <summary>
        /// The projection is deferred. Each enumeration of the result runs the database lookups
        /// again and creates new view model instances. Callers that need stable instances should
        /// materialize the result once.
        /// </summary>
        public static IEnumerable<AssociateViewModel> CreateAssociateViewModels(this IEnumerable<Solridex.InScribe.Subsystems.Database.Entities.ClientAssociate> associates, AssociateCreationType associateCreationType, DatabaseSubsystem databaseSubsystem)
        {
            // Select checks its source argument right away, so a null associates sequence throws
            // ArgumentNullException at this call, not later at enumeration.
            return associates.Select(i => CreateAssociateViewModel(i, associateCreationType, databaseSubsystem));
        }

        /// <summary>
        /// This builds a generic "To Whom It May Concern" recipient. It has a time-based code, no
        /// Id, and an empty type list. Its creation type is New, so it is treated as an associate
        /// added in this session.
        /// </summary>
        public static AssociateViewModel CreateTWIMCAssociateViewModel(bool isPrimary)
        {
            // FullName and Greeting use the same fixed phrase. No names, address or delivery type
            // are set, so those keep the view model's defaults.
            var associateViewModel = new AssociateViewModel
            {
                Code = GenerateUniqueAssociateCode(),
                FullName = "To Whom It May Concern",
                Greeting = "To Whom It May Concern",
                AssociateCreationType = AssociateCreationType.New,
                IsPrimary = isPrimary,
                AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(new List<AssociateTypeViewModel>())
            };

            return associateViewModel;
        }

        /// <summary>
        /// The code is "X" followed by the year and then the month, day, hour, minute and second,
        /// each padded to two digits. For example, 9:05:07 in the morning gives the tail "090507",
        /// and the hour comes from the 24-hour clock. It is made from local time at one-second
        /// resolution, so two calls within the same second return the same code.
        /// </summary>
        public static string GenerateUniqueAssociateCode()
        {
            // DateTime.Now is read once, so every part of the code comes from the same instant.
            // Because it is local time, a clock that is set back, for example at the end of
            // daylight saving time, can produce a code that was already returned earlier.
            DateTime now = DateTime.Now;
            // The year is written without padding. Any year from 1000 to 9999 gives four digits,
            // so the code has 15 characters: the X, four year digits and five two-digit parts. For
            // example, month 3, day 5 at 14:03:09 ends in "0305140309".
            return $"X{now.Year}{now.Month:00}{now.Day:00}{now.Hour:00}{now.Minute:00}{now.Second:00}";
        }

        /// <summary>
        /// Builds an associate from the job's patient. The first, middle and last names come from
        /// GetNameParts, not from separate fields on the patient.
        /// </summary>
        public static AssociateViewModel CreatePatientAssociateViewModel(Solridex.InScribe.Subsystems.Job.Patient jobPatient, bool isPrimary)
        {
            // The patient's code with the "PAT" prefix becomes the associate code. For example,
            // patient code "12345" becomes "PAT12345". A null patient code gives just "PAT".
            string code = $"PAT{jobPatient.Code}";
            // The fourth name part is thrown away. The associate keeps only the first, middle and
            // last names, and the greeting uses the full name.
            jobPatient.GetNameParts(out string firstName, out string middleName, out string lastName, out _);

            // The phone number comes from HomePhone. AssociateTypes starts as an empty collection
            // and no database lookup is made, so this method gives a patient associate no types.
            var associateViewModel = new AssociateViewModel
            {
                Code = code,
                FullName = jobPatient.FullName,
                FirstName = firstName,
                MiddleName = middleName,
                LastName = lastName,
                Greeting = jobPatient.FullName,
                Company = jobPatient.Company,
                Address1 = jobPatient.Address1,
                Address2 = jobPatient.Address2,
                Address3 = jobPatient.Address3,
                City = jobPatient.City,
                State = jobPatient.State,
                ZipCode = jobPatient.ZipCode,
                Phone = jobPatient.HomePhone,
                AssociateCreationType = AssociateCreationType.Patient,
                IsPrimary = isPrimary,
                AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(new List<AssociateTypeViewModel>())
            };

            return associateViewModel;
        }

        /// <summary>
        /// This builds one row of the work pool. The client, author, location and document type are
        /// nested view models, not plain text. Any of them can be null when its key is missing or
        /// cannot be resolved.
        /// </summary>
        public static PoolItemViewModel CreatePoolItemViewModel(WorkItem poolItem, DatabaseSubsystem databaseSubsystem, bool? showDocumentTypesByDescription, bool displayAuthorByFirstName)
        {
            // Starting these four at null lets every skipped or failed lookup below fall through
            // without an else branch.
            ClientViewModel clientViewModel = null;
            AuthorViewModel authorViewModel = null;
            LocationViewModel locationViewModel = null;
            DocumentTypeViewModel documentTypeViewModel = null;

            Client client;
            // Author, location and document type are looked up only after the client resolves. An
            // item whose client is unknown therefore shows none of them, even if their own keys
            // are valid.
            if (null != poolItem.Client)
            {
                if (databaseSubsystem.TryGetClient(poolItem.Client, out client))
                {
                    // CreateClientViewModel also copies the client's address fields, so a pool row
                    // carries more than the code shown in the available-jobs list.
                    clientViewModel = CreateClientViewModel(client);
                    ClientUser clientUser;
                    if (poolItem.Author != null)
                    {
                        if (databaseSubsystem.TryGetClientUser(poolItem.Author, out clientUser))
                        {
                            // The author's display order comes from displayAuthorByFirstName. The
                            // available-jobs row has no such choice and always formats
                            // first-name-first.
                            authorViewModel = CreateAuthorViewModel(clientUser, displayAuthorByFirstName);
                        }
                    }

                    // The location and document type follow the same pattern as the author: the
                    // key must be present and the lookup must succeed before a nested view model
                    // is built.
                    ClientLocation location;
                    if (poolItem.Location != null)
                    {
                        if (databaseSubsystem.TryGetClientLocation(poolItem.Location, out location))
                        {
                            locationViewModel = CreateLocationViewModel(location);
                        }
                    }

                    ClientDocumentType documentType;
                    if (poolItem.DocumentType != null)
                    {
                        if (databaseSubsystem.TryGetClientDocumentType(poolItem.DocumentType, out documentType))
                        {
                            // The nullable flag is passed through as it is, so the rule that null
                            // means Code lives only in CreateDocumentTypeViewModel.
                            documentTypeViewModel = CreateDocumentTypeViewModel(documentType, showDocumentTypesByDescription);
                        }
                    }
                }
            }

            // The turnaround time is the time left until the due date. It is negative once the due
            // date has passed and null when there is no due date. It is computed once here, so it
            // does not change as the clock moves on. Both values are DateTimeOffset, so their
            // difference is the same in any offset.
            TimeSpan? turnAroundTime;
            if (poolItem.DueDate != null)
            {
                // Converting to local time does not change the difference, because DateTimeOffset
                // subtraction compares instants. The conversion only sets which offset each value
                // carries.
                var dueDate = poolItem.DueDate.Value.ToLocalTime();
                // DateTimeOffset.Now is read once per item. Rows built in one pass can therefore
                // differ slightly, by the time it takes to build them.
                var now = DateTimeOffset.Now.ToLocalTime();
                // For example, a due date of 15:00 and a current time of 13:30 give 1 hour 30
                // minutes. A due date of 12:00 gives minus 1 hour 30 minutes.
                turnAroundTime = dueDate - now;
            }
            else
            {
                // A missing due date gives null. This differs from TimeSpan.Zero, which is the
                // value for an item due exactly now.
                turnAroundTime = null;
            }

            // DueDate keeps its original offset, because only the local copy above was converted.
            // DateDictationReceived, the length, Priority, ReceiptCode and TranscriptionID pass
            // through unchanged.
            return new PoolItemViewModel
            {
                Client = clientViewModel,
                Author = authorViewModel,
                DocumentType = documentTypeViewModel,
                Location = locationViewModel,
                DateDictationReceived = poolItem.DateDictationReceived,
                Length = poolItem.DictationLength,
                Priority = poolItem.Priority,
                ReceiptCode = poolItem.ReceiptCode,
                TranscriptionId = poolItem.TranscriptionID,
                DueDate = poolItem.DueDate,
                TurnAroundTime = turnAroundTime
            };
        }

        /// <summary>
        /// Copies the client's identity and address fields. The labels for those address fields are
        /// mapped separately, by CreateClientAddressConfigurationViewModel.
        /// </summary>
        public static ClientViewModel CreateClientViewModel(Client entity)
        {
            return new ClientViewModel
            {
                Id = entity.Id,
                Code = entity.Code,
                Address1 = entity.Address1,
                Address2 = entity.Address2,
                Address3 = entity.Address3,
                City = entity.City,
                State = entity.State,
                ZipCode = entity.ZipCode
            };
        }

        /// <summary>
        /// Both CreateAssociateViewModel overloads call this for each type URI the database
        /// resolves. ClientCode is copied along with Id and Name.
        /// </summary>
        public static AssociateTypeViewModel CreateAssociateTypeViewModel(ClientAssociateType entity)
        {
            return new AssociateTypeViewModel
            {
                Id = entity.Id,
                ClientCode = entity.ClientCode,
                Name = entity.Name
            };
        }

        /// <summary>
        /// Applies the same naming rule as the ClientUser overload of CreateAuthenticatorViewModel
        /// but returns an AuthorViewModel, so a change to the display rule has to be made in both.
        /// </summary>
        public static AuthorViewModel CreateAuthorViewModel(ClientUser entity, bool displayByFirstName)
        {
            var authorViewModel = new AuthorViewModel
            {
                Id = entity.Id,
                FullName = entity.FullName,
                FirstName = entity.FirstName,
                MiddleName = entity.MiddleName,
                LastName = entity.LastName,
                Prefix = entity.Prefix,
                Suffix = entity.Suffix,
                UseCommaBeforeSuffix = entity.UseCommaBeforeSuffix
            };

            // displayByFirstName picks one of the two formatters. Whichever runs, a null result is
            // replaced by entity.FullName, and a null UseCommaBeforeSuffix is passed as false.
            if (displayByFirstName)
            {
                authorViewModel.DisplayName = NameExtensions.GetClinicianFullName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix ?? false) ?? entity.FullName;
            }
            else
            {
                authorViewModel.DisplayName = NameExtensions.GetClinicianByLastNameAndFirstName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix ?? false) ?? entity.FullName;
            }

            return authorViewModel;
        }

        /// <summary>
        /// Id and LocationId are both copied. They are separate fields on the entity, and this
        /// method does not relate them to each other.
        /// </summary>
        public static LocationViewModel CreateLocationViewModel(ClientLocation entity)
        {
            return new LocationViewModel
            {
                Id = entity.Id,
                Name = entity.Name,
                Code = entity.Code,
                LocationId = entity.LocationId
            };
        }

        /// <summary>
        /// A null or false showDocumentTypesByDescription uses the Code as the title. True uses the
        /// Name.
        /// </summary>
        public static DocumentTypeViewModel CreateDocumentTypeViewModel(Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType documentTypeEntity, bool? showDocumentTypesByDescription)
        {
            // Only one of Name and Code survives in Title. Switching the display mode later
            // therefore needs the entity again, and RefreshDocumentTypeViewModel fetches it for
            // that.
            return new DocumentTypeViewModel
            {
                Id = documentTypeEntity.Id,
                Title = (showDocumentTypesByDescription ?? false) ? documentTypeEntity.Name : documentTypeEntity.Code
            };
        }

        /// <summary>
        /// A null collection is a no-op. Inside it, each view model is refreshed by its own Id.
        /// </summary>
        public static void RefreshDocumentTypeViewModels(IEnumerable<DocumentTypeViewModel> documentTypeViewModels, DatabaseSubsystem databaseSubsystem, bool? showDocumentTypesByDescription)
        {
            if (documentTypeViewModels == null)
            {
                return;
            }

            // Each view model is looked up by its own Id, so one that no longer resolves is
            // skipped without affecting the others.
            foreach (var documentTypeViewModel in documentTypeViewModels)
            {
                RefreshDocumentTypeViewModel(documentTypeViewModel, databaseSubsystem, showDocumentTypesByDescription);
            }
        }

        /// <summary>
        /// Only Title is refreshed. Ids that the database no longer resolves keep the title they
        /// already had.
        /// </summary>
        public static void RefreshDocumentTypeViewModel(DocumentTypeViewModel currentDocumentTypeViewModel, DatabaseSubsystem databaseSubsystem, bool? showDocumentTypesByDescription)
        {
            ClientDocumentType documentTypeEntity;
            // The view model's Id is the database key. A failed lookup returns before Title is
            // touched.
            if (!databaseSubsystem.TryGetClientDocumentType(currentDocumentTypeViewModel.Id, out documentTypeEntity))
            {
                return;
            }

            // A whole view model is built just to read its Title, which keeps the Code-or-Name
            // rule in CreateDocumentTypeViewModel alone.
            var documentTypeViewModel = CreateDocumentTypeViewModel(documentTypeEntity, showDocumentTypesByDescription);
            currentDocumentTypeViewModel.Title = documentTypeViewModel.Title;
        }

        /// <summary>
        /// Copies the letter's Id and Name one to one.
        /// </summary>
        public static PatientLetterViewModel CreatePatientLetterViewModel(ClientPatientLetter patientLetterEntity)
        {
            return new PatientLetterViewModel
            {
                Id = patientLetterEntity.Id,
                Name = patientLetterEntity.Name
            };
        }

        /// <summary>
        /// The list is built right away, so later changes to the source do not affect it. An empty
        /// source always gives an empty list.
        /// </summary>
        public static IEnumerable<PatientLetterViewModel> CreatePatientLetterViewModels(IEnumerable<ClientPatientLetter> patientLetterEntities, bool createEmpty)
        {
            // The list holds one view model per entity, in source order.
            var ret = patientLetterEntities.Select(i => CreatePatientLetterViewModel(i)).ToList();
            // Count() on a List reads its Count property instead of enumerating. With createEmpty
            // true, two letters give three items, the last one blank. Zero letters give zero items
            // whatever createEmpty is.
            if (createEmpty && ret.Count() != 0)
            {
                // The blank entry comes from the parameterless constructor, so its Id and Name
                // keep their defaults, and it is always the last item.
                ret.Add(new PatientLetterViewModel());
            }

            return ret;
        }

        /// <summary>
        /// Copies every label field one to one. The entity's Birthdate goes into BirthDate, and no
        /// value is changed or defaulted.
        /// </summary>
        public static ClientLabelsViewModel CreateLabelsViewModel(ClientLabels entity)
        {
            return new ClientLabelsViewModel
            {
                AppointmentDate = entity.AppointmentDate,
                BirthDate = entity.Birthdate,
                Dictator = entity.Dictator,
                Encounter = entity.Encounter,
                Gender = entity.Gender,
                OrderNumber = entity.OrderNumber,
                PatientId = entity.PatientId,
                PatientName = entity.PatientName,
                UserField1 = entity.UserField1,
                UserField2 = entity.UserField2,
                UserField3 = entity.UserField3,
                UserField4 = entity.UserField4,
                UserField5 = entity.UserField5,
 
                PatientLetter = entity.PatientLetter,

                Patient = entity.Patient,
                Patients = entity.Patients,
                PatientClass = entity.PatientClass,
                PatientType = entity.PatientType,

                AccountNumber = entity.AccountNumber,
                AdmitDate = entity.AdmitDate,
                Appointment = entity.Appointment,
                Appointments = entity.Appointments,
                Bed = entity.Bed,
                DischargeDate = entity.DischargeDate,
                Floor = entity.Floor,
                Order = entity.Order,
                OrderDescription = entity.OrderDescription,
                Orders = entity.Orders,
                OrdersOrderNumber = entity.OrdersOrderNumber
            };
        }

        /// <summary>
        /// This builds an authenticator from a client user. Unlike the Authenticator overload, it
        /// also copies UseCommaBeforeSuffix. The display order follows displayByFirstName, and the
        /// name falls back to FullName.
        /// </summary>
        public static AuthenticatorViewModel CreateAuthenticatorViewModel(ClientUser entity, bool displayByFirstName)
        {
            // Maps a client user to an authenticator. Id comes from the user's Id, while the
            // Authenticator overload takes its Id from the signature's Uri.
            var authenticatorViewModel = new AuthenticatorViewModel
            {
                Id = entity.Id,
                FullName = entity.FullName,
                FirstName = entity.FirstName,
                MiddleName = entity.MiddleName,
                LastName = entity.LastName,
                Prefix = entity.Prefix,
                Suffix = entity.Suffix,
                UseCommaBeforeSuffix = entity.UseCommaBeforeSuffix
            };

            // The same two-formatter choice as in CreateAuthorViewModel, with the FullName
            // fallback and a null comma flag passed as false.
            if (displayByFirstName)
            {
                authenticatorViewModel.DisplayName = NameExtensions.GetClinicianFullName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix ?? false) ?? entity.FullName;
            }
            else
            {
                authenticatorViewModel.DisplayName = NameExtensions.GetClinicianByLastNameAndFirstName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix ?? false) ?? entity.FullName;
            }

            return authenticatorViewModel;
        }

        /// <summary>
        /// Each function key is resolved to an action object through the action subsystem when the
        /// view model is built. Later changes to the assignments are not reflected until a new view
        /// model is created.
        /// </summary>
        public static Windows.Main.FunctionKeysViewModel CreateFunctionKeysViewModel(Solridex.InScribe.Subsystems.Settings.Entities.FunctionKeyAssignments functionKeyAssignments, Solridex.InScribe.Subsystems.Action.ActionSubsystem actionSubsystem)
        {
            // Makes twelve GetAction calls, one for each key from F1 to F12, and passes each the
            // stored assignment for that key.
            return new Solridex.InScribe.Windows.Main.FunctionKeysViewModel
            {
                F1 = actionSubsystem.GetAction(functionKeyAssignments.F1),
                F2 = actionSubsystem.GetAction(functionKeyAssignments.F2),
                F3 = actionSubsystem.GetAction(functionKeyAssignments.F3),
                F4 = actionSubsystem.GetAction(functionKeyAssignments.F4),
                F5 = actionSubsystem.GetAction(functionKeyAssignments.F5),
                F6 = actionSubsystem.GetAction(functionKeyAssignments.F6),
                F7 = actionSubsystem.GetAction(functionKeyAssignments.F7),
                F8 = actionSubsystem.GetAction(functionKeyAssignments.F8),
                F9 = actionSubsystem.GetAction(functionKeyAssignments.F9),
                F10 = actionSubsystem.GetAction(functionKeyAssignments.F10),
                F11 = actionSubsystem.GetAction(functionKeyAssignments.F11),
                F12 = actionSubsystem.GetAction(functionKeyAssignments.F12),
            };
        }

        /// <summary>
        /// CompanyCode and UserName lose their leading and trailing white space, so " abc " is
        /// shown as "abc". The null-conditional operator keeps a null value null instead of calling
        /// Trim on it.
        /// </summary>
        public static LoginCredentialsViewModel CreateLoginCredentialsViewModel(Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials loginCredentials)
        {
            return new LoginCredentialsViewModel
            {
                Id = loginCredentials.Id,
                CompanyCode = loginCredentials.CompanyCode?.Trim(),
                UserName = loginCredentials.UserName?.Trim(),
                LastLogin = loginCredentials.LastLogin,
                ServerId = loginCredentials.ServerId
            };
        }

        /// <summary>
        /// Copies a server's Id, Name, Address and LastConnection one to one.
        /// </summary>
        public static ServerViewModel CreateServerViewModel(Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server server)
        {
            return new ServerViewModel
            {
                Id = server.Id,
                Name = server.Name,
                Address = server.Address,
                LastConnection = server.LastConnection
            };
        }

        /// <summary>
        /// This overload and the CompanyPasswordComplexitySettings overload below copy the same
        /// nine values. A new complexity rule has to be added to both.
        /// </summary>
        public static PasswordComplexitySettingsViewModel CreatePasswordComplexitySettingsViewModel(PasswordComplexitySettings passwordComplexitySettings)
        {
            return new PasswordComplexitySettingsViewModel
            {
                HistoryCount = passwordComplexitySettings.HistoryCount,
                IsCaseSensitive = passwordComplexitySettings.IsCaseSensitive,
                MinimumLength = passwordComplexitySettings.MinimumLength,
                PatternLength = passwordComplexitySettings.PatternLength,
                RequireLowerCase = passwordComplexitySettings.RequireLowerCase,
                RequireNumerical = passwordComplexitySettings.RequireNumerical,
                RequireUpperCase = passwordComplexitySettings.RequireUpperCase,
                UsernamePatternLength = passwordComplexitySettings.UsernamePatternLength,
                RequireSpecial = passwordComplexitySettings.RequireSpecial
            };
        }

        /// <summary>
        /// Copies the same nine values as the overload above, read from the company settings
        /// record, so both sources feed one view model type.
        /// </summary>
        public static PasswordComplexitySettingsViewModel CreatePasswordComplexitySettingsViewModel(CompanyPasswordComplexitySettings passwordComplexitySettings)
        {
            return new PasswordComplexitySettingsViewModel
            {
                HistoryCount = passwordComplexitySettings.HistoryCount,
                IsCaseSensitive = passwordComplexitySettings.IsCaseSensitive,
                MinimumLength = passwordComplexitySettings.MinimumLength,
                PatternLength = passwordComplexitySettings.PatternLength,
                RequireLowerCase = passwordComplexitySettings.RequireLowerCase,
                RequireNumerical = passwordComplexitySettings.RequireNumerical,
                RequireUpperCase = passwordComplexitySettings.RequireUpperCase,
                UsernamePatternLength = passwordComplexitySettings.UsernamePatternLength,
                RequireSpecial = passwordComplexitySettings.RequireSpecial
            };
        }

        /// <summary>
        /// Copies each relationship flag one to one, as the record holds it, with no defaults.
        /// </summary>
        public static CompanyClientRelationshipViewModel CreateCompanyClientRelationshipViewModel(Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship relationship)
        {
            return new CompanyClientRelationshipViewModel
            {
                Id = relationship.Id,
                AutomaticDictationCheckIn = relationship.AutomaticDictationCheckIn,
                CanAddAssociates = relationship.CanAddAssociates,
                CanKeepWorkLocal = relationship.CanKeepWorkLocal,
                EnableClientFeedback = relationship.EnableClientFeedback,
                EnableRetrieveAndCorrect = relationship.EnableRetrieveAndCorrect,
                MarkTextFromPriorTranscriptionAsQT = relationship.MarkTextFromPriorTranscriptionAsQT,
                QABeforeRelease = relationship.QABeforeRelease,
                QAIsOptional = relationship.QAIsOptional,
                StatusLevels = relationship.StatusLevels,
                IsClientPrimaryCompany = relationship.IsClientPrimaryCompany
            };
        }

        /// <summary>
        /// Copies a field's Name and Value and nothing else.
        /// </summary>
        public static FieldViewModel CreateFieldViewModel(Field field)
        {
            return new FieldViewModel
            {
                Name = field.Name,
                Value = field.Value
            };
        }

        /// <summary>
        /// New category nodes start expanded and unselected, with no parent. The caller links the
        /// tree afterwards.
        /// </summary>
        public static QACategoryViewModel CreateQACategoryViewModel(CompanyQACategory category)
        {
            // SortOrder and IsActive are copied as they are. This method neither sorts nor
            // filters, so inactive categories still get a node.
            return new QACategoryViewModel
            {
                Id = category.Id,
                IsActive = category.IsActive,
                IsExpanded = true,
                IsSelected = false,
                Name = category.Name,
                Parent = null,
                SortOrder = category.SortOrder
            };
        }

        /// <summary>
        /// The rating's Description is shown as its Name. CategoryId holds the category key so that
        /// the caller can attach the rating under the right parent node.
        /// </summary>
        public static QARatingViewModel CreateQARatingViewModel(CompanyQARating rating)
        {
            // Shortcut and Points come across unchanged. IsActive is copied as well, so inactive
            // ratings still get a node.
            return new QARatingViewModel
            {
                CategoryId = rating.Category,
                Id = rating.Id,
                IsActive = rating.IsActive,
                IsExpanded = true,
                IsSelected = false,
                Name = rating.Description,
                Parent = null,
                SortOrder = rating.SortOrder,
                Shortcut = rating.Shortcut,
                Points = rating.Points
            };
        }

        /// <summary>
        /// Every feedback node gets the same fixed name, "Error Identified". Its details are in
        /// Notes, ErrorMarker and DictationTime. Like the other QA nodes, it starts expanded,
        /// unselected and without a parent.
        /// </summary>
        public static QAFeedbackRatingViewModel CreateQAFeedbackRatingViewModel(QAFeedbackRating feedbackRating)
        {
            // CategoryId and RatingId hold the keys of the category and rating that the feedback
            // refers to. Id identifies the feedback entry itself.
            return new QAFeedbackRatingViewModel
            {
                CategoryId = feedbackRating.CategoryId,
                RatingId = feedbackRating.RatingId,
                Id = feedbackRating.Id,
                ErrorMarker = feedbackRating.ErrorMarker,
                IsExpanded = true,
                IsSelected = false,
                Name = "Error Identified",
                Parent = null,
                Notes = feedbackRating.Notes,
                DictationTime = feedbackRating.DictationTime
            };
        }

        /// <summary>
        /// The false second argument makes the obsolete mark a warning rather than an error, so
        /// existing callers still build.
        /// </summary>
        [Obsolete("This uses the IsDictationTemplate property, therefore it's bad", false)]
        public static TemplateViewModel CreateTemplateViewModel(ClientUserDictationTemplate dictationTemplate)
        {
            // Dictation templates take Name from Code and set CDAOptionsURL to null. The visible
            // and non-visible character counts are copied as they are.
            return new TemplateViewModel
            {
                Id = dictationTemplate.Id,
                Name = dictationTemplate.Code,
                EditMediaURL = dictationTemplate.EditMediaURL,
                CanDismiss = dictationTemplate.CanDismiss,
                MTNotes = dictationTemplate.MTNotes,
                LastMTNotesUpdate = dictationTemplate.LastMTNotesUpdate,
                TemplateURL = dictationTemplate.DictationTemplateURL,
                CDAOptionsURL = null,
                IsDictationTemplate = true,
                VisibleCharacters = dictationTemplate.VisibleCharacters,
                NonVisibleCharacters = dictationTemplate.NonVisibleCharacters,
                TemplateVisibleCharacters = dictationTemplate.TemplateVisibleCharacters,
                TemplateNonVisibleCharacters = dictationTemplate.TemplateNonVisibleCharacters
            };
        }

        /// <summary>
        /// Marked obsolete as a warning in the same way as the dictation template overload.
        /// </summary>
        [Obsolete("This uses the IsDictationTemplate property, therefore it's bad", false)]
        public static TemplateViewModel CreateTemplateViewModel(ClientUserDocumentTemplate documentTemplate)
        {
            // Document templates take Name from Description and copy their own CDAOptionsURL.
            // IsDictationTemplate false marks the result as a document template.
            return new TemplateViewModel
            {
                Id = documentTemplate.Id,
                Name = documentTemplate.Description,
                EditMediaURL = documentTemplate.EditMediaURL,
                CanDismiss = documentTemplate.CanDismiss,
                MTNotes = documentTemplate.MTNotes,
                LastMTNotesUpdate = documentTemplate.LastMTNotesUpdate,
                TemplateURL = documentTemplate.DocumentTemplateURL,
                CDAOptionsURL = documentTemplate.CDAOptionsURL,
                IsDictationTemplate = false,
                VisibleCharacters = documentTemplate.VisibleCharacters,
                NonVisibleCharacters = documentTemplate.NonVisibleCharacters,
                TemplateVisibleCharacters = documentTemplate.TemplateVisibleCharacters,
                TemplateNonVisibleCharacters = documentTemplate.TemplateNonVisibleCharacters

            };
        }

        /// <summary>
        /// This builds a transcription view model from the service container. The author, location,
        /// document type and patient are each null when the transcription has none. Here
        /// showDocumentTypesByDescription is a plain bool, so the caller has already chosen a
        /// default.
        /// </summary>
        public static TranscriptionViewModel CreateTranscriptionViewModel(TranscriptionContainer transcriptionContainer, bool showDocumentTypesByDescription)
        {
            // Content is read once, and every field below comes from it except the three URLs,
            // which come from the container itself.
            var transcription = transcriptionContainer.Content;
            AuthorViewModel author = null;
            LocationViewModel location = null;
            DocumentTypeViewModel documentType = null;
            PatientViewModel patient = null;

            // A transcription with no user gives a null Author. With a user, at least the Id is
            // set.
            if (null != transcription.User)
            {
                // The author is built straight from the service model's user record. The pool item
                // mapping, by contrast, looks the author up in the database.
                author = new AuthorViewModel
                {
                    Id = transcription.User.Id
                };

                // When the user has no name record, only the author Id is set. DisplayName then
                // stays unset rather than falling back.
                if (transcription.User.Name != null)
                {
                    // Prefix is copied here but, as in the other name mappings, it is not passed
                    // to the formatter.
                    var name = transcription.User.Name;
                    author.FullName = name.FullName;
                    author.LastName = name.Last;
                    author.MiddleName = name.Middle;
                    author.FirstName = name.First;
                    author.Prefix = name.Prefix;
                    author.Suffix = name.Suffix;
                    // This always uses first-name-first order, with no caller choice as in
                    // CreateAuthorViewModel. It falls back to FullName when the formatter returns
                    // null.
                    author.DisplayName = NameExtensions.GetClinicianFullName(name.First, name.Middle, name.Last, name.Suffix, name.UseCommaBeforeSuffix ?? false) ?? name.FullName;
                }
            }

            // The location is copied field by field from the service model, with no database
            // lookup.
            if (null != transcription.Location)
            {
                location = new LocationViewModel
                {
                    Id = transcription.Location.Id,
                    Code = transcription.Location.Code,
                    Name = transcription.Location.Name,
                    LocationId = transcription.Location.LocationId
                };
            }

            // The service model calls the document type WorkType. The Title rule matches
            // CreateDocumentTypeViewModel, but the flag is a plain bool here, so there is no null
            // case.
            if (null != transcription.WorkType)
            {
                documentType = new DocumentTypeViewModel
                {
                    Id = transcription.WorkType.Id,
                    Title = showDocumentTypesByDescription ? transcription.WorkType.Name : transcription.WorkType.Code
                };
            }

            // A patient block from the service becomes a new PatientViewModel, with no database
            // lookup.
            if (null != transcription.Patient)
            {
                var modelPatient = transcription.Patient;
                // Birthdate?.Date keeps only the date part. AppointmentDate?.DateTime drops the
                // offset and keeps the clock time as written. AddToDB is set to false for every
                // patient built here.
                patient = new PatientViewModel
                {
                    Id = modelPatient.Id,
                    Code = modelPatient.Code,
                    Birthdate = modelPatient.Birthdate?.Date,
                    Gender = modelPatient.Gender,
                    AppointmentDate = modelPatient.AppointmentDate?.DateTime,
                    HomePhone = modelPatient.HomePhone,
                    WorkPhone = modelPatient.WorkPhone,
                    AddToDB = false,
                };

                // The Name, Address and Data blocks are each optional. A missing block leaves its
                // fields at the view model's defaults, and the other blocks are still copied.
                if (modelPatient.Name != null)
                {
                    patient.FirstName = modelPatient.Name.First;
                    patient.LastName = modelPatient.Name.Last;
                    patient.MiddleName = modelPatient.Name.Middle;
                    patient.FullName = modelPatient.Name.FullName;
                }

                // The address lines, city, state and zip code are copied only when the Address
                // block exists.
                if (modelPatient.Address != null)
                {
                    patient.Address1 = modelPatient.Address.Address1;
                    patient.Address2 = modelPatient.Address.Address2;
                    patient.Address3 = modelPatient.Address.Address3;
                    patient.City = modelPatient.Address.City;
                    patient.State = modelPatient.Address.State;
                    patient.ZipCode = modelPatient.Address.ZipCode;
                }

                // The patient's OrderNumber and five user fields come from the patient's own Data
                // block. They are separate from the transcription-level values set at the end.
                if (modelPatient.Data != null)
                {
                    patient.OrderNumber = modelPatient.Data.OrderNumber;
                    patient.UserField1 = modelPatient.Data.UserField1;
                    patient.UserField2 = modelPatient.Data.UserField2;
                    patient.UserField3 = modelPatient.Data.UserField3;
                    patient.UserField4 = modelPatient.Data.UserField4;
                    patient.UserField5 = modelPatient.Data.UserField5;
                }

                // The patient location is built only when it has an Id. A location record without
                // an Id leaves patient.Location null.
                if (modelPatient.Location != null && modelPatient.Location.Id != null)
                {
                    // The patient's location becomes a LocationViewModel of its own, separate from
                    // the transcription's Location above.
                    patient.Location = new LocationViewModel
                    {
                        Id = modelPatient.Location.Id,
                        Code = modelPatient.Location.Code,
                        Name = modelPatient.Location.Name,
                        LocationId = modelPatient.Location.LocationId
                    };
                }
            }

            // IsArchived is derived from DateArchived, so the two cannot disagree. When
            // transcription.Data is null, OrderNumber and all five user fields are null.
            return new TranscriptionViewModel
            {
                TranscriptionId = transcription.Id,
                AppointmentDate = transcription.AppointmentDate,
                DateDictated = transcription.DateDictated,
                DateArchived = transcription.DateArchived,
                Author = author,
                DocumentType = documentType,
                Location = location,
                Patient = patient,
                ReceiptCode = transcription.ReceiptCode,
                OrderNumber = transcription.Data == null ? null : transcription.Data.OrderNumber,
                UserField1 = transcription.Data == null ? null : transcription.Data.UserField1,
                UserField2 = transcription.Data == null ? null : transcription.Data.UserField2,
                UserField3 = transcription.Data == null ? null : transcription.Data.UserField3,
                UserField4 = transcription.Data == null ? null : transcription.Data.UserField4,
                UserField5 = transcription.Data == null ? null : transcription.Data.UserField5,
                IsArchived = transcription.DateArchived.HasValue,
                PreviewURL = transcriptionContainer.TranscriptionPreviewURL,
                DocumentVersionFormatURL = transcriptionContainer.TranscriptionDocumentVersionFormatURL,
                ContentVersionFormatURL = transcriptionContainer.TranscriptionContentVersionFormatURL
            };
        }

        public static TranscriptionLogEntryViewModel CreateTranscriptionLogEntryViewModel(TranscriptionReportEntryContainer logEntryContainer)
        {
            // In the expressions below, ?? binds tighter than ?:. So logEntry.IsShadowScribe ??
            // false is the condition, and logEntry.Lines ?? 0 is a whole branch.
            var logEntry = logEntryContainer.Content;

            // The log entry's Lines value goes into exactly one of two columns, chosen by
            // IsShadowScribe. For example, Lines = 40 with IsShadowScribe true gives Lines 0 and
            // ShadowScribeLines 40. With IsShadowScribe false or null it gives Lines 40 and
            // ShadowScribeLines 0. A null Lines counts as 0 in both columns, and so do the other
            // null counts.
            return new TranscriptionLogEntryViewModel
            {
                Lines = logEntry.IsShadowScribe ?? false ? 0 : logEntry.Lines ?? 0,
                QTLines = logEntry.QTLines ?? 0,
                ShadowScribeLines = logEntry.IsShadowScribe ?? false ? logEntry.Lines ?? 0 : 0,
                DocumentPrice = logEntry.DocumentPrice ?? 0,
                Author = logEntry.Author,
                DocumentType = logEntry.DocumentType,
                Location = logEntry.Location,
                PatientId = logEntry.PatientId,
                PatientName = logEntry.PatientName,
                ReceiptCode = logEntry.ReceiptCode,
                TranscriptionId = logEntry.TranscriptionId,
                IsStat = logEntry.IsStat
            };
        }

        /// <summary>
        /// Copies an auto-text file's name, canned-comment flag and both file paths one to one.
        /// </summary>
        public static AutoTextFileViewModel CreateAutoTextFileViewModel(AutoTextFile autoTextfile)
        {
            return new AutoTextFileViewModel
            {
                Name = autoTextfile.Name,
                IsCannedComment = autoTextfile.IsCannedComment,
                AutoTextFilePath = autoTextfile.AutoTextFilePath,
                CannedCommentFilePath = autoTextfile.CannedCommentFilePath
            };
        }

        /// <summary>
        /// Copies an auto-text field's Name, Description and Value.
        /// </summary>
        public static AutoTextFieldViewModel CreateAutoTextFieldViewModel(AutoTextField autoTextField)
        {
            return new AutoTextFieldViewModel
            {
                Name = autoTextField.Name,
                Description = autoTextField.Description,
                Value = autoTextField.Value
            };
        }

        /// <summary>
        /// Copies the same three values as the field mapping above, taken from an auto-text
        /// function.
        /// </summary>
        public static AutoTextFunctionViewModel CreateAutoTextFunctionViewModel(AutoTextFunction autoTextFunction)
        {
            return new AutoTextFunctionViewModel
            {
                Name = autoTextFunction.Name,
                Description = autoTextFunction.Description,
                Value = autoTextFunction.Value
            };
        }

        /// <summary>
        /// The category's Id becomes CategoryId and its Order becomes SortOrder; the renames are
        /// the only change.
        /// </summary>
        public static PatientProblemViewModel CreatePatientProblemViewModel(ClientProblemListCategory problemListCategory)
        {
            return new PatientProblemViewModel
            {
                CategoryId = problemListCategory.Id,
                Name = problemListCategory.Name,
                SortOrder = problemListCategory.Order
            };
        }

        /// <summary>
        /// Copies a dictionary file's Name, FilePath and IsCompiledDictionary flag.
        /// </summary>
        public static DictionaryFileViewModel CreateDictionaryFileViewModel(DictionaryFile dictionaryFile)
        {
            return new DictionaryFileViewModel
            {
                Name = dictionaryFile.Name,
                FilePath = dictionaryFile.FilePath,
                IsCompiledDictionary = dictionaryFile.IsCompiledDictionary
            };
        }

        /// <summary>
        /// Copies each option by name from the editor's spellcheck settings type. A new option
        /// reaches the view model only once it is listed here.
        /// </summary>
        public static EditorSpellcheckSettingsViewModel CreateEditorSpellcheckSettingsViewModel(Solridex.InScribe.Editor.Common.Spellchecking.SpellcheckSettings spellcheckSettings)
        {
            return new EditorSpellcheckSettingsViewModel
            {
                AllowAccentedCaps = spellcheckSettings.AllowAccentedCaps,
                AllowPossives = spellcheckSettings.AllowPossives,
                CaseSensitive = spellcheckSettings.CaseSensitive,
                CheckWordParts = spellcheckSettings.CheckWordParts,
                IgnoreCapitalizedWords = spellcheckSettings.IgnoreCapitalizedWords,
                IgnoreDomainNames = spellcheckSettings.IgnoreDomainNames,
                IgnoreMixedCaseWords = spellcheckSettings.IgnoreMixedCaseWords,
                IgnoreNumbers = spellcheckSettings.IgnoreNumbers,
                IgnoreWordsInAllCaps = spellcheckSettings.IgnoreWordsInAllCaps,
                IgnoreWordsWithDigits = spellcheckSettings.IgnoreWordsWithDigits,
                ReportDoubledWords = spellcheckSettings.ReportDoubledWords,
                ReportMixedCaseWords = spellcheckSettings.ReportMixedCaseWords,
                ReportUncapitalizedWords = spellcheckSettings.ReportUncapitalizedWords,
                ReportWordsWithDigits = spellcheckSettings.ReportWordsWithDigits,
                SplitContractedWords = spellcheckSettings.SplitContractedWords,
                SplitHyphenatedWords = spellcheckSettings.SplitHyphenatedWords,
                SuggestPhoeneticWords = spellcheckSettings.SuggestPhoeneticWords,
                SuggestSplitWords = spellcheckSettings.SuggestSplitWords,
                SuggestTypographicalWords = spellcheckSettings.SuggestTypographicalWords
            };
        }

        /// <summary>
        /// Copies a backup set's Name and FilePath.
        /// </summary>
        public static BackupSetViewModel CreateBackupSetViewModel(BackupSet backupSet)
        {
            return new BackupSetViewModel
            {
                Name = backupSet.Name,
                FilePath = backupSet.FilePath
            };
        }

        /// <summary>
        /// Takes the value before the name, the reverse of the property order in the result.
        /// </summary>
        public static NameIntValueViewModel CreateNameIntValueViewModel(int value, string name)
        {
            return new NameIntValueViewModel
            {
                Value = value,
                Name = name
            };
        }

        /// <summary>
        /// Priority 1 is the highest and 10 is the lowest. Only 4 is labelled "Standard". Values
        /// stay between 1 and 10, and each name starts with its own value.
        /// </summary>
        public static List<NameIntValueViewModel> CreatePriorityViewModelList()
        {
            // A new list is built on every call, so a caller can change it without affecting other
            // callers.
            return new List<NameIntValueViewModel>
            {
                CreateNameIntValueViewModel(1, "1 (Highest)"),
                CreateNameIntValueViewModel(2, "2"),
                CreateNameIntValueViewModel(3, "3"),
                CreateNameIntValueViewModel(4, "4 (Standard)"),
                CreateNameIntValueViewModel(5, "5"),
                CreateNameIntValueViewModel(6, "6"),
                CreateNameIntValueViewModel(7, "7"),
                CreateNameIntValueViewModel(8, "8"),
                CreateNameIntValueViewModel(9, "9"),
                CreateNameIntValueViewModel(10, "10 (Lowest)")
            };
        }

        /// <summary>
        /// The same shape as CreateNameIntValueViewModel, with a double value.
        /// </summary>
        public static NameDoubleValueViewModel CreateNameDoubleValueViewModel(double value, string name)
        {
            return new NameDoubleValueViewModel
            {
                Value = value,
                Name = name
            };
        }

        /// <summary>
        /// Each value is a scale factor and its label is the same value as a percentage. For
        /// example, 1.75 is labelled "175 %". The list runs from the largest zoom, 4 (400 %), down
        /// to the smallest, 0.1 (10 %). Pickers show it in that order.
        /// </summary>
        public static List<NameDoubleValueViewModel> CreateZoomLevelList()
        {
            // The percent labels are written as integer literals beside each value, not computed
            // from it. A new entry therefore needs both numbers added by hand and kept in step.
            var format = "{0} %";
            return new List<NameDoubleValueViewModel>
            {
                CreateNameDoubleValueViewModel(4d, string.Format(format, 400)),
                CreateNameDoubleValueViewModel(3.5, string.Format(format, 350)),
                CreateNameDoubleValueViewModel(3d, string.Format(format, 300)),
                CreateNameDoubleValueViewModel(2.5, string.Format(format, 250)),
                CreateNameDoubleValueViewModel(2d, string.Format(format, 200)),
                CreateNameDoubleValueViewModel(1.75, string.Format(format, 175)),
                CreateNameDoubleValueViewModel(1.5, string.Format(format, 150)),
                CreateNameDoubleValueViewModel(1.25, string.Format(format, 125)),
                CreateNameDoubleValueViewModel(1, string.Format(format, 100)),
                CreateNameDoubleValueViewModel(0.75, string.Format(format, 75)),
                CreateNameDoubleValueViewModel(0.5, string.Format(format, 50)),
                CreateNameDoubleValueViewModel(0.25, string.Format(format, 25)),
                CreateNameDoubleValueViewModel(0.1, string.Format(format, 10))
            };
        }

        /// <summary>
        /// The character and line counts come from the service, and a null count becomes 0. The
        /// auto-text and template counts come from the caller and are used as given.
        /// </summary>
        public static TranscriptionCountsViewModel CreateTranscriptionCountsViewModel(TranscriptionCountsContainer transcriptionCountsContainer, int autoTextCharacters, int templateQTVisibleCharacters, int templateQTNonVisibleCharacters)
        {
            // Content holds the counts. The container is not read again after this line.
            var transcriptionCounts = transcriptionCountsContainer.Content;

            // A null UseQT counts as false, which also makes the template QT total below 0.
            var useQT = transcriptionCounts.UseQT ?? false;
            // Any character count type other than the visible black characters URI counts as "all
            // characters", including a null or unrecognised type.
            var useVisibleCharacters = transcriptionCounts.CharacterCountType == CharacterCountTypes.VisibleBlackCharactersUri;
            // Only characters from QT template text count toward the QT total, and only when the
            // counts say QT is in use. In visible-character mode only visible characters count.
            // Otherwise visible and non-visible characters are added together. For example, with
            // UseQT true, 120 visible and 30 non-visible characters give 120 in visible mode and
            // 150 otherwise. With UseQT false or null the total is 0 whatever the inputs are.
            var templateQTCharacters = useQT == false ? 0 : useVisibleCharacters ? templateQTVisibleCharacters : templateQTVisibleCharacters + templateQTNonVisibleCharacters;

            // Each service count becomes default(int), which is 0, when it is null.
            // CharactersPerUnit is shown as CharactersPerLine. The auto-text character count from
            // the caller is used unchanged.
            return new TranscriptionCountsViewModel
            {
                UseAAMT = transcriptionCounts.UseAAMT ?? false,
                UseQT = useQT,
                UseVisibleCharacters = useVisibleCharacters,
                CharactersPerLine = transcriptionCounts.CharactersPerUnit ?? default(int),
                TotalCharacters = transcriptionCounts.TotalCharacterCount ?? default(int),
                QTCharacters = transcriptionCounts.QTCharacterCount ?? default(int),
                StandardCharacters = transcriptionCounts.StandardCharacterCount ?? default(int),
                TotalLines = transcriptionCounts.TotalLineCount ?? default(int),
                QTLines = transcriptionCounts.QTLineCount ?? default(int),
                StandardLines = transcriptionCounts.StandardLineCount ?? default(int),
                AutoTextCharacters = autoTextCharacters,
                TemplateQTCharacters = templateQTCharacters
            };
        }

        /// <summary>
        /// Copies each shortcut binding by name. A property added to ShortcutKeys reaches the view
        /// model only once it is listed here.
        /// </summary>
        public static ShortcutKeysViewModel CreateShortcutKeysViewModel(ShortcutKeys shortcutKeys)
        {
            return new ShortcutKeysViewModel
            {
                MoveToPreviousParagraph = shortcutKeys.MoveToPreviousParagraph,
                MoveToNextParagraph = shortcutKeys.MoveToNextParagraph,
                MoveToNextWord = shortcutKeys.MoveToNextWord,
                MoveToPreviousWord = shortcutKeys.MoveToPreviousWord,
                MoveToTopOfReportOrSection = shortcutKeys.MoveToTopOfReportOrSection,
                MoveToBottomOfReportOrSection = shortcutKeys.MoveToBottomOfReportOrSection,
                ScrollToTopOfReport = shortcutKeys.ScrollToTopOfReport,
                ScrollToBottomOfReport = shortcutKeys.ScrollToBottomOfReport,
                MoveToStartOfLine = shortcutKeys.MoveToStartOfLine,
                MoveToEndOfLine = shortcutKeys.MoveToEndOfLine,
                SelectPreviousParagraph = shortcutKeys.SelectPreviousParagraph,
                SelectNextParagraph = shortcutKeys.SelectNextParagraph,
                SelectNextWord = shortcutKeys.SelectNextWord,
                SelectPreviousWord = shortcutKeys.SelectPreviousWord,
                SelectStartOfLine = shortcutKeys.SelectStartOfLine,
                SelectEndOfLine = shortcutKeys.SelectEndOfLine,
                AddAuthenticator = shortcutKeys.AddAuthenticator,
                AddCC = shortcutKeys.AddCC,
                AddCommentTag = shortcutKeys.AddCommentTag,
                AddQARating = shortcutKeys.AddQARating,
                AppendByTID = shortcutKeys.AppendByTID,
                BackupPersonalFiles = shortcutKeys.BackupPersonalFiles,
                ClearComments = shortcutKeys.ClearComments,
                ClearDictationIndex = shortcutKeys.ClearDictationIndex,
                ClearPatientLetter = shortcutKeys.ClearPatientLetter,
                ClearRemainingFields = shortcutKeys.ClearRemainingFields,
                CompleteTranscription = shortcutKeys.CompleteTranscription,
                CopyDictation = shortcutKeys.CopyDictation,
                CopyDictationAndHeader = shortcutKeys.CopyDictationAndHeader,
                CopyTranscription = shortcutKeys.CopyTranscription,
                CreatePatientAssociate = shortcutKeys.CreatePatientAssociate,
                DecreaseZoomLevel = shortcutKeys.DecreaseZoomLevel,
                DeleteAuthenticator = shortcutKeys.DeleteAuthenticator,
                DeleteCC = shortcutKeys.DeleteCC,
                DeleteCommentTag = shortcutKeys.DeleteCommentTag,
                DeleteDiscreteData = shortcutKeys.DeleteDiscreteData,
                DownloadNextJob = shortcutKeys.DownloadNextJob,
                EditCC = shortcutKeys.EditCC,
                EditDiscreteData = shortcutKeys.EditDiscreteData,
                EditPatient = shortcutKeys.EditPatient,
                EditProblemList = shortcutKeys.EditProblemList,
                Exit = shortcutKeys.Exit,
                ExplorePersonalFiles = shortcutKeys.ExplorePersonalFiles,
                FastForward = shortcutKeys.FastForward,
                GetCharacterCount = shortcutKeys.GetCharacterCount,
                GetDictationTemplates = shortcutKeys.GetDictationTemplates,
                GetDocumentTemplates = shortcutKeys.GetDocumentTemplates,
                IncreaseZoomLevel = shortcutKeys.IncreaseZoomLevel,
                InsertAuthor = shortcutKeys.InsertAuthor,
                InsertAutoText = shortcutKeys.InsertAutoText,
                InsertCannedComment = shortcutKeys.InsertCannedComment,
                InsertDictationIndex = shortcutKeys.InsertDictationIndex,
                InsertProblemList = shortcutKeys.InsertProblemList,
                InsertToWhom = shortcutKeys.InsertToWhom,
                InvalidateTranscription = shortcutKeys.InvalidateTranscription,
                Jump = shortcutKeys.Jump,
                JumpToDictationIndex = shortcutKeys.JumpToDictationIndex,
                JumpToNextField = shortcutKeys.JumpToNextField,
                ListDocumentTypesByDescriptionChanged = shortcutKeys.ListDocumentTypesByDescriptionChanged,
                MakeAssociatePrimary = shortcutKeys.MakeAssociatePrimary,
                MarkDictationIndex = shortcutKeys.MarkDictationIndex,
                MarkForQA = shortcutKeys.MarkForQA,
                MarkForReview = shortcutKeys.MarkForReview,
                MoveAuthenticatorDown = shortcutKeys.MoveAuthenticatorDown,
                MoveAuthenticatorUp = shortcutKeys.MoveAuthenticatorUp,
                NewTranscription = shortcutKeys.NewTranscription,
                Pause = shortcutKeys.Pause,
                Play = shortcutKeys.Play,
                PreviewTranscription = shortcutKeys.PreviewTranscription,
                RemoveQARating = shortcutKeys.RemoveQARating,
                RepoolTranscription = shortcutKeys.RepoolTranscription,
                ResetPanelSizes = shortcutKeys.ResetPanelSizes,
                RestartDictation = shortcutKeys.RestartDictation,
                RestorePersonalFiles = shortcutKeys.RestorePersonalFiles,
                Rewind = shortcutKeys.Rewind,
                Save = shortcutKeys.Save,
                SearchAppointmentsByAuthor = shortcutKeys.SearchAppointmentsByAuthor,
                SearchAppointmentsByOrderNumber = shortcutKeys.SearchAppointmentsByOrderNumber,
                SearchAppointmentsByPatient = shortcutKeys.SearchAppointmentsByPatient,
                SearchAssociateByFullName = shortcutKeys.SearchAssociateByFullName,
                SearchPatientsByFullName = shortcutKeys.SearchPatientsByFullName,
                SearchPatientsByID = shortcutKeys.SearchPatientsByID,
                SearchPatientsByName = shortcutKeys.SearchPatientsByName,
                SelectNextJob = shortcutKeys.SelectNextJob,
                SelectPreviousJob = shortcutKeys.SelectPreviousJob,
                SetDefaultZoomLevel = shortcutKeys.SetDefaultZoomLevel,
                SetPlaybackRate = shortcutKeys.SetPlaybackRate,
                SetPlaybackRateFaster = shortcutKeys.SetPlaybackRateFaster,
                SetPlaybackRateSlower = shortcutKeys.SetPlaybackRateSlower,
                SetPlaybackRateToNormal = shortcutKeys.SetPlaybackRateToNormal,
                SetVolume = shortcutKeys.SetVolume,
                SetVolumeLouder = shortcutKeys.SetVolumeLouder,
                SetVolumeSofter = shortcutKeys.SetVolumeSofter,
                ShowAutoText = shortcutKeys.ShowAutoText,
                ShowCharacterMap = shortcutKeys.ShowCharacterMap,
                ShowComments = shortcutKeys.ShowComments,
                ShowDiscreteData = shortcutKeys.ShowDiscreteData,
                ShowMTNotes = shortcutKeys.ShowMTNotes,
                ShowOptions = shortcutKeys.ShowOptions,
                ShowPool = shortcutKeys.ShowPool,
                ShowTranscriptionLog = shortcutKeys.ShowTranscriptionLog,
                SpellCheck = shortcutKeys.SpellCheck,
                Stop = shortcutKeys.Stop,
                UploadJobs = shortcutKeys.UploadJobs,
                ViewFeedback = shortcutKeys.ViewFeedback,
                ViewPriorTranscriptions = shortcutKeys.ViewPriorTranscriptions,
                LockTranscription = shortcutKeys.LockTranscription,
                MaximizeEditor = shortcutKeys.MaximizeEditor,
                StopDownloads = shortcutKeys.StopDownloads,
                Bold = shortcutKeys.Bold,
                Italic = shortcutKeys.Italic,
                Underline = shortcutKeys.Underline,
                Strike = shortcutKeys.Strike,
                Superscript = shortcutKeys.Superscript,
                Subscript = shortcutKeys.Subscript,
                RemoveFormat = shortcutKeys.RemoveFormat,
                NumberedList = shortcutKeys.NumberedList,
                BulletedList = shortcutKeys.BulletedList,
                Indent = shortcutKeys.Indent,
                Outdent = shortcutKeys.Outdent,
                AlignLeft = shortcutKeys.AlignLeft,
                AlignCenter = shortcutKeys.AlignCenter,
                AlignRight = shortcutKeys.AlignRight,
                AlignJustify = shortcutKeys.AlignJustify,
                ShowGlyphs = shortcutKeys.ShowGlyphs,
                SetFontFamily = shortcutKeys.SetFontFamily,
                SetFontSize = shortcutKeys.SetFontSize,
                SetStyle = shortcutKeys.SetStyle,
                SetTextColor = shortcutKeys.SetTextColor,
                SetBackgroundColor = shortcutKeys.SetBackgroundColor,
                SetZoomLevel = shortcutKeys.SetZoomLevel,
                InsertPageBreak = shortcutKeys.InsertPageBreak,
                InsertHorizontalRule = shortcutKeys.InsertHorizontalRule,
                EditWithWord = shortcutKeys.EditWithWord,
                InsertTable = shortcutKeys.InsertTable,
                ShowTableProperties = shortcutKeys.ShowTableProperties,
                DeleteTable = shortcutKeys.DeleteTable,
                ShowCellProperties = shortcutKeys.ShowCellProperties,
                DeleteRow = shortcutKeys.DeleteRow,
                InsertRowBefore = shortcutKeys.InsertRowBefore,
                InsertRowAfter = shortcutKeys.InsertRowAfter,
                DeleteColumn = shortcutKeys.DeleteColumn,
                InsertColumnBefore = shortcutKeys.InsertColumnBefore,
                InsertColumnAfter = shortcutKeys.InsertColumnAfter,
                DeleteCell = shortcutKeys.DeleteCell,
                MergeCell = shortcutKeys.MergeCell,
                MergeCellRight = shortcutKeys.MergeCellRight,
                MergeCellDown = shortcutKeys.MergeCellDown,
                SplitCellVertically = shortcutKeys.SplitCellVertically,
                SplitCellHorizontally = shortcutKeys.SplitCellHorizontally,
                InsertCellBefore = shortcutKeys.InsertCellBefore,
                InsertCellAfter = shortcutKeys.InsertCellAfter,
                ToggleScayt = shortcutKeys.ToggleScayt,
                SpellCheckOptions = shortcutKeys.SpellCheckOptions,
                ToggleCase = shortcutKeys.ToggleCase,
                DeletePreviousWord = shortcutKeys.DeletePreviousWord,
                DeleteNextWord = shortcutKeys.DeleteNextWord,
                Find = shortcutKeys.Find,
                Replace = shortcutKeys.Replace,
                SelectAll = shortcutKeys.SelectAll,
                Undo = shortcutKeys.Undo,
                Redo = shortcutKeys.Redo,
                Cut = shortcutKeys.Cut,
                Copy = shortcutKeys.Copy,
                Paste = shortcutKeys.Paste,
                ShowShortcutKeyList = shortcutKeys.ShowShortcutKeyList,
                AddSection = shortcutKeys.AddSection,
                AddSubsection = shortcutKeys.AddSubsection,
                MoveSectionUp = shortcutKeys.MoveSectionUp,
                MoveSectionContentUp = shortcutKeys.MoveSectionContentUp,
                MoveSectionDown = shortcutKeys.MoveSectionDown,
                MoveSectionContentDown = shortcutKeys.MoveSectionContentDown,
                RemoveSection = shortcutKeys.RemoveSection,
                RemoveSectionContents = shortcutKeys.RemoveSectionContents,
                SectionProperties = shortcutKeys.SectionProperties,
                PromoteSection = shortcutKeys.PromoteSection,
                DemoteSection = shortcutKeys.DemoteSection,
                AttachVoiceCursorToEditCursor = shortcutKeys.AttachVoiceCursorToEditCursor,
                MoveVoiceToEditCursor = shortcutKeys.MoveVoiceToEditCursor,
                SplitTranscription = shortcutKeys.SplitTranscription,
                ToggleCorrectionPlayback = shortcutKeys.ToggleCorrectionPlayback,
                RemoveContentAfterCursor = shortcutKeys.RemoveContentAfterCursor,
                FindExistingTranscription = shortcutKeys.FindExistingTranscription,
                JumpToAppointmentDate = shortcutKeys.JumpToAppointmentDate,
                JumpToAssociates = shortcutKeys.JumpToAssociates,
                JumpToAuthor = shortcutKeys.JumpToAuthor,
                JumpToBirthDate = shortcutKeys.JumpToBirthDate,
                JumpToComments = shortcutKeys.JumpToComments,
                JumpToCommentTags = shortcutKeys.JumpToCommentTags,
                JumpToDocumentType = shortcutKeys.JumpToDocumentType,
                JumpToEditor = shortcutKeys.JumpToEditor,
                JumpToGender = shortcutKeys.JumpToGender,
                JumpToLocation = shortcutKeys.JumpToLocation,
                JumpToOrderNumber = shortcutKeys.JumpToOrderNumber,
                JumpToPatientID = shortcutKeys.JumpToPatientID,
                JumpToPatientLetter = shortcutKeys.JumpToPatientLetter,
                JumpToPatientName = shortcutKeys.JumpToPatientName,
                JumpToRatings = shortcutKeys.JumpToRatings,
                JumpToSignatures = shortcutKeys.JumpToSignatures,
                JumpToUserField1 = shortcutKeys.JumpToUserField1,
                JumpToUserField2 = shortcutKeys.JumpToUserField2,
                JumpToUserField3 = shortcutKeys.JumpToUserField3,
                JumpToUserField4 = shortcutKeys.JumpToUserField4,
                JumpToUserField5 = shortcutKeys.JumpToUserField5,
                FixEditorLag = shortcutKeys.FixEditorLag,
                GoToStart = shortcutKeys.GoToStart,
                GoToEnd = shortcutKeys.GoToEnd,
                ShowDictationDetails = shortcutKeys.ShowDictationDetails
            };
        }

        /// <summary>
        /// The lesson's Name and Topic become LessonName and LessonTopic. Number and FilePath are
        /// copied as they are.
        /// </summary>
        public static TrainingLessonViewModel CreateTrainingLessonViewModel(Lesson lesson)
        {
            return new TrainingLessonViewModel
            {
                LessonName = lesson.Name,
                LessonTopic = lesson.Topic,
                Number = lesson.Number,
                FilePath = lesson.FilePath
            };
        }

        /// <summary>
        /// The lessons are projected lazily, but the ObservableCollection constructor enumerates
        /// them once here. The program's Id is stored as a string.
        /// </summary>
        public static TrainingProgramViewModel CreateTrainingProgramViewModel(Program program)
        {
            // The lessons keep the order in which the program lists them.
            var trainingLessonVMs = program.Lessons.Select(i => CreateTrainingLessonViewModel(i));

            return new TrainingProgramViewModel
            {
                Id = program.Id.ToString(),
                Name = program.Name,
                TrainingLessons = new ObservableCollection<TrainingLessonViewModel>(trainingLessonVMs)
            };
        }

        /// <summary>
        /// IsConfigured is set once, here, from IsConfigurationValid. This method does not
        /// recompute it later.
        /// </summary>
        public static FootPedalViewModel CreateFootPedalViewModel(this Solridex.FootPedals.Device device)
        {
            return new FootPedalViewModel
            {
                Id = device.Id,
                Name = device.Name,
                Device = device,
                IsConfigured = device.IsConfigurationValid()
            };
        }

        /// <summary>
        /// Copies the six auto-text options one to one.
        /// </summary>
        public static AutoTextSettingsViewModel CreateAutoTextSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.AutoTextSettings autoTextSettings)
        {
            return new AutoTextSettingsViewModel
            {
                AutomaticallyExpand = autoTextSettings.AutomaticallyExpand,
                JumpToNextBracket = autoTextSettings.JumpToNextBracket,
                SetCursorToStart = autoTextSettings.SetCursorToStart,
                ShowAutoTextInComments = autoTextSettings.ShowAutoTextInComments,
                UseAllAutoTextAsCannedComments = autoTextSettings.UseAllAutoTextAsCannedComments,
                UseDoubleSpaceAfterSentence = autoTextSettings.UseDoubleSpaceAfterSentence
            };
        }

        /// <summary>
        /// Copies the twelve stored assignments as they are, without resolving them into actions.
        /// CreateFunctionKeysViewModel is the mapping that resolves them.
        /// </summary>
        public static FunctionKeyAssignmentsViewModel CreateFunctionKeyAssignmentsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.FunctionKeyAssignments functionKeyAssignments)
        {
            return new FunctionKeyAssignmentsViewModel
            {
                F1 = functionKeyAssignments.F1,
                F2 = functionKeyAssignments.F2,
                F3 = functionKeyAssignments.F3,
                F4 = functionKeyAssignments.F4,
                F5 = functionKeyAssignments.F5,
                F6 = functionKeyAssignments.F6,
                F7 = functionKeyAssignments.F7,
                F8 = functionKeyAssignments.F8,
                F9 = functionKeyAssignments.F9,
                F10 = functionKeyAssignments.F10,
                F11 = functionKeyAssignments.F11,
                F12 = functionKeyAssignments.F12
            };
        }

        /// <summary>
        /// Copies an MT note setting's Id, IsHidden flag and LastUpdate.
        /// </summary>
        public static MTNoteSettingsViewModel CreateMTNoteSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings mtNoteSettings)
        {
            return new MTNoteSettingsViewModel
            {
                Id = mtNoteSettings.Id,
                IsHidden = mtNoteSettings.IsHidden,
                LastUpdate = mtNoteSettings.LastUpdate
            };
        }

        /// <summary>
        /// Copies each playback option one to one. The intervals stay in seconds, and rate and
        /// volume get no default here, unlike in the per-author settings.
        /// </summary>
        public static PlaybackSettingsViewModel CreatePlaybackSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings playbackSettings)
        {
            return new PlaybackSettingsViewModel
            {
                AttachVoiceCursorOnJumpToIndex = playbackSettings.AttachVoiceCursorOnJumpToIndex,
                AttachVoiceCursorOnPlay = playbackSettings.AttachVoiceCursorOnPlay,
                AttachVoiceCursorOnRewindAndFastForward = playbackSettings.AttachVoiceCursorOnRewindAndFastForward,
                AudioPlayerPath = playbackSettings.AudioPlayerPath,
                AudioPlayerType = playbackSettings.AudioPlayerType,
                ContinuePlaybackAfterRewindOrForward = playbackSettings.ContinuePlaybackAfterRewindOrForward,
                FastForwardIntervalInSeconds = playbackSettings.FastForwardIntervalInSeconds,
                PauseIntervalInSeconds = playbackSettings.PauseIntervalInSeconds,
                Rate = playbackSettings.Rate,
                RememberVolumeAndRateByAuthor = playbackSettings.RememberVolumeAndRateByAuthor,
                RewindIntervalInSeconds = playbackSettings.RewindIntervalInSeconds,
                SeparatePlayAndPause = playbackSettings.SeparatePlayAndPause,
                VoiceCursorColor = playbackSettings.VoiceCursorColor,
                Volume = playbackSettings.Volume,
                WavePlayerType = playbackSettings.WavePlayerType
            };
        }

        public static AuthorPlaybackSettingsViewModel CreateAuthorPlaybackSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings authorPlaybackSettings)
        {
            // A missing rate or volume becomes 1.0. For example, an author with Volume 0.8 stored
            // and no Rate gets Rate 1.0 and Volume 0.8.
            return new AuthorPlaybackSettingsViewModel
            {
                Author = authorPlaybackSettings.Author,
                Rate = authorPlaybackSettings.Rate ?? 1.0M,
                Volume = authorPlaybackSettings.Volume ?? 1.0M
            };
        }

        /// <summary>
        /// Copies the two problem-list options.
        /// </summary>
        public static ProblemListSettingsViewModel CreateProblemListSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings problemListSettings)
        {
            return new ProblemListSettingsViewModel
            {
                AutomaticallyInvalidate = problemListSettings.AutomaticallyInvalidate,
                AutomaticallySpellCheck = problemListSettings.AutomaticallySpellCheck
            };
        }

        /// <summary>
        /// Copies each prompt option one to one, including the time limit in seconds for unfinished
        /// dictation.
        /// </summary>
        public static PromptSettingsViewModel CreatePromptSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings promptSettings)
        {
            return new PromptSettingsViewModel
            {
                AppointmentDateAfterDictationDate = promptSettings.AppointmentDateAfterDictationDate,
                AuthorFieldChanged = promptSettings.AuthorFieldChanged,
                DictationNotFinishedPlaying = promptSettings.DictationNotFinishedPlaying,
                DictationNotFinishedPlayingTimeInSeconds = promptSettings.DictationNotFinishedPlayingTimeInSeconds,
                HighPriorityJobRecieved = promptSettings.HighPriorityJobRecieved,
                MarkForQA = promptSettings.MarkForQA,
                MarkForQAForCommentsOrCommentTags = promptSettings.MarkForQAForCommentsOrCommentTags,
                QueueIsEmptyAndNewWorkExists = promptSettings.QueueIsEmptyAndNewWorkExists,
                ShowShutdownConfirmation = promptSettings.ShowShutdownConfirmation,
                UnselectedJobRemovedFromPool = promptSettings.UnselectedJobRemovedFromPool
            };
        }

        /// <summary>
        /// A null IsMaximized becomes false. The size and position values are copied as they are,
        /// with no default.
        /// </summary>
        public static QAFeedbackSettingsViewModel CreateQAFeedbackSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings feedbackSettings)
        {
            return new QAFeedbackSettingsViewModel
            {
                Height = feedbackSettings.Height,
                Width = feedbackSettings.Width,
                IsMaximized = feedbackSettings.IsMaximized ?? false,
                Left = feedbackSettings.Left,
                Top = feedbackSettings.Top
            };
        }

        /// <summary>
        /// Copies the six search options one to one.
        /// </summary>
        public static SearchSettingsViewModel CreateSearchSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings searchSettings)
        {
            return new SearchSettingsViewModel
            {
                AutoLoadFirstAppointment = searchSettings.AutoLoadFirstAppointment,
                ShowSinglePatientArtifactFromAuthorListing = searchSettings.ShowSinglePatientArtifactFromAuthorListing,
                SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = searchSettings.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel,
                SearchForPatientRelatedArtifactsOnLoadAtQALevel = searchSettings.SearchForPatientRelatedArtifactsOnLoadAtQALevel,
                ShowSinglePatientRelatedArtifacts = searchSettings.ShowSinglePatientRelatedArtifacts,
                ShowSinglePatientForPartialMatch = searchSettings.ShowSinglePatientForPartialMatch
            };
        }

        /// <summary>
        /// Copies each shortcut's selected flag, the expanded state of each section, and the
        /// Shortcuts, FontSize and ShowFavorites values. As with CreateShortcutKeysViewModel, a new
        /// shortcut needs a line here too.
        /// </summary>
        public static ShortcutSettingsViewModel CreateShortcutSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings shortcutSettings)
        {
            return new ShortcutSettingsViewModel
            {
                AddAuthenticatorSelected = shortcutSettings.AddAuthenticatorSelected,
                AddCCSelected = shortcutSettings.AddCCSelected,
                AddCommentTagSelected = shortcutSettings.AddCommentTagSelected,
                AdditionalOptionsSectionExpanded = shortcutSettings.AdditionalOptionsSectionExpanded,
                AddQARatingSelected = shortcutSettings.AddQARatingSelected,
                AddSectionSelected = shortcutSettings.AddSectionSelected,
                AddSubsectionSelected = shortcutSettings.AddSubsectionSelected,
                AlignCenterSelected = shortcutSettings.AlignCenterSelected,
                AlignJustifySelected = shortcutSettings.AlignJustifySelected,
                AlignLeftSelected = shortcutSettings.AlignLeftSelected,
                AlignRightSelected = shortcutSettings.AlignRightSelected,
                AppendByTIDSelected = shortcutSettings.AppendByTIDSelected,
                AttachVoiceCursorToEditCursorSelected = shortcutSettings.AttachVoiceCursorToEditCursorSelected,
                BackupPersonalFilesSelected = shortcutSettings.BackupPersonalFilesSelected,
                BoldSelected = shortcutSettings.BoldSelected,
                BulletedListSelected = shortcutSettings.BulletedListSelected,
                ClearCommentsSelected = shortcutSettings.ClearCommentsSelected,
                ClearDictationIndexSelected = shortcutSettings.ClearDictationIndexSelected,
                ClearRemainingFieldsSelected = shortcutSettings.ClearRemainingFieldsSelected,
                CompleteTranscriptionSelected = shortcutSettings.CompleteTranscriptionSelected,
                CopyDictationAndHeaderSelected = shortcutSettings.CopyDictationAndHeaderSelected,
                CopyDictationSelected = shortcutSettings.CopyDictationSelected,
                CopySelected = shortcutSettings.CopySelected,
                CopyTranscriptionSelected = shortcutSettings.CopyTranscriptionSelected,
                CreatePatientAssociateSelected = shortcutSettings.CreatePatientAssociateSelected,
                CutSelected = shortcutSettings.CutSelected,
                DecreaseZoomLevelSelected = shortcutSettings.DecreaseZoomLevelSelected,
                DeleteAuthenticatorSelected = shortcutSettings.DeleteAuthenticatorSelected,
                DeleteCCSelected = shortcutSettings.DeleteCCSelected,
                DeleteCellSelected = shortcutSettings.DeleteCellSelected,
                DeleteColumnSelected = shortcutSettings.DeleteColumnSelected,
                DeleteCommentTagSelected = shortcutSettings.DeleteCommentTagSelected,
                DeleteDiscreteDataSelected = shortcutSettings.DeleteDiscreteDataSelected,
                DeleteNextWordSelected = shortcutSettings.DeleteNextWordSelected,
                DeletePreviousWordSelected = shortcutSettings.DeletePreviousWordSelected,
                DeleteRowSelected = shortcutSettings.DeleteRowSelected,
                DeleteTableSelected = shortcutSettings.DeleteTableSelected,
                DemoteSectionSelected = shortcutSettings.DemoteSectionSelected,
                DisableShortcutsforRepoolAndInvalidate = shortcutSettings.DisableShortcutsforRepoolAndInvalidate,
                DownloadNextJobSelected = shortcutSettings.DownloadNextJobSelected,
                EditCCSelected = shortcutSettings.EditCCSelected,
                EditDiscreteDataSelected = shortcutSettings.EditDiscreteDataSelected,
                EditingSectionExpanded = shortcutSettings.EditingSectionExpanded,
                EditPatientSelected = shortcutSettings.EditPatientSelected,
                EditProblemListSelected = shortcutSettings.EditProblemListSelected,
                EditWithWordSelected = shortcutSettings.EditWithWordSelected,
                ExitSelected = shortcutSettings.ExitSelected,
                ExplorePersonalFilesSelected = shortcutSettings.ExplorePersonalFilesSelected,
                FastForwardSelected = shortcutSettings.FastForwardSelected,
                FindSelected = shortcutSettings.FindSelected,
                FormattingSectionExpanded = shortcutSettings.FormattingSectionExpanded,
                GetCharacterCountSelected = shortcutSettings.GetCharacterCountSelected,
                GetDictationTemplatesSelected = shortcutSettings.GetDictationTemplatesSelected,
                GetDocumentTemplatesSelected = shortcutSettings.GetDocumentTemplatesSelected,
                IncreaseZoomLevelSelected = shortcutSettings.IncreaseZoomLevelSelected,
                IndentSelected = shortcutSettings.IndentSelected,
                InsertAuthorSelected = shortcutSettings.InsertAuthorSelected,
                InsertAutoTextSelected = shortcutSettings.InsertAutoTextSelected,
                InsertCannedCommentSelected = shortcutSettings.InsertCannedCommentSelected,
                InsertCellAfterSelected = shortcutSettings.InsertCellAfterSelected,
                InsertCellBeforeSelected = shortcutSettings.InsertCellBeforeSelected,
                InsertColumnAfterSelected = shortcutSettings.InsertColumnAfterSelected,
                InsertColumnBeforeSelected = shortcutSettings.InsertColumnBeforeSelected,
                InsertDictationIndexSelected = shortcutSettings.InsertDictationIndexSelected,
                InsertHorizontalRuleSelected = shortcutSettings.InsertHorizontalRuleSelected,
                InsertPageBreakSelected = shortcutSettings.InsertPageBreakSelected,
                InsertProblemListSelected = shortcutSettings.InsertProblemListSelected,
                InsertRowAfterSelected = shortcutSettings.InsertRowAfterSelected,
                InsertRowBeforeSelected = shortcutSettings.InsertRowBeforeSelected,
                InsertTableSelected = shortcutSettings.InsertTableSelected,
                InsertToWhomSelected = shortcutSettings.InsertToWhomSelected,
                InvalidateTranscriptionSelected = shortcutSettings.InvalidateTranscriptionSelected,
                ItalicSelected = shortcutSettings.ItalicSelected,
                JumpSectionExpanded = shortcutSettings.JumpSectionExpanded,
                JumpSelected = shortcutSettings.JumpSelected,
                JumpToAppointmentDateSelected = shortcutSettings.JumpToAppointmentDateSelected,
                JumpToAssociatesSelected = shortcutSettings.JumpToAssociatesSelected,
                JumpToAuthorSelected = shortcutSettings.JumpToAuthorSelected,
                JumpToBirthDateSelected = shortcutSettings.JumpToBirthDateSelected,
                JumpToCommentsSelected = shortcutSettings.JumpToCommentsSelected,
                JumpToCommentTagsSelected = shortcutSettings.JumpToCommentTagsSelected,
                JumpToDictationIndexSelected = shortcutSettings.JumpToDictationIndexSelected,
                JumpToDocumentTypeSelected = shortcutSettings.JumpToDocumentTypeSelected,
                JumpToEditorSelected = shortcutSettings.JumpToEditorSelected,
                JumpToGenderSelected = shortcutSettings.JumpToGenderSelected,
                JumpToLocationSelected = shortcutSettings.JumpToLocationSelected,
                JumpToNextFieldSelected = shortcutSettings.JumpToNextFieldSelected,
                JumpToOrderNumberSelected = shortcutSettings.JumpToOrderNumberSelected,
                JumpToPatientIDSelected = shortcutSettings.JumpToPatientIDSelected,
                JumpToPatientLetterSelected = shortcutSettings.JumpToPatientLetterSelected,
                JumpToPatientNameSelected = shortcutSettings.JumpToPatientNameSelected,
                JumpToRatingsSelected = shortcutSettings.JumpToRatingsSelected,
                JumpToSignaturesSelected = shortcutSettings.JumpToSignaturesSelected,
                JumpToUserField1Selected = shortcutSettings.JumpToUserField1Selected,
                JumpToUserField2Selected = shortcutSettings.JumpToUserField2Selected,
                JumpToUserField3Selected = shortcutSettings.JumpToUserField3Selected,
                JumpToUserField4Selected = shortcutSettings.JumpToUserField4Selected,
                JumpToUserField5Selected = shortcutSettings.JumpToUserField5Selected,
                ListDocumentTypesByDescriptionChangedSelected = shortcutSettings.ListDocumentTypesByDescriptionChangedSelected,
                LockTranscriptionSelected = shortcutSettings.LockTranscriptionSelected,
                MakeAssociatePrimarySelected = shortcutSettings.MakeAssociatePrimarySelected,
                MarkDictationIndexSelected = shortcutSettings.MarkDictationIndexSelected,
                MarkForQASelected = shortcutSettings.MarkForQASelected,
                MarkForReviewSelected = shortcutSettings.MarkForReviewSelected,
                MaximizeEditorSelected = shortcutSettings.MaximizeEditorSelected,
                MergeCellDownSelected = shortcutSettings.MergeCellDownSelected,
                MergeCellRightSelected = shortcutSettings.MergeCellRightSelected,
                MergeCellSelected = shortcutSettings.MergeCellSelected,
                MoveAuthenticatorDownSelected = shortcutSettings.MoveAuthenticatorDownSelected,
                MoveAuthenticatorUpSelected = shortcutSettings.MoveAuthenticatorUpSelected,
                MoveSectionContentDownSelected = shortcutSettings.MoveSectionContentDownSelected,
                MoveSectionContentUpSelected = shortcutSettings.MoveSectionContentUpSelected,
                MoveSectionDownSelected = shortcutSettings.MoveSectionDownSelected,
                MoveSectionUpSelected = shortcutSettings.MoveSectionUpSelected,
                MoveToBottomOfReportOrSectionSelected = shortcutSettings.MoveToBottomOfReportOrSectionSelected,
                MoveToEndOfLineSelected = shortcutSettings.MoveToEndOfLineSelected,
                MoveToNextParagraphSelected = shortcutSettings.MoveToNextParagraphSelected,
                MoveToNextWordSelected = shortcutSettings.MoveToNextWordSelected,
                MoveToPreviousParagraphSelected = shortcutSettings.MoveToPreviousParagraphSelected,
                MoveToPreviousWordSelected = shortcutSettings.MoveToPreviousWordSelected,
                MoveToStartOfLineSelected = shortcutSettings.MoveToStartOfLineSelected,
                MoveToTopOfReportOrSectionSelected = shortcutSettings.MoveToTopOfReportOrSectionSelected,
                MoveVoiceToEditCursorSelected = shortcutSettings.MoveVoiceToEditCursorSelected,
                NavigationSectionExpanded = shortcutSettings.NavigationSectionExpanded,
                NewTranscriptionSelected = shortcutSettings.NewTranscriptionSelected,
                NumberedListSelected = shortcutSettings.NumberedListSelected,
                OutdentSelected = shortcutSettings.OutdentSelected,
                PasteSelected = shortcutSettings.PasteSelected,
                PauseSelected = shortcutSettings.PauseSelected,
                PlaybackSectionExpanded = shortcutSettings.PlaybackSectionExpanded,
                PlaySelected = shortcutSettings.PlaySelected,
                PreviewTranscriptionSelected = shortcutSettings.PreviewTranscriptionSelected,
                PromoteSectionSelected = shortcutSettings.PromoteSectionSelected,
                RedoSelected = shortcutSettings.RedoSelected,
                RemoveContentAfterCursorSelected = shortcutSettings.RemoveContentAfterCursorSelected,
                RemoveFormatSelected = shortcutSettings.RemoveFormatSelected,
                RemoveQARatingSelected = shortcutSettings.RemoveQARatingSelected,
                RemoveSectionContentsSelected = shortcutSettings.RemoveSectionContentsSelected,
                RemoveSectionSelected = shortcutSettings.RemoveSectionSelected,
                ReplaceSelected = shortcutSettings.ReplaceSelected,
                RepoolTranscriptionSelected = shortcutSettings.RepoolTranscriptionSelected,
                ResetPanelSizesSelected = shortcutSettings.ResetPanelSizesSelected,
                RestartDictationSelected = shortcutSettings.RestartDictationSelected,
                RestorePersonalFilesSelected = shortcutSettings.RestorePersonalFilesSelected,
                RewindSelected = shortcutSettings.RewindSelected,
                SaveSelected = shortcutSettings.SaveSelected,
                ScrollToBottomOfReportSelected = shortcutSettings.ScrollToBottomOfReportSelected,
                ScrollToTopOfReportSelected = shortcutSettings.ScrollToTopOfReportSelected,
                SearchAppointmentsByAuthorSelected = shortcutSettings.SearchAppointmentsByAuthorSelected,
                SearchAppointmentsByOrderNumberSelected = shortcutSettings.SearchAppointmentsByOrderNumberSelected,
                SearchAppointmentsByPatientSelected = shortcutSettings.SearchAppointmentsByPatientSelected,
                SearchAssociateByFullNameSelected = shortcutSettings.SearchAssociateByFullNameSelected,
                SearchPatientsByFullNameSelected = shortcutSettings.SearchPatientsByFullNameSelected,
                SearchPatientsByIDSelected = shortcutSettings.SearchPatientsByIDSelected,
                SearchPatientsByNameSelected = shortcutSettings.SearchPatientsByNameSelected,
                SectionPropertiesSelected = shortcutSettings.SectionPropertiesSelected,
                SelectAllSelected = shortcutSettings.SelectAllSelected,
                SelectEndOfLineSelected = shortcutSettings.SelectEndOfLineSelected,
                SelectNextJobSelected = shortcutSettings.SelectNextJobSelected,
                SelectNextParagraphSelected = shortcutSettings.SelectNextParagraphSelected,
                SelectNextWordSelected = shortcutSettings.SelectNextWordSelected,
                SelectPreviousJobSelected = shortcutSettings.SelectPreviousJobSelected,
                SelectPreviousParagraphSelected = shortcutSettings.SelectPreviousParagraphSelected,
                SelectPreviousWordSelected = shortcutSettings.SelectPreviousWordSelected,
                SelectStartOfLineSelected = shortcutSettings.SelectStartOfLineSelected,
                SetBackgroundColorSelected = shortcutSettings.SetBackgroundColorSelected,
                SetDefaultZoomLevelSelected = shortcutSettings.SetDefaultZoomLevelSelected,
                SetFontFamilySelected = shortcutSettings.SetFontFamilySelected,
                SetFontSizeSelected = shortcutSettings.SetFontSizeSelected,
                SetPlaybackRateFasterSelected = shortcutSettings.SetPlaybackRateFasterSelected,
                SetPlaybackRateSelected = shortcutSettings.SetPlaybackRateSelected,
                SetPlaybackRateSlowerSelected = shortcutSettings.SetPlaybackRateSlowerSelected,
                SetPlaybackRateToNormalSelected = shortcutSettings.SetPlaybackRateToNormalSelected,
                SetStyleSelected = shortcutSettings.SetStyleSelected,
                SetTextColorSelected = shortcutSettings.SetTextColorSelected,
                SetVolumeLouderSelected = shortcutSettings.SetVolumeLouderSelected,
                SetVolumeSelected = shortcutSettings.SetVolumeSelected,
                SetVolumeSofterSelected = shortcutSettings.SetVolumeSofterSelected,
                SetZoomLevelSelected = shortcutSettings.SetZoomLevelSelected,
                ShowAutoTextSelected = shortcutSettings.ShowAutoTextSelected,
                ShowCellPropertiesSelected = shortcutSettings.ShowCellPropertiesSelected,
                ShowCharacterMapSelected = shortcutSettings.ShowCharacterMapSelected,
                ShowCommentsSelected = shortcutSettings.ShowCommentsSelected,
                ShowDiscreteDataSelected = shortcutSettings.ShowDiscreteDataSelected,
                ShowGlyphsSelected = shortcutSettings.ShowGlyphsSelected,
                ShowMTNotesSelected = shortcutSettings.ShowMTNotesSelected,
                ShowOptionsSelected = shortcutSettings.ShowOptionsSelected,
                ShowPoolSelected = shortcutSettings.ShowPoolSelected,
                ShowShortcutKeyListSelected = shortcutSettings.ShowShortcutKeyListSelected,
                ShowTablePropertiesSelected = shortcutSettings.ShowTablePropertiesSelected,
                ShowTranscriptionLogSelected = shortcutSettings.ShowTranscriptionLogSelected,
                SpellCheckOptionsSelected = shortcutSettings.SpellCheckOptionsSelected,
                SpellCheckSelected = shortcutSettings.SpellCheckSelected,
                SplitCellHorizontallySelected = shortcutSettings.SplitCellHorizontallySelected,
                SplitCellVerticallySelected = shortcutSettings.SplitCellVerticallySelected,
                SplitTranscriptionSelected = shortcutSettings.SplitTranscriptionSelected,
                StopDownloadsSelected = shortcutSettings.StopDownloadsSelected,
                StopSelected = shortcutSettings.StopSelected,
                StrikeSelected = shortcutSettings.StrikeSelected,
                SubscriptSelected = shortcutSettings.SubscriptSelected,
                SuperscriptSelected = shortcutSettings.SuperscriptSelected,
                ToggleCaseSelected = shortcutSettings.ToggleCaseSelected,
                ToggleCorrectionPlaybackSelected = shortcutSettings.ToggleCorrectionPlaybackSelected,
                ToggleScaytSelected = shortcutSettings.ToggleScaytSelected,
                UnderlineSelected = shortcutSettings.UnderlineSelected,
                UndoSelected = shortcutSettings.UndoSelected,
                UploadJobsSelected = shortcutSettings.UploadJobsSelected,
                ViewFeedbackSelected = shortcutSettings.ViewFeedbackSelected,
                ViewPriorTranscriptionsSelected = shortcutSettings.ViewPriorTranscriptionsSelected,
                FixEditorLagSelected = shortcutSettings.FixEditorLagSelected,
                GoToStartSelected = shortcutSettings.GoToStartSelected,
                GoToEndSelected = shortcutSettings.GoToEndSelected,
                ShowDictationDetailsSelected = shortcutSettings.ShowDictationDetailsSelected,
                Shortcuts = shortcutSettings.Shortcuts,
                FontSize = shortcutSettings.FontSize,
                ShowFavorites = shortcutSettings.ShowFavorites
            };
        }

        /// <summary>
        /// Copies the two spellcheck options of the user settings. These are separate from the
        /// editor's spellcheck settings, which CreateEditorSpellcheckSettingsViewModel maps.
        /// </summary>
        public static SpellcheckSettingsViewModel CreateSpellcheckSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.SpellcheckSettings spellcheckSettings)
        {
            return new SpellcheckSettingsViewModel
            {
                CapitalizeFirstLetterOfSentence = spellcheckSettings.CapitalizeFirstLetterOfSentence,
                SpellcheckAsYouType = spellcheckSettings.SpellcheckAsYouType
            };
        }

        /// <summary>
        /// Copies the five toolbar visibility flags.
        /// </summary>
        public static ToolBarConfigurationViewModel CreateToolbarConfigurationViewModel(Solridex.InScribe.Subsystems.Settings.Entities.ToolBarConfiguration toolbarConfiguration)
        {
            return new ToolBarConfigurationViewModel
            {
                ShowDemographics = toolbarConfiguration.ShowDemographics,
                ShowEditor = toolbarConfiguration.ShowEditor,
                ShowLists = toolbarConfiguration.ShowLists,
                ShowRatings = toolbarConfiguration.ShowRatings,
                ShowStatusBar = toolbarConfiguration.ShowStatusBar
            };
        }

        /// <summary>
        /// A null IsMaximized becomes false. Every position, size, panel width and column width is
        /// copied as it is.
        /// </summary>
        public static WindowConfigurationViewModel CreateWindowConfigurationViewModel(Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration windowConfiguration)
        {
            return new WindowConfigurationViewModel
            {
                Left = windowConfiguration.Left,
                Top = windowConfiguration.Top,
                Height = windowConfiguration.Height,
                Width = windowConfiguration.Width,
                IsMaximized = windowConfiguration.IsMaximized ?? false,
                ShowDiscreteData = windowConfiguration.ShowDiscreteData,
                MaximizeEditor = windowConfiguration.MaximizeEditor,
                DemographicsColumnWidth = windowConfiguration.DemographicsColumnWidth,
                DemographicsLabelsColumnWidth = windowConfiguration.DemographicsLabelsColumnWidth,
                AvailableJobsHeight = windowConfiguration.AvailableJobsHeight,
                AdditionalPanelsHeight = windowConfiguration.AdditionalPanelsHeight,
                OrdersPanelHeight = windowConfiguration.OrdersPanelHeight,
                AssociatesPanelWidth = windowConfiguration.AssociatesPanelWidth,
                AuthorizersPanelWidth = windowConfiguration.AuthorizersPanelWidth,
                CommentTagsPanelWidth = windowConfiguration.CommentTagsPanelWidth,
                CommentsPanelWidth = windowConfiguration.CommentsPanelWidth,
                PriorityColumnWidth = windowConfiguration.PriorityColumnWidth,
                TIDColumnWidth = windowConfiguration.TIDColumnWidth,
                ClientColumnWidth = windowConfiguration.ClientColumnWidth,
                DocumentTypeColumnWidth = windowConfiguration.DocumentTypeColumnWidth,
                AuthorColumnWidth = windowConfiguration.AuthorColumnWidth,
                LocationColumnWidth = windowConfiguration.LocationColumnWidth,
                DateDictatedColumnWidth = windowConfiguration.DateDictatedColumnWidth,
                DictationLengthColumnWidth = windowConfiguration.DictationLengthColumnWidth,
                DueDateColumnWidth = windowConfiguration.DueDateColumnWidth,
                StatusColumnWidth = windowConfiguration.StatusColumnWidth,
                LessonNameColumnWidth = windowConfiguration.LessonNameColumnWidth,
                LessonTopicColumnWidth = windowConfiguration.LessonTopicColumnWidth,
                DateQueuedColumnWidth = windowConfiguration.DateQueuedColumnWidth
            };
        }

        /// <summary>
        /// Copies the two associate options.
        /// </summary>
        public static AssociateSettingsViewModel CreateAssociateSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.AssociateSettings associateSettings)
        {
            return new AssociateSettingsViewModel
            {
                AutoSearchOnNewCopy = associateSettings.AutoSearchOnNewCopy,
                PunctuateGreeting = associateSettings.PunctuateGreeting
            };
        }

        /// <summary>
        /// Copies the prior-transcription filter options and the window's position, size and
        /// maximized state one to one.
        /// </summary>
        public static PriorTranscriptionsSettingsViewModel CreatePriorTranscriptionsSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.PriorTranscriptionsSettings priorTranscriptionsSettings)
        {
            return new PriorTranscriptionsSettingsViewModel
            {
                ByAuthor = priorTranscriptionsSettings.ByAuthor,
                ByDocumentType = priorTranscriptionsSettings.ByDocumentType,
                ByPatient = priorTranscriptionsSettings.ByPatient,
                ViewWithTemplate = priorTranscriptionsSettings.ViewWithTemplate,
                Height = priorTranscriptionsSettings.Height,
                IsMaximized = priorTranscriptionsSettings.IsMaximized,
                Left = priorTranscriptionsSettings.Left,
                Top = priorTranscriptionsSettings.Top,
                Width = priorTranscriptionsSettings.Width,
                ViewInNewWindow = priorTranscriptionsSettings.ViewInNewWindow
            };
        }

        /// <summary>
        /// Copies the preview window's position, size and maximized state one to one.
        /// </summary>
        public static PreviewTranscriptionSettingsViewModel CreatePreviewTranscriptionSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.PreviewTranscriptionSettings previewTranscriptionsSettings)
        {
            return new PreviewTranscriptionSettingsViewModel
            {
                Height = previewTranscriptionsSettings.Height,
                IsMaximized = previewTranscriptionsSettings.IsMaximized,
                Left = previewTranscriptionsSettings.Left,
                Top = previewTranscriptionsSettings.Top,
                Width = previewTranscriptionsSettings.Width
            };
        }

        /// <summary>
        /// Each nested settings block becomes null when its source is null, so consumers must check
        /// each one. The list-valued settings are copied into new lists.
        /// </summary>
        public static UserSettingsViewModel CreateUserSettingsViewModel(Solridex.InScribe.Subsystems.Settings.Entities.User user)
        {
            // Each nested block goes through its own single-block Create method above, so a change
            // to one of those mappings also changes the user settings view model. The two list
            // settings become new List instances built from the projected items, in source order.
            return new UserSettingsViewModel
            {
                AutoCheckForNewDictations = user.AutoCheckForNewDictations,
                AutoCheckForNewDictationsDuration = user.AutoCheckForNewDictationsDuration,
                AutomaticallyFillTemplateFields = user.AutomaticallyFillTemplateFields,
                AutoSaveJob = user.AutoSaveJob,
                AutoSaveJobDuration = user.AutoSaveJobDuration,
                AutoTextSettings = user.AutoTextSettings != null ? CreateAutoTextSettingsViewModel(user.AutoTextSettings) : null,
                BenchmarkPassword = user.BenchmarkPassword,
                BenchmarkUserName = user.BenchmarkUserName,
                UseOrdersTab = user.UseOrdersTab,
                ControlLeftMovesToBeginningOfPriorWord = user.ControlLeftMovesToBeginningOfPriorWord,
                ControlRightMovesToTheBeginningOfNextWord = user.ControlRightMovesToTheBeginningOfNextWord,
                DisplayJavaScriptErrors = user.DisplayJavaScriptErrors,
                ExportPHIFromLog = user.ExportPHIFromLog,
                FocusedControlLabelColor = user.FocusedControlLabelColor,
                FunctionKeyAssignments = user.FunctionKeyAssignments != null ? CreateFunctionKeyAssignmentsViewModel(user.FunctionKeyAssignments) : null,
                GetDocumentTemplateOnLocationChange = user.GetDocumentTemplateOnLocationChange,
                ProcessBracketedFieldsAfterInsertingDictationTemplate = user.ProcessBracketedFieldsAfterInsertingDictationTemplate,
                Id = user.Id,
                MTNotesSettings = user.MTNotesSettings != null ? new List<MTNoteSettingsViewModel>(user.MTNotesSettings.Select(i => CreateMTNoteSettingsViewModel(i))) : null,
                PlaybackSettings = user.PlaybackSettings != null ? CreatePlaybackSettingsViewModel(user.PlaybackSettings) : null,
                PlaybackSettingsForAuthors = user.PlaybackSettingsForAuthors != null ? new List<AuthorPlaybackSettingsViewModel>(user.PlaybackSettingsForAuthors.Select(i => CreateAuthorPlaybackSettingsViewModel(i))) : null,
                ProblemListSettings = user.ProblemListSettings != null ? CreateProblemListSettingsViewModel(user.ProblemListSettings) : null,
                PromptSettings = user.PromptSettings != null ? CreatePromptSettingsViewModel(user.PromptSettings) : null,
                QAFeedbackSettings = user.QAFeedbackSettings != null ? CreateQAFeedbackSettingsViewModel(user.QAFeedbackSettings) : null,
                SearchSettings = user.SearchSettings != null ? CreateSearchSettingsViewModel(user.SearchSettings) : null,
                ShortcutSettings = user.ShortcutSettings != null ? CreateShortcutSettingsViewModel(user.ShortcutSettings) : null,
                ShowCharacterCountOnComplete = user.ShowCharacterCountOnComplete,
                ShowDocumentTypesByDescription = user.ShowDocumentTypesByDescription,
                ResizeListPanelsOnFocus = user.ResizeListPanelsOnFocus,
                HidePoolCount = user.HidePoolCount,
                SpellcheckSettings = user.SpellcheckSettings != null ? CreateSpellcheckSettingsViewModel(user.SpellcheckSettings) : null,
                ToolBarConfiguration = user.ToolBarConfiguration != null ? CreateToolbarConfigurationViewModel(user.ToolBarConfiguration) : null,
                UseGlobalFunctionKeys = user.UseGlobalFunctionKeys,
                UseGlobalFootPedals = user.UseGlobalFootPedals,
                UseToggleForFootPedalPlay = user.UseToggleForFootPedalPlay,
                WindowConfiguration = user.WindowConfiguration != null ? CreateWindowConfigurationViewModel(user.WindowConfiguration) : null,
                AssociateSettings = user.AssociateSettings != null ? CreateAssociateSettingsViewModel(user.AssociateSettings) : null,
                PriorTranscriptionsSettings = user.PriorTranscriptionsSettings != null ? CreatePriorTranscriptionsSettingsViewModel(user.PriorTranscriptionsSettings) : null,
                PreviewTranscriptionSettings = user.PreviewTranscriptionSettings != null ? CreatePreviewTranscriptionSettingsViewModel(user.PreviewTranscriptionSettings) : null
            };
        }

        /// <summary>
        /// Copies the eight label texts that go with a client's address fields.
        /// </summary>
        public static ClientAddressConfigurationViewModel CreateClientAddressConfigurationViewModel(ClientAddressConfiguration entity)
        {
            return new ClientAddressConfigurationViewModel()
            {
                Address1Label = entity.Address1Label,
                Address2Label = entity.Address2Label,
                Address3Label = entity.Address3Label,
                CityLabel = entity.CityLabel,
                StateLabel = entity.StateLabel,
                ZipLabel = entity.ZipLabel,
                CompanyLabel = entity.CompanyLabel,
                CountryLabel = entity.CountryLabel
            };
        }
    }
}
