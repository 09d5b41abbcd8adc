/*
 * Turns a fixed table of sections into WPF controls. Each section's action list is split on
 * spaces. Each name becomes a ShortcutControl bound by path to ShortcutKeys.<name> and, where one
 * exists, ShortcutSettings.<name>Selected, and each "|" becomes a separator. None of the bindings
 * set a Source, so they resolve against whatever DataContext the controls inherit where they are
 * placed. An action name must match a ShortcutKeysViewModel property for its key to appear.
 * CalculateColumnWidth separately scales a column width with the chosen font size.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.Controls.Shortcuts;
using Solridex.InScribe.ValueConverters;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Shortcuts
{
    /// <summary>
    /// Builds the shortcut key list window's content: one group a section of actions, one row an
    /// action, bound to the list's view model (ShortcutKeyListViewModel) through the inherited
    /// DataContext. Its font sizes are also the user settings' default of ShortcutSettings.FontSize
    /// and the main window's limits of the larger/smaller commands.
    /// </summary>
    public static class ShortcutFactory
    {
        /// <summary>
        /// DEFAULT_FONT_SIZE and MAX_FONT_SIZE form the denominator of CalculateColumnWidth, 24 −
        /// 12 = 12 here, so the two must stay different.
        /// </summary>
        public const double DEFAULT_FONT_SIZE = 12;
        public const double MIN_FONT_SIZE = 8;
        public const double MAX_FONT_SIZE = 24;

        /// <summary>
        /// The sections of the list: the header, the setting that keeps it expanded, and its
        /// actions (ShortcutKeysViewModel's property names) in order, "|" marking a separator.
        /// </summary>
        private static readonly string[][] Sections = new[]
        {
            new[]
            {
                "Navigation",
                nameof(ShortcutSettingsViewModel.NavigationSectionExpanded),
                "MoveToPreviousParagraph MoveToNextParagraph MoveToNextWord MoveToPreviousWord MoveToTopOfReportOrSection MoveToBottomOfReportOrSection ScrollToTopOfReport ScrollToBottomOfReport MoveToStartOfLine MoveToEndOfLine GoToStart GoToEnd JumpToNextField" +
                " | " +
                "SelectPreviousParagraph SelectNextParagraph SelectNextWord SelectPreviousWord SelectStartOfLine SelectEndOfLine SelectAll" +
                " | " +
                "SelectNextJob SelectPreviousJob"
            },
            new[]
            {
                "Editing",
                nameof(ShortcutSettingsViewModel.EditingSectionExpanded),
                "Undo Redo Cut Copy Paste Find Replace DeletePreviousWord DeleteNextWord ToggleCase RemoveContentAfterCursor ClearRemainingFields" +
                " | " +
                "InsertAutoText ShowAutoText InsertCannedComment SpellCheck ToggleScayt SpellCheckOptions EditWithWord" +
                " | " +
                "AddSection AddSubsection MoveSectionUp MoveSectionContentUp MoveSectionDown MoveSectionContentDown RemoveSection RemoveSectionContents SectionProperties PromoteSection DemoteSection"
            },
            new[]
            {
                "Formatting",
                nameof(ShortcutSettingsViewModel.FormattingSectionExpanded),
                "Bold Italic Underline Strike Superscript Subscript RemoveFormat SetFontFamily SetFontSize SetStyle SetTextColor SetBackgroundColor ShowGlyphs ShowCharacterMap" +
                " | " +
                "NumberedList BulletedList Indent Outdent AlignLeft AlignCenter AlignRight AlignJustify InsertPageBreak InsertHorizontalRule" +
                " | " +
                "InsertTable ShowTableProperties DeleteTable ShowCellProperties DeleteRow InsertRowBefore InsertRowAfter DeleteColumn InsertColumnBefore InsertColumnAfter DeleteCell MergeCell MergeCellRight MergeCellDown SplitCellVertically SplitCellHorizontally InsertCellBefore InsertCellAfter"
            },
            new[]
            {
                "Playback",
                nameof(ShortcutSettingsViewModel.PlaybackSectionExpanded),
                "Play Pause Stop Rewind FastForward RestartDictation ToggleCorrectionPlayback SetPlaybackRateToNormal SetPlaybackRate SetPlaybackRateFaster SetPlaybackRateSlower SetVolume SetVolumeSofter SetVolumeLouder" +
                " | " +
                "MarkDictationIndex JumpToDictationIndex ClearDictationIndex InsertDictationIndex AttachVoiceCursorToEditCursor MoveVoiceToEditCursor"
            },
            new[]
            {
                "Additional Options",
                nameof(ShortcutSettingsViewModel.AdditionalOptionsSectionExpanded),
                "Save Exit CompleteTranscription NewTranscription DownloadNextJob UploadJobs StopDownloads ShowPool ShowOptions MarkForQA MarkForReview LockTranscription InvalidateTranscription RepoolTranscription SplitTranscription FindExistingTranscription AppendByTID PreviewTranscription CopyTranscription CopyDictation CopyDictationAndHeader GetCharacterCount" +
                " | " +
                "SearchPatientsByID SearchPatientsByName SearchPatientsByFullName SearchAppointmentsByAuthor SearchAppointmentsByPatient SearchAppointmentsByOrderNumber EditPatient ClearPatientLetter InsertAuthor ListDocumentTypesByDescriptionChanged EditProblemList InsertProblemList ShowDictationDetails" +
                " | " +
                "AddAuthenticator DeleteAuthenticator MoveAuthenticatorUp MoveAuthenticatorDown AddCC DeleteCC EditCC InsertToWhom MakeAssociatePrimary CreatePatientAssociate SearchAssociateByFullName AddCommentTag DeleteCommentTag ShowComments ClearComments ShowDiscreteData EditDiscreteData DeleteDiscreteData" +
                " | " +
                "ViewFeedback AddQARating RemoveQARating GetDictationTemplates GetDocumentTemplates ViewPriorTranscriptions ShowTranscriptionLog ShowMTNotes ExplorePersonalFiles BackupPersonalFiles RestorePersonalFiles" +
                " | " +
                "SetDefaultZoomLevel IncreaseZoomLevel DecreaseZoomLevel SetZoomLevel MaximizeEditor ResetPanelSizes ShowShortcutKeyList FixEditorLag"
            },
            new[]
            {
                "Jump",
                nameof(ShortcutSettingsViewModel.JumpSectionExpanded),
                "Jump JumpToEditor JumpToPatientID JumpToPatientName JumpToGender JumpToBirthDate JumpToAppointmentDate JumpToOrderNumber JumpToAuthor JumpToDocumentType JumpToLocation JumpToPatientLetter JumpToUserField1 JumpToUserField2 JumpToUserField3 JumpToUserField4 JumpToUserField5" +
                " | " +
                "JumpToAssociates JumpToSignatures JumpToCommentTags JumpToComments JumpToRatings"
            }
        };

        /// <summary>
        /// The description column grows with the text: the base width at the default size (and
        /// before a size is set), the variable width more at the largest size, in proportion in
        /// between (less below the default).
        /// </summary>
        public static double? CalculateColumnWidth(double? textSize, double baseWidth, double variableWidth)
        {
            // A null size, meaning no size has been set, gives the base width unchanged.
            if (textSize == null)
            {
                return baseWidth;
            }

            // Example with base 100 and variable 60. Size 18 gives 100 + 60×6/12 = 130. Size 24
            // gives 160. Size 8 gives 100 + 60×(−4)/12 = 80.
            return baseWidth + variableWidth * (textSize.Value - DEFAULT_FONT_SIZE) / (MAX_FONT_SIZE - DEFAULT_FONT_SIZE);
        }

        /// <summary>
        /// The groups of the list, each a ShortcutExpanderControl holding its ShortcutControls,
        /// shown only while one of its rows is.
        /// </summary>
        public static List<ShortcutExpanderControl> CreateShortcutGroups()
        {
            var groups = new List<ShortcutExpanderControl>();
            // Each section's slots are fixed: [0] is the header text, [1] is the settings property
            // holding the expanded state, and [2] is the action list.
            foreach (var section in Sections)
            {
                var rows = new StackPanel();
                // RemoveEmptyEntries drops the empty pieces that doubled spaces in the list would
                // otherwise produce.
                foreach (var name in section[2].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    // The cast gives both arms of the conditional a common type.
                    rows.Children.Add(name == "|" ? (UIElement)CreateSeparator() : CreateShortcut(name));
                }

                var group = new ShortcutExpanderControl { Header = section[0], Content = rows };
                // TwoWay, so expanding or collapsing a group writes back to its setting, for
                // example ShortcutSettings.NavigationSectionExpanded.
                group.SetBinding(Expander.IsExpandedProperty, new Binding(nameof(ShortcutKeyListViewModel.ShortcutSettings) + "." + section[1]) { Mode = BindingMode.TwoWay });
                // Binds the group to its own HasVisibleShortcuts through RelativeSource.Self. The
                // converter turns false into Collapsed, so a group whose rows are all filtered out
                // takes no space.
                group.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(ShortcutExpanderControl.HasVisibleShortcuts)) { RelativeSource = RelativeSource.Self, Converter = new BooleanToVisibilityConverter() });
                groups.Add(group);
            }

            return groups;
        }

        /// <summary>
        /// One action: its name split into words, its key, whether it is a favourite (two actions
        /// have no favourite setting), the list's text size, and shown as the filter and the
        /// favourites-only setting allow.
        /// </summary>
        private static ShortcutControl CreateShortcut(string name)
        {
            // Inserts a space wherever a lowercase letter meets an uppercase letter or digit, and
            // before the last capital of a run that begins a word. For example, JumpToUserField1
            // becomes "Jump To User Field 1" and ShowMTNotes becomes "Show MT Notes".
            var shortcut = new ShortcutControl { DisplayText = Regex.Replace(name, "(?<=[a-z])(?=[A-Z0-9])|(?<=[A-Z])(?=[A-Z][a-z])", " ") };
            // Path such as ShortcutKeys.Undo, resolved against the inherited DataContext.
            shortcut.SetBinding(ShortcutControl.KeyProperty, new Binding(nameof(ShortcutKeyListViewModel.ShortcutKeys) + "." + name));
            // Reflection checks whether the settings have a <name>Selected property. Rows without
            // one get no favourite binding and keep IsSelected at its default.
            if (typeof(ShortcutSettingsViewModel).GetProperty(name + "Selected") != null)
            {
                shortcut.SetBinding(ShortcutControl.IsSelectedProperty, new Binding(nameof(ShortcutKeyListViewModel.ShortcutSettings) + "." + name + "Selected") { Mode = BindingMode.TwoWay });
            }
            // Every row and separator binds to the same FontSize setting, so one change resizes
            // the whole list.
            shortcut.SetBinding(ShortcutControl.TextSizeProperty, new Binding(nameof(ShortcutKeyListViewModel.ShortcutSettings) + "." + nameof(ShortcutSettingsViewModel.FontSize)));

            // The converter receives its values in the order they are added: DisplayText, Key and
            // IsSelected from the row itself, then Filter and ShowFavorites from the DataContext.
            // Reordering these Add calls changes what the converter reads.
            var visibility = new MultiBinding { Converter = new ShortcutControlVisibilityMultiConverter() };
            visibility.Bindings.Add(new Binding(nameof(ShortcutControl.DisplayText)) { RelativeSource = RelativeSource.Self });
            visibility.Bindings.Add(new Binding(nameof(ShortcutControl.Key)) { RelativeSource = RelativeSource.Self });
            visibility.Bindings.Add(new Binding(nameof(ShortcutControl.IsSelected)) { RelativeSource = RelativeSource.Self });
            // Has no RelativeSource, unlike the three lines above, so it reads from the view model
            // instead of the row.
            visibility.Bindings.Add(new Binding(nameof(ShortcutKeyListViewModel.Filter)));
            visibility.Bindings.Add(new Binding(nameof(ShortcutKeyListViewModel.ShortcutSettings) + "." + nameof(ShortcutSettingsViewModel.ShowFavorites)));
            shortcut.SetBinding(UIElement.VisibilityProperty, visibility);

            return shortcut;
        }

        /// <summary>
        /// Separators bind only their text size and have no visibility binding of their own. They
        /// show whenever their group does.
        /// </summary>
        private static ShortcutSeparatorControl CreateSeparator()
        {
            var separator = new ShortcutSeparatorControl();
            separator.SetBinding(ShortcutSeparatorControl.TextSizeProperty, new Binding(nameof(ShortcutKeyListViewModel.ShortcutSettings) + "." + nameof(ShortcutSettingsViewModel.FontSize)));
            return separator;
        }
    }
}
