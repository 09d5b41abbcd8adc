/*
 * Runs the main window's demographics searches against the service and writes what the user picks
 * onto the job. SearchForArtifactsAsync builds the view model and its commands and queries the
 * client's artifact search URL through the proxy. It shows the artifact search window only when
 * the options and the result count call for it, and its ArtifactSearchResult tells the caller
 * which way the search ended. ApplyArtifactSearchSelectionsAsync fetches the chosen patient,
 * appointment or orders, stores them through the database subsystem and copies them onto the job,
 * and RemoveArtifacts takes them off again. RestartPatientSearchAsync chains a patient search and
 * a related search, looping while the user goes back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Windows.ArtifactSearch;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.WpfPatterns.Commands;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The artifact searches the demographics commands run: the search of the service's
    /// patients, appointments or orders through the client's artifact search, the choice in the
    /// artifact search window, and the chosen artifacts written to (or taken off) the job.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// How an artifact search ended: the user went back to the patient search, found or kept
        /// nothing (no result, cancelled, or all removed), or chose the rows (null when the
        /// window closed with no row chosen).
        /// </summary>
        private class ArtifactSearchResult
        {
            /// <summary>
            /// Set by the go-back command; RestartPatientSearchAsync starts a new pass when it is
            /// true.
            /// </summary>
            public bool DidUserGoBack { get; set; }

            /// <summary>
            /// Set when the window is skipped for having no results, and by both the cancel and the
            /// remove-all commands. Callers therefore treat cancel and remove-all the same way.
            /// </summary>
            public bool DidNotFindResult { get; set; }

            /// <summary>
            /// Null before any choice and when apply ran with nothing chosen. When the window is
            /// skipped for a single result, it holds that one row.
            /// </summary>
            public IEnumerable<ArtifactSearchRowViewModel> Rows { get; set; }
        }

        /// <summary>
        /// Searches the configuration's sources with the given criteria and lets the user choose:
        /// unless the options ask for the window first, the search runs at once, and no result,
        /// or a single one, ends the search without the window unless the options ask to show
        /// it. The rows of the artifacts the job holds already start checked (or selected).
        /// </summary>
        private async Task<ArtifactSearchResult> SearchForArtifactsAsync(
            IProxy proxy,
            ArtifactSearchOptions options,
            SearchingConfiguration configuration,
            IEnumerable<QueryParameterFieldData> fieldData,
            IEnumerable<Uri> selectedArtifacts,
            DataGridSettings dataGridSettings,
            Job job,
            Session session,
            CancellationToken cancellationToken)
        {
            // The matching stop event sits in the finally, so start and stop pair up even when the
            // search throws or is cancelled.
            traceSource.TraceEvent(TraceEventType.Start, 0, "SearchForArtifactsAsync");
            try
            {
                // The client entity supplies the artifact search URL every query below is posted
                // to, so a job whose client is not found cannot be searched.
                if (!DatabaseSubsystem.TryGetClient(job.Client, out Client client))
                {
                    throw new InvalidOperationException("Client entity not found.");
                }

                bool allowMultipleSelections = options.HasFlag(ArtifactSearchOptions.AllowMultipleSelections);
                // Copied into a list once, so each row's preselection test does not enumerate the
                // caller's sequence again. Null means nothing is preselected.
                List<Uri> preselected = selectedArtifacts?.ToList() ?? new List<Uri>();
                // This one result object is filled by the window's commands through closures and
                // returned after the dialog closes. The early exits return new objects instead.
                var result = new ArtifactSearchResult();
                var viewModel = new ArtifactSearchViewModel
                {
                    HideSearchButton = options.HasFlag(ArtifactSearchOptions.HideSearchButton),
                    ShowRemoveAllButton = options.HasFlag(ArtifactSearchOptions.ShowRemoveAllButton),
                    ShowBackButton = options.HasFlag(ArtifactSearchOptions.ShowGoBackButton),
                    RemoveSelectionsLabel = "Remove " + GetAttachedArtifactsTargetLabel(configuration.Target, MainWindowViewModel.Labels, MainWindowViewModel.LocalizedStrings)
                };

                // The columns shown, and the links of each row's patient, appointment and order,
                // which are what the chosen rows are applied by.
                List<Solridex.Model.HeaderConfiguration.Field> columns = (configuration.Columns ?? new List<Column>()).Select(i => i.Field)
                    .Concat(new[] { PatientField.URI.ToField(), PatientVisitField.URI.ToField(), OrderField.URI.ToField() })
                    .ToList();

                // Runs one query and replaces the shown results; it serves both the immediate
                // search and the search button. IsSearching is reset in the finally, so a failed
                // or cancelled query does not leave the view busy. Exceptions still pass on to
                // whoever awaits this.
                Func<IEnumerable<QueryParameterFieldData>, Task> searchAsync = async parameters =>
                {
                    viewModel.IsSearching = true;
                    try
                    {
                        var query = new Query
                        {
                            Sources = configuration.Sources,
                            Parameters = parameters.ToList(),
                            Columns = columns
                        };
                        IEnumerable<HeaderConfigurationSearchRowContainer> rows =
                            await proxy.PostArtifactSearchAsync(query, client.ArtifactSearchURL, session.Token, cancellationToken);

                        viewModel.Results.Clear();
                        // Containers without content are skipped, so there can be fewer results
                        // than rows the service returned.
                        foreach (Row row in rows.Select(i => i.Content).Where(i => i != null))
                        {
                            viewModel.Results.Add(CreateArtifactSearchRowViewModel(row, preselected));
                        }

                        // The selection lands on the first preselected row, else on the first row,
                        // else null when there are no results.
                        viewModel.SelectedResult = viewModel.Results.FirstOrDefault(i => i.IsChecked) ?? viewModel.Results.FirstOrDefault();
                        viewModel.SearchMessage = viewModel.Results.Count == 0 ? "No results were found." : null;
                    }
                    finally
                    {
                        viewModel.IsSearching = false;
                    }
                };

                // Every closing command goes through this helper. It records the outcome before
                // setting IsDone, so the result is complete by the time the view model reports it
                // is done.
                Action<Action> finish = setResult =>
                {
                    setResult();
                    viewModel.IsDone = true;
                };

                // Only criteria the view reports as valid are sent. Failures are logged and shown
                // as a message here, since nothing awaits this command.
                viewModel.SearchCommand = new ActionCommand(async _ =>
                {
                    try
                    {
                        await searchAsync(viewModel.Criteria
                            .Where(i => i.IsValid)
                            .Select(i => new QueryParameterFieldData { Field = i.GetField(), Data = i.GetData() })
                            .ToList());
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Artifact search failed: {0}", ex);
                        viewModel.SearchMessage = "Unable to search.";
                    }
                });
                // With multiple selections every checked row is taken, otherwise only the selected
                // one, and an empty list becomes null. For example, three results with two checked
                // give those two rows when checkboxes are shown, but only the highlighted row
                // otherwise.
                viewModel.ApplyResult = new ActionCommand(_ => finish(() =>
                {
                    List<ArtifactSearchRowViewModel> rows = allowMultipleSelections
                        ? viewModel.Results.Where(i => i.IsChecked).ToList()
                        : viewModel.Results.Where(i => i == viewModel.SelectedResult).ToList();
                    result.Rows = rows.Count > 0 ? rows : null;
                }));
                viewModel.CancelResult = new ActionCommand(_ => finish(() => result.DidNotFindResult = true));
                viewModel.RemoveResults = new ActionCommand(_ => finish(() => result.DidNotFindResult = true));
                viewModel.GoBack = new ActionCommand(_ => finish(() => result.DidUserGoBack = true));
                // A click on something that is not a row keeps the current selection.
                viewModel.RowClick = new ActionCommand(row => viewModel.SelectedResult = row as ArtifactSearchRowViewModel ?? viewModel.SelectedResult);
                viewModel.ToggleChecked = new ActionCommand(_ =>
                {
                    if (viewModel.SelectedResult != null)
                    {
                        viewModel.SelectedResult.IsChecked = !viewModel.SelectedResult.IsChecked;
                    }
                });

                // Here a search failure throws to the caller rather than showing a message. Two or
                // more results always go on to the window.
                if (!options.HasFlag(ArtifactSearchOptions.ShowWindowBeforeSearching))
                {
                    await searchAsync(fieldData ?? Enumerable.Empty<QueryParameterFieldData>());

                    if (viewModel.Results.Count == 0 && !options.HasFlag(ArtifactSearchOptions.ShowEmptyResults))
                    {
                        return new ArtifactSearchResult { DidNotFindResult = true };
                    }

                    if (viewModel.Results.Count == 1 && !options.HasFlag(ArtifactSearchOptions.ShowSingleResult))
                    {
                        return new ArtifactSearchResult { Rows = viewModel.Results.ToList() };
                    }
                }

                // The grid layout saved in dataGridSettings is restored before the dialog and
                // stored back after it, so column changes the user makes carry over to the next
                // search.
                var window = new ArtifactSearchWindow
                {
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language,
                    DataContext = viewModel
                };
                window.ApplySearchConfiguration(viewModel, job, configuration, MainWindowViewModel.Labels, MainWindowViewModel.LocalizedStrings);
                window.IncludeCheckBoxes(allowMultipleSelections);
                window.RestoreDataGridSettings(dataGridSettings);
                // Default focus is set only once the window has loaded.
                window.Loaded += async (sender, e) => await window.SetDefaultFocusAsync(viewModel);

                await window.ShowDialogAsync(viewModel, cancellationToken);

                window.StoreDataGridSettings(dataGridSettings);
                return result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A result row: its column values by the columns' "Source.Attribute", and the links of
        /// its patient, appointment and order (the row itself for its own source).
        /// </summary>
        private static ArtifactSearchRowViewModel CreateArtifactSearchRowViewModel(Row row, ICollection<Uri> preselected)
        {
            // A row starts checked when its own Id is among the job's current selections.
            var rowViewModel = new ArtifactSearchRowViewModel
            {
                Id = row.Id,
                IsChecked = preselected.Contains(row.Id)
            };

            // Each value is keyed by its field's source and attribute joined with a dot, so a
            // later field with the same key overwrites an earlier one. Fields without data store
            // null.
            foreach (FieldData fieldData in row.Fields ?? new List<FieldData>())
            {
                object value = fieldData.Data?.ApplyVisitor(new ArtifactDataValueVisitor());
                rowViewModel.FieldValues[string.Format("{0}.{1}", fieldData.Field.Source, fieldData.Field.Attribute)] = value;
            }

            rowViewModel.PatientLink = GetArtifactLink(row, Sources.Patient, rowViewModel);
            rowViewModel.PatientVisitLink = GetArtifactLink(row, Sources.PatientVisit, rowViewModel);
            rowViewModel.PatientOrderLink = GetArtifactLink(row, Sources.Order, rowViewModel);
            return rowViewModel;
        }

        /// <summary>
        /// A row from the requested source is its own link. Otherwise the link is looked up under
        /// the source name followed by ".URI" among the row's values; a missing or non-Uri value
        /// gives null.
        /// </summary>
        private static Uri GetArtifactLink(Row row, string source, ArtifactSearchRowViewModel rowViewModel)
        {
            if (row.Source == source)
            {
                return row.Id;
            }

            rowViewModel.FieldValues.TryGetValue(source + ".URI", out object link);
            return link as Uri;
        }

        /// <summary>
        /// Writes the chosen rows of the target to the job, and returns the entities applied: the
        /// first row's patient (its appointment fields too when asked for), the first row's
        /// appointment with its fields, or every row's order.
        /// </summary>
        private async Task<IEnumerable<IEntity>> ApplyArtifactSearchSelectionsAsync(
            Session session,
            Job job,
            string target,
            CancellationToken cancellationToken,
            IProxy proxy,
            IEnumerable<ArtifactSearchRowViewModel> rows,
            ArtifactApplyOptions options)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ApplyArtifactSearchSelectionsAsync: {0}", target);
            try
            {
                // Read once here; the patient and appointment cases use it, the order case does
                // not.
                bool updateAllFields = options.HasFlag(ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply);
                switch (target)
                {
                    case Sources.Patient:
                    {
                        // Only the first chosen row counts for a patient or an appointment; an
                        // empty sequence makes First throw.
                        ArtifactSearchRowViewModel row = rows.First();
                        PatientContainer container = await proxy.GetPatientAsync(row.PatientLink ?? row.Id, session.Token, cancellationToken);
                        // The fetched container is stored through the database subsystem first,
                        // and the job's patient takes its Id from the stored entity.
                        ClientPatient patient = DatabaseSubsystem.Update(container);
                        Patient jobPatient = ModelFactory.CreatePatient(container.Content);
                        jobPatient.Id = patient.Id;
                        job.Patient = jobPatient;
                        if (options.HasFlag(ArtifactApplyOptions.ApplyDenormalizedAppointment))
                        {
                            // The patient's own appointment fields go through the adapter obtained
                            // with true, under the same update-all rule as an appointment.
                            ApplyArtifactFields(ArtifactFieldAdapterFactory.Get(patient, true), job, updateAllFields);
                        }

                        return new IEntity[] { patient };
                    }
                    case Sources.PatientVisit:
                    {
                        ArtifactSearchRowViewModel row = rows.First();
                        PatientVisitContainer container = await proxy.GetPatientVisitAsync(row.PatientVisitLink ?? row.Id, session.Token, cancellationToken);
                        ClientPatientVisit patientVisit = DatabaseSubsystem.Update(container);
                        job.PatientVisit = ModelFactory.CreatePatientVisit(patientVisit);
                        ApplyArtifactFields(ArtifactFieldAdapterFactory.Get(patientVisit), job, updateAllFields);
                        return new IEntity[] { patientVisit };
                    }
                    case Sources.Order:
                    {
                        // Orders are fetched and stored one after another in row order, and the
                        // job's orders are then replaced as a whole rather than merged.
                        var orders = new List<ClientPatientOrder>();
                        foreach (ArtifactSearchRowViewModel row in rows)
                        {
                            PatientOrderContainer container = await proxy.GetPatientOrderAsync(row.PatientOrderLink ?? row.Id, session.Token, cancellationToken);
                            orders.Add(DatabaseSubsystem.Update(container));
                        }

                        job.PatientOrders = new ObservableCollection<PatientOrder>(orders.Select(i => ModelFactory.CreatePatientOrder(i)));
                        return orders;
                    }
                    default:
                        // Any other target is refused before anything on the job changes.
                        throw new InvalidOperationException($"Unsupported artifact search target: {target}");
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The artifact's visit fields on the job: all of them when asked to update all, else only
        /// those the artifact has a value for.
        /// </summary>
        private static void ApplyArtifactFields(IArtifactFieldAdapter artifact, Job job, bool updateAllFields)
        {
            // Each field is written, even as null, when updating all, or else only when the
            // artifact has a value. For example, with updateAllFields false, an artifact with a
            // null Bed and a Floor of "3" keeps the job's bed and sets its floor.
            if (updateAllFields || artifact.Description != null) job.Description = artifact.Description;
            if (updateAllFields || artifact.AccountNumber != null) job.AccountNumber = artifact.AccountNumber;
            if (updateAllFields || artifact.AdmitDate != null) job.AdmitDate = artifact.AdmitDate;
            if (updateAllFields || artifact.DischargeDate != null) job.DischargeDate = artifact.DischargeDate;
            if (updateAllFields || artifact.Bed != null) job.Bed = artifact.Bed;
            if (updateAllFields || artifact.Floor != null) job.Floor = artifact.Floor;
            if (updateAllFields || artifact.PatientLocation != null) job.PatientLocation = artifact.PatientLocation;
            if (updateAllFields || artifact.OrderNumber != null) job.OrderNumber = artifact.OrderNumber;
            if (updateAllFields || artifact.UserField1 != null) job.UserField1 = artifact.UserField1;
            if (updateAllFields || artifact.UserField2 != null) job.UserField2 = artifact.UserField2;
            if (updateAllFields || artifact.UserField3 != null) job.UserField3 = artifact.UserField3;
            if (updateAllFields || artifact.UserField4 != null) job.UserField4 = artifact.UserField4;
            if (updateAllFields || artifact.UserField5 != null) job.UserField5 = artifact.UserField5;
            if (updateAllFields || artifact.AppointmentDate != null)
            {
                // One appointment value is split in two. For an artifact at 14:30 local time,
                // AppointmentDate gets that day at midnight and AppointmentTime gets 14:30 on that
                // day.
                job.AppointmentDate = artifact.AppointmentDate?.LocalDateTime.Date;
                job.AppointmentTime = artifact.AppointmentDate?.LocalDateTime;
            }

            // A job keeps its location when the artifact names none.
            if (artifact.Location != null)
            {
                job.Location = artifact.Location;
            }
        }

        /// <summary>
        /// Takes the target's artifacts off the job (a patient's link, with its appointment and
        /// orders; an appointment; the orders) and tags the job with the tag the header
        /// configuration gives for such a removal.
        /// </summary>
        private void RemoveArtifacts(Job job, string target, Uri removedTranscriptionTag)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveArtifacts: {0}", target);
            try
            {
                // A target not listed here changes no artifact but still gets the tag below.
                switch (target)
                {
                    case Sources.Patient:
                        if (job.Patient != null)
                        {
                            // Removing the patient keeps its demographic values on the job and
                            // only clears its link, while the appointment and the orders are
                            // dropped entirely.
                            job.Patient.Id = null;
                        }

                        job.PatientVisit = null;
                        job.PatientOrders = null;
                        break;
                    case Sources.PatientVisit:
                        job.PatientVisit = null;
                        break;
                    case Sources.Order:
                        job.PatientOrders = null;
                        break;
                }

                if (removedTranscriptionTag != null)
                {
                    // The tag collection is created on demand and the tag is added only once, so
                    // repeated removals do not duplicate it.
                    if (job.Tags == null)
                    {
                        job.Tags = new ObservableCollection<Uri>();
                    }

                    if (!job.Tags.Contains(removedTranscriptionTag))
                    {
                        job.Tags.Add(removedTranscriptionTag);
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Starts over from the patient search window after the user went back from the
        /// appointment search: a patient is chosen and applied, then its appointments (or orders)
        /// are searched and applied, as often as the user goes back again.
        /// </summary>
        private async Task RestartPatientSearchAsync(
            SearchSettings searchSettings,
            IProxy proxy,
            SearchingConfiguration patientSearching,
            DataGridSettings patientDataGridSettings,
            SearchingConfiguration artifactSearching,
            DataGridSettings artifactDataGridSettings,
            Uri removedPatientTranscriptionTag,
            Uri removedArtifactsTranscriptionTag,
            Operation operation,
            Job job,
            Session session,
            CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RestartPatientSearchAsync");
            try
            {
                // Each pass is one patient search followed by one related search. Only going back
                // from the related search loops; every other outcome returns.
                while (true)
                {
                    // The patient window opens before any search, so the user enters the criteria
                    // there.
                    ArtifactSearchOptions patientOptions = ArtifactSearchOptions.ShowWindowBeforeSearching | ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowEmptyResults;
                    if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, searchSettings))
                    {
                        patientOptions |= ArtifactSearchOptions.ShowSingleResult;
                    }

                    ArtifactSearchResult selectedPatient = await SearchForArtifactsAsync(proxy, patientOptions, patientSearching, null,
                        GetArtifactSelections(job, patientSearching.Target), patientDataGridSettings, job, session, cancellationToken);
                    // Remove-all or cancel in the patient window clears the patient link with its
                    // appointment and orders, then tags the job. Closing with no row chosen leaves
                    // the job as it is, though both cases report the patient as not found.
                    if (selectedPatient.DidNotFindResult)
                    {
                        RemoveArtifacts(job, patientSearching.Target, removedPatientTranscriptionTag);
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                        return;
                    }

                    if (selectedPatient.Rows == null)
                    {
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                        return;
                    }

                    // The job's current selections for the artifact target are preselected in its
                    // search, read before the patient is applied.
                    IEnumerable<Uri> preselectedArtifactIds = GetArtifactSelections(job, artifactSearching.Target);

                    ArtifactApplyOptions patientApplyOptions = ArtifactApplyOptions.None;
                    if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, searchSettings))
                    {
                        patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
                    }

                    // Looked up once per pass and used for both the patient and its related
                    // artifacts.
                    bool updateAllFields = await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken);
                    if (updateAllFields)
                    {
                        patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                    }

                    // Cast and First rely on the patient case returning its one stored patient,
                    // from which the related search's criteria are built.
                    ClientPatient patient = (await ApplyArtifactSearchSelectionsAsync(session, job, patientSearching.Target, cancellationToken, proxy,
                        selectedPatient.Rows, patientApplyOptions)).Cast<ClientPatient>().First();

                    // The related search runs at once on the patient's criteria, with no search
                    // button. Orders allow several checked rows.
                    ArtifactSearchOptions artifactOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton | ArtifactSearchOptions.HideSearchButton;
                    if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, searchSettings))
                    {
                        artifactOptions |= ArtifactSearchOptions.ShowSingleResult;
                    }

                    if (artifactSearching.Target == Sources.Order)
                    {
                        artifactOptions |= ArtifactSearchOptions.AllowMultipleSelections;
                    }

                    ArtifactSearchResult selectedArtifact = await SearchForArtifactsAsync(proxy, artifactOptions, artifactSearching,
                        CreateFieldDataForArtifactSearchByPatient(patient), preselectedArtifactIds,
                        artifactDataGridSettings, job, session, cancellationToken);
                    if (selectedArtifact.DidUserGoBack)
                    {
                        // The patient applied in this pass stays on the job while the patient
                        // search starts again.
                        continue;
                    }

                    if (selectedArtifact.DidNotFindResult)
                    {
                        // No related results, cancel or remove-all takes the target's artifacts
                        // off the job with their own tag, yet the status still reports the patient
                        // as loaded.
                        RemoveArtifacts(job, artifactSearching.Target, removedArtifactsTranscriptionTag);
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
                        return;
                    }

                    // Closing with nothing chosen applies nothing and leaves the status as it was.
                    if (selectedArtifact.Rows != null)
                    {
                        await ApplyArtifactSearchSelectionsAsync(session, job, artifactSearching.Target, cancellationToken, proxy, selectedArtifact.Rows,
                            updateAllFields ? ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply : ArtifactApplyOptions.None);
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
                    }

                    return;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A column value as the artifact search grid shows it; the grid's converters format the
        /// dates.
        /// </summary>
        private class ArtifactDataValueVisitor : IDataVisitor<object>
        {
            /// <summary>
            /// Typed values are returned unchanged.
            /// </summary>
            public object Visit(TextData textData) { return textData.Data; }

            public object Visit(IntegerData integerData) { return integerData.Data; }

            public object Visit(DateData dateData) { return dateData.Data; }

            public object Visit(TimeData timeData) { return timeData.Data; }

            public object Visit(MomentData momentData) { return momentData.Data; }

            public object Visit(UriData uriData) { return uriData.Data; }

            public object Visit(NameData nameData)
            {
                // Name parts are joined with single spaces, skipping null or empty ones. For
                // example, first "F", empty middle and last "L" give "F L".
                return string.Join(" ", new[] { nameData.Prefix, nameData.First, nameData.Middle, nameData.Last, nameData.Suffix }.Where(i => !string.IsNullOrEmpty(i)));
            }
        }
    }
}
