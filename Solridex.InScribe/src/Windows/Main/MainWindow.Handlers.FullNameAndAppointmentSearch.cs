/*
 * Runs three main-window lookups that find patients and appointments through an artifact search
 * step and write the chosen rows onto the current job. The full-name flow first confirms whether
 * to replace an earlier name. It then searches patients by full name, applies the chosen patient,
 * and runs a second search for related artifacts scoped to that patient. The author flow builds
 * its own searching configuration keyed by appointment date and author Uri, then applies the same
 * rows twice: first under "Patient", then under "PatientVisit". The patient-id flow goes straight
 * to the related-artifact search. Each flow takes one job cancellation token, reports progress
 * through OperationSubsystem, and follows the same order: search, check the outcome, build apply
 * options, apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Markup;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.Model.HeaderConfiguration;
using BaseModels = Solridex.Model;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink, IComponentConnector
    {
        /// <summary>
        /// Resolves a typed full name to a patient and then to that patient's related artifacts
        /// (the header configuration's ArtifactSearching target). Each stage can end early on
        /// cancel, on an empty selection, or, in the second stage, on go-back. The patient is
        /// applied to the job before the second search starts. So if that search is later cancelled
        /// or left empty, the patient stays applied and only the artifact target is cleared or left
        /// as it was.
        /// </summary>
        private async Task OnSearchPatientsByFullNameAsync(Subsystems.Session.Session session, Subsystems.Job.Job job, bool jobIsDone, Subsystems.Job.Patient patient, string fullName, HeaderConfigurationContainer headerConfiguration, Subsystems.Operation.Operation operation, object priorFullNameObject)
        {
            // The token is taken once, before the try, and the same one is passed to every awaited
            // search, selector and apply call below, so cancelling the job can stop the flow at
            // any await.
            CancellationToken cancellationToken = GetJobCancellationToken();
            try
            {
                string priorFullName;

                // Only a non-blank string asks for confirmation. Null, a non-string object, "" and
                // "   " all skip the prompt and go straight to the search.
                if (priorFullNameObject is string s && !string.IsNullOrWhiteSpace(s))
                {
                    priorFullName = s;

                    // Yes/No/Cancel prompt asking whether the earlier name should be replaced by a
                    // search on the new one.
                    MessageBoxResult overwriteExistingPatientNameResult = MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsSearchMessage,
                                                                                          LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsSearchCaption,
                                                                                          MessageBoxButton.YesNoCancel,
                                                                                          MessageBoxImage.Question);

                    // Cancel restores the earlier name and stops, and No keeps the newly typed
                    // name but stops without searching. Yes, and any other result, falls to
                    // default and continues.
                    switch (overwriteExistingPatientNameResult)
                    {
                        case MessageBoxResult.Cancel:
                            // Writing the earlier name back before returning undoes the user's
                            // edit, so Cancel leaves the patient as it was before the name
                            // changed.
                            patient.FullName = priorFullName;
                            return;
                        case MessageBoxResult.No:
                            return;
                        default:
                            break;
                    }
                }

                // One proxy is fetched here and shared by both searches, both applies and a
                // possible restart.
                var proxy = GetProxy();

                // Settings come with defaults filled in. The grid settings are looked up per
                // header configuration Id, so each configuration keeps its own patient-grid and
                // artifact-grid layout.
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                var headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);
                var patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
                var artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

                // These tags are used only on exit paths: RemoveArtifacts takes one when a stage
                // is cancelled, and RestartPatientSearchAsync takes both when the user goes back.
                Uri removedPatientTranscriptionTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
                Uri removedArtifactsTranscriptionTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

                // The patient search has one criterion: the Patient FullName field, matched
                // against the fullName argument as text data.
                var fieldDataQueryParameters = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData
                    {
                        Field = new BaseModels.HeaderConfiguration.Fields.PatientField
                        {
                            Property = BaseModels.HeaderConfiguration.Fields.PatientFieldProperty.FullName
                        }.ToField(),

                        Data = new TextData
                        {
                            Data = fullName
                        }
                    }
                };

                // The remove-all button is always offered. The single-result option is added only
                // when the selector, given the job's pool settings and the user's search settings,
                // says a lone patient match should be shown.
                var artifactSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton;

                if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    artifactSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                // The first stage uses the header configuration's PatientSearching definition and
                // preselects the artifacts already stored on the job under the literal "Patient"
                // target.
                var selectedPatient = await SearchForArtifactsAsync
                (
                    proxy,
                    artifactSearchOptions,
                    headerConfiguration.Model.PatientSearching,
                    fieldDataQueryParameters,
                    GetArtifactSelections(job, "Patient"),
                    patientDataGridSettings,
                    job,
                    session,
                    cancellationToken
                );

                // DidNotFindResult is checked before Rows, so a cancel clears the job's patient
                // artifacts under the removed-patient tag. An empty selection only reports not
                // found and changes nothing on the job.
                if (selectedPatient.DidNotFindResult)
                {
                    // The user canceled the Select Patient search
                    RemoveArtifacts(job, headerConfiguration.Model.PatientSearching.Target, removedPatientTranscriptionTag);
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                    return;
                }
                else if (selectedPatient.Rows == null)
                {
                    // The user clicked next with out making a selection
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                    return;
                }

                // Appointments already on the job become the preselection for the appointment
                // grid, looked up under the header configuration's artifact target.
                var preselectedArtifactIds = GetArtifactSelections(job, headerConfiguration.Model.ArtifactSearching.Target);

                // Patient apply options start empty and gain flags one at a time.
                // ApplyDenormalizedAppointment is added when the settings ask for the first
                // patient visit to be applied. UpdateAllArtifactFieldsOnApply is added when the
                // job's document type calls for it.
                var patientApplyOptions = ArtifactApplyOptions.None;

                if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
                }

                // This check is asynchronous because it consults the caching and database
                // subsystems for the document type. It also honours the token, so cancellation can
                // end the flow here.
                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
                {
                    patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The applied rows are cast to ClientPatient and the first one is kept. If the
                // apply returns nothing, First throws, and if an element is not a ClientPatient,
                // Cast throws. Either exception reaches the general catch, which sets the
                // unable-to-search status and rethrows.
                var selectedPatientDbParent = (await ApplyArtifactSearchSelectionsAsync
                (
                    session,
                    job,
                    headerConfiguration.Model.PatientSearching.Target,
                    cancellationToken,
                    proxy,
                    selectedPatient.Rows,
                    patientApplyOptions
                )).Cast<ClientPatient>().First();

                // The second query is built from the applied patient, so the artifact search only
                // looks at records of that patient.
                var fieldDataQueryParameters2 = CreateFieldDataForArtifactSearchByPatient(selectedPatientDbParent);

                // The second stage offers go-back and hides the search button, so the user works
                // only with results found for the chosen patient. ShowSingleResult follows the
                // related-artifact setting rather than the patient setting used above.
                var artifactSearchOptions2 = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton;
                artifactSearchOptions2 |= ArtifactSearchOptions.HideSearchButton;
                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    artifactSearchOptions2 |= ArtifactSearchOptions.ShowSingleResult;
                }

                // This is an exact, case-sensitive string comparison. A target of "Order" allows
                // several rows to be selected, while "PatientVisit" or "order" keeps single
                // selection.
                if (headerConfiguration.Model.ArtifactSearching.Target == "Order")
                {
                    artifactSearchOptions2 |= ArtifactSearchOptions.AllowMultipleSelections;
                }

                // The preselected ids were read before the patient apply, so they reflect the
                // artifacts the job held when this stage began.
                var selectedAppointment = await SearchForArtifactsAsync
                (
                    proxy,
                    artifactSearchOptions2,
                    headerConfiguration.Model.ArtifactSearching,
                    fieldDataQueryParameters2,
                    preselectedArtifactIds,
                    artifactDataGridSettings,
                    job,
                    session,
                    cancellationToken
                );

                // Go-back is checked before the other outcomes. The restart receives both grid
                // settings, both removed tags and the operation, and takes over the rest of the
                // flow, so this method returns without setting a status of its own.
                if (selectedAppointment.DidUserGoBack)
                {
                    await RestartPatientSearchAsync
                    (
                        userSettings.SearchSettings,
                        proxy,
                        headerConfiguration.Model.PatientSearching,
                        patientDataGridSettings,
                        headerConfiguration.Model.ArtifactSearching,
                        artifactDataGridSettings,
                        removedPatientTranscriptionTag,
                        removedArtifactsTranscriptionTag,
                        operation,
                        job,
                        session,
                        cancellationToken
                    );

                    return;
                }
                else if (selectedAppointment.DidNotFindResult)
                {
                    // The user canceled the Select Appointment search
                    RemoveArtifacts(job, headerConfiguration.Model.ArtifactSearching.Target, removedArtifactsTranscriptionTag);
                    // A cancel here clears only the artifact target. The patient applied above
                    // stays, which is why the message reports the patient as loaded. UpdateStatus
                    // is used here rather than the operation-bound UpdateOperationStatus.
                    OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);

                    return;
                }
                else if (selectedAppointment.Rows == null)
                {
                    // The user clicked next with out making a selection
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);

                    return;
                }

                // Artifact apply options consider only the update-all flag. The
                // denormalized-appointment flag applies to patient applies alone, and the selector
                // is queried again here instead of reusing the earlier answer.
                var appointmentApplyOptions = ArtifactApplyOptions.None;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The apply result is not needed here: only the side effect on the job and session
                // matters.
                await ApplyArtifactSearchSelectionsAsync
                (
                    session,
                    job,
                    headerConfiguration.Model.ArtifactSearching.Target,
                    cancellationToken,
                    proxy,
                    selectedAppointment.Rows,
                    appointmentApplyOptions
                );

                // Reached only when both stages applied their selections.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown before the general catch can handle it, so a cancelled
                // job does not get a failure status.
                throw;
            }
            catch (Exception)
            {
                // Other errors set the unable-to-search status and then rethrow with a bare throw,
                // which keeps the original stack trace for callers.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsUnableToSearch);

                throw;
            }
        }

        /// <summary>
        /// Finds visits by appointment date and author in one search built entirely in code rather
        /// than from the header configuration. The rows the user picks are applied once as a
        /// patient and once as a visit. The header configuration is consulted only for the cancel
        /// path.
        /// </summary>
        private async Task OnSearchAppointmentsByAuthorAsync(Subsystems.Session.Session session, Subsystems.Job.Job job, bool jobIsDone, Uri authorUri, DateTime appointmentDate, HeaderConfigurationContainer headerConfiguration, Subsystems.Operation.Operation operation)
        {
            // As in the other flows, one job token covers every awaited step below.
            CancellationToken cancellationToken = GetJobCancellationToken();

            try
            {
                var proxy = GetProxy();
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                // The search is keyed by appointment date and by the author's Uri, which is
                // matched against the visit's UserField1 property.
                var fieldDataQueryParameters = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData
                    {
                        // The appointment date is passed as the given DateTime, wrapped in
                        // DateData. The second criterion wraps the author Uri in UriData.
                        Field = new BaseModels.HeaderConfiguration.Fields.PatientVisitField
                        {
                            Property = BaseModels.HeaderConfiguration.Fields.PatientVisitFieldProperty.AppointmentDate
                        }.ToField(),

                        Data = new DateData
                        {
                            Data = appointmentDate
                        }
                    },
                    new QueryParameterFieldData
                    {
                        Field = new BaseModels.HeaderConfiguration.Fields.PatientVisitField
                        {
                            Property = BaseModels.HeaderConfiguration.Fields.PatientVisitFieldProperty.UserField1
                        }.ToField(),

                        Data = new UriData
                        {
                            Data = authorUri
                        }
                    }
                };

                // There are fifteen fixed result columns, mixing PatientVisit and Patient sources
                // so the grid shows patient details beside each visit. The first ten carry literal
                // labels, and the five UserField columns have none.
                var columns = new List<BaseModels.HeaderConfiguration.Searching.Column>
                {
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Appt",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "AppointmentDate"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Date
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Appt Time",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "AppointmentTime"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Time
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Description",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "Description"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Patient Name",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "Patient",
                            Attribute = "FullName"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Gender",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "Patient",
                            Attribute = "Gender"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Birthdate",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "Patient",
                            Attribute = "Birthdate"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Date
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Patient ID",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "Patient",
                            Attribute = "Id"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Location ID",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "ClientLocationId"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Location Name",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "ClientLocationName"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Label = "Order Number",
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "OrderNumber"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField1"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField2"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField3"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField4"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    },
                    new BaseModels.HeaderConfiguration.Searching.Column
                    {
                        Field = new BaseModels.HeaderConfiguration.Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField5"
                        },
                        Type = BaseModels.HeaderConfiguration.FieldDataType.Text
                    }
                };

                // There is one settings entry per column, in the same order. Each Id joins a
                // column's Source and Attribute with a dot, for example Source "PatientVisit" plus
                // Attribute "AppointmentDate" gives "PatientVisit.AppointmentDate". Every length
                // is left at its default value.
                var columnSettings = new List<DataGridColumnSettings>
                {
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.AppointmentDate"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.AppointmentTime"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.Description"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "Patient.FullName"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "Patient.Gender"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "Patient.Birthdate"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "Patient.Id"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.ClientLocationId"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.ClientLocationName"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.OrderNumber"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.UserField1"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.UserField2"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.UserField3"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.UserField4"
                    },
                    new DataGridColumnSettings
                    {
                        Length = default(DataGridLength),
                        Id = "PatientVisit.UserField5"
                    }
                };

                // Results are sorted by patient full name in ascending order, and this layout
                // replaces the user's saved grid settings for this search.
                var dataGridSettings = new DataGridSettings
                {
                    Columns = columnSettings,
                    SortColumnId = "Patient.FullName",
                    IsSortDescending = false
                };

                // This configuration takes the place of the header configuration's
                // PatientSearching in the search call. It has no criteria of its own and depends
                // entirely on the two query parameters built above.
                var searchingConfiguration = new BaseModels.HeaderConfiguration.Searching.SearchingConfiguration
                {
                    ReadOnlyCriteria = null, // The Appointments by Author header configuration does not define any read only criteria
                    Criteria = null, // The Appointments by Author header configuration does not define any editable criteria
                    Columns = columns,
                    Target = "PatientVisit", // The Appointments by Author header configuration defines only the Patient Visit object as a search result
                    Sources = new List<string>
                    {
                        "PatientVisit"
                    }
                };

                // No go-back button is offered, because this search is the first and only stage.
                // The search button is hidden, so the user can only pick from the results for the
                // given date and author.
                var artifactSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.HideSearchButton;

                if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifactFromAuthorListing(job.PoolSettings, userSettings.SearchSettings))
                {
                    artifactSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                // The result is named selectedPatient but holds rows of the PatientVisit target,
                // because that is the target of the configuration passed here.
                var selectedPatient = await SearchForArtifactsAsync
                (
                    proxy,
                    artifactSearchOptions,
                    searchingConfiguration,
                    fieldDataQueryParameters,
                    null, // Appointment ID(s) are never preselected when performing an author search
                    dataGridSettings,
                    job,
                    session,
                    cancellationToken
                );

                // Cancelling clears artifacts under the header configuration's PatientSearching
                // target and removed-patient tag, even though the search itself targeted
                // PatientVisit. No visit artifacts are cleared on this path.
                if (selectedPatient.DidNotFindResult)
                {
                    // The user canceled the Select Patient search
                    RemoveArtifacts(job, headerConfiguration.Model.PatientSearching.Target, headerConfiguration.Model.RemovedPatientTranscriptionTag);
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                    return;
                }
                else if (selectedPatient.Rows == null)
                {
                    // The user clicked next with out making a selection
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                    return;
                }

                // The patient flags are chosen the same way as in the full-name flow: the
                // first-visit setting from pool and user settings, then the document-type check.
                var patientApplyOptions = ArtifactApplyOptions.None;

                if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
                }

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
                {
                    patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                (await ApplyArtifactSearchSelectionsAsync
                (
                    session,
                    job,
                    "Patient",
                    cancellationToken,
                    proxy,
                    selectedPatient.Rows,
                    patientApplyOptions
                )).Cast<ClientPatient>().First();

                // The statement above applies the chosen visit rows under the literal "Patient"
                // target and discards the ClientPatient it selects. Its Cast and First still run,
                // so an empty or mistyped apply result throws into the failure catch. Only after
                // that do the same rows get applied as visits.
                var appointmentApplyOptions = ArtifactApplyOptions.None;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The same rows are applied a second time under the literal "PatientVisit" target,
                // with the document type deciding whether all fields are updated.
                await ApplyArtifactSearchSelectionsAsync
                (
                    session,
                    job,
                    "PatientVisit",
                    cancellationToken,
                    proxy,
                    selectedPatient.Rows,
                    appointmentApplyOptions
                );

                // Reached only after both applies have finished.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is passed on without changing the status.
                throw;
            }
            catch (Exception)
            {
                // This flow reports a failure with the appointment-search message, not the
                // patient-search message used by the full-name flow.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsFailed);

                throw;
            }
        }

        /// <summary>
        /// Skips the patient search and runs only the related-artifact search, scoped by the given
        /// patient id. Go-back here still restarts the full patient search, so the user can pick a
        /// different patient even though this flow began from an id.
        /// </summary>
        private async Task OnSearchAppointmentsByPatientAsync(Subsystems.Session.Session session, Subsystems.Job.Job job, bool jobIsDone, Subsystems.Job.Patient patient, string patientId, HeaderConfigurationContainer headerConfiguration, Subsystems.Operation.Operation operation)
        {
            // One job token covers this flow's search, selector call and apply.
            CancellationToken cancellationToken = GetJobCancellationToken();
            try
            {
                var proxy = GetProxy();
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                var headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);
                var patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
                var artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

                // Artifacts already on the job under the header configuration's artifact target
                // are read before searching and become the grid's preselection.
                var preselectedArtifactIds = GetArtifactSelections(job, headerConfiguration.Model.ArtifactSearching.Target);

                Uri removedPatientTranscriptionTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
                Uri removedArtifactsTranscriptionTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

                // The single criterion matches the Patient Id field against the given patientId as
                // text.
                var fieldDataQueryParameters = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData
                    {
                        Field = new BaseModels.HeaderConfiguration.Fields.PatientField
                        {
                            Property = BaseModels.HeaderConfiguration.Fields.PatientFieldProperty.Id
                        }.ToField(),

                        Data = new TextData
                        {
                            Data = patientId
                        }
                    }
                };
                // These are the same options as the second stage of the full-name flow: remove-all
                // and go-back, the search button hidden, ShowSingleResult per the related-artifact
                // setting, and multiple selection only for the exact target "Order".
                var artifactSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton;
                artifactSearchOptions |= ArtifactSearchOptions.HideSearchButton;
                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    artifactSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                if (headerConfiguration.Model.ArtifactSearching.Target == "Order")
                {
                    artifactSearchOptions |= ArtifactSearchOptions.AllowMultipleSelections;
                }

                var selectedAppointment = await SearchForArtifactsAsync
                (
                    proxy,
                    artifactSearchOptions,
                    headerConfiguration.Model.ArtifactSearching,
                    fieldDataQueryParameters,
                    preselectedArtifactIds,
                    artifactDataGridSettings,
                    job,
                    session,
                    cancellationToken
                );

                // Go-back hands control to the full patient-search restart with both grids'
                // settings and both removed tags, and this method returns without a status of its
                // own.
                if (selectedAppointment.DidUserGoBack)
                {
                    await RestartPatientSearchAsync
                    (
                        userSettings.SearchSettings,
                        proxy,
                        headerConfiguration.Model.PatientSearching,
                        patientDataGridSettings,
                        headerConfiguration.Model.ArtifactSearching,
                        artifactDataGridSettings,
                        removedPatientTranscriptionTag,
                        removedArtifactsTranscriptionTag,
                        operation,
                        job,
                        session,
                        cancellationToken
                    );

                    return;
                }
                else if (selectedAppointment.DidNotFindResult)
                {
                    // The user canceled the Select Appointment search
                    RemoveArtifacts(job, headerConfiguration.Model.ArtifactSearching.Target, removedArtifactsTranscriptionTag);
                    // A cancel clears the job's artifacts under the artifact target and sets the
                    // not-found message through UpdateStatus rather than through the operation.
                    OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsNotFound);

                    return;
                }
                else if (selectedAppointment.Rows == null)
                {
                    // The user clicked next with out making a selection
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsNotFound);

                    return;
                }

                // Only the update-all flag applies to artifact applies, decided again from the
                // job's document type.
                var appointmentApplyOptions = ArtifactApplyOptions.None;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The selected rows are applied under the header configuration's artifact target,
                // and the result is not used.
                await ApplyArtifactSearchSelectionsAsync
                (
                    session,
                    job,
                    headerConfiguration.Model.ArtifactSearching.Target,
                    cancellationToken,
                    proxy,
                    selectedAppointment.Rows,
                    appointmentApplyOptions
                );

                // Reached only after the selection has been applied.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown before the general catch can mark the operation as
                // failed.
                throw;
            }
            catch (Exception)
            {
                // Any other error sets the appointment-search failure status before it is
                // rethrown.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsFailed);

                throw;
            }
        }
    }
}
