using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ValueConverters;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.ArtifactTypeChange;
using Solridex.InScribe.Windows.Main.FieldVisitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.Commands;
using Field = Solridex.Model.HeaderConfiguration.Field;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// What a job's client, author, document type and location decide: its header configuration
    /// (with the demographics panel built from it), its content format and its templates; and a
    /// change of document type, confirmed and applied or taken back.
    /// </summary>
    public partial class MainWindow
    {
        #region Header Configuration, Content Format and Templates

        /// <summary>
        /// The header configuration the client gives the combination; the first the search
        /// answers, held by the database from then on. Null when there is none.
        /// </summary>
        private async Task<HeaderConfigurationContainer> FindHeaderConfigurationAsync(Uri client, Uri author, Uri documentType, Uri location,
            IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "FindHeaderConfigurationAsync");
            try
            {
                // The client entity has to be in the local database already, because it holds the
                // search URL. A missing client is therefore an error here, not a null result.
                if (!DatabaseSubsystem.TryGetClient(client, out Client clientEntity))
                {
                    throw new InvalidOperationException("Client entity not found.");
                }

                // All four URIs go to the service in one criteria object; which configuration
                // matches them is decided by the service, not by this code.
                var criteria = new SelectionCriteria { Client = client, User = author, DocumentType = documentType, Location = location };
                IEnumerable<HeaderConfigurationContainer> containers = await proxy.PostClientHeaderConfigurationSearchAsync(
                    criteria, clientEntity.HeaderConfigurationSearchURL, session.Token, cancellationToken);
                // A null answer from the proxy is handled like an empty one. When several
                // configurations come back, only the first in the service's order is used.
                HeaderConfigurationContainer container = containers?.FirstOrDefault();
                // The caller receives what DatabaseSubsystem.Update returns for this Id, not the
                // raw container. A null container is returned as null without touching the
                // database.
                return container == null ? null : DatabaseSubsystem.Update(container.Id, container);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The transcription format the author prefers, else the document type's, else the
        /// client's, else the default (HTML).
        /// </summary>
        private async Task<Uri> GetClientUserPreferredContentTypeAsync(Uri client, Uri author, Uri documentType, Uri clientURL,
            IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetClientUserPreferredContentTypeAsync");
            try
            {
                // A null author skips this step without a lookup. An author the local database
                // does not know also falls through to the document type level.
                if (author != null && DatabaseSubsystem.TryGetClientUser(author, out ClientUser clientUser))
                {
                    // Settings come through the caching subsystem. A null settings object and a
                    // null format both mean no preference at this level, so the search moves on.
                    ClientUserSettings userSettings = await CachingSubsystem.GetClientUserSettingsAsync(clientUser, cancellationToken);
                    if (userSettings?.PreferredTranscriptionFormat != null)
                    {
                        return userSettings.PreferredTranscriptionFormat;
                    }
                }

                // This is the same test as for the author, one level down: a null document type,
                // an unknown one, or settings without a format all fall through to the client.
                if (documentType != null && DatabaseSubsystem.TryGetClientDocumentType(documentType, out ClientDocumentType documentTypeEntity))
                {
                    ClientDocumentTypeSettings documentTypeSettings = await CachingSubsystem.GetClientDocumentTypeSettingsAsync(documentTypeEntity, cancellationToken);
                    if (documentTypeSettings?.PreferredTranscriptionFormat != null)
                    {
                        return documentTypeSettings.PreferredTranscriptionFormat;
                    }
                }

                // The client is fetched through the cache with clientURL, not with the database
                // lookup used above. A null entity skips straight to the default.
                Client clientEntity = await CachingSubsystem.GetClientAsync(client, clientURL, cancellationToken);
                if (clientEntity != null)
                {
                    ClientSettings clientSettings = await CachingSubsystem.GetClientSettingsAsync(clientEntity, cancellationToken);
                    if (clientSettings?.PreferredTranscriptionFormat != null)
                    {
                        return clientSettings.PreferredTranscriptionFormat;
                    }
                }

                // This is reached when no level gives a format. For example, an author without
                // settings, a document type whose format is null, and a client that has no
                // settings all end here.
                return ServiceProxyContentTypesExtensions.GetDefaultTranscriptionContentType();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The client's document template that best fits the author and location
        /// (DocumentTemplateSelector) among those of the document type in the content type; null
        /// when there is none.
        /// </summary>
        private async Task<ClientUserDocumentTemplate> GetClientUserDocumentTemplateAsync(Uri client, Uri author, Uri documentType, Uri location, Uri contentType,
            IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetClientUserDocumentTemplateAsync");
            try
            {
                // Unlike FindHeaderConfigurationAsync, a missing client gives null here instead of
                // an exception. A null document type also gives null, and no request is sent.
                if (documentType == null || !DatabaseSubsystem.TryGetClient(client, out Client clientEntity))
                {
                    return null;
                }

                // Only the client and document type go to the service. The content type is
                // filtered below, and the author and location are left to the selector.
                var search = new Solridex.ShadowSync.Model.DocumentTemplateInfo { Client = client, DocumentType = documentType };
                IEnumerable<DocumentTemplateInfoContainer> containers = await proxy.PostClientDocumentTemplateSearchAsync(
                    search, clientEntity.DocumentTemplateInfoSearchURL, session.Token, cancellationToken);
                // Each container is written through DatabaseSubsystem.Update, and the entity it
                // returns is used. A template is kept when its content type is null, when no
                // content type was asked for, or when the two URIs are equal. For example, with
                // contentType A, a template for A is kept, a template for B is dropped, and one
                // with none is kept. ToList runs the updates once, before the selection.
                IEnumerable<ClientUserDocumentTemplate> candidates = (containers ?? Enumerable.Empty<DocumentTemplateInfoContainer>())
                    .Select(i => DatabaseSubsystem.Update(i))
                    .Where(i => i.ContentType == null || contentType == null || i.ContentType == contentType)
                    .ToList();
                // The selector gets only the templates that passed the content type filter,
                // together with the document type, author and location.
                return DocumentTemplateSelector.FindMatch(candidates, documentType, author, location);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The client's dictation templates for the document type that the author, location and
        /// content type may use; a template that names none of them is for all.
        /// </summary>
        private async Task<IEnumerable<ClientUserDictationTemplate>> SearchClientUserDictationTemplatesAsync(Uri client, Uri author, Uri documentType, Uri location, Uri contentType,
            IProxy proxy, Solridex.InScribe.ServiceProxy.Data.Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SearchClientUserDictationTemplatesAsync");
            try
            {
                // As in FindHeaderConfigurationAsync, a client missing from the local database
                // throws instead of giving an empty list.
                if (!DatabaseSubsystem.TryGetClient(client, out Client clientEntity))
                {
                    throw new InvalidOperationException("Client entity not found.");
                }

                var search = new Solridex.ShadowSync.Model.DictationTemplateInfo { Client = client, DocumentType = documentType };
                // This search passes the session object itself rather than a token. That matches
                // the other Session type this method takes.
                IEnumerable<DictationTemplateInfoContainer> containers = await proxy.PostClientDictationTemplateSearchAsync(
                    search, clientEntity.DictationTemplateInfoSearchURL, session, cancellationToken);
                // A template names a user, location or content type, or leaves it null for all. A
                // named user or location must equal the argument exactly. A named content type
                // only has to match when contentType is not null. For example, a template with
                // User A and no location is kept for author A at any location and dropped for
                // author B. ToList runs the updates once and returns a fixed list.
                return (containers ?? Enumerable.Empty<DictationTemplateInfoContainer>())
                    .Select(i => DatabaseSubsystem.Update(i))
                    .Where(i => (i.User == null || i.User == author)
                        && (i.Location == null || i.Location == location)
                        && (i.ContentType == null || contentType == null || i.ContentType == contentType))
                    .ToList();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Document Type Change

        /// <summary>
        /// The combo box commits the document type with the value it had before.
        /// </summary>
        private static Uri ConvertRoutedEventParameterToUri(object parameter)
        {
            // The parameter may already be a Uri, or it may be a string that is parsed as relative
            // or absolute. Any other type, and any string TryCreate cannot parse, gives null.
            Uri uri = parameter as Uri;
            if (uri == null && parameter is string text)
            {
                Uri.TryCreate(text, UriKind.RelativeOrAbsolute, out uri);
            }

            return uri;
        }

        /// <summary>
        /// The change from the old document type to the one the job now holds: both header
        /// configurations, and whether the new one searches another kind of artifact.
        /// </summary>
        private async Task<DocumentTypeChangeInformation> CreateDocumentTypeChangeInformationAsync(Job job, Uri oldDocumentType,
            IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateDocumentTypeChangeInformationAsync");
            try
            {
                // The old configuration is the one the job still references by id and URL, fetched
                // through the cache. It may be null.
                HeaderConfigurationContainer oldHeaderConfiguration =
                    await CachingSubsystem.GetHeaderConfigurationContainerAsync(job.HeaderConfiguration, job.HeaderConfigurationURL, cancellationToken);
                // When the job has no document type, the old configuration is kept. The new one is
                // then null only when the old one is null or the search found nothing, and both
                // cases throw.
                HeaderConfigurationContainer newHeaderConfiguration = job.DocumentType == null
                    ? oldHeaderConfiguration
                    : await FindHeaderConfigurationAsync(job.Client, job.Author, job.DocumentType, job.Location, proxy, session, cancellationToken);
                if (newHeaderConfiguration == null)
                {
                    throw new InvalidOperationException("Header Configuration not found.");
                }

                // In SearchForNewArtifacts, && binds tighter than ||. It is true when there was no
                // old configuration; otherwise only when the ids differ and the artifact search
                // targets differ, a null target counting as a value. For example, old id 1 with
                // target X and new id 2 with target X gives false, new id 2 with target Y gives
                // true, and the same id gives false whatever the targets are.
                return new DocumentTypeChangeInformation
                {
                    OldDocumentType = oldDocumentType,
                    NewDocumentType = job.DocumentType,
                    OldHeaderConfiguration = oldHeaderConfiguration,
                    NewHeaderConfiguration = newHeaderConfiguration,
                    SearchForNewArtifacts = oldHeaderConfiguration == null
                        || oldHeaderConfiguration.Id != newHeaderConfiguration.Id
                            && oldHeaderConfiguration.Model.ArtifactSearching?.Target != newHeaderConfiguration.Model.ArtifactSearching?.Target
                };
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// When the new header configuration attaches another kind of artifact, the user keeps
        /// or removes those the job has; then the content format and template checks run, as for
        /// an author change. False when the user declines any of them.
        /// </summary>
        private async Task<bool> ConfirmDocumentTypeChangeAsync(DocumentTypeChangeInformation documentTypeChange, Job job,
            IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ConfirmDocumentTypeChangeAsync");
            try
            {
                // The old configuration may be null, hence the ?. on it. The new one was checked
                // to be non-null when the change information was created.
                string oldTarget = documentTypeChange.OldHeaderConfiguration?.Model.ArtifactSearching?.Target;
                string newTarget = documentTypeChange.NewHeaderConfiguration.Model.ArtifactSearching?.Target;
                // The question is asked only when the job had a target, the target changes (a
                // change to null counts), and the job has at least one artifact selected for the
                // old target. Otherwise the format and template checks run straight away.
                if (oldTarget != null && oldTarget != newTarget && GetArtifactSelections(job, oldTarget).Any())
                {
                    string oldLabel = GetAttachedArtifactsTargetLabel(oldTarget, MainWindowViewModel.Labels, MainWindowViewModel.LocalizedStrings);
                    var viewModel = new ArtifactTypeChangeViewModel
                    {
                        HeadingLabel = $"The new document type does not use the {oldLabel} attached to this transcription.",
                        KeepArtifactsLabel = $"Keep the {oldLabel}",
                        RemoveArtifactsLabel = $"Remove the {oldLabel}"
                    };
                    // Each command only records its choice in Result. The action comes back from
                    // AskForArtifactTypeChangeAsync, which is given this view model.
                    viewModel.Keep = new ActionCommand(_ => viewModel.Result = ArtifactTypeChangeAction.Keep);
                    viewModel.Remove = new ActionCommand(_ => viewModel.Result = ArtifactTypeChangeAction.Remove);

                    ArtifactTypeChangeAction action = await AskForArtifactTypeChangeAsync(viewModel, cancellationToken);
                    // None ends the change with false before any artifact is removed and before
                    // the format and template checks run.
                    if (action == ArtifactTypeChangeAction.None)
                    {
                        return false;
                    }

                    if (action == ArtifactTypeChangeAction.Remove)
                    {
                        // The old configuration is not null here, because oldTarget was read from
                        // it. Its removed artifacts tag goes to RemoveArtifacts. Keep leaves the
                        // job's artifacts as they are.
                        RemoveArtifacts(job, oldTarget, documentTypeChange.OldHeaderConfiguration.Model.RemovedArtifactsTranscriptionTag);
                    }
                }

                // The format check runs after the artifact question. A false result skips the
                // template check and declines the whole change.
                if (!await CheckForJobFormatChangeAsync(documentTypeChange, job, proxy, session, cancellationToken))
                {
                    return false;
                }

                return await CheckForJobTemplateChangeAsync(documentTypeChange, job, proxy, session, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The job takes the new document type's header configuration (the demographics are
        /// built from it again), its content format and template, and its demographic lists.
        /// </summary>
        private async Task ApplyDocumentTypeChangeToJobAsync(DocumentTypeChangeInformation documentTypeChange, Job job,
            IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ApplyDocumentTypeChangeToJobAsync");
            try
            {
                // The document type is set first, so the header configuration, the content change
                // and the list refresh that follow all find the new type on the job.
                ApplyDocumentTypeToJob(documentTypeChange.NewDocumentType, job);
                ApplyHeaderConfigurationToJob(documentTypeChange.NewHeaderConfiguration, job);
                await ApplyContentChangeToJobAsync(documentTypeChange, job, proxy, session, cancellationToken);
                await RefreshDemographicsListsAsync(job, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Sets the job's document type and refreshes the job's row in the job list.
        /// </summary>
        private void ApplyDocumentTypeToJob(Uri documentType, Job job)
        {
            // The job list row is found by LocalId. A job with no row in the list only gets its
            // property set.
            job.DocumentType = documentType;

            AvailableJobViewModel availableJobViewModel = MainWindowViewModel.AvailableJobs.FirstOrDefault(i => i.LocalId == job.LocalId);
            if (availableJobViewModel != null)
            {
                ViewModelFactory.RefreshAvailableJobViewModel(availableJobViewModel, JobSubsystem, DatabaseSubsystem,
                    TransferSubsystem, TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
            }
        }

        /// <summary>
        /// A document type change that failed or was cancelled: the job gets its old document
        /// type and header configuration back.
        /// </summary>
        private void RevertDocumentTypeAndHeaderConfigurationToJob(HeaderConfigurationContainer oldHeaderConfiguration, Uri oldDocumentType, Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RevertDocumentTypeAndHeaderConfigurationToJob");
            try
            {
                ApplyDocumentTypeToJob(oldDocumentType, job);
                // The header controls are rebuilt only when there is an old configuration and the
                // job no longer points to it. A null old configuration leaves the current one in
                // place.
                if (oldHeaderConfiguration != null && job.HeaderConfiguration != oldHeaderConfiguration.Id)
                {
                    ApplyHeaderConfigurationToJob(oldHeaderConfiguration, job);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Points the job at the configuration by Id and ConfigurationURL, then replaces the header
        /// controls. The old controls are destroyed first, then the configuration flow is filled
        /// and the controls are built from the configuration with the current labels and strings.
        /// </summary>
        private void ApplyHeaderConfigurationToJob(HeaderConfigurationContainer headerConfiguration, Job job)
        {
            job.HeaderConfiguration = headerConfiguration.Id;
            job.HeaderConfigurationURL = headerConfiguration.ConfigurationURL;

            DestructHeaderConfigurationControls();
            __headerConfigurationContainer.Fill(headerConfiguration);
            BuildHeaderConfigurationControls(headerConfiguration, MainWindowViewModel.Labels, MainWindowViewModel.LocalizedStrings);
        }

        /// <summary>
        /// After the choice of listing document types by description changed: the user's setting
        /// keeps it, and the document types and the job list show the names it asks for.
        /// </summary>
        private async Task UpdateDocumentTypesDisplayAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "UpdateDocumentTypesDisplayAsync");
            try
            {
                // The view model already holds the new choice. It is copied into the settings,
                // which are loaded with defaults, and saved before the lists refresh. If the save
                // throws, neither list is refreshed.
                bool showDocumentTypesByDescription = MainWindowViewModel.ShowDocumentTypesByDescription;
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                userSettings.ShowDocumentTypesByDescription = showDocumentTypesByDescription;
                SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
                await SettingsSubsystem.SaveAsync();

                ViewModelFactory.RefreshDocumentTypeViewModels(MainWindowViewModel.DocumentTypes, DatabaseSubsystem, showDocumentTypesByDescription);
                ViewModelFactory.RefreshAvailableJobViewModels(MainWindowViewModel.AvailableJobs, JobSubsystem, DatabaseSubsystem,
                    TransferSubsystem, TrainingSubsystem, showDocumentTypesByDescription);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Demographics Panel

        /// <summary>
        /// One row of the demographics tab for each control of the configuration: its label (with
        /// the jump shortcut as tool tip) and the control the field visitors make for its data
        /// type, or an editable list where the control offers choices. Each control is a jump
        /// target of the tab, and the demographic jump commands' flows get their control.
        /// </summary>
        private void BuildDemographicsPanel(DemographicConfiguration demographics, ClientLabelsViewModel labels, LocalizedStrings localizedStrings)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "BuildDemographicsPanel");
            try
            {
                var labelVisitor = new LabelBindingFieldVisitor(MainWindowViewModel, localizedStrings);
                var shortcutVisitor = new ShortcutKeyFieldVisitor(MainWindowViewModel);
                // The row counts only controls that were added. A skipped field leaves no gap in
                // the grid rows or in the key tips.
                int row = 0;
                // A null configuration, or one without controls, builds an empty panel; the tab
                // flow is still filled below.
                foreach (DemographicControl demographicControl in demographics?.Controls ?? new List<DemographicControl>())
                {
                    Control control = CreateDemographicControl(demographicControl);
                    if (control == null)
                    {
                        continue;
                    }

                    // Target ties the label to its control, so the label's access key moves focus
                    // to the control.
                    var label = new Label { Target = control, Margin = new Thickness(1) };
                    BindingBase labelBinding = demographicControl.Field.ApplyVisitor(labelVisitor, demographicControl);
                    if (labelBinding != null)
                    {
                        label.SetBinding(ContentControl.ContentProperty, labelBinding);
                    }

                    // Only a Binding, not some other BindingBase, gets the gesture converter. When
                    // the visitor gives no Binding, the label has no tool tip.
                    if (demographicControl.Field.ApplyVisitor(shortcutVisitor) is Binding shortcutBinding)
                    {
                        shortcutBinding.Converter = new KeyGestureToStringConverter();
                        label.SetBinding(FrameworkElement.ToolTipProperty, shortcutBinding);
                    }

                    // Each row is sized to its content. The label stays in the default column 0
                    // and the control goes to column 1.
                    demographicsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    Grid.SetRow(label, row);
                    Grid.SetColumn(control, 1);
                    Grid.SetRow(control, row);
                    demographicsGrid.Children.Add(label);
                    demographicsGrid.Children.Add(control);

                    // Key tips 1 to 9 first, then the letters.
                    char hotKey = row < 9 ? (char)('1' + row) : (char)('A' + row - 9);
                    // The key tip is also the target's text. Row 0 gets '1', row 8 gets '9', row 9
                    // gets 'A' and row 10 gets 'B'.
                    demographicsControlJumpTargets.Add(new JumpTarget(hotKey, hotKey.ToString(), control));
                    // Only fields that GetDemographicControlContainer maps have their control put
                    // into a jump command flow; other fields only get their row and key tip.
                    GetDemographicControlContainer(demographicControl.Field)?.Fill(control);
                    row++;
                }

                // The tab flow is filled only after every row and jump target has been added.
                __demographicsControlContainer.Fill(Demographics_TabItem);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private Control CreateDemographicControl(DemographicControl demographicControl)
        {
            Field field = demographicControl.Field;
            // Choices take precedence over DataType. A field with choices becomes an editable list
            // only when the text visitor gives a text box; otherwise it falls through to the data
            // type switch.
            if (demographicControl.Choices != null && demographicControl.Choices.Count != 0)
            {
                // A text field with choices: the same binding as its text box, in an editable
                // list (the choice is checked when the job is saved).
                TextBox textBox = field.ApplyVisitor(new TextDataFieldVisitor(), demographicControl);
                if (textBox != null)
                {
                    var comboBox = new ComboBox
                    {
                        IsEditable = true,
                        IsReadOnly = demographicControl.IsReadOnly,
                        ItemsSource = demographicControl.Choices,
                        Margin = new Thickness(1)
                    };
                    // The combo box takes the text box's binding object for its Text. The text box
                    // itself is not placed in the panel.
                    comboBox.SetBinding(ComboBox.TextProperty, BindingOperations.GetBindingBase(textBox, TextBox.TextProperty));
                    return comboBox;
                }
            }

            switch (demographicControl.DataType)
            {
                case FieldDataType.Uri:
                    return field.ApplyVisitor(new UriDataFieldVisitor(MainWindowViewModel), demographicControl);
                case FieldDataType.Moment:
                case FieldDataType.Date:
                    // Moment and Date use the same visitor. When it gives null, the text visitor's
                    // text box is used. The cast lets both operands of ?? share the Control type.
                    return field.ApplyVisitor(new MomentDataFieldVisitor(), demographicControl)
                        ?? (Control)field.ApplyVisitor(new TextDataFieldVisitor(), demographicControl);
                case FieldDataType.Time:
                    return field.ApplyVisitor(new TimeDataFieldVisitor(), demographicControl);
                // A data type with no case of its own, or a text field whose choices gave no text
                // box, gets a text box.
                default:
                    return field.ApplyVisitor(new TextDataFieldVisitor(), demographicControl);
            }
        }

        /// <summary>
        /// The flow of the jump command of a demographic field, where there is one.
        /// </summary>
        private Solridex.DataFlow.Source<UIElement> GetDemographicControlContainer(Field field)
        {
            // The key joins Source and Attribute with a dot, so Source "Patient" with Attribute
            // "Id" gives "Patient.Id". Any other pair gives null, and that control gets no jump
            // command flow.
            switch (field.Source + "." + field.Attribute)
            {
                case "Patient.Id": return __patientIdControlContainer;
                case "Patient.FullName": return __patientNameControlContainer;
                case "Patient.Gender": return __patientGenderControlContainer;
                case "Patient.Birthdate": return __patientBirthdateControlContainer;
                case "PatientVisit.AppointmentDate": return __appointmentDateControlContainer;
                case "PatientVisit.OrderNumber": return __orderNumberControlContainer;
                case "PatientVisit.UserField1": return __userField1ControlContainer;
                case "PatientVisit.UserField2": return __userField2ControlContainer;
                case "PatientVisit.UserField3": return __userField3ControlContainer;
                case "PatientVisit.UserField4": return __userField4ControlContainer;
                case "PatientVisit.UserField5": return __userField5ControlContainer;
                case "Header.Author": return __authorControlContainer;
                case "Header.DocumentType": return __documentTypeControlContainer;
                case "Header.Location": return __locationControlContainer;
                case "Header.PatientLetter": return __patientLetterControlContainer;
                default: return null;
            }
        }

        private void DestructDemographicsPanel()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DestructDemographicsPanel");
            try
            {
                // Children, row definitions and jump targets are cleared together, so the next
                // build starts at row 0 with key tip '1' again.
                demographicsGrid.Children.Clear();
                demographicsGrid.RowDefinitions.Clear();
                demographicsControlJumpTargets.Clear();
                // The array names the tab flow and all fifteen flows the switch in
                // GetDemographicControlContainer can return. Each is emptied, so no jump command
                // flow still holds a control taken out of the grid.
                foreach (var container in new[]
                {
                    __demographicsControlContainer, __patientIdControlContainer, __patientNameControlContainer, __patientGenderControlContainer,
                    __patientBirthdateControlContainer, __appointmentDateControlContainer, __orderNumberControlContainer, __authorControlContainer,
                    __documentTypeControlContainer, __locationControlContainer, __patientLetterControlContainer, __userField1ControlContainer,
                    __userField2ControlContainer, __userField3ControlContainer, __userField4ControlContainer, __userField5ControlContainer
                })
                {
                    container.Empty();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
