/*
 * Decides whether a job may be marked complete and drives keyboard jump navigation in the main
 * window. ValidateJobForCompletionAsync runs its checks in a fixed order and stops at the first
 * one that fails. A failure shows one message box, or a Yes/No prompt the user can decline, and
 * returns false. Missing configuration or database entities throw instead. GetJumpTargets builds a
 * tree of hot-key targets, and SelectTargetAsync takes an identifier chain (parent first, then
 * child) and moves focus to match. The two share demographicsControlJumpTargets and
 * ordersPanelJumpTarget, so GetJumpTargets must run before an "Orders Tab" jump.
 */
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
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
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Main.FieldVisitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.WpfPatterns;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Markup;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        /// <summary>
        /// Returns true only when every check passes. The checks run in this order: header
        /// configuration, required demographic fields, dictation playback, birthdate, date
        /// dictated, appointment date, author, document type, location, entity lookups, additional
        /// signature, QA feedback, user fields, and transcription content. Each failing or declined
        /// check reports once and returns false, so the user sees at most one blocking message per
        /// attempt.
        /// </summary>
        private async Task<bool> ValidateJobForCompletionAsync(Solridex.InScribe.Subsystems.Job.Job job, User userSettings, CancellationToken cancellationToken)
        {
            // Both URIs are required, because the cached header configuration at the lookup below
            // is keyed by the pair.
            Uri hcUri = job.HeaderConfiguration;
            Uri hcUrlUri = job.HeaderConfigurationURL;
            if (hcUri == null || hcUrlUri == null)
            {
                var message = String.Format("InScribe was unable to access the header configuration for this transcription.");
                MessageBox.Show(this, message, "Missing configuration", MessageBoxButton.OK);
                return false;
            }

            // An awaited cache lookup that honors the caller's cancellation token. A null result
            // is treated as a hard error rather than a user message.
            var headerConfigurationContainerEntity = await CachingSubsystem.GetHeaderConfigurationContainerAsync(hcUri, hcUrlUri, cancellationToken);

            if (headerConfigurationContainerEntity == null)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Header configuration not found.");
                throw new InvalidOperationException("Header configuration not found.");
            }

            // The visitor reports whether the job holds a value for a given field. One instance is
            // reused for every control.
            var jobHasDataFieldVisitor = new JobHasDataFieldVisitor(job);

            // Controls are checked in configuration order, so only the first required field
            // without data is reported.
            foreach (var control in headerConfigurationContainerEntity.Model.Demographics.Controls)
            {
                if (control.IsRequired && !control.Field.ApplyVisitor(jobHasDataFieldVisitor))
                {
                    // Built only on failure. The label is resolved through the view model and the
                    // current localization, so the message uses the same wording as the screen.
                    var labelBindingFieldVisitor = new LabelBindingFieldVisitor(MainWindowViewModel, LocalizationSubsystem.Current);
                    var label = control.Field.ApplyVisitor(labelBindingFieldVisitor, control).GetValue<string>();

                    var message = $"The '{label}' field is required.";

                    MessageBox.Show(this, message, "Incomplete", MessageBoxButton.OK);
                    return false;
                }
            }

            //Check to ensure dictation has completed prior to completing job
            if (userSettings.PromptSettings.DictationNotFinishedPlaying == true && 
                ((job.DictationLength ?? TimeSpan.Zero) > (job.DictationMaxPlaybackPosition ?? TimeSpan.Zero).Add(TimeSpan.FromSeconds(userSettings.PromptSettings.DictationNotFinishedPlayingTimeInSeconds ?? 5))))
            {
                // Prompts only when the setting is explicitly true. Null lengths count as zero,
                // and a null threshold defaults to 5 seconds. Example: a length of 120 s with a
                // furthest playback of 110 s gives 120 > 115, so the user is asked. A playback of
                // 116 s would pass silently.
                string message = "It appears that the entire dictation may not have been played. Are you sure you want to complete the job at this time?";
                if(MessageBox.Show(this, message, "Complete", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return false;
                }   
            }


            // Birthdate is checked only when present. The values at the range bounds themselves
            // are accepted, because only strictly greater or smaller values fail. The label is
            // lower-cased to fit mid-sentence.
            if ((job.Patient?.Birthdate != null) &&
                ((job.Patient.Birthdate > DateRanges.MaximumDate) ||
                (job.Patient.Birthdate < DateRanges.MinimumDate)))
            {
                var birthDateLabel = MainWindowViewModel.Labels.BirthDate ?? @"birthdate";
                var message = String.Format("The {0} is not valid. Please verify the date and try again.", birthDateLabel.ToLowerInvariant());

                MessageBox.Show(this, message, "Invalid Date", MessageBoxButton.OK);

                return false;
            }

            // Same range rule as the birthdate, with a fixed label.
            if ((job.DateDictated != null) &&
                ((job.DateDictated > DateRanges.MaximumDate) ||
                (job.DateDictated < DateRanges.MinimumDate)))
            {
                var message = "The date dictated is not valid. Please verify the date and try again.";

                MessageBox.Show(this, message, "Invalid Date", MessageBoxButton.OK);

                return false;
            }

            // The appointment range check and the ordering prompt both sit behind this setting.
            // When it is not true, the appointment date is not validated here at all.
            if (userSettings.PromptSettings.AppointmentDateAfterDictationDate == true)
            {
                // Compare values with a 24 hour period if appointment time is not specified
                var appointmentDateTime = !job.AppointmentTime.HasValue ?
                    job.AppointmentDate :
                    job.AppointmentTime?.TimeOfDay switch
                    {
                        var time when time.HasValue =>
                            job.AppointmentDate?.Date.Add(time.Value),
                        _ => job.AppointmentDate,
                    };

                // appointmentDateTime is AppointmentDate as stored when no appointment time
                // exists. Otherwise it is AppointmentDate's calendar day plus the time of day
                // taken from AppointmentTime; for example, a date with a time of 14:30 gives that
                // day at 14:30. The result is null when AppointmentDate is null, which skips all
                // checks below.
                if (appointmentDateTime != null)
                {
                    // Falls back to a fixed label. Unlike the birthdate label, it is used without
                    // lower-casing.
                    var appointmentDateLabel = MainWindowViewModel.Labels.AppointmentDate ?? @"appointment date";

                    if ((appointmentDateTime > DateRanges.MaximumDate) ||
                        (appointmentDateTime < DateRanges.MinimumDate))
                    {
                        var message = String.Format("The {0} is not valid. Please verify the date and try again.", appointmentDateLabel);

                        MessageBox.Show(this, message, "Invalid Date", MessageBoxButton.OK);

                        return false;
                    }

                    // && binds tighter than ||. The prompt appears when both values carry a
                    // non-zero time of day and the appointment is later, or when the appointment
                    // falls on a later calendar day. Example: appointment 15:00 and dictated 09:00
                    // on the same day prompts. An appointment at midnight on that same day does
                    // not.
                    if (job.DateDictated != null &&
                        (appointmentDateTime.Value.TimeOfDay > TimeSpan.Zero &&
                        job.DateDictated.Value.TimeOfDay > TimeSpan.Zero &&
                        appointmentDateTime > job.DateDictated ||
                        appointmentDateTime.Value.Date > job.DateDictated.Value.Date))
                    {
                        // The "g" format prints the short date and time in the current culture.
                        var message = String.Format("The date dictated ({0:g}) appears to be set prior to the {1} ({2:g}). Are you sure you want to complete this job?", job.DateDictated.Value, appointmentDateLabel, appointmentDateTime.Value);

                        if (MessageBox.Show(this, message, "Complete", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        {
                            return false;
                        }
                    }
                }
            }

            // A non-null author id must also match an entry in the view model's Authors list. An
            // id that is no longer listed fails the same way as no selection.
            if ((job.Author == null) || !MainWindowViewModel.Authors.Any(i => i.Id == job.Author))
            {
                // The dictator label falls back to the localized default when it is null, empty or
                // whitespace, and also when Labels itself is null.
                var dictatorLabel = MainWindowViewModel.Labels?.Dictator switch
                {
                    var labelValue when !String.IsNullOrWhiteSpace(labelValue) => labelValue,
                    _ => LocalizationSubsystem.Current.GlobalStrings.DefaultAuthorLabel,
                };

                var message = String.Format("No {0} was selected. Please select one before completing this job.", dictatorLabel);

                MessageBox.Show(this, message, "Complete", MessageBoxButton.OK);

                return false;
            }

            // Document type and location follow the author's rule: the id must be set and must
            // exist in the corresponding view-model list.
            if ((job.DocumentType == null) || !MainWindowViewModel.DocumentTypes.Any(i => i.Id == job.DocumentType))
            {
                var message = String.Format("No document type was selected. Please select one before completing this job.");

                MessageBox.Show(this, message, "Complete", MessageBoxButton.OK);

                return false;
            }

            if ((job.Location == null) || !MainWindowViewModel.Locations.Any(i => i.Id == job.Location))
            {
                var message = String.Format("No location was selected. Please select one before completing this job.");

                MessageBox.Show(this, message, "Complete", MessageBoxButton.OK);

                return false;
            }

            // These lookups run only after the selection checks above have passed. A miss is
            // logged and thrown rather than shown, so callers must handle
            // InvalidOperationException.
            if (!DatabaseSubsystem.TryGetClient(job.Client, out var clientEntity))
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Client not found.");
                throw new InvalidOperationException("Author Not found.");
            }

            if (!DatabaseSubsystem.TryGetClientUser(job.Author, out var authorEntity))
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Author not found.");
                throw new InvalidOperationException("Author Not found.");
            }

            if (!DatabaseSubsystem.TryGetClientDocumentType(job.DocumentType, out var documentTypeEntity))
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "DocumentType not found.");
                throw new InvalidOperationException("DocumentType Not found.");
            }

            // Either settings object may come back null. The null-coalescing below treats null as
            // "not required".
            var authorSettings = await CachingSubsystem.GetClientUserSettingsAsync(authorEntity, cancellationToken);
            var documentTypeSettings = await CachingSubsystem.GetClientDocumentTypeSettingsAsync(documentTypeEntity, cancellationToken);
            
            // An extra signature is required only when both the document type and the author
            // settings require it. For example, a document type set to true with null author
            // settings gives false, and no prompt.
            var requiresAdditionalSignature = (documentTypeSettings?.RequiresAdditionalSignature ?? false) && (authorSettings?.RequiresAdditionalSignature ?? false) ? true : false;
            // An Authenticators collection that is null or empty counts as no additional signature
            // assigned.
            if (requiresAdditionalSignature && (job.Authenticators == null || job.Authenticators.Count() == 0))
            {
                var message = $"This document requires an additional signature.  Are you sure you want to complete the document without assigning an additional signature?";
                if (MessageBox.Show(this, message, "Additional Signature", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return false;
                }
            }

            // The QA feedback prompt applies only while the ratings tab is shown. An explicit true
            // is needed, since the comparison is against true.
            if (MainWindowViewModel.ShowRatingsTab == true)
            {
                if (job.QAFeedbackRatings == null || job.QAFeedbackRatings.Count() == 0)
                {
                    var message = $"QA Feedback will be sent to the last transcriptionist of this document. Are you sure that you want to complete this document without assigning any feedback?";
                    if (MessageBox.Show(this, message, "QA Feedback", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        return false;
                    }
                }
            }

            if (headerConfigurationContainerEntity != null)
            {
                // Shows a message and returns false only when the configuration defines the user
                // field, marks it required, and the job value is null. An empty string counts as
                // set, and a field the configuration does not define always passes.
                Func<HeaderConfigurationContainer, Uri, string, string, bool> FieldWasSet = (config, id, value, label) =>
                {
                    if(config.TryGetUserField(id, out UserField userField) == true)
                    {
                        if(((userField.IsRequired.HasValue) && userField.IsRequired.Value) == true)
                        {
                            if(value == null)
                            {
                                var message = $"{label} was not entered. Update this field before completing the transcription.";
                                MessageBox.Show(this, message, "Complete", MessageBoxButton.OK);
                                return false;
                            }
                        }
                    }
                    return true;
                };

                // Each view-model label falls back to the localized default only when it is null.
                var mwvmLabelUserField1 = MainWindowViewModel.Labels.UserField1 ?? LocalizationSubsystem.Current.GlobalStrings.DefaultUserField1Label;
                var mwvmLabelUserField2 = MainWindowViewModel.Labels.UserField2 ?? LocalizationSubsystem.Current.GlobalStrings.DefaultUserField2Label;
                var mwvmLabelUserField3 = MainWindowViewModel.Labels.UserField3 ?? LocalizationSubsystem.Current.GlobalStrings.DefaultUserField3Label;
                var mwvmLabelUserField4 = MainWindowViewModel.Labels.UserField4 ?? LocalizationSubsystem.Current.GlobalStrings.DefaultUserField4Label;
                var mwvmLabelUserField5 = MainWindowViewModel.Labels.UserField5 ?? LocalizationSubsystem.Current.GlobalStrings.DefaultUserField5Label;

                // The short-circuit || stops at the first unset field, from 1 to 5, so at most one
                // message is shown.
                if (!FieldWasSet(headerConfigurationContainerEntity, UserField.UserField1Id, job.UserField1, mwvmLabelUserField1)
                    || !FieldWasSet(headerConfigurationContainerEntity, UserField.UserField2Id, job.UserField2, mwvmLabelUserField2)
                    || !FieldWasSet(headerConfigurationContainerEntity, UserField.UserField3Id, job.UserField3, mwvmLabelUserField3)
                    || !FieldWasSet(headerConfigurationContainerEntity, UserField.UserField4Id, job.UserField4, mwvmLabelUserField4)
                    || !FieldWasSet(headerConfigurationContainerEntity, UserField.UserField5Id, job.UserField5, mwvmLabelUserField5)
                    )
                {
                    return false;
                }
            }

            // The content check runs last, so every earlier prompt has already been answered
            // before it blocks.
            if (job.HasTranscription == false)
            {
                var message = $"Transcription does not have any content. You must have some typed text before you can mark a transcription as Completed.";
                MessageBox.Show(this, message, "Complete", MessageBoxButton.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Top-level targets use the letters I, R, O, J, C, A, M, D, T and E, in list order. Their
        /// children use the digits 1–9. Ratings and orders appear only when their UI is visible.
        /// </summary>
        public IEnumerable<JumpTarget> GetJumpTargets()
        {
            // Start is paired with Stop in the finally block, so each exit, including an
            // exception, closes the trace activity.
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetJumpTargets");

            try
            {
                var rc = new List<JumpTarget>();

                var demographyTarget = new JumpTarget('I', "Demographics Tab", Demographics_TabItem);
                var demographyChildren = new List<JumpTarget>();

                // Each stored demographics target is copied, so setting HideKeyTip affects only
                // this result and not the stored list.
                foreach (var child in demographicsControlJumpTargets)
                {
                    var childTarget = new JumpTarget()
                    {
                        HotKey = child.HotKey,
                        Identifier = child.Identifier,
                        PositionOffset = child.PositionOffset,
                        UIElement = child.UIElement,
                    };
                    var uie = child.UIElement;
                    // The element's position is measured against its enclosing ScrollViewer, which
                    // is the visible viewport for the demographics controls.
                    var sv = uie.GetParentOfType<ScrollViewer>();
                    var svWidth = sv.ActualWidth;
                    var svHeight = sv.ActualHeight;
                    // TransformToAncestor returns a GeneralTransform, which is cast to Transform
                    // so its matrix can be read. OffsetX and OffsetY give the element's top-left
                    // corner relative to the viewer.
                    var uieMatrix = ((System.Windows.Media.Transform)uie.TransformToAncestor(sv)).Value;
                    var uieX = uieMatrix.OffsetX;
                    var uieY = uieMatrix.OffsetY;

                    // Only the top-left corner is tested. An element scrolled above the top
                    // (negative Y) hides its key tip. A partly visible element whose corner lies
                    // inside keeps it, and a corner exactly at the width or height still counts as
                    // inside.
                    if (uieX < 0 || uieY < 0 || uieX > svWidth || uieY > svHeight)
                    {
                        childTarget.HideKeyTip = true;
                    }

                    demographyChildren.Add(childTarget);
                }

                demographyTarget.ChildTargets.AddRange(demographyChildren);

                rc.Add(demographyTarget);

                // Ratings targets exist only when the tab exists and is visible. Their children
                // come from the ratings control itself.
                if ((Ratings_TabItem != null) && (Ratings_TabItem.Visibility == Visibility.Visible))
                {
                    var ratingTarget = new JumpTarget('R', "Ratings Tab", Ratings_TabItem);

                    ratingTarget.ChildTargets.AddRange(ratingsControl.GetJumpTargets());

                    rc.Add(ratingTarget);
                }

                if ((Orders_TabItem != null) && (Orders_TabItem.Visibility == Visibility.Visible))
                {
                    // Stored without children. SelectTargetAsync fills in the per-order children
                    // on the first "Orders Tab" jump. Each call here replaces the field, which
                    // resets those children.
                    ordersPanelJumpTarget = new JumpTarget('O', "Orders Tab", Orders_TabItem);

                    rc.Add(ordersPanelJumpTarget);
                }
                else if ((OrdersGrid != null) && (OrdersGrid.Visibility == Visibility.Visible))
                {
                    var ordersGridTarget = new JumpTarget('O', "Orders Grid", OrdersGrid);
                    // Nine items map to the hot keys '1' through '9' ('1' + 8 = '9').
                    var maxItemKeys = 9;

                    for (var orderIndex = 0; orderIndex < maxItemKeys && orderIndex < OrdersGrid.Items.Count; ++orderIndex)
                    {
                        var hotKey = (char)('1' + orderIndex);
                        // ContainerFromIndex yields null for items with no generated container.
                        // Those indices are skipped without renumbering, so a missing third item
                        // means no '3' key.
                        var container = OrdersGrid.ItemContainerGenerator.ContainerFromIndex(orderIndex);

                        if (container != null)
                        {
                            var orderTarget = new JumpTarget(hotKey, hotKey.ToString(), (UIElement)container);

                            ordersGridTarget.ChildTargets.Add(orderTarget);
                        }
                    }

                    rc.Add(ordersGridTarget);
                }

                var jobsTarget = new JumpTarget('J', "Jobs", jobsDataGridControl);
                var maxJobTargets = 9;

                // The loop runs over 1-based positions and stops at nine jobs or the list length.
                // Every child points at the same grid and differs only in horizontal offset: job 1
                // at x = 0, job 3 at x = 48.
                for (var jobIndex1 = 1; jobIndex1 <= maxJobTargets && jobIndex1 <= MainWindowViewModel.AvailableJobs.Count; ++jobIndex1)
                {
                    var job = MainWindowViewModel.AvailableJobs[jobIndex1 - 1];
                    var jobIndex0 = jobIndex1 - 1;
                    var hotKey = (char)('1' + jobIndex0);

                    jobsTarget.ChildTargets.Add(new JumpTarget(hotKey, hotKey.ToString(), jobsDataGridControl, new Point(jobIndex0 * 24, 0)));
                }

                rc.Add(jobsTarget);

                var ccsTarget = new JumpTarget('C', "CC", trancriptionCCsControl);

                rc.Add(ccsTarget);

                var authenticatorsTarget = new JumpTarget('A', "Authenticators", additionalAuthenticatorsControl);

                rc.Add(authenticatorsTarget);

                var commentsTarget = new JumpTarget('M', "Comments", commentsControl);

                rc.Add(commentsTarget);

                // Discrete data and comments share the comments control as their element. One of
                // the two gets the offset below, depending on ShowDiscreteData.
                var discreteDataTarget = new JumpTarget('D', "Discrete Data", commentsControl);

                rc.Add(discreteDataTarget);

                // With ShowDiscreteData true, the comments tip is shifted by the minimized panel
                // size. Otherwise the discrete-data tip is shifted.
                var pointOffset = new Point(MINIMIZED_LISTPANEL_SIZE, 0);

                if (MainWindowViewModel.WindowConfiguration.ShowDiscreteData == true)
                {
                    commentsTarget.PositionOffset = pointOffset;
                }
                else
                {
                    discreteDataTarget.PositionOffset = pointOffset;
                }

                var tagsTarget = new JumpTarget('T', "Tags", commentTagsControl);

                rc.Add(tagsTarget);

                // The editor tip is placed 24 units above the control's origin.
                var editorTarget = new JumpTarget('E', "Editor", editorControl, new Point(0, -24));

                rc.Add(editorTarget);

                return rc;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Selects and focuses the tab, then moves focus to the first button in visual order that
        /// is enabled, visible and focusable. If none qualifies, focus stays on the tab.
        /// </summary>
        private void ActivateRibbonTab(RibbonTab ribbonTab)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ActivateRibbonTab");

            try
            {
                ribbonTab.IsSelected = true;

                ribbonTab.Focus();

                var buttons = ribbonTab.GetVisualChildrenOfType<System.Windows.Controls.Button>();

                if (buttons != null)
                {
                    foreach (var button in buttons)
                    {
                        if ((button.IsEnabled == true) && (button.IsVisible == true) && (button.Focusable == true))
                        {
                            button.Focus();
                            break;
                        }
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The first identifier chooses the top-level target and the second, when present, chooses
        /// a child. Only Ratings passes the rest of the chain on. An empty chain does nothing.
        /// </summary>
        public async Task SelectTargetAsync(IEnumerable<String> identifierChain)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SelectTargetAsync");

            try
            {
                var identifier = identifierChain.FirstOrDefault();

                if (identifier == null)
                {
                    return;
                }

                // Cases match the identifier strings from GetJumpTargets exactly. The ribbon, save
                // and stop-downloads cases handle identifiers that GetJumpTargets does not build.
                switch (identifier)
                {
                    case @"Editor":
                    {
                        await SetEditorFocusAsync();

                        break;
                    }
                    case @"Demographics Tab":
                    {
                        // The tab is selected even when no child is given or the child is not
                        // found.
                        Demographics_TabItem.IsSelected = true;

                        var lastIdentifier = identifierChain.Skip(1).FirstOrDefault();

                        if (lastIdentifier == null)
                        {
                            return;
                        }

                        // An exact, case-sensitive ordinal match; the first matching target wins.
                        var target = 
                            demographicsControlJumpTargets.FirstOrDefault(
                                it => 
                                    String.Equals(
                                        it.Identifier, 
                                        lastIdentifier, 
                                        StringComparison.Ordinal
                                    )
                            );

                        if (target == null)
                        {
                            return;
                        }

                        target.UIElement.Focus();

                        break;
                    }
                    case "Orders Tab":
                    {
                        // A two-step jump. With no children yet, the tab is selected, layout is
                        // forced, and up to nine children are added, keyed '1'–'9'. Once children
                        // exist, a later jump reads the chosen child index and scrolls to that
                        // order.
                        if (ordersPanelJumpTarget.ChildTargets.Count == 0)
                        {
                            Orders_TabItem.IsSelected = true;

                            // Forcing layout lets ContainerFromIndex return containers for the
                            // list items right after the tab becomes selected.
                            Orders_TabItem.UpdateLayout();

                            // orderIndex <= 8 limits this list to nine children, the same as the
                            // orders grid.
                            for (var orderIndex = 0; orderIndex <= 8 && orderIndex < OrdersListBox.Items.Count; orderIndex++)
                            {
                                var hotKey = (char) ('1' + orderIndex);
                                var container = OrdersListBox.ItemContainerGenerator.ContainerFromIndex(orderIndex);

                                if (container != null)
                                {
                                    var ordersTarget = new JumpTarget(hotKey, hotKey.ToString(), (UIElement)container);

                                    ordersPanelJumpTarget.ChildTargets.Add(ordersTarget);
                                }
                            }

                            // Awaits 10 ms before the jump completes.
                            await Task.Delay(10);
                        }
                        else
                        {
                            var lastIdentifier = identifierChain.Skip(1).FirstOrDefault();

                            if (lastIdentifier == null)
                            {
                                return;
                            }


                            // The child identifier is the 1-based hot-key text, so "3" selects
                            // index 2.
                            var lastIndex = Int32.Parse(lastIdentifier) - 1;

                            // An out-of-range index returns silently. This branch only scrolls to
                            // the item and does not select or focus it.
                            if (lastIndex < 0 || lastIndex >= OrdersListBox.Items.Count)
                            {
                                return;
                            }

                            var target = OrdersListBox.Items[lastIndex];

                            OrdersListBox.ScrollIntoView(target);
                        }

                        break;
                    }
                    case @"Orders Grid":
                    {
                        // The grid receives focus before the child is examined, so a jump with no
                        // child still lands on the grid.
                        OrdersGrid.Focus();

                        var lastIdentifier = identifierChain.Skip(1).FirstOrDefault();

                        if (lastIdentifier == null)
                        {
                            return;
                        }

                        var lastIndex = Int32.Parse(lastIdentifier) - 1;

                        if (lastIndex < 0 || lastIndex >= OrdersGrid.Items.Count)
                        {
                            return;
                        }

                        // Scrolling, selecting and then focusing the item follows the same 1-based
                        // mapping as the orders tab.
                        var target = OrdersGrid.Items[lastIndex];

                        OrdersGrid.ScrollIntoView(target);

                        OrdersGrid.SelectedItem = target;

                        await OrdersGrid.SetFocusToItemAsync(target);

                        break;
                    }
                    case @"CC":
                    {
                        trancriptionCCsControl.FocusTextBox();

                        break;
                    }
                    case @"Authenticators":
                    {
                        additionalAuthenticatorsControl.FocusTextBox();

                        break;
                    }
                    case @"Tags":
                    {
                        commentTagsControl.FocusTextBox();

                        break;
                    }
                    case @"Ratings Tab":
                        // Selects the tab and hands the remaining chain to the ratings control to
                        // resolve its own child.
                        Ratings_TabItem.IsSelected = true;

                        await ratingsControl.SelectTargetAsync(identifierChain.Skip(1));

                        break;
                    case @"Discrete Data":
                    {
                        // The discrete-data view is shown through the view-model command only when
                        // it is currently hidden. Focus then moves to the first item of its grid.
                        if (MainWindowViewModel.WindowConfiguration.ShowDiscreteData == false)
                        {
                            MainWindowViewModel.ShowDiscreteData.Execute(null);
                        }

                        discreteDataControl.Focus();

                        await discreteDataControl.discreteDataGrid.SetFocusToFirstItemAsync();

                        break;
                    }
                    case @"Comments":
                    {
                        // When discrete data is showing, the command switches to comments before
                        // the comments text box receives focus.
                        if (MainWindowViewModel.WindowConfiguration.ShowDiscreteData == true)
                        {
                            MainWindowViewModel.ShowComments.Execute(null);
                        }

                        commentsControl.FocusTextBox();

                        break;
                    }
                    case @"Jobs":
                    {
                        // Every failure in a job jump, such as a bad index or an activation error,
                        // is logged and swallowed, so the caller never sees an exception.
                        try
                        {
                            var lastIdentifier = identifierChain.Skip(1).FirstOrDefault();

                            if (lastIdentifier == null)
                            {
                                return;
                            }

                            // One session token is used for both deactivation and activation. The
                            // current job is deactivated first so that only one job is active at a
                            // time.
                            var cancellationToken = GetSessionCancellationToken();
                            var index = Int32.Parse(lastIdentifier);

                            if (JobSubsystem.GetCurrentJob() != null)
                            {
                                await JobSubsystem.DeactivateJobAsync(cancellationToken);
                            }

                            // The 1-based hot-key number maps to the loaded-jobs list, so "1"
                            // activates the first loaded job.
                            var job = JobSubsystem.GetLoadedJobs()[index - 1];

                            await JobSubsystem.ActivateJobAsync(job, cancellationToken);
                        }
                        catch (Exception e)
                        {
                            traceSource.TraceEvent(TraceEventType.Error, 0, @"Failed to Jump to Job: {0}", e);
                        }

                        break;
                    }
                    case @"RibbonFileMenu":
                    {
                        // The menu is opened and focused first. Focus then moves to the first item
                        // that is a MenuItem and is enabled, visible and focusable; OfType leaves
                        // out items of other types.
                        RibbonFileMenu.IsDropDownOpen = true;
                        RibbonFileMenu.Focus();


                        var menuItems = RibbonFileMenu.Items.OfType<MenuItem>();

                        if (menuItems != null)
                        {
                            foreach (var menuItem in menuItems)
                            {
                                if ((menuItem.IsEnabled == true) && (menuItem.IsVisible == true) && (menuItem.Focusable == true))
                                {
                                    menuItem.Focus();
                                    break;
                                }
                            }
                        }

                        break;
                    }
                    case @"RibbonHomeTab":
                    {
                        ActivateRibbonTab(RibbonHomeTab);

                        break;
                    }
                    case @"RibbonDataTab":
                    {
                        ActivateRibbonTab(RibbonDataTab);

                        break;
                    }
                    case @"RibbonFormatTab":
                    {
                        ActivateRibbonTab(RibbonFormatTab);

                        break;
                    }
                    case @"RibbonViewTab":
                    {
                        ActivateRibbonTab(RibbonViewTab);

                        break;
                    }
                    case @"RibbonTranscriptionTab":
                    {
                        ActivateRibbonTab(RibbonTranscriptionTab);

                        break;
                    }
                    case @"SaveToDiskButton":
                    {
                        // The save and stop-downloads targets run view-model commands directly
                        // instead of moving focus.
                        MainWindowViewModel.Save.Execute(null);

                        break;
                    }
                    case @"StopDownloadsButton":
                    {
                        MainWindowViewModel.StopDownloads.Execute(null);

                        break;
                    }
                    default:
                        // An unknown identifier is only logged as a warning. Nothing is thrown,
                        // and focus does not change.
                        traceSource.TraceEvent(TraceEventType.Warning, 0, @"Unexpected jump target: {0}", identifier);

                        break;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
