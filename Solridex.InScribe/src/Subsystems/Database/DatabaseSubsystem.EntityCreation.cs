/*
 * Turns each kind of container the service proxy returns into the database entity of the same
 * shape. There is one Create overload per container type, and overload resolution picks it by the
 * container's static type. Each overload reads the container's Content model and copies its
 * fields. Nested name, address and data parts are flattened into plain properties, and the
 * container's link URLs are kept beside them. The Update methods of this class call these
 * overloads and store what they return. No Create writes to a table, and only the patient overload
 * reads one, the location table.
 */
namespace Solridex.InScribe.Subsystems.Database
{
    using Solridex.InScribe.ServiceProxy.Containers;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using System.Linq;

    /// <summary>
    /// The entities made from the service's containers. An entity is known by the id its model
    /// carries (the id work items refer to it by), else by the address of its entry.
    /// </summary>
    public partial class DatabaseSubsystem
    {
        /// <summary>
        /// A company user is always keyed by its entry address, container.Id, never by a model id.
        /// When Update stores a user fetched again from the same address, it replaces the one held.
        /// </summary>
        private static CompanyUser Create(CompanyUserContainer container)
        {
            // Content must be non-null here and in every overload below, since each reads model
            // fields directly. Only the nested parts reached through ?. (Name, Address, Data) may
            // be missing.
            var model = container.Content;
            // When Name is null, every name property comes out null instead of throwing. The URL
            // properties come from the container, not the model, so the entity keeps the links the
            // container carried next to the copied data.
            return new CompanyUser()
            {
                Id = container.Id,
                UserName = model.UserName,
                Email = model.Email,
                Phone1 = model.Phone1,
                Phone2 = model.Phone2,
                UserId = model.UserId,
                PasswordDaysLeft = model.PasswordDaysLeft,
                FirstName = model.Name?.First,
                MiddleName = model.Name?.Middle,
                LastName = model.Name?.Last,
                FullName = model.Name?.FullName,
                Prefix = model.Name?.Prefix,
                Suffix = model.Name?.Suffix,
                ClientsURL = container.ClientsURL,
                CheckoutWorkItemsURL = container.CheckoutWorkItemsURL,
                WorkItemsURL = container.WorkItemsURL,
                IncomingPackagesURL = container.IncomingPackagesURL,
                TranscriptionPreviewsURL = container.TranscriptionPreviewsURL,
                ContactInfoURL = container.ContactInfoURL,
                SettingsURL = container.SettingsURL,
                TicketsURL = container.TicketsURL,
                TranscriptionsSearchURL = container.TranscriptionsSearchURL,
                TranscriptionPoolURL = container.TranscriptionPoolURL,
                PoolCountsURL = container.PoolCountsURL,
                QAFeedbackCountsURL = container.QAFeedbackCountsURL,
                TranscriptionLogURL = container.TranscriptionLogURL
            };
        }

        /// <summary>
        /// The model id wins when present. For example, a model id X under entry address Y stores
        /// under X, and a model with no id stores under Y. Both the associate table and the client
        /// user's associate relationship use the id chosen here.
        /// </summary>
        private static ClientAssociate Create(AssociateContainer container)
        {
            var model = container.Content;
            // Two fields change names on the way: AddToDB becomes AddAssociate and IsPCP becomes
            // IsPCPForPatient. ToList copies AssociateTypes into a new list, so the entity does
            // not share the model's sequence; a null sequence stays null. Null Name or Address
            // parts leave their flat properties null.
            return new ClientAssociate()
            {
                Id = model.Id ?? container.Id,
                Code = model.Code,
                BusinessName = model.BusinessName,
                Company = model.Company,
                Email = model.Email,
                Fax = model.Fax,
                Phone = model.Phone,
                Greeting = model.Greeting,
                Specialty = model.Specialty,
                DeliveryType = model.DeliveryType,
                AddAssociate = model.AddToDB,
                AutoFax = model.AutoFax,
                IsInformal = model.IsInformal,
                IsPCPForPatient = model.IsPCP,
                ReferralLocation = model.ReferralLocation,
                ReferralUser = model.ReferralUser,
                AssociateTypes = model.AssociateTypes?.ToList(),
                FirstName = model.Name?.First,
                MiddleName = model.Name?.Middle,
                LastName = model.Name?.Last,
                FullName = model.Name?.FullName,
                Prefix = model.Name?.Prefix,
                Suffix = model.Name?.Suffix,
                Address1 = model.Address?.Address1,
                Address2 = model.Address?.Address2,
                Address3 = model.Address?.Address3,
                City = model.Address?.City,
                State = model.Address?.State,
                ZipCode = model.Address?.ZipCode,
                Country = model.Address?.Country
            };
        }

        /// <summary>
        /// Clients take the model id first, like associates. Update(CompanyUser,
        /// IEnumerable&lt;ClientContainer&gt;) runs this through Relate, so the id chosen here is
        /// also the one listed in the company user's client relationship and the key every
        /// per-client lookup is given.
        /// </summary>
        private static Client Create(ClientContainer container)
        {
            var model = container.Content;
            // Only the address is flattened; the many URL properties are copied unchanged from the
            // container.
            return new Client()
            {
                Id = model.Id ?? container.Id,
                Code = model.Code,
                Name = model.Name,
                IsActive = model.IsActive,
                Address1 = model.Address?.Address1,
                Address2 = model.Address?.Address2,
                Address3 = model.Address?.Address3,
                City = model.Address?.City,
                State = model.Address?.State,
                ZipCode = model.Address?.ZipCode,
                Country = model.Address?.Country,
                UsersURL = container.UsersURL,
                DocumentTypesURL = container.DocumentTypesURL,
                LocationsURL = container.LocationsURL,
                ClientSettingsURL = container.ClientSettingsURL,
                LabelsURL = container.LabelsURL,
                TranscriptionTagsURL = container.TranscriptionTagsURL,
                AssociateTypesURL = container.AssociateTypesURL,
                CompanyClientRelationshipURL = container.CompanyClientRelationshipURL,
                AddressConfigurationURL = container.AddressConfigurationURL,
                DocumentTypeLocationsURL = container.DocumentTypeLocationsURL,
                DocumentTypeQAProgramsURL = container.DocumentTypeQAProgramsURL,
                DocumentTypeGroupsURL = container.DocumentTypeGroupsURL,
                PatientLettersURL = container.PatientLettersURL,
                PatientsURL = container.PatientsURL,
                PatientsSearchURL = container.PatientsSearchURL,
                AssociatesSearchURL = container.AssociatesSearchURL,
                ArtifactSearchURL = container.ArtifactSearchURL,
                DictationTemplateInfoSearchURL = container.DictationTemplateInfoSearchURL,
                DocumentTemplateInfoSearchURL = container.DocumentTemplateInfoSearchURL,
                HeaderConfigurationSearchURL = container.HeaderConfigurationSearchURL,
                PoolDefaultsURL = container.PoolDefaultsURL,
                ProblemListCategoriesURL = container.ProblemListCategoriesURL
            };
        }

        /// <summary>
        /// Order is copied as the model gives it. Nothing here sorts the categories, so ordering by
        /// it is left to whoever reads them.
        /// </summary>
        private static ClientProblemListCategory Create(ClientProblemListCategoryContainer container)
        {
            var model = container.Content;
            // The id follows the same model-first rule as clients.
            return new ClientProblemListCategory() { Id = model.Id ?? container.Id, Name = model.Name, Order = model.Order };
        }

        /// <summary>
        /// The pool settings a new transcription of the client starts with.
        /// </summary>
        private static ClientPoolSettings Create(PoolSettingsContainer container)
        {
            // Keyed by container.Id only. Update relates the result under the pair (company user
            // id, client id), so these settings are found through that composite key and not
            // through the client alone.
            var model = container.Content;
            return new ClientPoolSettings()
            {
                Id = container.Id,
                AlwaysLoadFirstPatientVisitArtifact = model.AlwaysLoadFirstPatientVisitArtifact,
                AlwaysSearchForPatientRelatedArtifactsOnLoad = model.AlwaysSearchForPatientRelatedArtifactsOnLoad,
                AlwaysShowSinglePatientArtifact = model.AlwaysShowSinglePatientArtifact,
                AlwaysShowSinglePatientArtifactFromAuthorListing = model.AlwaysShowSinglePatientArtifactFromAuthorListing,
                AlwaysShowSinglePatientRelatedArtifact = model.AlwaysShowSinglePatientRelatedArtifact,
                CanChooseQALevel = model.CanChooseQALevel,
                CanCorrect = model.CanCorrect,
                CanDeliverToClient = model.CanDeliverToClient,
                CanInvalidate = model.CanInvalidate,
                CanPrint = model.CanPrint,
                CanViewPrior = model.CanViewPrior,
                MarkPriorAsQT = model.MarkPriorAsQT,
                QAIsOptional = model.QAIsOptional,
                DefaultWorkflowOverride = model.DefaultWorkflowOverride,
                QAPercent = model.QAPercent
            };
        }

        /// <summary>
        /// A template a template search found; its content is read through its EditMediaURL.
        /// </summary>
        private static ClientUserDocumentTemplate Create(DocumentTemplateInfoContainer container)
        {
            // Id and DocumentTemplateURL both take container.Id, so the entity's key and its
            // template link are the same address. The template's content is not copied; only the
            // character counts, notes and links are.
            var model = container.Content;
            return new ClientUserDocumentTemplate()
            {
                Id = container.Id,
                Client = model.Client,
                ContentType = model.ContentType,
                DocumentType = model.DocumentType,
                Location = model.Location,
                User = model.User,
                Description = model.Description,
                TemplateVisibleCharacters = model.TemplateVisibleCharacters,
                TemplateNonVisibleCharacters = model.TemplateNonVisibleCharacters,
                VisibleCharacters = model.VisibleCharacters,
                NonVisibleCharacters = model.NonVisibleCharacters,
                CanDismiss = model.CanDismiss,
                MTNotes = model.MTNotes,
                EditMediaURL = container.EditMediaURL,
                DocumentTemplateURL = container.Id,
                CDAOptionsURL = container.CDAOptionsURL
            };
        }

        /// <summary>
        /// Works like the document template overload, but copies Code where that one copies
        /// Description, and keeps no CDA options link. Id and DictationTemplateURL both hold
        /// container.Id.
        /// </summary>
        private static ClientUserDictationTemplate Create(DictationTemplateInfoContainer container)
        {
            var model = container.Content;
            return new ClientUserDictationTemplate()
            {
                Id = container.Id,
                Client = model.Client,
                ContentType = model.ContentType,
                DocumentType = model.DocumentType,
                Location = model.Location,
                User = model.User,
                Code = model.Code,
                TemplateVisibleCharacters = model.TemplateVisibleCharacters,
                TemplateNonVisibleCharacters = model.TemplateNonVisibleCharacters,
                VisibleCharacters = model.VisibleCharacters,
                NonVisibleCharacters = model.NonVisibleCharacters,
                CanDismiss = model.CanDismiss,
                MTNotes = model.MTNotes,
                EditMediaURL = container.EditMediaURL,
                DictationTemplateURL = container.Id
            };
        }

        /// <summary>
        /// A patient, appointment or order that an artifact search applied to a job; the patient's
        /// location is the client location of that id, where the database holds it.
        /// </summary>
        private ClientPatient Create(PatientContainer container)
        {
            // This is the only instance overload among the Create methods, because it reads
            // entitiesClientLocation.
            var model = container.Content;
            // Stays null when the model names no location, when that location has no id, or when
            // the id is not in the table.
            ClientLocation location = null;
            // The ?. guard covers both a null Location and a null id, so TryGetValue is never
            // handed a null key, which a Dictionary rejects with ArgumentNullException.
            if (model.Location?.Id != null)
            {
                // This resolves only against locations already stored, so a client's locations
                // must be updated before its patients for Location to be filled. On a miss
                // TryGetValue sets location to its default, null, which is why its return value
                // can be ignored.
                this.entitiesClientLocation.TryGetValue(model.Location.Id, out location);
            }

            // A null Data leaves OrderNumber and the five user fields null, just as a null Name or
            // Address leaves its flat fields null.
            return new ClientPatient()
            {
                Id = model.Id ?? container.Id,
                Code = model.Code,
                Gender = model.Gender,
                HomePhone = model.HomePhone,
                WorkPhone = model.WorkPhone,
                Company = model.Company,
                Birthdate = model.Birthdate,
                AppointmentDate = model.AppointmentDate,
                AddToDB = model.AddToDB,
                Location = location,
                FirstName = model.Name?.First,
                MiddleName = model.Name?.Middle,
                LastName = model.Name?.Last,
                FullName = model.Name?.FullName,
                Prefix = model.Name?.Prefix,
                Suffix = model.Name?.Suffix,
                Address1 = model.Address?.Address1,
                Address2 = model.Address?.Address2,
                Address3 = model.Address?.Address3,
                City = model.Address?.City,
                State = model.Address?.State,
                ZipCode = model.Address?.ZipCode,
                Country = model.Address?.Country,
                OrderNumber = model.Data?.OrderNumber,
                UserField1 = model.Data?.UserField1,
                UserField2 = model.Data?.UserField2,
                UserField3 = model.Data?.UserField3,
                UserField4 = model.Data?.UserField4,
                UserField5 = model.Data?.UserField5
            };
        }

        /// <summary>
        /// Location and Patient are copied as the model gives them, with no lookup in the location
        /// or patient tables. This differs from the patient overload, which resolves its Location.
        /// </summary>
        private static ClientPatientVisit Create(PatientVisitContainer container)
        {
            var model = container.Content;
            return new ClientPatientVisit()
            {
                Id = model.Id ?? container.Id,
                Type = model.Type,
                Location = model.Location,
                Patient = model.Patient,
                AppointmentDate = model.AppointmentDate,
                AdmitDate = model.AdmitDate,
                DischargeDate = model.DischargeDate,
                Description = model.Description,
                OrderNumber = model.OrderNumber,
                UserField1 = model.UserField1,
                UserField2 = model.UserField2,
                UserField3 = model.UserField3,
                UserField4 = model.UserField4,
                UserField5 = model.UserField5,
                AccountNumber = model.AccountNumber,
                Room = model.Room,
                Bed = model.Bed,
                Floor = model.Floor,
                Facility = model.Facility,
                PatientLocation = model.PatientLocation,
                PatientClass = model.PatientClass,
                PatientType = model.PatientType,
                ReferringPhysician = model.ReferringPhysician,
                AttendingPhysician = model.AttendingPhysician,
                ConsultingPhysician = model.ConsultingPhysician,
                AdmittingPhysician = model.AdmittingPhysician,
                PrimaryCarePhysician = model.PrimaryCarePhysician,
                AppointmentStatusID = model.AppointmentStatusID,
                AppointmentClientCode = model.AppointmentClientCode
            };
        }

        /// <summary>
        /// Patient, Appointment and OrderingPhysician are likewise copied unresolved. The id is the
        /// model's when it has one.
        /// </summary>
        private static ClientPatientOrder Create(PatientOrderContainer container)
        {
            var model = container.Content;
            return new ClientPatientOrder()
            {
                Id = model.Id ?? container.Id,
                Patient = model.Patient,
                Appointment = model.Appointment,
                DateObserved = model.DateObserved,
                DateRequested = model.DateRequested,
                AccountNumber = model.AccountNumber,
                OrderNumber = model.OrderNumber,
                AccessionNumber = model.AccessionNumber,
                OrderStatusCode = model.OrderStatusCode,
                ItemCode = model.ItemCode,
                Description = model.Description,
                Notes = model.Notes,
                UserField1 = model.UserField1,
                UserField2 = model.UserField2,
                UserField3 = model.UserField3,
                UserField4 = model.UserField4,
                UserField5 = model.UserField5,
                OrderingPhysician = model.OrderingPhysician
            };
        }

        /// <summary>
        /// UseCommaBeforeSuffix is read through Name?., so the entity property must accept null,
        /// and a missing Name yields null for it as for the other name fields. The three URLs kept
        /// are where the user's settings, associates and authenticators were found.
        /// </summary>
        private static ClientUser Create(ClientUserContainer container)
        {
            var model = container.Content;
            return new ClientUser()
            {
                Id = model.Id ?? container.Id,
                ClientCode = model.ClientCode,
                DictationId = model.DictationId,
                UserName = model.UserName,
                FirstName = model.Name?.First,
                MiddleName = model.Name?.Middle,
                LastName = model.Name?.Last,
                FullName = model.Name?.FullName,
                Prefix = model.Name?.Prefix,
                Suffix = model.Name?.Suffix,
                UseCommaBeforeSuffix = model.Name?.UseCommaBeforeSuffix,
                SettingsURL = container.SettingsURL,
                AssociatesURL = container.AssociatesURL,
                AuthenticatorsURL = container.AuthenticatorsURL
            };
        }

        /// <summary>
        /// Locations take the model id first. The patient overload later looks them up by a
        /// patient's Location.Id, so the key chosen here is the value that id must match.
        /// </summary>
        private static ClientLocation Create(LocationContainer container)
        {
            var model = container.Content;
            return new ClientLocation()
            {
                Id = model.Id ?? container.Id,
                ClientCode = model.ClientCode,
                Code = model.Code,
                DictationId = model.DictationId,
                InTouchId = model.InTouchId,
                LocationId = model.LocationId,
                Name = model.Name
            };
        }

        /// <summary>
        /// SettingsURL is kept. The document type's settings are stored apart and related to this
        /// entity's Id by Update(ClientDocumentType, DocumentTypeSettingsContainer).
        /// </summary>
        private static ClientDocumentType Create(DocumentTypeContainer container)
        {
            var model = container.Content;
            return new ClientDocumentType()
            {
                Id = model.Id ?? container.Id,
                ClientCode = model.ClientCode,
                Code = model.Code,
                DictationId = model.DictationId,
                DocumentId = model.DocumentId,
                EmulationPromptType = model.EmulationPromptType,
                InTouchId = model.InTouchId,
                Name = model.Name,
                SettingsURL = container.SettingsURL
            };
        }

        /// <summary>
        /// Reads container.Content directly instead of through a local; the id follows the same
        /// model-first rule as the others.
        /// </summary>
        private static TranscriptionTag Create(TranscriptionTagContainer container)
        {
            return new TranscriptionTag() { Id = container.Content.Id ?? container.Id, Color = container.Content.Color, Name = container.Content.Name };
        }

        /// <summary>
        /// Associate types are keyed by container.Id, whatever the model holds.
        /// </summary>
        private static ClientAssociateType Create(AssociateTypeContainer container)
        {
            return new ClientAssociateType() { Id = container.Id, ClientCode = container.Content.ClientCode, Name = container.Content.Name };
        }

        /// <summary>
        /// Content is a key/value pair: Key becomes the document type and Value the location, so
        /// each entity records one document type paired with one location.
        /// </summary>
        private static ClientDocumentTypeLocation Create(DocumentTypeLocationContainer container)
        {
            return new ClientDocumentTypeLocation() { Id = container.Id, DocumentType = container.Content.Key, Location = container.Content.Value };
        }

        /// <summary>
        /// Same pairing as the overload above, with Value taken as the program.
        /// </summary>
        private static ClientDocumentTypeProgram Create(DocumentTypeProgramContainer container)
        {
            return new ClientDocumentTypeProgram() { Id = container.Id, DocumentType = container.Content.Key, Program = container.Content.Value };
        }

        /// <summary>
        /// DocumentTypes and Users are copied into new lists, and either stays null when the model
        /// has none. The group Update turns that null into an empty relationship list.
        /// </summary>
        private static ClientDocumentTypeGroup Create(DocumentTypeGroupContainer container)
        {
            var model = container.Content;
            return new ClientDocumentTypeGroup() { Id = container.Id, Name = model.Name, DocumentTypes = model.DocumentTypes?.ToList(), Users = model.Users?.ToList() };
        }

        /// <summary>
        /// DocumentType is the value the patient letter Update groups on to relate letters to
        /// document types. A null here keeps the letter out of that relationship.
        /// </summary>
        private static ClientPatientLetter Create(PatientLetterContainer container)
        {
            var model = container.Content;
            return new ClientPatientLetter() { Id = model.Id ?? container.Id, DocumentType = model.DocumentType, Name = model.Name };
        }

        /// <summary>
        /// Companies are keyed by container.Id. QAProgramsURL is the only link kept from the
        /// container.
        /// </summary>
        private static Company Create(CompanyContainer container)
        {
            var model = container.Content;
            return new Company() { Id = container.Id, Code = model.Code, Name = model.Name, IsActive = model.IsActive, QAProgramsURL = container.QAProgramsURL };
        }

        /// <summary>
        /// Copies the password rules field for field. The numeric limits are taken as given, with
        /// no range check here.
        /// </summary>
        private static CompanyPasswordComplexitySettings Create(PasswordComplexitySettingsContainer container)
        {
            var model = container.Content;
            return new CompanyPasswordComplexitySettings()
            {
                Id = container.Id,
                HistoryCount = model.HistoryCount,
                MinimumLength = model.MinimumLength,
                PatternLength = model.PatternLength,
                UsernamePatternLength = model.UsernamePatternLength,
                IsCaseSensitive = model.IsCaseSensitive,
                RequireLowerCase = model.RequireLowerCase,
                RequireNumerical = model.RequireNumerical,
                RequireSpecial = model.RequireSpecial,
                RequireUpperCase = model.RequireUpperCase
            };
        }

        /// <summary>
        /// User settings, keyed by container.Id. The three URL properties come from the container
        /// and the rest from the model. GetCompanyUserSettings returns one of these from the table.
        /// </summary>
        private static CompanyUserSettings Create(CompanyUserSettingsContainer container)
        {
            var model = container.Content;
            return new CompanyUserSettings()
            {
                Id = container.Id,
                CanAddAssociates = model.CanAddAssociates,
                CanCheckForNewDictations = model.CanCheckForNewDictations,
                CanCreateNewTranscriptions = model.CanCreateNewTranscriptions,
                CanEditPatient = model.CanEditPatient,
                CanPrint = model.CanPrint,
                CanViewPool = model.CanViewPool,
                CanViewPriorTranscriptions = model.CanViewPriorTranscriptions,
                ShowFinalCounts = model.ShowFinalCounts,
                EmailVerificationExpiration = model.EmailVerificationExpiration,
                EmailVerificationPolicy = model.EmailVerificationPolicy,
                MaximumIncompleteLocalWorkItemCount = model.MaximumIncompleteLocalWorkItemCount,
                MaximumLocalWorkItemCount = model.MaximumLocalWorkItemCount,
                QALevel = model.QALevel,
                EditorURL = container.EditorURL,
                SoftwareURL = container.SoftwareURL,
                EmailVerificationStatusURL = container.EmailVerificationStatusURL
            };
        }

        /// <summary>
        /// Copied field for field. DefaultDocumentType and DefaultLocation are kept as the model
        /// gives them and are not resolved against the document type or location tables.
        /// </summary>
        private static ClientSettings Create(ClientSettingsContainer container)
        {
            var model = container.Content;
            return new ClientSettings()
            {
                Id = container.Id,
                CanSaveInSyncDictations = model.CanSaveInSyncDictations,
                CanSaveInSyncPassword = model.CanSaveInSyncPassword,
                CanSaveMobilePassword = model.CanSaveMobilePassword,
                IsBenchmarkKBEnabled = model.IsBenchmarkKBEnabled,
                ShowCommentOnCopy = model.ShowCommentOnCopy,
                UseProblemList = model.UseProblemList,
                DefaultDocumentType = model.DefaultDocumentType,
                DefaultLocation = model.DefaultLocation,
                PreferredTranscriptionFormat = model.PreferredTranscriptionFormat,
                WorkflowType = model.WorkflowType,
                EmailVerificationExpiration = model.EmailVerificationExpiration
            };
        }

        /// <summary>
        /// Copied one to one with no fallback, so any label the model leaves null stays null on the
        /// entity.
        /// </summary>
        private static ClientLabels Create(ClientLabelsContainer container)
        {
            var model = container.Content;
            return new ClientLabels()
            {
                Id = container.Id,
                AccountNumber = model.AccountNumber,
                AdmitDate = model.AdmitDate,
                Appointment = model.Appointment,
                AppointmentDate = model.AppointmentDate,
                Appointments = model.Appointments,
                Bed = model.Bed,
                Birthdate = model.Birthdate,
                Dictator = model.Dictator,
                DischargeDate = model.DischargeDate,
                Encounter = model.Encounter,
                Floor = model.Floor,
                Gender = model.Gender,
                Order = model.Order,
                OrderDescription = model.OrderDescription,
                OrderNumber = model.OrderNumber,
                Orders = model.Orders,
                OrdersOrderNumber = model.OrdersOrderNumber,
                Patient = model.Patient,
                PatientClass = model.PatientClass,
                PatientId = model.PatientId,
                PatientLetter = model.PatientLetter,
                PatientName = model.PatientName,
                PatientType = model.PatientType,
                Patients = model.Patients,
                UserField1 = model.UserField1,
                UserField2 = model.UserField2,
                UserField3 = model.UserField3,
                UserField4 = model.UserField4,
                UserField5 = model.UserField5
            };
        }

        /// <summary>
        /// Keyed by container.Id. Update relates it one-to-one under the client's id, so a later
        /// update for the same client replaces the relationship entry.
        /// </summary>
        private static CompanyClientRelationship Create(CompanyClientRelationshipContainer container)
        {
            var model = container.Content;
            return new CompanyClientRelationship()
            {
                Id = container.Id,
                AutomaticDictationCheckIn = model.AutomaticDictationCheckIn,
                CanAddAssociates = model.CanAddAssociates,
                CanKeepWorkLocal = model.CanKeepWorkLocal,
                EnableClientFeedback = model.EnableClientFeedback,
                EnableRetrieveAndCorrect = model.EnableRetrieveAndCorrect,
                IsClientPrimaryCompany = model.IsClientPrimaryCompany,
                MarkTextFromPriorTranscriptionAsQT = model.MarkTextFromPriorTranscriptionAsQT,
                QABeforeRelease = model.QABeforeRelease,
                QAIsOptional = model.QAIsOptional,
                StatusLevels = model.StatusLevels
            };
        }

        /// <summary>
        /// Only the label texts are copied here; the address values themselves sit on clients,
        /// associates and patients.
        /// </summary>
        private static ClientAddressConfiguration Create(ClientAddressConfigurationContainer container)
        {
            var model = container.Content;
            return new ClientAddressConfiguration()
            {
                Id = container.Id,
                Address1Label = model.Address1Label,
                Address2Label = model.Address2Label,
                Address3Label = model.Address3Label,
                CityLabel = model.CityLabel,
                StateLabel = model.StateLabel,
                ZipLabel = model.ZipLabel,
                CompanyLabel = model.CompanyLabel,
                CountryLabel = model.CountryLabel
            };
        }

        /// <summary>
        /// SessionTimeout and the email verification policy are taken as given, without checks.
        /// </summary>
        private static ClientUserSettings Create(ClientUserSettingsContainer container)
        {
            var model = container.Content;
            return new ClientUserSettings()
            {
                Id = container.Id,
                CanAccessSearchAll = model.CanAccessSearchAll,
                CanDictate = model.CanDictate,
                CanResumeMobileSession = model.CanResumeMobileSession,
                CanSaveInSyncPassword = model.CanSaveInSyncPassword,
                CanSaveMobilePassword = model.CanSaveMobilePassword,
                CanViewComments = model.CanViewComments,
                RequiresAdditionalSignature = model.RequiresAdditionalSignature,
                EmailVerificationPolicy = model.EmailVerificationPolicy,
                PreferredTranscriptionFormat = model.PreferredTranscriptionFormat,
                SessionTimeout = model.SessionTimeout
            };
        }

        /// <summary>
        /// Three settings are copied from the model, and the entity is keyed by container.Id.
        /// </summary>
        private static ClientDocumentTypeSettings Create(DocumentTypeSettingsContainer container)
        {
            var model = container.Content;
            return new ClientDocumentTypeSettings()
            {
                Id = container.Id,
                PreferredTranscriptionFormat = model.PreferredTranscriptionFormat,
                RequiresAdditionalSignature = model.RequiresAdditionalSignature,
                UpdateAllArtifactFieldsOnApply = model.UpdateAllArtifactFieldsOnApply
            };
        }

        /// <summary>
        /// CategoriesURL and RatingsURL are kept. The categories and ratings themselves are stored
        /// through their own Updates and related to this program's Id.
        /// </summary>
        private static CompanyQAProgram Create(QAProgramContainer container)
        {
            var model = container.Content;
            return new CompanyQAProgram()
            {
                Id = container.Id,
                Description = model.Description,
                IsActive = model.IsActive,
                Name = model.Name,
                CategoriesURL = container.CategoriesURL,
                RatingsURL = container.RatingsURL
            };
        }

        /// <summary>
        /// MaxErrorCount, MaxErrorDeduction and SortOrder are copied without checks.
        /// </summary>
        private static CompanyQACategory Create(QACategoryContainer container)
        {
            var model = container.Content;
            return new CompanyQACategory()
            {
                Id = container.Id,
                Name = model.Name,
                IsActive = model.IsActive,
                MaxErrorCount = model.MaxErrorCount,
                MaxErrorDeduction = model.MaxErrorDeduction,
                SortOrder = model.SortOrder
            };
        }

        /// <summary>
        /// Category is copied as the model gives it and is not resolved against the category table;
        /// Points and SortOrder are copied without checks.
        /// </summary>
        private static CompanyQARating Create(QARatingContainer container)
        {
            var model = container.Content;
            return new CompanyQARating()
            {
                Id = container.Id,
                Category = model.Category,
                Description = model.Description,
                Shortcut = model.Shortcut,
                IsActive = model.IsActive,
                Points = model.Points,
                SortOrder = model.SortOrder
            };
        }
    }
}
