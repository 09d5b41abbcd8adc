/*
 * Converts objects from one layer of the application into another. It turns view models into
 * search criteria and settings entities, turns view models into job models, and turns a job
 * patient into a service entity. It also turns service options into editor options, and function
 * keys and foot pedal devices into input gestures and stored settings. Every method is static and
 * builds a new object from its arguments, so the class keeps no state and its methods can be
 * called in any order. Most conversions copy properties one to one. The rest add rules of their
 * own: nested search parts are attached only when they have input, an options class is chosen by
 * version, nulls become defaults, and client labels are laid over localized defaults. A method
 * that reads its argument without a null check throws when it is given null.
 */
using Solridex.FootPedals;
using Solridex.InScribe.Editor.Common.CDA;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.Backup.Entities;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.Main;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AppointmentSearchViewModel = Solridex.InScribe.Windows.Demographics.AppointmentSearchViewModel;
using PatientSearchViewModel = Solridex.InScribe.Windows.Demographics.PatientSearchViewModel;
using Associate = Solridex.InScribe.Subsystems.Job.Associate;
using Device = Solridex.FootPedals.Device;
using Authenticator = Solridex.InScribe.Subsystems.Job.Authenticator;
using CDAOptions = Solridex.InScribe.Editor.Common.CDA.CDAOptions;
using Dictation = Solridex.InScribe.Subsystems.Job.Dictation;
using Field = Solridex.InScribe.Subsystems.Job.Field;
using Patient = Solridex.InScribe.Subsystems.Job.Patient;
using PatientOrder = Solridex.InScribe.Subsystems.Job.PatientOrder;
using PatientVisit = Solridex.InScribe.Subsystems.Job.PatientVisit;
using PoolSettings = Solridex.InScribe.Subsystems.Job.PoolSettings;
using QAFeedbackRating = Solridex.InScribe.Subsystems.Job.QAFeedbackRating;
using QARatingSettings = Solridex.InScribe.Subsystems.Job.QARatingSettings;
using SpellcheckSettings = Solridex.InScribe.Subsystems.Settings.Entities.SpellcheckSettings;

namespace Solridex.InScribe
{
    /// <summary>
    /// A static factory class for creating/converting model classes. This should be used anytime a 
    /// model object is being created or converted to another model.
    /// </summary>
    public static partial class ModelFactory
    {

        #region Entities to View Model Instances
        /// <summary>
        /// Creates a new appointment search criteria from the appointment search view model.
        /// </summary>
        /// <param name="appointmentSearchViewModel">The appointment search viewmodel to convert.</param>
        public static AppointmentSearch CreateAppointmentSearch(AppointmentSearchViewModel appointmentSearchViewModel)
        {
            // The appointment date is copied unconditionally, so a null date stays null on the
            // criteria rather than being left out. Patient, order number and author are then
            // attached one at a time below. For example, a view model with PatientCode set and
            // with OrderNumber and Author null gives criteria that hold only Date and Patient,
            // with Data and Resource left unset. A null view model throws on this line.
            Appointment searchCriteria = new Appointment
            {
                Date = appointmentSearchViewModel.AppointmentDate
            };

            // Each part of the search is attached only when its input is non-null, so an empty
            // nested object is never sent as search criteria.
            if (appointmentSearchViewModel.PatientCode != null)
                searchCriteria.Patient = new ShadowSync.Model.Patient
                {
                    Code = appointmentSearchViewModel.PatientCode
                };

            // The order number is the only user field put into the search construct, and the other
            // user fields of UserFieldsConstruct stay unset. A null order number leaves Data unset
            // entirely rather than sending a construct that holds a null number.
            if (appointmentSearchViewModel.OrderNumber != null)
                searchCriteria.Data = new UserFieldsConstruct
                {
                    OrderNumber = appointmentSearchViewModel.OrderNumber,
                };

            // Both the author and its Id must be non-null. An author whose Id is null adds no
            // resource, exactly as if no author had been chosen. The && checks Author first, so
            // Author.Id is read only when Author exists, and a missing author does not throw.
            if (appointmentSearchViewModel.Author != null && appointmentSearchViewModel.Author.Id != null)
                searchCriteria.Resource = new Resource
                {
                    Id = appointmentSearchViewModel.Author.Id
                };

            // MatchAnyCriteria is always false here, and the single criteria object built above
            // carries every part of the search together. A view model whose optional inputs are
            // all null still gives a search, and its criteria hold only the date.
            return new AppointmentSearch()
            {
                MatchAnyCriteria = false,
                Criteria = searchCriteria
            };
        }

        /// <summary>
        /// Creates a new patient search entity from the patient search view model.
        /// </summary>
        /// <param name="patientSearchViewModel">The patient search viewmodel to convert.</param>
        public static ShadowSync.Model.Patient CreatePatientSearch(PatientSearchViewModel patientSearchViewModel)
        {
            // Code and Birthdate are set unconditionally, so either may be null on the result. The
            // view model is read without a null check, so a null argument throws a
            // NullReferenceException on this line.
            ShadowSync.Model.Patient searchCriteria = new ShadowSync.Model.Patient
            {
                Code = patientSearchViewModel.Code,
                Birthdate = patientSearchViewModel.Birthdate,
            };

            // The name construct is created only when at least one name part is given. Middle name
            // is never part of this search.
            if (patientSearchViewModel.FullName != null || patientSearchViewModel.FirstName != null || patientSearchViewModel.LastName != null)
                searchCriteria.Name = new NameConstruct
                {
                    FullName = patientSearchViewModel.FullName,
                    First = patientSearchViewModel.FirstName,
                    Last = patientSearchViewModel.LastName
                };

            // Only Code, Birthdate and possibly Name are set on the returned patient. For example,
            // a view model with only LastName set gives Code and Birthdate null and a name
            // construct with Last filled in and FullName and First null.
            return searchCriteria;

        }

        /// <summary>
        /// Creates a new patient search entity based on the paramaters.
        /// </summary>
        /// <param name="code">The patient code.</param>
        /// <param name="fullName">The patient name.</param>
        /// <param name="lastName">The last name.</param>
        /// <param name="firstName">The first name.</param>
        /// <param name="birthdate">The birthdate.</param>
        public static ShadowSync.Model.Patient CreatePatientSearch(string code, string fullName, string lastName, string firstName, DateTimeOffset? birthdate)
        {
            // This overload follows the same rules as the view-model version but takes the values
            // directly. The parameters run code, fullName, lastName, firstName, so a caller that
            // passes first name before last name searches with the two swapped and nothing here
            // catches it.
            ShadowSync.Model.Patient searchCriteria = new ShadowSync.Model.Patient
            {
                Code = code,
                Birthdate = birthdate,
            };

            // With all three name parts null, the result carries only Code and Birthdate. If any
            // one part is given, all three are placed in the construct as passed, including the
            // null ones.
            if (fullName != null || firstName != null || lastName != null)
                searchCriteria.Name = new NameConstruct
                {
                    FullName = fullName,
                    First = firstName,
                    Last = lastName
                };

            // Nothing is trimmed, validated or upper-cased here, so each string reaches the search
            // exactly as the caller passed it.
            return searchCriteria;

        }

        /// <summary>
        /// Creates a new associate from the associate search viewmodel.
        /// </summary>
        /// <param name="criteriaViewModel">The criteria viewmodel to convert.</param>
        public static Solridex.ShadowSync.Model.Associate CreateAssociateSearch(AssociateSearchCriteriaViewModel criteriaViewModel)
        {
            // Code and Specialty are copied even when null. The address and the name are attached
            // below only when at least one of their fields has a value. A null criteria view model
            // throws on this line.
            var searchCriteria = new Solridex.ShadowSync.Model.Associate
            {
                Code = criteriaViewModel.Code,
                Specialty = criteriaViewModel.Specialty
            };

            // The address and name parts of the search are added only when at least one of their
            // fields is non-null.
            if (criteriaViewModel.City != null || criteriaViewModel.State != null || criteriaViewModel.ZipCode != null)
                searchCriteria.Address = new AddressConstruct
                {
                    City = criteriaViewModel.City,
                    State = criteriaViewModel.State,
                    ZipCode = criteriaViewModel.ZipCode,
                };

            // The name follows the same rule as the address. For example, only FullName set gives
            // a name construct with FullName filled in and First and Last null, while all three
            // null leaves Name unset.
            if (criteriaViewModel.LastName != null || criteriaViewModel.FirstName != null || criteriaViewModel.FullName != null)
                searchCriteria.Name = new NameConstruct
                {
                    Last = criteriaViewModel.LastName,
                    First = criteriaViewModel.FirstName,
                    FullName = criteriaViewModel.FullName
                };

            // Only the search fields above are set on the returned associate. Properties not
            // assigned here, such as phone or email, keep whatever the Associate constructor gives
            // them.
            return searchCriteria;
        }
        /// <summary>
        /// Converts an auto text file view model into its entity: the name and both file paths are
        /// copied, and an unset canned-comment flag becomes false.
        /// </summary>
        public static AutoTextFile CreateAutoTextFile(AutoTextFileViewModel autoTextItemViewModel)
        {
            // The ?? turns a null IsCannedComment into false, so the entity never receives null
            // for this flag. The two file paths are copied as given, even when null, and nothing
            // checks that they exist.
            return new AutoTextFile()
            {
                Name = autoTextItemViewModel.Name,
                IsCannedComment = autoTextItemViewModel.IsCannedComment ?? false,
                AutoTextFilePath = autoTextItemViewModel.AutoTextFilePath,
                CannedCommentFilePath = autoTextItemViewModel.CannedCommentFilePath
            };
        }
        #endregion

        #region Models to ServiceProxy Entities
        /// <summary>
        /// Converts a Job Patient to a ShadowSync Patient.
        /// </summary>
        /// <param name="jobPatient">The Job Patient to convert.</param>
        public static ShadowSync.Model.Patient CreatePatient(Patient jobPatient)
        {
            // A null job patient gives a null result rather than an empty patient.
            if (jobPatient == null)
                return null;

            // All three nested constructs are always created, even when every field in them is
            // null, unlike the search builders above, which leave empty constructs out. AddToDB is
            // always false, and Suffix, Prefix and Country are always null because the job patient
            // supplies no values for them. Birthdate and AppointmentDate keep only the date part:
            // a value at 14:30 on some day becomes midnight of that day, and a null stays null
            // through ?.Date.
            var workItemPatient = new ShadowSync.Model.Patient
            {
                Id = jobPatient.Id,
                Code = jobPatient.Code,
                Birthdate = jobPatient.Birthdate?.Date,
                Gender = jobPatient.Gender,
                AppointmentDate = jobPatient.AppointmentDate?.Date,
                HomePhone = jobPatient.HomePhone,
                WorkPhone = jobPatient.WorkPhone,
                Company = jobPatient.Company,
                AddToDB = false,
                Name = new NameConstruct
                {
                    FullName = jobPatient.FullName,
                    First = jobPatient.FirstName,
                    Middle = jobPatient.MiddleName,
                    Last = jobPatient.LastName,
                    Suffix = null,
                    Prefix = null
                },
                Address = new AddressConstruct
                {
                    Address1 = jobPatient.Address1,
                    Address2 = jobPatient.Address2,
                    Address3 = jobPatient.Address3,
                    City = jobPatient.City,
                    State = jobPatient.State,
                    Country = null,
                    ZipCode = jobPatient.ZipCode,
                },
                Data = new UserFieldsConstruct
                {
                    OrderNumber = jobPatient.OrderNumber,
                    UserField1 = jobPatient.UserField1,
                    UserField2 = jobPatient.UserField2,
                    UserField3 = jobPatient.UserField3,
                    UserField4 = jobPatient.UserField4,
                    UserField5 = jobPatient.UserField5
                }

            };

            // OrderNumber and the five user fields travel in Data, and the name and address parts
            // are split into their own constructs. Code that reads the result must look in those
            // constructs, not on the patient object itself.
            return workItemPatient;
        }
        #endregion

        #region ViewModels to ServiceProxy Entities Methods
        /// <summary>
        /// Converts a Dictionary File view model object into an entity.
        /// </summary>
        public static DictionaryFile CreateDictionaryFile(DictionaryFileViewModel dictionaryFileViewModel)
        {
            // GetValueOrDefault turns an unset IsCompiledDictionary into its type's default
            // instead of throwing. The name and file path are copied as given.
            return new DictionaryFile
            {
                Name = dictionaryFileViewModel.Name,
                FilePath = dictionaryFileViewModel.FilePath,
                IsCompiledDictionary = dictionaryFileViewModel.IsCompiledDictionary.GetValueOrDefault()
            };
        }

        /// <summary>
        /// Converts the provided editor settings into a representative SpellcheckSettings object.
        /// </summary>
        public static Editor.Common.Spellchecking.SpellcheckSettings CreateEditorSpellcheckSettings(EditorSpellcheckSettingsViewModel spellcheckSettings)
        {
            // The editor's SpellcheckSettings is a different type from the SpellcheckSettings
            // alias at the top, which names the settings entity, so the full namespace is written
            // out here. Each flag is copied one to one under the same name. A flag added to both
            // types must also be added to this initializer, or it keeps the editor type's default.
            return new Editor.Common.Spellchecking.SpellcheckSettings()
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
        /// Converts a BackupSet view model object into an entity.
        /// </summary>
        public static BackupSet CreateBackupSet(BackupSetViewModel backupSetViewModel)
        {
            // Only the name and file path are carried over. A null view model throws on this line.
            return new BackupSet
            {
                Name = backupSetViewModel.Name,
                FilePath = backupSetViewModel.FilePath,
            };
        }


        /// <summary>
        /// Converts an AuthenticatorViewModel to an Job Authenticator.
        /// </summary>
        /// <param name="signature">The view model to convert.</param>
        public static Solridex.InScribe.Subsystems.Job.Authenticator CreateAuthenticator(AuthenticatorViewModel signature)
        {
            // The view model's Id becomes the authenticator's Uri, and every name part, including
            // Prefix and Suffix, is copied as given. Because Authenticator is aliased to the job
            // type at the top, the object created here is the declared return type.
            return new Authenticator()
            {
                FullName = signature.FullName,
                LastName = signature.LastName,
                FirstName = signature.FirstName,
                MiddleName = signature.MiddleName,
                Prefix = signature.Prefix,
                Suffix = signature.Suffix,
                Uri = signature.Id
            };
        }

        /// <summary>
        /// Converts an associate of the main window's list back to the job's associate; the
        /// delivery type's URI to its number, the associate types to their ids.
        /// </summary>
        public static Solridex.InScribe.Subsystems.Job.Associate CreateAssociate(AssociateViewModel associateViewModel)
        {
            // Most properties are copied one to one. DeliveryType stays null when the view model
            // has none; otherwise AssociateDeliveryTypes.GetValue maps it to the stored number.
            // AssociateTypes keeps only each type's Id, in the original order and with duplicates
            // kept. A null list stays null, and an empty list becomes an empty list of ids.
            return new Solridex.InScribe.Subsystems.Job.Associate()
            {
                Id = associateViewModel.Id,
                Code = associateViewModel.Code,
                BusinessName = associateViewModel.BusinessName,
                Company = associateViewModel.Company,
                FirstName = associateViewModel.FirstName,
                MiddleName = associateViewModel.MiddleName,
                LastName = associateViewModel.LastName,
                FullName = associateViewModel.FullName,
                Prefix = associateViewModel.Prefix,
                Suffix = associateViewModel.Suffix,
                Greeting = associateViewModel.Greeting,
                Specialty = associateViewModel.Specialty,
                Address1 = associateViewModel.Address1,
                Address2 = associateViewModel.Address2,
                Address3 = associateViewModel.Address3,
                City = associateViewModel.City,
                State = associateViewModel.State,
                ZipCode = associateViewModel.ZipCode,
                Phone = associateViewModel.Phone,
                Fax = associateViewModel.Fax,
                Email = associateViewModel.Email,
                DeliveryType = associateViewModel.DeliveryType == null ? (int?)null : AssociateDeliveryTypes.GetValue(associateViewModel.DeliveryType),
                AutoFax = associateViewModel.AutoFax,
                AddAssociate = associateViewModel.AddAssociate,
                IsInformal = associateViewModel.IsInformal,
                IsPCPForPatient = associateViewModel.IsPCPForPatient,
                IsPrimary = associateViewModel.IsPrimary,
                AssociateCreationType = associateViewModel.AssociateCreationType,
                AssociateTypes = associateViewModel.AssociateTypes?.Select(i => i.Id).ToList(),
                ReferralLocation = associateViewModel.ReferralLocation,
                ReferralUser = associateViewModel.ReferralUser
            };
        }

        /// <summary>
        /// Converts a discrete data field of the main window's list back to the job's field.
        /// </summary>
        public static Solridex.InScribe.Subsystems.Job.Field CreateField(FieldViewModel fieldViewModel)
        {
            // Only Name and Value are carried over. A null view model throws here.
            return new Solridex.InScribe.Subsystems.Job.Field()
            {
                Name = fieldViewModel.Name,
                Value = fieldViewModel.Value
            };
        }

        #endregion

        #region ShadowSync Entities to Non-ShadowSync Entities Methods
        /// <summary>
        /// Creates an instance of the given CDA options.
        /// </summary>
        /// <param name="cdaOptions">The Shadowsync CDAOptions.</param>
        public static CDAOptions CreateCDAOptions(ShadowSync.Model.CDAOptions cdaOptions)
        {
            // A missing version is handled as version 3. Any unknown number also falls into the
            // version 3 branch through the default label.
            var version = cdaOptions.Version ?? 3;
            // Each branch builds a different options class, but all of them are filled the same
            // way: one AddSection call per available section, in list order. Each result is
            // returned as the shared CDAOptions type.
            switch (version)
            {
                // Case 1 builds the form whose sections carry only a title, code, code system and
                // code system name.
                case 1:
                    // The empty initializer sets nothing, so the sections added below are the only
                    // content a version 1 object takes from the source options.
                    var version1CDA = new CDAOptionsVersion1() { };
                    // AvailableSections is enumerated with no null check, so a null list throws
                    // here in all three branches.
                    foreach (var section in cdaOptions.AvailableSections)
                    {
                        // Version 1 sections carry no section or parent ids, so any hierarchy in
                        // the source sections is dropped.
                        version1CDA.AddSection(section.Title, section.Code, section.CodeSystem, section.CodeSystemName);
                    }
                    return version1CDA;
                case 2:
                    // Version 2 keeps SectionId and ParentSectionId, so links between parent and
                    // child sections survive. The source MaximumDepth is not read in this branch.
                    var version2CDA = new CDAOptionsVersion2() { };
                    foreach (var section in cdaOptions.AvailableSections)
                    {
                        version2CDA.AddSection(section.Title, section.Code, section.CodeSystem, section.CodeSystemName, section.SectionId, section.ParentSectionId);
                    }
                    return version2CDA;
                case 3:
                default:
                    // Only version 3 carries MaximumDepth.
                    var version3CDA = new CDAOptionsVersion3() { MaximumDepth = cdaOptions.MaximumDepth };
                    foreach (var section in cdaOptions.AvailableSections)
                    {
                        // Sections are added with the same arguments as in version 2, so the two
                        // versions differ only in the MaximumDepth set above.
                        version3CDA.AddSection(section.Title, section.Code, section.CodeSystem, section.CodeSystemName, section.SectionId, section.ParentSectionId);
                    }
                    // Every case returns, so no code runs after the switch. A new version number
                    // needs its own case above the default label; otherwise it is built as version
                    // 3.
                    return version3CDA;
            }
        }
        #endregion

        #region View Models to Non-Entity Instances

        /// <summary>
        /// Creates a list of key gestures based on the main view's function keys.
        /// </summary>
        public static List<KeyGesture> CreateHotKeys(FunctionKeysViewModel functionKeysViewModel)
        {
            // A function key gets an unmodified gesture only when it has a model and that model
            // reports a valid hot key.
            List<KeyGesture> hotKeys = new List<KeyGesture>();

            // The null check comes first, so a missing F1 model is skipped without IsValidHotKey
            // being read. Keys are checked from F1 to F12, and the list comes out in that order.
            // For example, valid models on F2 and F5 alone give a list of exactly two gestures, F2
            // then F5.
            if (functionKeysViewModel.F1 != null && functionKeysViewModel.F1.IsValidHotKey)
            {
                // ModifierKeys.None makes the bare function key the gesture. No Shift, Ctrl or Alt
                // combinations are produced by this method.
                hotKeys.Add(new KeyGesture(Key.F1, ModifierKeys.None));
            }

            if (functionKeysViewModel.F2 != null && functionKeysViewModel.F2.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F2, ModifierKeys.None));
            }

            if (functionKeysViewModel.F3 != null && functionKeysViewModel.F3.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F3, ModifierKeys.None));
            }

            // Each key has its own independent check, so an invalid or missing F4 does not stop F5
            // through F12 from being added.
            if (functionKeysViewModel.F4 != null && functionKeysViewModel.F4.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F4, ModifierKeys.None));
            }

            if (functionKeysViewModel.F5 != null && functionKeysViewModel.F5.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F5, ModifierKeys.None));
            }

            if (functionKeysViewModel.F6 != null && functionKeysViewModel.F6.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F6, ModifierKeys.None));
            }

            if (functionKeysViewModel.F7 != null && functionKeysViewModel.F7.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F7, ModifierKeys.None));
            }
            if (functionKeysViewModel.F8 != null && functionKeysViewModel.F8.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F8, ModifierKeys.None));
            }

            if (functionKeysViewModel.F9 != null && functionKeysViewModel.F9.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F9, ModifierKeys.None));
            }

            if (functionKeysViewModel.F10 != null && functionKeysViewModel.F10.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F10, ModifierKeys.None));
            }

            if (functionKeysViewModel.F11 != null && functionKeysViewModel.F11.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F11, ModifierKeys.None));
            }

            if (functionKeysViewModel.F12 != null && functionKeysViewModel.F12.IsValidHotKey)
            {
                hotKeys.Add(new KeyGesture(Key.F12, ModifierKeys.None));
            }

            // The returned list is never null. When no key is valid it comes back empty, while a
            // null function keys view model throws at the first check instead.
            return hotKeys;
        }

        /// <summary>
        /// Creates a DeviceConfigurationItem from a Footpedalsettings.
        /// </summary>
        /// <param name="buttonSettings">The footpedal settings.</param>
        public static DeviceConfigurationItem CreateFootPedalConfigurationItem(FootPedalButtonSettings buttonSettings)
        {
            // A missing byte position or bit mask becomes 0.
            return new DeviceConfigurationItem(buttonSettings.BytePosition.GetValueOrDefault(), buttonSettings.BitMask.GetValueOrDefault());
        }

        /// <summary>
        /// Creates a DeviceConfiguration from the FootPedalSettings.
        /// </summary>
        /// <param name="footPedalSettings">The foot pedal settings.</param>
        public static DeviceConfiguration CreateFootPedalConfiguration(this FootPedalSettings footPedalSettings)
        {
            // Builds the device configuration from stored settings, the reverse of
            // CreateFootPedalSettings below. As an extension method it can be called as
            // settings.CreateFootPedalConfiguration(), but a null settings object still throws at
            // the first property read.
            var deviceConfiguration = new DeviceConfiguration();
            // A button with no stored settings is skipped and keeps whatever the new
            // DeviceConfiguration gives it. A stored button is converted even when its byte
            // position or bit mask is null, with 0 in place of the null.
            if (footPedalSettings.Play != null)
            {
                deviceConfiguration.Play = CreateFootPedalConfigurationItem(footPedalSettings.Play);
            }

            if (footPedalSettings.Rewind != null)
            {
                deviceConfiguration.Rewind = CreateFootPedalConfigurationItem(footPedalSettings.Rewind);
            }

            if (footPedalSettings.FastForward != null)
            {
                deviceConfiguration.FastForward = CreateFootPedalConfigurationItem(footPedalSettings.FastForward);
            }

            // Round-trip example: settings whose Play has BytePosition 2 and BitMask null become
            // an item of (2, 0). Converting that item back gives BitMask 0, not null, so the unset
            // state is lost after one round trip.
            return deviceConfiguration;
        }

        /// <summary>
        /// Creates a FootPedalButtonSettings from the DeviceConfigurationItem.
        /// </summary>
        /// <param name="deviceConfigurationItem">The device configuration item.</param>
        public static FootPedalButtonSettings CreateFootPedalButtonSettings(DeviceConfigurationItem deviceConfigurationItem)
        {
            // The byte position and bit mask are copied straight across with no range check. A
            // null item throws here.
            return new FootPedalButtonSettings() { BytePosition = deviceConfigurationItem.BytePosition, BitMask = deviceConfigurationItem.BitMask };
        }

        /// <summary>
        /// Creates a footpedalsettings entity from a device.
        /// </summary>
        /// <param name="device">The device.</param>
        public static FootPedalSettings CreateFootPedalSettings(Device device)
        {

            // Buttons that are missing from the device configuration stay unset on the settings.
            FootPedalSettings footPedalSettings = new FootPedalSettings() { Id = device.Id };

            // With no configuration at all, the settings carry only the device Id and all three
            // buttons stay unset.
            if (device.Configuration != null)
            {
                // Each button is checked separately, so a device that configures only Play and
                // FastForward gives settings with Rewind left unset.
                if (device.Configuration.Play != null)
                {
                    footPedalSettings.Play = CreateFootPedalButtonSettings(device.Configuration.Play);
                }

                if (device.Configuration.Rewind != null)
                {
                    footPedalSettings.Rewind = CreateFootPedalButtonSettings(device.Configuration.Rewind);
                }

                if (device.Configuration.FastForward != null)
                {
                    footPedalSettings.FastForward = CreateFootPedalButtonSettings(device.Configuration.FastForward);
                }

            }

            // The returned settings can be passed back to CreateFootPedalConfiguration to rebuild
            // a configuration with the same byte positions and bit masks for every button the
            // device had.
            return footPedalSettings;
        }

        /// <summary>
        /// Creates a login credential entity. A login credential is the user's user name and the dbname of what it maps to. For 
        /// example in the database ExampleUser_1, ExampleUser is the server, for which we do not store as we should know what 
        /// server we are connecting too. The _1 would be the company code for which we do want to store. This is used later
        /// when creating server urls.
        /// </summary>
        /// <param name="userName">The user name of the credential we are creating, example ExampleUser.</param>
        /// <param name="companyCode">The company code the username maps to, example 1</param>
        /// <param name="lastLogin">The date and time the user successfully logged in to the given company.</param>
        /// <param name="serverId">The id of the server with which this company code relates.</param>
        public static LoginCredentials CreateLoginCredential(string userName, string companyCode, DateTime? lastLogin, string serverId)
        {
            // First lets make sure that the db uesrname or company code aren't valid. as we use underscore _ to delimit this info.
            if (userName.Contains("_") || companyCode.Contains("_"))
            {
                // A null result tells the caller the credential was rejected. Because the check
                // runs before trimming, a name that holds an underscore is refused even when it is
                // also padded with spaces.
                return null;
            }

            // In addition we should trim the usernames and dbs to eliminate accidental spaces.
            userName = userName.Trim();
            // Trimming happens only after the underscore check, so trimming never brings an
            // underscore into view. A null userName or companyCode throws at the Contains call
            // above, before this point.
            companyCode = companyCode.Trim();

            // We also need make our id all uppercase to make the system no longer care about CaSe.
            string id = String.Format("{0}_{1}", userName, companyCode).ToUpperInvariant();

            // The id is the name and company code joined by an underscore and uppercased. For
            // example, " ExampleUser " and "1" give the id "EXAMPLEUSER_1", while UserName keeps
            // its original case.
            return new LoginCredentials()
            {
                Id = id,
                UserName = userName,
                CompanyCode = companyCode,
                LastLogin = lastLogin,
                ServerId = serverId
            };
        }

        /// <summary>
        /// Creates a server entity for us to store the address of a server. We store this so that the application can auto connect to it next time the application starts.
        /// This makes connecting easier for the end user. No need to keep entering a name and password.
        /// </summary>
        /// <param name="id">The server id is the address of the server but replacing characters that are invalid for rethinkdb with underscore.</param>
        /// <param name="name">The server name is the same as the id except it is cleansed of the protocol and ending syntax.</param>
        /// <param name="address">The server address is what we use to connect.</param>
        /// <param name="lastConnection">The date/time the user successfully logged in.</param>
        public static Server CreateServer(string id, string name, Uri address, DateTime? lastConnection)
        {
            // The values are stored exactly as passed. Nothing checks that id and name agree with
            // the address, and a null lastConnection stays null.
            return new Server()
            {
                Id = id,
                Name = name,
                Address = address,
                LastConnection = lastConnection,
            };
        }

        /// <summary>
        /// Builds a support ticket from its parts: comments become the ticket's Message and phone
        /// becomes its PhoneNumber, while a null transcriptionID is kept as null.
        /// </summary>
        public static Ticket CreateTicket(Uri application, Uri user, string emailAddress, string phone, string comments, int? transcriptionID)
        {
            return new Ticket()
            {
                Application = application,
                User = user,
                EmailAddress = emailAddress,
                PhoneNumber = phone,
                Message = comments,
                TranscriptionID = transcriptionID
            };
        }

        /// <summary>
        /// Creates a ticket attachment that holds only its name. No other attachment property is
        /// set here.
        /// </summary>
        public static TicketAttachment CreateTicketAttachment(string name)
        {
            return new TicketAttachment()
            {
                Name = name,
            };
        }

        /// <summary>
        /// Creates auto text field labels containing the default localized labels.
        /// </summary>
        /// <param name="labels">The localized strings.</param>
        private static AutoTextFieldLabels CreateAutoTextFieldLabels(LocalizedStrings labels)
        {
            // Every default is read from GlobalStrings, so a null labels object or a null
            // GlobalStrings throws here. Encounter is always null. Dictator takes the default
            // author label and DateDictated the default dictation date label, so a label's name
            // and the field's name do not always match.
            return new AutoTextFieldLabels()
            {
                Encounter = null,
                AppointmentDate = labels.GlobalStrings.DefaultAppointmentDateLabel,
                AppointmentTime = labels.GlobalStrings.DefaultAppointmentTimeLabel,
                BirthDate = labels.GlobalStrings.DefaultBirthDateLabel,
                Dictator = labels.GlobalStrings.DefaultAuthorLabel,
                Gender = labels.GlobalStrings.DefaultGenderLabel,
                OrderNumber = labels.GlobalStrings.DefaultOrderNumberLabel,
                PatientId = labels.GlobalStrings.DefaultPatientIDLabel,
                PatientName = labels.GlobalStrings.DefaultPatientNameLabel,
                PatientLetter = labels.GlobalStrings.DefaultPatientLetterLabel,
                UserField1 = labels.GlobalStrings.DefaultUserField1Label,
                UserField2 = labels.GlobalStrings.DefaultUserField2Label,
                UserField3 = labels.GlobalStrings.DefaultUserField3Label,
                UserField4 = labels.GlobalStrings.DefaultUserField4Label,
                UserField5 = labels.GlobalStrings.DefaultUserField5Label,
                DateDictated = labels.GlobalStrings.DefaultDictationDateLabel
            };
        }
        /// <summary>
        /// Creates auto text field labels containing the default localized labels and a given labels if given.
        /// </summary>
        /// <param name="labels">Field labels.</param>
        /// <param name="localizedStrings">The localized strings.</param>
        public static AutoTextFieldLabels CreateAutoTextFieldLabels(ClientLabelsViewModel labels, LocalizedStrings localizedStrings)
        {
            // The localized defaults are filled in first, then each client label that is non-null
            // replaces its default. Encounter stays null, and DateDictated always keeps its
            // default.
            AutoTextFieldLabels autoTextFieldLabels = CreateAutoTextFieldLabels(localizedStrings);
            // When labels is null, the localized defaults are returned unchanged.
            if (labels != null)
            {
                // Each line keeps the client label when it is non-null and otherwise falls back to
                // the default set above. For example, a client Gender label of "Sex" replaces the
                // default gender label, while a null PatientId keeps the default patient ID label.
                autoTextFieldLabels.AppointmentDate = labels.AppointmentDate ?? autoTextFieldLabels.AppointmentDate;
                autoTextFieldLabels.AppointmentTime = labels.AppointmentTime ?? autoTextFieldLabels.AppointmentTime;
                autoTextFieldLabels.BirthDate = labels.BirthDate ?? autoTextFieldLabels.BirthDate;
                autoTextFieldLabels.Dictator = labels.Dictator ?? autoTextFieldLabels.Dictator;
                autoTextFieldLabels.Gender = labels.Gender ?? autoTextFieldLabels.Gender;
                autoTextFieldLabels.OrderNumber = labels.OrderNumber ?? autoTextFieldLabels.OrderNumber;
                autoTextFieldLabels.PatientId = labels.PatientId ?? autoTextFieldLabels.PatientId;
                autoTextFieldLabels.PatientName = labels.PatientName ?? autoTextFieldLabels.PatientName;
                autoTextFieldLabels.PatientLetter = labels.PatientLetter ?? autoTextFieldLabels.PatientLetter;
                autoTextFieldLabels.UserField1 = labels.UserField1 ?? autoTextFieldLabels.UserField1;
                autoTextFieldLabels.UserField2 = labels.UserField2 ?? autoTextFieldLabels.UserField2;
                autoTextFieldLabels.UserField3 = labels.UserField3 ?? autoTextFieldLabels.UserField3;
                autoTextFieldLabels.UserField4 = labels.UserField4 ?? autoTextFieldLabels.UserField4;
                autoTextFieldLabels.UserField5 = labels.UserField5 ?? autoTextFieldLabels.UserField5;
            }
            // Each call builds a new labels object, so changing the result does not change the
            // defaults that later calls return.
            return autoTextFieldLabels;
        }

        /// <summary>
        /// Create AutoTextSettings entity from the autoTextSettingsViewModel.
        /// </summary>
        /// <param name="autoTextSettingsViewModel"> AutoTextSettings view model.</param>
        public static AutoTextSettings CreateAutoTextSettingsEntity(AutoTextSettingsViewModel autoTextSettingsViewModel)
        {
            // The six auto text options are copied one to one with no defaults. A null view model
            // throws here.
            return new AutoTextSettings()
            {
                AutomaticallyExpand = autoTextSettingsViewModel.AutomaticallyExpand,
                JumpToNextBracket = autoTextSettingsViewModel.JumpToNextBracket,
                SetCursorToStart = autoTextSettingsViewModel.SetCursorToStart,
                ShowAutoTextInComments = autoTextSettingsViewModel.ShowAutoTextInComments,
                UseAllAutoTextAsCannedComments = autoTextSettingsViewModel.UseAllAutoTextAsCannedComments,
                UseDoubleSpaceAfterSentence = autoTextSettingsViewModel.UseDoubleSpaceAfterSentence
            };
        }

        /// <summary>
        /// Create FunctionKeyAssignments entity from the functionKeyAssignmentsViewModel.
        /// </summary>
        /// <param name="functionKeyAssignmentsViewModel"> FunctionKeyAssignments view model.</param>
        public static FunctionKeyAssignments CreateFunctionKeyAssignmentsEntity(FunctionKeyAssignmentsViewModel functionKeyAssignmentsViewModel)
        {
            // Each key from F1 to F12 is copied as stored. Unlike CreateHotKeys, nothing here
            // checks whether an assignment is a valid hot key, so every assignment is kept.
            return new FunctionKeyAssignments()
            {
                F1 = functionKeyAssignmentsViewModel.F1,
                F2 = functionKeyAssignmentsViewModel.F2,
                F3 = functionKeyAssignmentsViewModel.F3,
                F4 = functionKeyAssignmentsViewModel.F4,
                F5 = functionKeyAssignmentsViewModel.F5,
                F6 = functionKeyAssignmentsViewModel.F6,
                F7 = functionKeyAssignmentsViewModel.F7,
                F8 = functionKeyAssignmentsViewModel.F8,
                F9 = functionKeyAssignmentsViewModel.F9,
                F10 = functionKeyAssignmentsViewModel.F10,
                F11 = functionKeyAssignmentsViewModel.F11,
                F12 = functionKeyAssignmentsViewModel.F12
            };
        }

        /// <summary>
        /// Create MTNoteSettings entity from the view models.
        /// </summary>
        /// <param name="mtNoteSettingsViewModel"> MTNoteSettings view model.</param>
        public static MTNoteSettings CreateMTNoteSettingsViewModel(MTNoteSettingsViewModel mtNoteSettingsViewModel)
        {
            // Builds the settings entity from the view model. LastUpdate is copied as given and is
            // not set to the current time here.
            return new MTNoteSettings()
            {
                Id = mtNoteSettingsViewModel.Id,
                IsHidden = mtNoteSettingsViewModel.IsHidden,
                LastUpdate = mtNoteSettingsViewModel.LastUpdate
            };
        }

        /// <summary>
        /// Create PlaybackSettings entity from the view models.
        /// </summary>
        /// <param name="playbackSettingsViewModel"> PlaybackSettings view model.</param>
        public static PlaybackSettings CreatePlaybackSettingsEntity(PlaybackSettingsViewModel playbackSettingsViewModel)
        {
            // FastForwardIntervalInSeconds, RewindIntervalInSeconds, PauseIntervalInSeconds, Rate
            // and Volume pass through with no range check, so limits on them are not enforced by
            // this method. The player paths and types are copied as given.
            return new PlaybackSettings()
            {
                AttachVoiceCursorOnJumpToIndex = playbackSettingsViewModel.AttachVoiceCursorOnJumpToIndex,
                AttachVoiceCursorOnPlay = playbackSettingsViewModel.AttachVoiceCursorOnPlay,
                AttachVoiceCursorOnRewindAndFastForward = playbackSettingsViewModel.AttachVoiceCursorOnRewindAndFastForward,
                AudioPlayerPath = playbackSettingsViewModel.AudioPlayerPath,
                AudioPlayerType = playbackSettingsViewModel.AudioPlayerType,
                ContinuePlaybackAfterRewindOrForward = playbackSettingsViewModel.ContinuePlaybackAfterRewindOrForward,
                FastForwardIntervalInSeconds = playbackSettingsViewModel.FastForwardIntervalInSeconds,
                PauseIntervalInSeconds = playbackSettingsViewModel.PauseIntervalInSeconds,
                Rate = playbackSettingsViewModel.Rate,
                RememberVolumeAndRateByAuthor = playbackSettingsViewModel.RememberVolumeAndRateByAuthor,
                RewindIntervalInSeconds = playbackSettingsViewModel.RewindIntervalInSeconds,
                SeparatePlayAndPause = playbackSettingsViewModel.SeparatePlayAndPause,
                VoiceCursorColor = playbackSettingsViewModel.VoiceCursorColor,
                Volume = playbackSettingsViewModel.Volume,
                WavePlayerType = playbackSettingsViewModel.WavePlayerType
            };
        }

        /// <summary>
        /// Create AuthorPlaybackSettings entity from the viewModel.
        /// </summary>
        /// <param name="authorPlaybackSettingsViewModel"> AuthorPlaybackSettings view model.</param>
        public static AuthorPlaybackSettings CreateAuthorPlaybackSettingsEntity(AuthorPlaybackSettingsViewModel authorPlaybackSettingsViewModel)
        {
            // Only the author, rate and volume are copied, each as given. A null view model throws
            // here.
            return new AuthorPlaybackSettings()
            {
                Author = authorPlaybackSettingsViewModel.Author,
                Rate = authorPlaybackSettingsViewModel.Rate,
                Volume = authorPlaybackSettingsViewModel.Volume
            };
        }

        /// <summary>
        /// Create ProblemListSettings entity from the viewmodel.
        /// </summary>
        /// <param name="problemListSettingsViewModel"> ProblemListSettings view model.</param>
        public static ProblemListSettings CreateProblemListSettingsEntity(ProblemListSettingsViewModel problemListSettingsViewModel)
        {
            // Both problem list flags are copied one to one.
            return new ProblemListSettings()
            {
                AutomaticallyInvalidate = problemListSettingsViewModel.AutomaticallyInvalidate,
                AutomaticallySpellCheck = problemListSettingsViewModel.AutomaticallySpellCheck,
            };
        }

        /// <summary>
        /// Create PromptSettings entity from the viewmodel.
        /// </summary>
        /// <param name="promptSettingsViewModel"> PromptSettings view model.</param>
        public static PromptSettings CreatePromptSettingsEntity(PromptSettingsViewModel promptSettingsViewModel)
        {
            // DictationNotFinishedPlayingTimeInSeconds is copied alongside
            // DictationNotFinishedPlaying, and each value is kept on its own. A time stays stored
            // even while the flag is off.
            return new PromptSettings()
            {
                AppointmentDateAfterDictationDate = promptSettingsViewModel.AppointmentDateAfterDictationDate,
                AuthorFieldChanged = promptSettingsViewModel.AuthorFieldChanged,
                DictationNotFinishedPlaying = promptSettingsViewModel.DictationNotFinishedPlaying,
                DictationNotFinishedPlayingTimeInSeconds = promptSettingsViewModel.DictationNotFinishedPlayingTimeInSeconds,
                HighPriorityJobRecieved = promptSettingsViewModel.HighPriorityJobRecieved,
                MarkForQA = promptSettingsViewModel.MarkForQA,
                MarkForQAForCommentsOrCommentTags = promptSettingsViewModel.MarkForQAForCommentsOrCommentTags,
                QueueIsEmptyAndNewWorkExists = promptSettingsViewModel.QueueIsEmptyAndNewWorkExists,
                ShowShutdownConfirmation = promptSettingsViewModel.ShowShutdownConfirmation,
                UnselectedJobRemovedFromPool = promptSettingsViewModel.UnselectedJobRemovedFromPool
            };

        }

        /// <summary>
        /// Create QAFeedbackSettings entity from the viewmodel.
        /// </summary>
        /// <param name="feedbackSettingsViewModel"> QAFeedbackSettings view model.</param>
        public static QAFeedbackSettings CreateQAFeedbackSettingsEntity(QAFeedbackSettingsViewModel feedbackSettingsViewModel)
        {
            // Only the feedback window's size, position and maximized state are stored. A null
            // view model throws here.
            return new QAFeedbackSettings()
            {
                Height = feedbackSettingsViewModel.Height,
                Width = feedbackSettingsViewModel.Width,
                IsMaximized = feedbackSettingsViewModel.IsMaximized,
                Left = feedbackSettingsViewModel.Left,
                Top = feedbackSettingsViewModel.Top
            };
        }

        /// <summary>
        /// Create SearchSettings entity from the viewmodel.
        /// </summary>
        /// <param name="searchSettingsViewModel"> Search Settings view model.</param>
        public static SearchSettings CreateSearchSettingsEntity(SearchSettingsViewModel searchSettingsViewModel)
        {
            // The six search options are copied one to one, with the transcription-level and
            // QA-level artifact searches kept as separate flags.
            return new SearchSettings()
            {

                AutoLoadFirstAppointment = searchSettingsViewModel.AutoLoadFirstAppointment,
                ShowSinglePatientArtifactFromAuthorListing = searchSettingsViewModel.ShowSinglePatientArtifactFromAuthorListing,
                SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = searchSettingsViewModel.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel,
                SearchForPatientRelatedArtifactsOnLoadAtQALevel = searchSettingsViewModel.SearchForPatientRelatedArtifactsOnLoadAtQALevel,
                ShowSinglePatientRelatedArtifacts = searchSettingsViewModel.ShowSinglePatientRelatedArtifacts,
                ShowSinglePatientForPartialMatch = searchSettingsViewModel.ShowSinglePatientForPartialMatch
            };
        }

        /// <summary>
        /// Create ShortcutSettings entity from the viewmodel.
        /// </summary>
        /// <param name="shortcutSettingsViewModel"> Shortcut Settings view model.</param>
        public static ShortcutSettings CreateShortcutSettingsEntity(ShortcutSettingsViewModel shortcutSettingsViewModel)
        {
            // Every Selected flag, the section Expanded flags, Shortcuts, FontSize and
            // ShowFavorites are copied by name. The initializer names each property by hand, so a
            // shortcut added to both the view model and the entity must be added here too, or the
            // entity silently keeps its default for it.
            return new ShortcutSettings()
            {
                AddAuthenticatorSelected = shortcutSettingsViewModel.AddAuthenticatorSelected,
                AddCCSelected = shortcutSettingsViewModel.AddCCSelected,
                AddCommentTagSelected = shortcutSettingsViewModel.AddCommentTagSelected,
                AdditionalOptionsSectionExpanded = shortcutSettingsViewModel.AdditionalOptionsSectionExpanded,
                AddQARatingSelected = shortcutSettingsViewModel.AddQARatingSelected,
                AddSectionSelected = shortcutSettingsViewModel.AddSectionSelected,
                AddSubsectionSelected = shortcutSettingsViewModel.AddSubsectionSelected,
                AlignCenterSelected = shortcutSettingsViewModel.AlignCenterSelected,
                AlignJustifySelected = shortcutSettingsViewModel.AlignJustifySelected,
                AlignLeftSelected = shortcutSettingsViewModel.AlignLeftSelected,
                AlignRightSelected = shortcutSettingsViewModel.AlignRightSelected,
                AppendByTIDSelected = shortcutSettingsViewModel.AppendByTIDSelected,
                AttachVoiceCursorToEditCursorSelected = shortcutSettingsViewModel.AttachVoiceCursorToEditCursorSelected,
                BackupPersonalFilesSelected = shortcutSettingsViewModel.BackupPersonalFilesSelected,
                BoldSelected = shortcutSettingsViewModel.BoldSelected,
                BulletedListSelected = shortcutSettingsViewModel.BulletedListSelected,
                ClearCommentsSelected = shortcutSettingsViewModel.ClearCommentsSelected,
                ClearDictationIndexSelected = shortcutSettingsViewModel.ClearDictationIndexSelected,
                ClearRemainingFieldsSelected = shortcutSettingsViewModel.ClearRemainingFieldsSelected,
                CompleteTranscriptionSelected = shortcutSettingsViewModel.CompleteTranscriptionSelected,
                CopyDictationAndHeaderSelected = shortcutSettingsViewModel.CopyDictationAndHeaderSelected,
                CopyDictationSelected = shortcutSettingsViewModel.CopyDictationSelected,
                CopySelected = shortcutSettingsViewModel.CopySelected,
                CopyTranscriptionSelected = shortcutSettingsViewModel.CopyTranscriptionSelected,
                CreatePatientAssociateSelected = shortcutSettingsViewModel.CreatePatientAssociateSelected,
                CutSelected = shortcutSettingsViewModel.CutSelected,
                DecreaseZoomLevelSelected = shortcutSettingsViewModel.DecreaseZoomLevelSelected,
                DeleteAuthenticatorSelected = shortcutSettingsViewModel.DeleteAuthenticatorSelected,
                DeleteCCSelected = shortcutSettingsViewModel.DeleteCCSelected,
                DeleteCellSelected = shortcutSettingsViewModel.DeleteCellSelected,
                DeleteColumnSelected = shortcutSettingsViewModel.DeleteColumnSelected,
                DeleteCommentTagSelected = shortcutSettingsViewModel.DeleteCommentTagSelected,
                DeleteDiscreteDataSelected = shortcutSettingsViewModel.DeleteDiscreteDataSelected,
                DeleteNextWordSelected = shortcutSettingsViewModel.DeleteNextWordSelected,
                DeletePreviousWordSelected = shortcutSettingsViewModel.DeletePreviousWordSelected,
                DeleteRowSelected = shortcutSettingsViewModel.DeleteRowSelected,
                DeleteTableSelected = shortcutSettingsViewModel.DeleteTableSelected,
                DemoteSectionSelected = shortcutSettingsViewModel.DemoteSectionSelected,
                DisableShortcutsforRepoolAndInvalidate = shortcutSettingsViewModel.DisableShortcutsforRepoolAndInvalidate,
                DownloadNextJobSelected = shortcutSettingsViewModel.DownloadNextJobSelected,
                EditCCSelected = shortcutSettingsViewModel.EditCCSelected,
                EditDiscreteDataSelected = shortcutSettingsViewModel.EditDiscreteDataSelected,
                EditingSectionExpanded = shortcutSettingsViewModel.EditingSectionExpanded,
                EditPatientSelected = shortcutSettingsViewModel.EditPatientSelected,
                EditProblemListSelected = shortcutSettingsViewModel.EditProblemListSelected,
                EditWithWordSelected = shortcutSettingsViewModel.EditWithWordSelected,
                ExitSelected = shortcutSettingsViewModel.ExitSelected,
                ExplorePersonalFilesSelected = shortcutSettingsViewModel.ExplorePersonalFilesSelected,
                FastForwardSelected = shortcutSettingsViewModel.FastForwardSelected,
                FindSelected = shortcutSettingsViewModel.FindSelected,
                FormattingSectionExpanded = shortcutSettingsViewModel.FormattingSectionExpanded,
                GetCharacterCountSelected = shortcutSettingsViewModel.GetCharacterCountSelected,
                GetDictationTemplatesSelected = shortcutSettingsViewModel.GetDictationTemplatesSelected,
                GetDocumentTemplatesSelected = shortcutSettingsViewModel.GetDocumentTemplatesSelected,
                IncreaseZoomLevelSelected = shortcutSettingsViewModel.IncreaseZoomLevelSelected,
                IndentSelected = shortcutSettingsViewModel.IndentSelected,
                InsertAuthorSelected = shortcutSettingsViewModel.InsertAuthorSelected,
                InsertAutoTextSelected = shortcutSettingsViewModel.InsertAutoTextSelected,
                InsertCannedCommentSelected = shortcutSettingsViewModel.InsertCannedCommentSelected,
                InsertCellAfterSelected = shortcutSettingsViewModel.InsertCellAfterSelected,
                InsertCellBeforeSelected = shortcutSettingsViewModel.InsertCellBeforeSelected,
                InsertColumnAfterSelected = shortcutSettingsViewModel.InsertColumnAfterSelected,
                InsertColumnBeforeSelected = shortcutSettingsViewModel.InsertColumnBeforeSelected,
                InsertDictationIndexSelected = shortcutSettingsViewModel.InsertDictationIndexSelected,
                InsertHorizontalRuleSelected = shortcutSettingsViewModel.InsertHorizontalRuleSelected,
                InsertPageBreakSelected = shortcutSettingsViewModel.InsertPageBreakSelected,
                InsertProblemListSelected = shortcutSettingsViewModel.InsertProblemListSelected,
                InsertRowAfterSelected = shortcutSettingsViewModel.InsertRowAfterSelected,
                InsertRowBeforeSelected = shortcutSettingsViewModel.InsertRowBeforeSelected,
                InsertTableSelected = shortcutSettingsViewModel.InsertTableSelected,
                InsertToWhomSelected = shortcutSettingsViewModel.InsertToWhomSelected,
                InvalidateTranscriptionSelected = shortcutSettingsViewModel.InvalidateTranscriptionSelected,
                ItalicSelected = shortcutSettingsViewModel.ItalicSelected,
                JumpSectionExpanded = shortcutSettingsViewModel.JumpSectionExpanded,
                JumpSelected = shortcutSettingsViewModel.JumpSelected,
                JumpToAppointmentDateSelected = shortcutSettingsViewModel.JumpToAppointmentDateSelected,
                JumpToAssociatesSelected = shortcutSettingsViewModel.JumpToAssociatesSelected,
                JumpToAuthorSelected = shortcutSettingsViewModel.JumpToAuthorSelected,
                JumpToBirthDateSelected = shortcutSettingsViewModel.JumpToBirthDateSelected,
                JumpToCommentsSelected = shortcutSettingsViewModel.JumpToCommentsSelected,
                JumpToCommentTagsSelected = shortcutSettingsViewModel.JumpToCommentTagsSelected,
                JumpToDictationIndexSelected = shortcutSettingsViewModel.JumpToDictationIndexSelected,
                JumpToDocumentTypeSelected = shortcutSettingsViewModel.JumpToDocumentTypeSelected,
                JumpToEditorSelected = shortcutSettingsViewModel.JumpToEditorSelected,
                JumpToGenderSelected = shortcutSettingsViewModel.JumpToGenderSelected,
                JumpToLocationSelected = shortcutSettingsViewModel.JumpToLocationSelected,
                JumpToNextFieldSelected = shortcutSettingsViewModel.JumpToNextFieldSelected,
                JumpToOrderNumberSelected = shortcutSettingsViewModel.JumpToOrderNumberSelected,
                JumpToPatientIDSelected = shortcutSettingsViewModel.JumpToPatientIDSelected,
                JumpToPatientLetterSelected = shortcutSettingsViewModel.JumpToPatientLetterSelected,
                JumpToPatientNameSelected = shortcutSettingsViewModel.JumpToPatientNameSelected,
                JumpToRatingsSelected = shortcutSettingsViewModel.JumpToRatingsSelected,
                JumpToSignaturesSelected = shortcutSettingsViewModel.JumpToSignaturesSelected,
                JumpToUserField1Selected = shortcutSettingsViewModel.JumpToUserField1Selected,
                JumpToUserField2Selected = shortcutSettingsViewModel.JumpToUserField2Selected,
                JumpToUserField3Selected = shortcutSettingsViewModel.JumpToUserField3Selected,
                JumpToUserField4Selected = shortcutSettingsViewModel.JumpToUserField4Selected,
                JumpToUserField5Selected = shortcutSettingsViewModel.JumpToUserField5Selected,
                ListDocumentTypesByDescriptionChangedSelected = shortcutSettingsViewModel.ListDocumentTypesByDescriptionChangedSelected,
                LockTranscriptionSelected = shortcutSettingsViewModel.LockTranscriptionSelected,
                MakeAssociatePrimarySelected = shortcutSettingsViewModel.MakeAssociatePrimarySelected,
                MarkDictationIndexSelected = shortcutSettingsViewModel.MarkDictationIndexSelected,
                MarkForQASelected = shortcutSettingsViewModel.MarkForQASelected,
                MarkForReviewSelected = shortcutSettingsViewModel.MarkForReviewSelected,
                MaximizeEditorSelected = shortcutSettingsViewModel.MaximizeEditorSelected,
                MergeCellDownSelected = shortcutSettingsViewModel.MergeCellDownSelected,
                MergeCellRightSelected = shortcutSettingsViewModel.MergeCellRightSelected,
                MergeCellSelected = shortcutSettingsViewModel.MergeCellSelected,
                MoveAuthenticatorDownSelected = shortcutSettingsViewModel.MoveAuthenticatorDownSelected,
                MoveAuthenticatorUpSelected = shortcutSettingsViewModel.MoveAuthenticatorUpSelected,
                MoveSectionContentDownSelected = shortcutSettingsViewModel.MoveSectionContentDownSelected,
                MoveSectionContentUpSelected = shortcutSettingsViewModel.MoveSectionContentUpSelected,
                MoveSectionDownSelected = shortcutSettingsViewModel.MoveSectionDownSelected,
                MoveSectionUpSelected = shortcutSettingsViewModel.MoveSectionUpSelected,
                MoveToBottomOfReportOrSectionSelected = shortcutSettingsViewModel.MoveToBottomOfReportOrSectionSelected,
                MoveToEndOfLineSelected = shortcutSettingsViewModel.MoveToEndOfLineSelected,
                MoveToNextParagraphSelected = shortcutSettingsViewModel.MoveToNextParagraphSelected,
                MoveToNextWordSelected = shortcutSettingsViewModel.MoveToNextWordSelected,
                MoveToPreviousParagraphSelected = shortcutSettingsViewModel.MoveToPreviousParagraphSelected,
                MoveToPreviousWordSelected = shortcutSettingsViewModel.MoveToPreviousWordSelected,
                MoveToStartOfLineSelected = shortcutSettingsViewModel.MoveToStartOfLineSelected,
                MoveToTopOfReportOrSectionSelected = shortcutSettingsViewModel.MoveToTopOfReportOrSectionSelected,
                MoveVoiceToEditCursorSelected = shortcutSettingsViewModel.MoveVoiceToEditCursorSelected,
                NavigationSectionExpanded = shortcutSettingsViewModel.NavigationSectionExpanded,
                NewTranscriptionSelected = shortcutSettingsViewModel.NewTranscriptionSelected,
                NumberedListSelected = shortcutSettingsViewModel.NumberedListSelected,
                OutdentSelected = shortcutSettingsViewModel.OutdentSelected,
                PasteSelected = shortcutSettingsViewModel.PasteSelected,
                PauseSelected = shortcutSettingsViewModel.PauseSelected,
                PlaybackSectionExpanded = shortcutSettingsViewModel.PlaybackSectionExpanded,
                PlaySelected = shortcutSettingsViewModel.PlaySelected,
                PreviewTranscriptionSelected = shortcutSettingsViewModel.PreviewTranscriptionSelected,
                PromoteSectionSelected = shortcutSettingsViewModel.PromoteSectionSelected,
                RedoSelected = shortcutSettingsViewModel.RedoSelected,
                RemoveContentAfterCursorSelected = shortcutSettingsViewModel.RemoveContentAfterCursorSelected,
                RemoveFormatSelected = shortcutSettingsViewModel.RemoveFormatSelected,
                RemoveQARatingSelected = shortcutSettingsViewModel.RemoveQARatingSelected,
                RemoveSectionContentsSelected = shortcutSettingsViewModel.RemoveSectionContentsSelected,
                RemoveSectionSelected = shortcutSettingsViewModel.RemoveSectionSelected,
                ReplaceSelected = shortcutSettingsViewModel.ReplaceSelected,
                RepoolTranscriptionSelected = shortcutSettingsViewModel.RepoolTranscriptionSelected,
                ResetPanelSizesSelected = shortcutSettingsViewModel.ResetPanelSizesSelected,
                RestartDictationSelected = shortcutSettingsViewModel.RestartDictationSelected,
                RestorePersonalFilesSelected = shortcutSettingsViewModel.RestorePersonalFilesSelected,
                RewindSelected = shortcutSettingsViewModel.RewindSelected,
                SaveSelected = shortcutSettingsViewModel.SaveSelected,
                ScrollToBottomOfReportSelected = shortcutSettingsViewModel.ScrollToBottomOfReportSelected,
                ScrollToTopOfReportSelected = shortcutSettingsViewModel.ScrollToTopOfReportSelected,
                SearchAppointmentsByAuthorSelected = shortcutSettingsViewModel.SearchAppointmentsByAuthorSelected,
                SearchAppointmentsByOrderNumberSelected = shortcutSettingsViewModel.SearchAppointmentsByOrderNumberSelected,
                SearchAppointmentsByPatientSelected = shortcutSettingsViewModel.SearchAppointmentsByPatientSelected,
                SearchAssociateByFullNameSelected = shortcutSettingsViewModel.SearchAssociateByFullNameSelected,
                SearchPatientsByFullNameSelected = shortcutSettingsViewModel.SearchPatientsByFullNameSelected,
                SearchPatientsByIDSelected = shortcutSettingsViewModel.SearchPatientsByIDSelected,
                SearchPatientsByNameSelected = shortcutSettingsViewModel.SearchPatientsByNameSelected,
                SectionPropertiesSelected = shortcutSettingsViewModel.SectionPropertiesSelected,
                SelectAllSelected = shortcutSettingsViewModel.SelectAllSelected,
                SelectEndOfLineSelected = shortcutSettingsViewModel.SelectEndOfLineSelected,
                SelectNextJobSelected = shortcutSettingsViewModel.SelectNextJobSelected,
                SelectNextParagraphSelected = shortcutSettingsViewModel.SelectNextParagraphSelected,
                SelectNextWordSelected = shortcutSettingsViewModel.SelectNextWordSelected,
                SelectPreviousJobSelected = shortcutSettingsViewModel.SelectPreviousJobSelected,
                SelectPreviousParagraphSelected = shortcutSettingsViewModel.SelectPreviousParagraphSelected,
                SelectPreviousWordSelected = shortcutSettingsViewModel.SelectPreviousWordSelected,
                SelectStartOfLineSelected = shortcutSettingsViewModel.SelectStartOfLineSelected,
                SetBackgroundColorSelected = shortcutSettingsViewModel.SetBackgroundColorSelected,
                SetDefaultZoomLevelSelected = shortcutSettingsViewModel.SetDefaultZoomLevelSelected,
                SetFontFamilySelected = shortcutSettingsViewModel.SetFontFamilySelected,
                SetFontSizeSelected = shortcutSettingsViewModel.SetFontSizeSelected,
                SetPlaybackRateFasterSelected = shortcutSettingsViewModel.SetPlaybackRateFasterSelected,
                SetPlaybackRateSelected = shortcutSettingsViewModel.SetPlaybackRateSelected,
                SetPlaybackRateSlowerSelected = shortcutSettingsViewModel.SetPlaybackRateSlowerSelected,
                SetPlaybackRateToNormalSelected = shortcutSettingsViewModel.SetPlaybackRateToNormalSelected,
                SetStyleSelected = shortcutSettingsViewModel.SetStyleSelected,
                SetTextColorSelected = shortcutSettingsViewModel.SetTextColorSelected,
                SetVolumeLouderSelected = shortcutSettingsViewModel.SetVolumeLouderSelected,
                SetVolumeSelected = shortcutSettingsViewModel.SetVolumeSelected,
                SetVolumeSofterSelected = shortcutSettingsViewModel.SetVolumeSofterSelected,
                SetZoomLevelSelected = shortcutSettingsViewModel.SetZoomLevelSelected,
                ShowAutoTextSelected = shortcutSettingsViewModel.ShowAutoTextSelected,
                ShowCellPropertiesSelected = shortcutSettingsViewModel.ShowCellPropertiesSelected,
                ShowCharacterMapSelected = shortcutSettingsViewModel.ShowCharacterMapSelected,
                ShowCommentsSelected = shortcutSettingsViewModel.ShowCommentsSelected,
                ShowDiscreteDataSelected = shortcutSettingsViewModel.ShowDiscreteDataSelected,
                ShowGlyphsSelected = shortcutSettingsViewModel.ShowGlyphsSelected,
                ShowMTNotesSelected = shortcutSettingsViewModel.ShowMTNotesSelected,
                ShowOptionsSelected = shortcutSettingsViewModel.ShowOptionsSelected,
                ShowPoolSelected = shortcutSettingsViewModel.ShowPoolSelected,
                ShowShortcutKeyListSelected = shortcutSettingsViewModel.ShowShortcutKeyListSelected,
                ShowTablePropertiesSelected = shortcutSettingsViewModel.ShowTablePropertiesSelected,
                ShowTranscriptionLogSelected = shortcutSettingsViewModel.ShowTranscriptionLogSelected,
                SpellCheckOptionsSelected = shortcutSettingsViewModel.SpellCheckOptionsSelected,
                SpellCheckSelected = shortcutSettingsViewModel.SpellCheckSelected,
                SplitCellHorizontallySelected = shortcutSettingsViewModel.SplitCellHorizontallySelected,
                SplitCellVerticallySelected = shortcutSettingsViewModel.SplitCellVerticallySelected,
                SplitTranscriptionSelected = shortcutSettingsViewModel.SplitTranscriptionSelected,
                StopDownloadsSelected = shortcutSettingsViewModel.StopDownloadsSelected,
                StopSelected = shortcutSettingsViewModel.StopSelected,
                StrikeSelected = shortcutSettingsViewModel.StrikeSelected,
                SubscriptSelected = shortcutSettingsViewModel.SubscriptSelected,
                SuperscriptSelected = shortcutSettingsViewModel.SuperscriptSelected,
                ToggleCaseSelected = shortcutSettingsViewModel.ToggleCaseSelected,
                ToggleCorrectionPlaybackSelected = shortcutSettingsViewModel.ToggleCorrectionPlaybackSelected,
                ToggleScaytSelected = shortcutSettingsViewModel.ToggleScaytSelected,
                UnderlineSelected = shortcutSettingsViewModel.UnderlineSelected,
                UndoSelected = shortcutSettingsViewModel.UndoSelected,
                UploadJobsSelected = shortcutSettingsViewModel.UploadJobsSelected,
                ViewFeedbackSelected = shortcutSettingsViewModel.ViewFeedbackSelected,
                ViewPriorTranscriptionsSelected = shortcutSettingsViewModel.ViewPriorTranscriptionsSelected,
                FixEditorLagSelected = shortcutSettingsViewModel.FixEditorLagSelected,
                GoToStartSelected = shortcutSettingsViewModel.GoToStartSelected,
                GoToEndSelected = shortcutSettingsViewModel.GoToEndSelected,
                ShowDictationDetailsSelected = shortcutSettingsViewModel.ShowDictationDetailsSelected,
                Shortcuts = shortcutSettingsViewModel.Shortcuts,
                FontSize = shortcutSettingsViewModel.FontSize,
                ShowFavorites = shortcutSettingsViewModel.ShowFavorites
            };
        }

        /// <summary>
        /// Create SpellcheckSettings entity from the viewmodel.
        /// </summary>
        /// <param name="spellcheckSettingsViewModel"> Spell Check Settings view model.</param>
        public static SpellcheckSettings CreateSpellcheckSettingsEntity(SpellcheckSettingsViewModel spellcheckSettingsViewModel)
        {
            // This SpellcheckSettings is the settings entity named by the alias at the top, not
            // the editor type built by CreateEditorSpellcheckSettings. Only its two flags are
            // copied.
            return new SpellcheckSettings()
            {
                CapitalizeFirstLetterOfSentence = spellcheckSettingsViewModel.CapitalizeFirstLetterOfSentence,
                SpellcheckAsYouType = spellcheckSettingsViewModel.SpellcheckAsYouType
            };
        }

        /// <summary>
        /// Create ToolbarConfiguration entity from the viewmodel.
        /// </summary>
        /// <param name="toolbarConfigurationViewModel">Toolbar configuration view model.</param>
        public static ToolBarConfiguration CreateToolbarConfigurationEntity(ToolBarConfigurationViewModel toolbarConfigurationViewModel)
        {
            // The five panel visibility flags are copied one to one.
            return new ToolBarConfiguration()
            {

                ShowDemographics = toolbarConfigurationViewModel.ShowDemographics,
                ShowEditor = toolbarConfigurationViewModel.ShowEditor,
                ShowLists = toolbarConfigurationViewModel.ShowLists,
                ShowRatings = toolbarConfigurationViewModel.ShowRatings,
                ShowStatusBar = toolbarConfigurationViewModel.ShowStatusBar

            };
        }

        /// <summary>
        /// Create WindowConfiguration entity from the viewmodel.
        /// </summary>
        /// <param name="windowConfigurationViewModel"> WindowConfiguration view model.</param>
        public static WindowConfiguration CreateWindowConfigurationEntity(WindowConfigurationViewModel windowConfigurationViewModel)
        {
            // Window bounds, panel sizes and list column widths are copied one to one with no
            // minimum or maximum applied. A zero or negative width on the view model reaches the
            // entity unchanged.
            return new WindowConfiguration()
            {

                Left = windowConfigurationViewModel.Left,
                Top = windowConfigurationViewModel.Top,
                Height = windowConfigurationViewModel.Height,
                Width = windowConfigurationViewModel.Width,
                IsMaximized = windowConfigurationViewModel.IsMaximized,
                ShowDiscreteData = windowConfigurationViewModel.ShowDiscreteData,
                MaximizeEditor = windowConfigurationViewModel.MaximizeEditor,
                DemographicsColumnWidth = windowConfigurationViewModel.DemographicsColumnWidth,
                DemographicsLabelsColumnWidth = windowConfigurationViewModel.DemographicsLabelsColumnWidth,
                AvailableJobsHeight = windowConfigurationViewModel.AvailableJobsHeight,
                AdditionalPanelsHeight = windowConfigurationViewModel.AdditionalPanelsHeight,
                OrdersPanelHeight = windowConfigurationViewModel.OrdersPanelHeight,
                AssociatesPanelWidth = windowConfigurationViewModel.AssociatesPanelWidth,
                AuthorizersPanelWidth = windowConfigurationViewModel.AuthorizersPanelWidth,
                CommentTagsPanelWidth = windowConfigurationViewModel.CommentTagsPanelWidth,
                CommentsPanelWidth = windowConfigurationViewModel.CommentsPanelWidth,
                PriorityColumnWidth = windowConfigurationViewModel.PriorityColumnWidth,
                TIDColumnWidth = windowConfigurationViewModel.TIDColumnWidth,
                ClientColumnWidth = windowConfigurationViewModel.ClientColumnWidth,
                DocumentTypeColumnWidth = windowConfigurationViewModel.DocumentTypeColumnWidth,
                AuthorColumnWidth = windowConfigurationViewModel.AuthorColumnWidth,
                LocationColumnWidth = windowConfigurationViewModel.LocationColumnWidth,
                DateDictatedColumnWidth = windowConfigurationViewModel.DateDictatedColumnWidth,
                DictationLengthColumnWidth = windowConfigurationViewModel.DictationLengthColumnWidth,
                DueDateColumnWidth = windowConfigurationViewModel.DueDateColumnWidth,
                DateQueuedColumnWidth = windowConfigurationViewModel.DateQueuedColumnWidth,
                StatusColumnWidth = windowConfigurationViewModel.StatusColumnWidth,
                LessonNameColumnWidth = windowConfigurationViewModel.LessonNameColumnWidth,
                LessonTopicColumnWidth = windowConfigurationViewModel.LessonTopicColumnWidth

            };
        }

        /// <summary>
        /// Create AssociateSettings entity from the viewmodel.
        /// </summary>
        /// <param name="associateSettingsViewModel"> AssociateSettings view model.</param>
        public static AssociateSettings CreateAssociateSettingsEntity(AssociateSettingsViewModel associateSettingsViewModel)
        {
            // Both associate options are copied as given.
            return new AssociateSettings()
            {

                AutoSearchOnNewCopy = associateSettingsViewModel.AutoSearchOnNewCopy,
                PunctuateGreeting = associateSettingsViewModel.PunctuateGreeting

            };
        }

        /// <summary>
        /// Create PriorTranscriptionsSettings entity from the viewmodel.
        /// </summary>
        /// <param name="priorTranscriptionsSettingsViewModel"> PriorTranscriptionsSettings view model.</param>
        public static PriorTranscriptionsSettings CreatePriorTranscriptionsSettingsEntity(PriorTranscriptionsSettingsViewModel priorTranscriptionsSettingsViewModel)
        {
            // The patient, author and document type filter flags are stored together with the
            // window bounds and the two viewing options.
            return new PriorTranscriptionsSettings()
            {
                ByPatient = priorTranscriptionsSettingsViewModel.ByPatient,
                ByAuthor = priorTranscriptionsSettingsViewModel.ByAuthor,
                ByDocumentType = priorTranscriptionsSettingsViewModel.ByDocumentType,
                Width = priorTranscriptionsSettingsViewModel.Width,
                Height = priorTranscriptionsSettingsViewModel.Height,
                Top = priorTranscriptionsSettingsViewModel.Top,
                Left = priorTranscriptionsSettingsViewModel.Left,
                IsMaximized = priorTranscriptionsSettingsViewModel.IsMaximized,
                ViewWithTemplate = priorTranscriptionsSettingsViewModel.ViewWithTemplate,
                ViewInNewWindow = priorTranscriptionsSettingsViewModel.ViewInNewWindow
            };
        }

        /// <summary>
        /// Create PreviewTranscriptionSettings entity from the viewmodel.
        /// </summary>
        /// <param name="previewTranscriptionSettingsViewModel"> PreviewTranscriptionSettings view model.</param>
        public static PreviewTranscriptionSettings CreatePreviewTranscriptionSettingsEntity(PreviewTranscriptionSettingsViewModel previewTranscriptionSettingsViewModel)
        {
            // Only the preview window's bounds and maximized state are stored.
            return new PreviewTranscriptionSettings()
            {
                Width = previewTranscriptionSettingsViewModel.Width,
                Height = previewTranscriptionSettingsViewModel.Height,
                Top = previewTranscriptionSettingsViewModel.Top,
                Left = previewTranscriptionSettingsViewModel.Left,
                IsMaximized = previewTranscriptionSettingsViewModel.IsMaximized
            };
        }
        #endregion

        #region Create Job Submodels from Other Entities or ShadowSync Entities Methods
        /// <summary>
        /// Creates an MTNotesEntry from an IMTNotesTemplate.
        /// </summary>
        public static MTNotesEntry CreateMTNotesEntry(IMTNotesTemplate template)
        {
            // The template's Id becomes TemplateId, which links the entry back to its template.
            // CanDismiss, LastMTNotesUpdate and MTNotes are copied from the template, and a null
            // template throws here.
            return new MTNotesEntry()
            {
                TemplateId = template.Id,
                CanDismiss = template.CanDismiss,
                LastMTNotesUpdate = template.LastMTNotesUpdate,
                MTNotes = template.MTNotes
            };
        }

        #endregion

    }
}
