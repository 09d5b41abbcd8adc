/*
 * Partial MainWindow class holding the async command handlers for editing the open job:
 * appointment lookup by order number, comment text and comment tags, and the job's associate list
 * (add, edit, delete, the 'To Whom it May Concern' insert, make primary). Most handlers follow one
 * pattern: take the job cancellation token, do the work, report a localized result through
 * OperationSubsystem, rethrow OperationCanceledException untouched, and on any other exception
 * report a failure status and rethrow. The associate handlers change
 * MainWindowViewModel.CurrentJobAssociates first and then call SyncAssociates(job) to carry the
 * change onto the job. Handlers with no awaits return Task.FromResult(0) so every command keeps
 * the same Task-returning shape.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Logic;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;
using CompanyUserSettings = Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings;
using CompanyClientRelationship = Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Associates;
using Solridex.ShadowSync.Model;
using Microsoft.Win32;
using Solridex.DataFlow;
using Solridex.InScribe.Windows.About;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using ScribeSession = Solridex.InScribe.Subsystems.Session.Session;
using Solridex.Model.HeaderConfiguration;
using Field = Solridex.Model.HeaderConfiguration.Field;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using System.Windows.Documents;
using System.Security.Cryptography;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.HotKeys;
using System.Windows.Controls;

namespace Solridex.InScribe.Windows.Main
{	
	public partial class MainWindow
    {
		/// <summary>
		/// Runs a patient-visit search keyed on one order number, lets the artifact search UI
		/// produce a selection, and applies the selected rows to the job twice: first as "Patient",
		/// then as "PatientVisit". A not-found result removes the job's existing patient artifacts.
		/// A null row set only reports not-found.
		/// </summary>
		private async Task OnSearchAppointmentsByOrderNumberAsync(Session session, Job job, bool jobIsDone, string orderNumber, HeaderConfigurationContainer headerConfiguration, Operation operation)
        {
            // The token is taken before the try block so the search, both settings checks and both
            // apply calls all observe the same job cancellation.
            var cancellationToken = GetJobCancellationToken();
            try
            {
                var proxy = GetProxy();
                // These settings are used twice below: once to pick the single-result display
                // option and once to decide whether the first visit is applied with the patient.
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // The only search criterion is the order number, wrapped as TextData on the
                // PatientVisit OrderNumber field; no other field narrows the query.
                var patientSearchFields = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData
                    {
                        Field = new PatientVisitField{Property = PatientVisitFieldProperty.OrderNumber}.ToField(),
                        Data = new TextData
                        {
                            Data = orderNumber
                        }
                    }
                };
                // The result columns. Each one reads a property named by Source (entity) and
                // Attribute, with a data type that sets how it is typed (Date, Time or Text). The
                // five UserField columns at the end carry no Label.
                var patientSearchColumns = new List<Column>
                {
                    new Column
                    {
                        // A column added to or removed from this list needs a matching
                        // "Source.Attribute" entry in patientSearchGrid below, because the grid
                        // settings refer to columns by that combined id.
                        Label = "Appt",
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "AppointmentDate"
                        },
                        Type = FieldDataType.Date
                    },
                    new Column
                    {
                        Label = "Appt Time",
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "AppointmentTime"
                        },
                        Type = FieldDataType.Time
                    },
                    new Column
                    {
                        Label = "Description",
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "Description"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Label = "Patient Name",
                        Field = new Field
                        {
                            Source = "Patient",
                            Attribute = "FullName"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Label = "Gender",
                        Field = new Field
                        {
                            Source = "Patient",
                            Attribute = "Gender"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Label = "Birthdate",
                        Field = new Field
                        {
                            Source = "Patient",
                            Attribute = "Birthdate"
                        },
                        Type = FieldDataType.Date
                    },
                    new Column
                    {
                        Label = "Patient ID",
                        Field = new Field
                        {
                            Source = "Patient",
                            Attribute = "Id"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Label = "Location ID",
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "ClientLocationId"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Label = "Location Name",
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "ClientLocationName"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Label = "Order Number",
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "OrderNumber"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField1"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField2"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField3"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField4"
                        },
                        Type = FieldDataType.Text
                    },
                    new Column
                    {
                        Field = new Field
                        {
                            Source = "PatientVisit",
                            Attribute = "UserField5"
                        },
                        Type = FieldDataType.Text
                    }
                };
                // Grid layout for the results. Each Id is the Source and Attribute of a column
                // above joined with a dot, listed in the same order. For example, Source "Patient"
                // with Attribute "FullName" gives "Patient.FullName", which is also the
                // SortColumnId, so rows come back sorted by patient name ascending.
                var patientSearchGrid = new DataGridSettings{
                    Columns = new List<DataGridColumnSettings>{
                        new DataGridColumnSettings
                        {
                            // Every column gets a default-constructed DataGridLength, so no column
                            // is given an explicit width here.
                            Length = new DataGridLength(),
                            Id = "PatientVisit.AppointmentDate"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.AppointmentTime"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.Description"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "Patient.FullName"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "Patient.Gender"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "Patient.Birthdate"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "Patient.Id"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.ClientLocationId"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.ClientLocationName"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.OrderNumber"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.UserField1"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.UserField2"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.UserField3"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.UserField4"
                        },
                        new DataGridColumnSettings
                        {
                            Length = new DataGridLength(),
                            Id = "PatientVisit.UserField5"
                        },
                    },
                    SortColumnId = "Patient.FullName",
                    IsSortDescending = false
                };
                // The search reads PatientVisit records and targets Patient. Criteria and
                // ReadOnlyCriteria are null, so the query is driven only by patientSearchFields
                // passed with the search call.
                var patientSearchConfiguration = new SearchingConfiguration
                {
                    ReadOnlyCriteria = null,
                    Criteria = null,
                    Columns = patientSearchColumns,
                    Sources = new List<string>
                    {
                        "PatientVisit"
                    },
                    Target = "Patient"
                };
                
                // The search button is hidden and a remove-all button is shown, so the search runs
                // from the order number supplied here rather than from user-typed criteria.
                var searchOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.HideSearchButton;
                
                // ShowSingleResult is added only when the selector's check of this job's pool
                // settings and the user's search settings allows it. Otherwise the two base flags
                // are used unchanged.
                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    searchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                // No criteria are passed in place of the null argument. The returned result
                // reports either DidNotFindResult or the selected Rows, and both are checked below
                // before anything is applied.
                var selectedPatient = await this.SearchForArtifactsAsync(proxy, searchOptions, patientSearchConfiguration, patientSearchFields, null, patientSearchGrid, job, session, cancellationToken);

                // On no match, artifacts for the header configuration's patient-search target are
                // removed from the job, along with the removed-patient transcription tag. This
                // clears a patient left over from an earlier search before the not-found status is
                // reported.
                if (selectedPatient.DidNotFindResult)
                {
                    this.RemoveArtifacts(
                        job,
                        headerConfiguration.Model.PatientSearching.Target,
                        headerConfiguration.Model.RemovedPatientTranscriptionTag);
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }

                // Rows can be null without the not-found flag being set. In that case the same
                // not-found status is shown, but the job's existing artifacts are left in place.
                if (selectedPatient.Rows == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }
                
                // Patient apply options start empty. ApplyDenormalizedAppointment is added when
                // pool and user search settings ask for the first visit to be applied, and
                // UpdateAllArtifactFieldsOnApply is added when the document type requires it.
                var patientApplyOptions = ArtifactApplyOptions.None;
                if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
                }

                // This document-type check is async because it may read through the caching and
                // database subsystems. It is evaluated again with the same arguments for the visit
                // step below.
                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, this.CachingSubsystem, this.DatabaseSubsystem, cancellationToken))
                {
                    patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                (await this.ApplyArtifactSearchSelectionsAsync(session, job, "Patient", cancellationToken, proxy, selectedPatient.Rows, patientApplyOptions)).Cast<ClientPatient>().First();

                // The patient apply above casts its result to ClientPatient and takes the first
                // element. An empty result throws InvalidOperationException and a
                // non-ClientPatient element throws InvalidCastException; both reach the general
                // catch and report the search as failed. The visit options built here never
                // include ApplyDenormalizedAppointment, only the update-all flag.
                var appointmentApplyOptions = ArtifactApplyOptions.None;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, this.CachingSubsystem, this.DatabaseSubsystem, cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The same selected rows are applied a second time as PatientVisit. This step runs
                // only after the patient step has completed without throwing.
                await this.ApplyArtifactSearchSelectionsAsync(session, job, "PatientVisit", cancellationToken, proxy, selectedPatient.Rows, appointmentApplyOptions);

                // The success status reads as appointment loaded even though the search targeted
                // Patient.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown without a status, so a cancelled search is never shown
                // as failed.
                throw;
            }
            catch (Exception)
            {
                // Any other error sets the failed status and is rethrown, so the caller still sees
                // the exception.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsFailed);
                throw;
            }
        }
		
        /// <summary>
        /// Clears the job's comments by setting job.Comments to null. It reports no success status
        /// and returns an already-completed task.
        /// </summary>
        private Task OnClearCommentsAsync(Job job, bool isJobDone, string comments, Operation operation)
        {
			try
			{
                job.Comments = null;
                // Task.FromResult(0) lets this synchronous body satisfy the Task-returning command
                // signature.
                return Task.FromResult(0);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
                // This handler reports through UpdateStatus with a fixed English message, not
                // through UpdateOperationStatus with a localized string.
                OperationSubsystem.UpdateStatus("Unable to Clear Comments.");
                throw;
            }
        }
		
		/// <summary>
		/// Turns on the discrete-data display in the window configuration. Nothing here turns it
		/// off again.
		/// </summary>
		private Task OnShowDiscreteDataAsync()
		{
            this.MainWindowViewModel.WindowConfiguration.ShowDiscreteData = true;
            return Task.FromResult(0);
		}
		
        /// <summary>
        /// Inserts the chosen canned comment by passing its text to
        /// InsertAutoTextIntoCommentsAsync, the same routine the auto-text handler uses, then
        /// clears the canned-comment selection.
        /// </summary>
        private async Task OnInsertCannedCommentAsync(Job job, bool jobIsDone, string selectedCannedComment, Operation operation)
        {
            var cancellationToken = GetJobCancellationToken();
            try
            {
                await InsertAutoTextIntoCommentsAsync(selectedCannedComment, cancellationToken);
                // The selection is cleared only after a successful insert. If the insert throws,
                // the chosen item stays selected.
                MainWindowViewModel.SelectedCannedComment = null;
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertCannedCommentComplete);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertCannedCommentFailed);
                throw;
            }
        }

        /// <summary>
        /// Same flow as the canned-comment handler, except it clears SelectedAutoTextItem and
        /// reports the auto-text statuses.
        /// </summary>
        private async Task OnInsertAutoTextAsync(Job job, bool jobIsDone, string selectedAutoTextName, Operation operation)
        {
            var cancellationToken = GetJobCancellationToken();
            try
            {
                await InsertAutoTextIntoCommentsAsync(selectedAutoTextName, cancellationToken);
                MainWindowViewModel.SelectedAutoTextItem = null;
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAutoTextComplete);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAutoTextFailed);
                throw;
            }
        }

        /// <summary>
        /// Adds the tag selected in the view model to job.Tags by its Uri id. On a real add, it
        /// clears the selection and returns focus to the tag text box. When nothing is selected or
        /// the id is already present, it instead moves keyboard focus to the next control.
        /// </summary>
        private Task OnAddCommentTagAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                var commentTag = this.MainWindowViewModel.SelectedAvailableCommentTag;
                if (commentTag != null)
                {
                    Uri id = commentTag.Id;

                    // A job with no tag collection gets an empty one created here, so the Contains
                    // and Add calls below always have a collection to work on.
                    if (job.Tags == null)
                        job.Tags = new ObservableCollection<Uri>();

                    // only add if it is not already present
                    if (!job.Tags.Contains(id))
                    {
                        // A duplicate id skips this block. The selection then stays set and
                        // control falls through to the focus move below.
                        job.Tags.Add(id);
                        this.MainWindowViewModel.SelectedAvailableCommentTag = null;

                        // return focus to the comment texbox
                        this.commentTagsControl.FocusTextBox();
                        return Task.FromResult(0);
                    }
                }
                // otherwise, move keyboard focus to the next control
                (Keyboard.FocusedElement as UIElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                // Reached both when no tag is selected and when the tag was a duplicate; each path
                // returns a completed task without a status message.
                return Task.FromResult(0);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Add Comment Tag.");
                throw;
            }
        }

        /// <summary>
        /// Removes the given tag's id from job.Tags. Removing an id that is not present changes
        /// nothing. A null collection is first replaced with an empty one, so job.Tags is non-null
        /// afterwards even when nothing was removed.
        /// </summary>
        private Task OnDeleteCommentTagAsync(Job job, bool isJobDone, CommentTagViewModel commentTag, Operation operation)
        {
            try
            {
                Uri id = commentTag.Id;
                if (job.Tags == null)
                    job.Tags = new ObservableCollection<Uri>();
                job.Tags.Remove(id);
                return Task.FromResult(0);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Delete Comment Tag.");
                throw;
            }
        }

        /// <summary>
        /// Opens the associate dialog in add mode. It works out whether the new entry should be
        /// primary, loads four company and client entities that the dialog's permissions and
        /// address layout depend on, waits for the dialog, and then adds the result to the job's
        /// associates.
        /// </summary>
        private async Task OnAddCCAsync(Session session, Job job, bool isJobDone, Operation operation)
        {
            var cancellationToken = GetJobCancellationToken();

            // A second token source, separate from the job token. Its token goes only to the
            // search-by-name command and is cancelled once the dialog returns, so work that
            // command starts with it can see the dialog has closed.
            var cancellationTokenSource = new CancellationTokenSource();
            var associateDetailsCancellationToken = cancellationTokenSource.Token;

            try
            {
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                // determine settings
                bool canChangePrimary = job.Associates == null || (!job.Associates.Any(i => i.IsPrimary));
                // With no associates, both flags are true. With associates present,
                // canChangePrimary is true only if none is primary, and isPrimary is false. For
                // example, two associates with no primary give canChangePrimary true and isPrimary
                // false.
                bool isPrimary = job.Associates == null || job.Associates.Count < 1;

                // determine address config & settings 
                if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out CompanyUserSettings companyUserSettings))
                {
                    // Each missing entity throws InvalidOperationException with its own message.
                    // The general catch turns that into the unable-to-add status, and the dialog
                    // is never shown.
                    throw new InvalidOperationException("Company User Settings entities not found.");
                }
                if (!DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out CompanyClientRelationship companyClientRelationship))
                {
                    throw new InvalidOperationException("Client relationship entity not found.");
                }
                if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out Client client))
                {
                    throw new InvalidOperationException("Client entity not found.");
                }
                if (!DatabaseSubsystem.TryGetClientAddressConfigurationForClient(job.Client, out ClientAddressConfiguration clientAddressConfig))
                {
                    throw new InvalidOperationException("Client address configuration not found.");
                }

                //create viewModel for window 
                var viewModel = new AssociateDetailsViewModel
                {
                    AssociateSettings = ViewModelFactory.CreateAssociateSettingsViewModel(userSettings.AssociateSettings),
                    AssociateTypes = MainWindowViewModel.AssociateTypes,
                    Authors = MainWindowViewModel.Authors,
                    CanAddAssociate = companyUserSettings.CanAddAssociates == true && (companyClientRelationship.CanAddAssociates.GetValueOrDefault() || companyClientRelationship.IsClientPrimaryCompany.GetValueOrDefault()),
                    CanChangePrimary = canChangePrimary,
                    CurrentAssociate = new AssociateViewModel { IsPrimary = isPrimary },
                    FocusedControlLabelBrush = MainWindowViewModel.FocusedControlLabelBrush,
                    IsEditMode = false,
                    Labels = MainWindowViewModel.Labels,
                    Locations = MainWindowViewModel.Locations,
                    ClientAddressConfiguration = ViewModelFactory.CreateClientAddressConfigurationViewModel(clientAddressConfig)
                };
                // CanAddAssociate needs companyUserSettings.CanAddAssociates to be exactly true,
                // so null counts as false, plus either relationship flag, where a null
                // relationship flag counts as false. Example: user true, relationship
                // CanAddAssociates null, IsClientPrimaryCompany true gives true. The search
                // commands use the job token; the name search also gets the dialog-scoped token.
                viewModel.SearchByIdCommand = CreateCarbonCopySearchByIdCommand(viewModel, session, client, userSettings, cancellationToken);
                viewModel.SearchByNameCommand = CreateCarbonCopySearchByNameCommand(viewModel, session, client, userSettings, cancellationToken, associateDetailsCancellationToken);
                viewModel.GenerateTWIMCCommand = CreateCarbonCopyTWIMCCommand(viewModel);
                
                // create and show the window
                var carbonCopy = await GetAssociateDetailsAsync(viewModel, cancellationToken);

                if (carbonCopy == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateCancelled);
                }
                else
                {
                    // adjust associate
                    if (String.IsNullOrEmpty(carbonCopy.Code))
                    {
                        // An associate that comes back without a code gets a newly generated
                        // unique code and is marked as created new. One that already has a code
                        // keeps it and its creation type.
                        carbonCopy.Code = ViewModelFactory.GenerateUniqueAssociateCode();
                        carbonCopy.AssociateCreationType = AssociateCreationType.New;
                    }
                    // The associate is added to the view-model collection first. SyncAssociates
                    // then carries the change onto the job, and only after that is the new entry
                    // selected.
                    MainWindowViewModel.CurrentJobAssociates.Add(carbonCopy);

                    SyncAssociates(job);

                    MainWindowViewModel.SelectedCurrentAssociate = carbonCopy;
                    
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateAdded);
                }
                // The dialog-scoped source is cancelled only on this normal path. If an exception
                // is thrown, this line is skipped.
                cancellationTokenSource.Cancel();
            }
            catch (OperationCanceledException)
            {
                // Cancellation is traced as a warning and rethrown without changing the operation
                // status.
                traceSource.TraceEvent(TraceEventType.Warning, 0, "AddAssociate was cancelled");
                throw;
            }
            catch (Exception e)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "AddAssociate Failed: {0}", e);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateUnableToAdd);
                throw;
            }
        }

        /// <summary>
        /// After a yes/no confirmation, removes the selected associate. If the removed one was
        /// primary and others remain, a second prompt offers to make the first remaining associate
        /// primary; answering no leaves the job with no primary.
        /// </summary>
        private Task OnDeleteCCAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                var confirmation = System.Windows.MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.CCDeleteMessage, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCDeleteMessageCaption, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (confirmation == MessageBoxResult.Yes)
                {
                    // IsPrimary is read before removal because the selected associate leaves the
                    // collection on the next line. This relies on an associate being selected.
                    bool wasPrimary = MainWindowViewModel.SelectedCurrentAssociate.IsPrimary;

                    MainWindowViewModel.CurrentJobAssociates.Remove(MainWindowViewModel.SelectedCurrentAssociate);

                    // The promotion candidate is the first associate still in the collection after
                    // the removal.
                    var firstAssociate = MainWindowViewModel.CurrentJobAssociates.FirstOrDefault();
                    if (wasPrimary && firstAssociate != null)
                    {
                        var confirmResult = System.Windows.MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.CCPrimaryMessage, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCPrimaryMessageCaption, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (confirmResult == MessageBoxResult.Yes)
                            firstAssociate.IsPrimary = true;
                    }
                    // Sync runs only after a confirmed deletion. Answering no to the first prompt
                    // leaves both the collection and the job untouched.
                    SyncAssociates(job);
                }
                return Task.FromResult(0);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Delete Associate was cancelled");
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Delete Associate.");
                throw;
            }
        }

        /// <summary>
        /// Opens the associate dialog in edit mode on a clone of the selected associate. Cancelling
        /// therefore leaves the original unchanged, and a confirmed result is copied back onto the
        /// original instance.
        /// </summary>
        private async Task OnEditCCAsync(Session session, Job job, bool isJobDone, AssociateViewModel selectedCurrentAssociate, Operation operation)
        {
            var cancellationToken = GetJobCancellationToken();
            
            var cancellationTokenSource = new CancellationTokenSource();
            var associateDetailsCancellationToken = cancellationTokenSource.Token;
            
            var sessionCancellationToken = session.Token;
            try
            {
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                // determine address config & settings 
                if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out CompanyUserSettings companyUserSettings))
                {
                    throw new InvalidOperationException("Company User Settings entities not found.");
                }
                if (!DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out CompanyClientRelationship companyClientRelationship))
                {
                    throw new InvalidOperationException("Client entities not found.");
                }
                if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out Client client))
                {
                    throw new InvalidOperationException("Client entity not found.");
                }
                if (!DatabaseSubsystem.TryGetClientAddressConfigurationForClient(job.Client, out ClientAddressConfiguration clientAddressConfig))
                {
                    throw new InvalidOperationException("Client address configuration not found.");
                }

                //create viewModel for window 
                var viewModel = new AssociateDetailsViewModel
                {
                    AssociateSettings = ViewModelFactory.CreateAssociateSettingsViewModel(userSettings.AssociateSettings),
                    AssociateTypes = MainWindowViewModel.AssociateTypes,
                    Authors = MainWindowViewModel.Authors,
                    CanAddAssociate = companyUserSettings.CanAddAssociates == true && (companyClientRelationship.CanAddAssociates.GetValueOrDefault() || companyClientRelationship.IsClientPrimaryCompany.GetValueOrDefault()),
                    CanChangePrimary = job.Associates != null && job.Associates.Any(i => i.IsPrimary) ? selectedCurrentAssociate.IsPrimary : true,
                    CurrentAssociate = selectedCurrentAssociate.Clone(),
                    FocusedControlLabelBrush = MainWindowViewModel.FocusedControlLabelBrush,
                    IsEditMode = true,
                    Labels = MainWindowViewModel.Labels,
                    Locations = MainWindowViewModel.Locations,
                    ClientAddressConfiguration = ViewModelFactory.CreateClientAddressConfigurationViewModel(clientAddressConfig)
                };
                // CanChangePrimary: when some associate is already primary, only that primary
                // associate may change the flag; otherwise any associate may. Example: A is
                // primary and B is being edited, so B gets false. Only the search-by-name command
                // is wired in edit mode.
                viewModel.SearchByNameCommand = CreateCarbonCopySearchByNameCommand(viewModel, session, client, userSettings, cancellationToken, associateDetailsCancellationToken);


                // create and show the window
                var carbonCopy = await GetAssociateDetailsAsync(viewModel, cancellationToken);

                // adjust associate appropriately
                if (carbonCopy == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEditCancelled);
                }
                else
                {
                    // Update copies the dialog result onto the existing instance, so it keeps its
                    // place in CurrentJobAssociates and stays selected before SyncAssociates runs.
                    selectedCurrentAssociate.Update(carbonCopy);

                    SyncAssociates(job);
                    
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEditUpdated);
                }
                // The dialog-scoped token is cancelled after the dialog closes on the normal path,
                // as in the add handler.
                cancellationTokenSource.Cancel();
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEditFailed);
                throw;
            }
        }

        /// <summary>
        /// Adds a ready-made 'To Whom it May Concern' associate without showing a dialog, syncs it
        /// onto the job and selects it.
        /// </summary>
        private Task OnInsertToWhomAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                // The flag passed is true only when the job has no associates, so this entry
                // becomes primary only when it is the first associate.
                var cc = ViewModelFactory.CreateTWIMCAssociateViewModel(job.Associates == null || job.Associates.Count < 1);

                MainWindowViewModel.CurrentJobAssociates.Add(cc);

                SyncAssociates(job);

                MainWindowViewModel.SelectedCurrentAssociate = cc;
                return Task.FromResult(0);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Insert 'To Whom it May Concern' Associate.");
                throw;
            }
        }

        /// <summary>
        /// Makes the given associate the only primary one by clearing IsPrimary on every associate
        /// in the view-model list and then setting it on the selected one. This ordering leaves
        /// exactly one primary when the selected associate is in that list. SyncAssociates then
        /// carries the change onto the job.
        /// </summary>
        private Task OnMakeAssociatePrimaryAsync(Session session, Job job, bool isJobDone, AssociateViewModel selectedCurrentAssociate, Operation operation)
        {
            try
            {
                foreach (var associate in MainWindowViewModel.CurrentJobAssociates)
                    associate.IsPrimary = false;
                selectedCurrentAssociate.IsPrimary = true;

                SyncAssociates(job);

                return Task.FromResult(0);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Make Associate Primary.");
                throw;
            }
        }
	}
}
