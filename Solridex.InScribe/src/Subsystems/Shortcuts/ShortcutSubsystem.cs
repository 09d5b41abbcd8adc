/*
 * Builds the set of keyboard gestures the application binds to its commands, picking one of three
 * fixed layouts. A caller passes shortcut settings to GetShortcutKeys. It reads the chosen layout
 * type and calls one of three private builders, each of which returns a newly constructed
 * ShortcutKeys filled in property by property. It may then blank the repool and invalidate
 * gestures before returning the object. The only state kept between calls is the TraceSource
 * created in the constructor, which every method uses to write a Start event on entry and a Stop
 * event on exit. No call order is required, and each call is independent of the others.
 */
using System.Diagnostics;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;

namespace Solridex.InScribe.Subsystems.Shortcuts
{
    /// <summary>
    /// Subsystem for supporting shortcut keys within InScribe
    /// </summary>
    public class ShortcutSubsystem
    {
        /// <summary>
        /// The constructor assigns this once, and all four methods share it, so every Start/Stop
        /// pair this object writes goes to the same source. Each ShortcutSubsystem instance owns
        /// its own TraceSource object. Every one created for this class carries the same name, so
        /// they all get whatever switch and listeners the trace configuration gives that name.
        /// </summary>
        private readonly TraceSource traceSource;

        /// <summary>
        /// Constructor
        /// </summary>
        public ShortcutSubsystem()
        {
            // GetType() is evaluated on the runtime object. For this class the source name is
            // Solridex.InScribe.Subsystems.Shortcuts.ShortcutSubsystem, and an instance of a
            // derived class would trace under its own full name instead. A TraceSource built with
            // only a name takes its switch and listeners from the application's trace
            // configuration for that name. Without such an entry its switch is off and the Start
            // and Stop events below produce no output, so turning this tracing on means
            // configuring a source with exactly this name.
            traceSource = new TraceSource(GetType().FullName);
        }
        /// <summary>
        /// Gets the shortcut keys based on the given shortcut settings
        /// </summary>
        /// <param name="shortcutSettings">Shortcut settings</param>
        /// <returns>Shortcut keys</returns>
        public ShortcutKeys GetShortcutKeys(ShortcutSettings shortcutSettings)
        {
            // Opens an activity-tracing pair for this call, and the finally block writes the
            // matching Stop. The layout builder called below writes its own Start/Stop pair nested
            // inside this one. The text argument is the only thing that names the method, because
            // the Stop events carry no message, so a reader of the log pairs each Stop with the
            // most recent unmatched Start. Start and Stop belong to the activity-tracing levels,
            // so a switch that passes only levels such as Error or Warning filters them out.
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetShortcutKeys");

            // The try/finally has no catch. Any exception, including the NullReferenceException
            // from a null settings argument, still reaches the caller, but only after the Stop
            // event has been written. On the normal path the finally runs after the return value
            // has been fully computed and before the caller receives it.
            try
            {
                // Declared without an initial value. The compiler accepts its later use only
                // because every switch branch, including default, assigns it. A new case label
                // that forgets to assign it would fail to compile rather than return an unset
                // layout.
                ShortcutKeys shortcutKeys;
                // Shortcuts is read through GetValueOrDefault with Classic as the fallback, so a
                // settings object that never stored a layout choice gets the Classic layout rather
                // than an error. The settings object itself is dereferenced without a check, so
                // passing null throws a NullReferenceException here. Example: Shortcuts = null
                // reaches the default branch and GetClassicShortcutKeys, while Shortcuts =
                // ASREnhanced reaches GetASRShortcutKeys.
                switch (shortcutSettings.Shortcuts.GetValueOrDefault(ShortcutTypes.Classic))
                {
                    // The Modified layout keeps the Classic gestures except for five entries.
                    // Choosing it changes only how paragraph movement, job selection and author
                    // insertion are triggered: Ctrl+Up and Ctrl+Down move by paragraph, job
                    // selection needs Alt added, and InsertAuthor moves to Ctrl+Shift+Space.
                    case ShortcutTypes.Modified:
                        // Builds a new instance on each call. Nothing returned by an earlier call
                        // is reused, so changes a caller makes to a previous result are not seen
                        // here.
                        shortcutKeys = GetModifiedShortcutKeys();
                        break;
                    // ASREnhanced picks the layout that departs most from Classic. It shares
                    // Modified's paragraph gestures (Ctrl+Up, Ctrl+Down) and job-selection
                    // gestures (Ctrl+Alt+Up, Ctrl+Alt+Down), but it also moves many editing,
                    // search, formatting and playback commands to other keys.
                    case ShortcutTypes.ASREnhanced:
                        // Like the other two builders, this returns an object no other caller
                        // holds. The blanking step below changes only this call's result.
                        shortcutKeys = GetASRShortcutKeys();
                        break;
                    // The default branch handles an explicit Classic value and any other value of
                    // the enum type, including a number cast to ShortcutTypes that matches no
                    // named member. Unknown values therefore fall back to the Classic layout
                    // instead of throwing.
                    default:
                        // Classic is the only layout that leaves MoveToPreviousParagraph and
                        // MoveToNextParagraph null. A user who never chose a layout gets no
                        // paragraph-movement gestures from this object, while Ctrl+Up and
                        // Ctrl+Down select the previous and next job.
                        shortcutKeys = GetClassicShortcutKeys();
                        break;
                }

                // DisableShortcutsforRepoolAndInvalidate is a nullable flag read with
                // GetValueOrDefault(), so null counts as false and only an explicit true removes
                // the two gestures. The check must run after the layout is built because it
                // overwrites properties the builder has just set. All three layouts give both
                // commands a gesture, so the flag has a visible effect whichever layout is chosen.
                if (shortcutSettings.DisableShortcutsforRepoolAndInvalidate.GetValueOrDefault())
                {
                    // Assigns the same null value the builders give to commands they leave without
                    // a gesture. Example: with ASREnhanced and the flag true, Ctrl+H for repool
                    // and Alt+Shift+W for invalidate are both dropped. With Classic or Modified,
                    // Ctrl+H and Ctrl+J are dropped instead.
                    shortcutKeys.RepoolTranscription = null;
                    // Both properties are cleared together. The single flag cannot keep one of
                    // them and remove the other; that would need a second setting and a separate
                    // check.
                    shortcutKeys.InvalidateTranscription = null;
                }

                // Returns the instance built for this call, possibly with the two properties
                // blanked. There is no caching, so every call rebuilds every gesture through the
                // chosen builder, and a caller may change the result without affecting later
                // calls. The finally block below runs before the caller receives the value.
                return shortcutKeys;
            }
            finally
            {
                // Runs on every exit path, normal or exceptional, so the Start written above
                // always has a matching Stop in the trace output. This keeps nested pairs readable
                // when the layout builder failed partway through.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        /// <summary>
        /// Gets the classic shortcut keys
        /// </summary>
        /// <returns>Shortcut keys</returns>
        private ShortcutKeys GetClassicShortcutKeys()
        {
            // Start label for the Classic builder. This method is private and called only from
            // GetShortcutKeys, so its Start/Stop pair always appears nested inside the pair that
            // method writes.
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetClassicShortcutKeys");

            // The body is a single object initializer. It can fail only if one of the
            // CreateKeyGesture calls or property setters throws, and in that case the finally
            // still writes Stop before the exception leaves.
            try
            {
                // Each property is assigned once, either to the value
                // ModelFactory.CreateKeyGesture makes from a key and a modifier set, or to null
                // for a command this layout leaves without a gesture. ModifierKeys values are
                // flags combined with |, so operand order does not matter: Shift | Control equals
                // Control | Shift. In Classic, Ctrl+Up and Ctrl+Down go to SelectPreviousJob and
                // SelectNextJob, InsertAuthor uses Ctrl+Shift+Down, and both paragraph-movement
                // entries stay null. These are exactly the entries the Modified layout changes.
                // Before rebinding an entry, search all three builders for the same key and
                // modifiers.
                return new ShortcutKeys
                {
                    // General navigation gestures
                    MoveToPreviousParagraph = null,
                    MoveToNextParagraph = null,
                    MoveToNextWord = ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control),
                    MoveToPreviousWord = ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control),
                    MoveToTopOfReportOrSection = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control),
                    MoveToBottomOfReportOrSection = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control),
                    ScrollToTopOfReport = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control | ModifierKeys.Alt),
                    ScrollToBottomOfReport = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control | ModifierKeys.Alt),
                    MoveToStartOfLine = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.None),
                    MoveToEndOfLine = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.None),

                    SelectPreviousParagraph = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Shift | ModifierKeys.Control),
                    SelectNextParagraph = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Shift | ModifierKeys.Control),
                    SelectNextWord = ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Shift | ModifierKeys.Control),
                    SelectPreviousWord = ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Shift | ModifierKeys.Control),
                    SelectStartOfLine = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Shift),
                    SelectEndOfLine = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Shift),

                    // Edit gestures
                    Cut = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control),
                    Copy = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control),
                    Paste = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control),
                    Undo = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control),
                    Redo = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control),
                    SelectAll = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control),
                    SplitTranscription = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Alt | ModifierKeys.Control),
                    EditProblemList = ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Alt | ModifierKeys.Control),
                    InsertProblemList = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Control),
                    DeletePreviousWord = ModelFactory.CreateKeyGesture(Key.Back, ModifierKeys.Control),
                    DeleteNextWord = ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control),
                    GetCharacterCount = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control),
                    SpellCheck = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control),
                    LockTranscription = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control | ModifierKeys.Alt),
                    ShowShortcutKeyList = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift),

                    // Panel gestures
                    JumpToEditor = ModelFactory.CreateKeyGesture(Key.Oem1, ModifierKeys.Alt),
                    JumpToPatientID = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt),
                    JumpToPatientName = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Alt),
                    JumpToGender = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt),
                    JumpToBirthDate = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt),
                    JumpToAppointmentDate = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt),
                    JumpToOrderNumber = ModelFactory.CreateKeyGesture(Key.D6, ModifierKeys.Alt),
                    JumpToAuthor = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Alt),
                    JumpToDocumentType = ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Alt),
                    JumpToLocation = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Alt),
                    JumpToPatientLetter = ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Alt),
                    JumpToUserField1 = ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Alt),
                    JumpToUserField2 = ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Alt),
                    JumpToUserField3 = ModelFactory.CreateKeyGesture(Key.D3, ModifierKeys.Alt),
                    JumpToUserField4 = ModelFactory.CreateKeyGesture(Key.D4, ModifierKeys.Alt),
                    JumpToUserField5 = ModelFactory.CreateKeyGesture(Key.D5, ModifierKeys.Alt),
                    JumpToAssociates = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Alt),
                    JumpToSignatures = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt),
                    JumpToCommentTags = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt),
                    JumpToComments = ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control),
                    JumpToRatings = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control),

                    // Transcription editor menu gestures
                    Save = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control),
                    Exit = ModelFactory.CreateKeyGesture(Key.F4, ModifierKeys.Alt),  // Won't work until actually handled
                    CompleteTranscription = ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control),
                    ShowPool = ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowOptions = null,  //Not currently used.
                    NewTranscription = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift),
                    MarkForQA = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control),
                    MarkForReview = ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Control),
                    DownloadNextJob = ModelFactory.CreateKeyGesture(Key.Enter, ModifierKeys.Control | ModifierKeys.Shift),
                    UploadJobs = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Alt),
                    ViewFeedback = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Alt | ModifierKeys.Control),
                    SearchPatientsByID = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control),
                    SearchPatientsByName = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control),
                    SearchPatientsByFullName = null,  //Not currently used.
                    SearchAppointmentsByAuthor = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift),
                    SearchAppointmentsByPatient = null,  //Not currently used.
                    SearchAppointmentsByOrderNumber = null,  //Not currently used.
                    EditPatient = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Alt | ModifierKeys.Control),
                    ClearPatientLetter = null,  //Not currently used.
                    SelectNextJob = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control),
                    SelectPreviousJob = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control),
                    MarkDictationIndex = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift),
                    JumpToDictationIndex = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Shift),
                    ClearDictationIndex = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control | ModifierKeys.Shift),
                    InvalidateTranscription = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control),
                    RepoolTranscription = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control),
                    ResetPanelSizes = null,  //Not currently used.
                    InsertAuthor = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control | ModifierKeys.Shift),
                    ListDocumentTypesByDescriptionChanged = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Alt | ModifierKeys.Control),
                    Play = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Shift),
                    Pause = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift),
                    Stop = null,  //Not currently used.
                    Rewind = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift),
                    FastForward = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Shift),
                    RestartDictation = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Shift),
                    SetPlaybackRateToNormal = ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Control | ModifierKeys.Shift),
                    SetPlaybackRate = null,  //Not currently used.
                    SetPlaybackRateFaster = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control | ModifierKeys.Shift),
                    SetPlaybackRateSlower = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control | ModifierKeys.Shift),
                    SetVolume = null,  //Not currently used.
                    SetVolumeSofter = ModelFactory.CreateKeyGesture(Key.D8, ModifierKeys.Control | ModifierKeys.Shift),
                    SetVolumeLouder = ModelFactory.CreateKeyGesture(Key.D9, ModifierKeys.Control | ModifierKeys.Shift),
                    InsertDictationIndex = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Alt),
                    CopyTranscription = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Shift),
                    CopyDictation = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Alt),
                    CopyDictationAndHeader = null,  //Not currently used.
                    AddAuthenticator = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt | ModifierKeys.Control),
                    DeleteAuthenticator = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveAuthenticatorUp = null,  //Not currently used.
                    MoveAuthenticatorDown = null,  //Not currently used.
                    DeleteCommentTag = ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Alt),
                    AddCommentTag = ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Alt),
                    AddCC = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Alt),
                    DeleteCC = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control),
                    EditCC = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control),
                    InsertToWhom = null,  //Not currently used.
                    MakeAssociatePrimary = ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Control),
                    CreatePatientAssociate = ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Control),
                    SearchAssociateByFullName = null,  //Not currently used.
                    ClearComments = null,  //Not currently used.
                    ShowDiscreteData = null,  //Not currently used.
                    InsertCannedComment = null,  //Not currently used.
                    InsertAutoText = null,  //Not currently used.
                    EditDiscreteData = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Shift),
                    DeleteDiscreteData = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowComments = null,  //Not currently used.
                    JumpToNextField = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control),
                    ClearRemainingFields = ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Control),
                    AddQARating = null,  //Not currently used.
                    RemoveQARating = null,  //Not currently used.
                    GetDictationTemplates = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt | ModifierKeys.Control),
                    GetDocumentTemplates = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift),
                    ViewPriorTranscriptions = ModelFactory.CreateKeyGesture(Key.F1, ModifierKeys.Shift),
                    ShowAutoText = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift),
                    //All the shortcuts that follow have keyboard obstructions or modifications.
                    ShowTranscriptionLog = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control),
                    ShowMTNotes = null,  //Not currently used.
                    ExplorePersonalFiles = null,  //Not currently used.
                    BackupPersonalFiles = null,  //Not currently used.
                    RestorePersonalFiles = null,  //Not currently used.
                    AppendByTID = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift),
                    PreviewTranscription = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt | ModifierKeys.Control),
                    ShowCharacterMap = null,  //Not currently used.
                    SetDefaultZoomLevel = null,  //Not currently used.
                    IncreaseZoomLevel = null,  //Not currently used.
                    DecreaseZoomLevel = null,  //Not currently used.
                    MaximizeEditor = ModelFactory.CreateKeyGesture(Key.Tab, ModifierKeys.Control),
                    StopDownloads = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt | ModifierKeys.Control),

                    //Editor menu gestures
                    Bold = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control),
                    Italic = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control),
                    Underline = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control),
                    Strike = null,
                    Superscript = null,  //Not currently used.
                    Subscript = null,  //Not currently used.
                    RemoveFormat = null,  //Not currently used.
                    NumberedList = null,  //Not currently used.
                    BulletedList = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Alt),
                    Indent = null,  //Not currently used.
                    Outdent = ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift),
                    AlignLeft = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignCenter = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignRight = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignJustify = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Alt),
                    ShowGlyphs = null,  //Not currently used.
                    SetFontFamily = null,  //Not currently used.
                    SetFontSize = null,  //Not currently used.
                    SetStyle = null,  //Not currently used.
                    SetTextColor = null,  //Not currently used.
                    SetBackgroundColor = null,  //Not currently used.
                    SetZoomLevel = null,  //Not currently used.
                    InsertPageBreak = null,  //Not currently used.
                    InsertHorizontalRule = null,  //Not currently used.
                    EditWithWord = null,  //Not currently used.
                    InsertTable = null,  //Not currently used.
                    ShowTableProperties = null,  //Not currently used.
                    DeleteTable = null,  //Not currently used.
                    ShowCellProperties = null,  //Not currently used.
                    DeleteRow = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Shift),
                    InsertRowBefore = null,  //Not currently used.
                    InsertRowAfter = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Shift),
                    DeleteColumn = null,  //Not currently used.
                    InsertColumnBefore = null,  //Not currently used.
                    InsertColumnAfter = null,  //Not currently used.
                    DeleteCell = null,  //Not currently used.
                    MergeCell = null,  //Not currently used.
                    MergeCellRight = null,  //Not currently used.
                    MergeCellDown = null,  //Not currently used.
                    SplitCellVertically = null,  //Not currently used.
                    SplitCellHorizontally = null,  //Not currently used.
                    InsertCellBefore = null,  //Not currently used.
                    InsertCellAfter = null,  //Not currently used.
                    ToggleScayt = null,  //Not currently used.
                    SpellCheckOptions = null,  //Not currently used.
                    ToggleCase = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control | ModifierKeys.Alt),
                    FindExistingTranscription = null,  //Not currently used.
                    Find = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift),
                    Replace = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Shift),
                    Jump = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt),

                    //Gestures which have no default set
                    FixEditorLag = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Alt | ModifierKeys.Shift),
                    GoToStart = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control | ModifierKeys.Alt),
                    GoToEnd = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control | ModifierKeys.Alt),
                    ShowDictationDetails = ModelFactory.CreateKeyGesture(Key.OemQuestion, ModifierKeys.Control | ModifierKeys.Shift),
                    RemoveSection = ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Shift),
                    RemoveSectionContents = ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Alt),
                    SectionProperties = ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Control),
                    PromoteSection = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control),
                    DemoteSection = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control),
                    MoveSectionUp = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveSectionDown = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveSectionContentUp = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Shift),
                    MoveSectionContentDown = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Shift),
                    AddSection = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Alt | ModifierKeys.Control),
                    AddSubsection = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt | ModifierKeys.Control),

                    //Gestures which don't conflict with any others (so far), and therefore don't really need overriding - don't know what the keyGesture actually is from original BIGQA application.
                    AttachVoiceCursorToEditCursor = ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control),
                    MoveVoiceToEditCursor = ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift),
                    ToggleCorrectionPlayback = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift),
                    RemoveContentAfterCursor = ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control | ModifierKeys.Shift)
                };
            }
            finally
            {
                // Runs after the whole initializer has finished or thrown. It closes the Classic
                // pair before control returns to GetShortcutKeys, where the repool and invalidate
                // gestures may still be cleared on the object just built.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Gets modified shortcut keys
        /// </summary>
        /// <returns>Shortcut keys</returns>
        private ShortcutKeys GetModifiedShortcutKeys()
        {
            // Start label for the Modified builder, nested inside the GetShortcutKeys pair just as
            // the Classic builder's is.
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetModifiedShortcutKeys");

            // Same try/finally shape as the Classic builder: the initializer is evaluated in full,
            // then Stop is written, then the new object goes back to GetShortcutKeys.
            try
            {
                // Entries are listed in a different order from the Classic builder, with several
                // edit commands gathered near the end. Each assignment names its property, so the
                // listing order does not change which gesture a command gets. Five entries differ
                // from Classic. MoveToPreviousParagraph and MoveToNextParagraph take Ctrl+Up and
                // Ctrl+Down. SelectPreviousJob and SelectNextJob move to Ctrl+Alt+Up and
                // Ctrl+Alt+Down to free those keys. InsertAuthor moves from Ctrl+Shift+Down to
                // Ctrl+Shift+Space. Every other gesture and every null matches Classic, so a
                // change meant for both layouts must be made in both builders.
                return new ShortcutKeys
                {
                    // General navigation gestures
                    MoveToPreviousParagraph = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control),
                    MoveToNextParagraph = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control),
                    MoveToNextWord = ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control),
                    MoveToPreviousWord = ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control),
                    MoveToTopOfReportOrSection = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control),
                    MoveToBottomOfReportOrSection = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control),
                    ScrollToTopOfReport = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control | ModifierKeys.Alt),
                    ScrollToBottomOfReport = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control | ModifierKeys.Alt),
                    MoveToStartOfLine = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.None),
                    MoveToEndOfLine = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.None),


                    SelectPreviousParagraph = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectNextParagraph = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectNextWord = ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectPreviousWord = ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectStartOfLine = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Shift),
                    SelectEndOfLine = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Shift),

                    // Panel gestures
                    JumpToEditor = ModelFactory.CreateKeyGesture(Key.Oem1, ModifierKeys.Alt),
                    JumpToPatientID = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt),
                    JumpToPatientName = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Alt),
                    JumpToGender = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt),
                    JumpToBirthDate = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt),
                    JumpToAppointmentDate = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt),
                    JumpToOrderNumber = ModelFactory.CreateKeyGesture(Key.D6, ModifierKeys.Alt),
                    JumpToAuthor = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Alt),
                    JumpToDocumentType = ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Alt),
                    JumpToLocation = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Alt),
                    JumpToPatientLetter = ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Alt),
                    JumpToUserField1 = ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Alt),
                    JumpToUserField2 = ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Alt),
                    JumpToUserField3 = ModelFactory.CreateKeyGesture(Key.D3, ModifierKeys.Alt),
                    JumpToUserField4 = ModelFactory.CreateKeyGesture(Key.D4, ModifierKeys.Alt),
                    JumpToUserField5 = ModelFactory.CreateKeyGesture(Key.D5, ModifierKeys.Alt),
                    JumpToAssociates = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Alt),
                    JumpToSignatures = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt),
                    JumpToCommentTags = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt),
                    JumpToComments = ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control),
                    JumpToRatings = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control),

                    // Transcription editor menu gestures
                    Save = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control),
                    Exit = ModelFactory.CreateKeyGesture(Key.F4, ModifierKeys.Alt),  // Won't work until actually handled
                    CompleteTranscription = ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control),
                    ShowPool = ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowOptions = null, //not currently used
                    NewTranscription = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift),
                    MarkForQA = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control),
                    MarkForReview = ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Control),
                    DownloadNextJob = ModelFactory.CreateKeyGesture(Key.Enter, ModifierKeys.Control | ModifierKeys.Shift),
                    UploadJobs = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Alt),
                    ViewFeedback = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Alt | ModifierKeys.Control),
                    SearchPatientsByID = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control),
                    SearchPatientsByName = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control),
                    SearchPatientsByFullName = null, //not currently used
                    SearchAppointmentsByAuthor = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift),
                    SearchAppointmentsByPatient = null, //not currently used
                    SearchAppointmentsByOrderNumber = null, //not currently used
                    EditPatient = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Alt | ModifierKeys.Control),
                    ClearPatientLetter = null, //not currently used
                    SelectNextJob = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Alt | ModifierKeys.Control),
                    SelectPreviousJob = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Alt | ModifierKeys.Control),
                    MarkDictationIndex = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift),
                    JumpToDictationIndex = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Shift),
                    ClearDictationIndex = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control | ModifierKeys.Shift),
                    InvalidateTranscription = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control),
                    RepoolTranscription = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control),
                    ResetPanelSizes = null, //not currently used
                    InsertAuthor = ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Shift),
                    ListDocumentTypesByDescriptionChanged = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Alt | ModifierKeys.Control),
                    Play = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Shift),
                    Pause = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift),
                    Stop = null, //not currently used
                    Rewind = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift),
                    FastForward = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Shift),
                    RestartDictation = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Shift),
                    SetPlaybackRateToNormal = ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Control | ModifierKeys.Shift),
                    SetPlaybackRate = null, //not currently used
                    SetPlaybackRateFaster = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control | ModifierKeys.Shift),
                    SetPlaybackRateSlower = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control | ModifierKeys.Shift),
                    SetVolume = null, //not currently used
                    SetVolumeSofter = ModelFactory.CreateKeyGesture(Key.D8, ModifierKeys.Control | ModifierKeys.Shift),
                    SetVolumeLouder = ModelFactory.CreateKeyGesture(Key.D9, ModifierKeys.Control | ModifierKeys.Shift),
                    InsertDictationIndex = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Alt),
                    CopyTranscription = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Shift),
                    CopyDictation = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Alt),
                    CopyDictationAndHeader = null, //not currently used
                    AddAuthenticator = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt | ModifierKeys.Control),
                    DeleteAuthenticator = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveAuthenticatorUp = null, //not currently used
                    MoveAuthenticatorDown = null, //not currently used
                    DeleteCommentTag = ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Alt),
                    AddCommentTag = ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Alt),
                    AddCC = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Alt),
                    DeleteCC = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control),
                    EditCC = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control),
                    InsertToWhom = null, //not currently used
                    MakeAssociatePrimary = ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Control),
                    CreatePatientAssociate = ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Control),
                    SearchAssociateByFullName = null, //not currently used
                    ClearComments = null, //not currently used
                    ShowDiscreteData = null, //not currently used
                    InsertCannedComment = null, //not currently used
                    InsertAutoText = null, //not currently used
                    EditDiscreteData = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Shift),
                    DeleteDiscreteData = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowComments = null, //not currently used
                    JumpToNextField = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control),
                    ClearRemainingFields = ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Control),
                    AddQARating = null, //not currently used
                    RemoveQARating = null, //not currently used
                    GetDictationTemplates = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt | ModifierKeys.Control),
                    GetDocumentTemplates = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift),
                    ViewPriorTranscriptions = ModelFactory.CreateKeyGesture(Key.F1, ModifierKeys.Shift),
                    ShowAutoText = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowTranscriptionLog = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control),
                    ShowMTNotes = null, //not currently used
                    ExplorePersonalFiles = null, //not currently used
                    BackupPersonalFiles = null, //not currently used
                    RestorePersonalFiles = null, //not currently used
                    AppendByTID = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift),
                    PreviewTranscription = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt | ModifierKeys.Control),
                    GetCharacterCount = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control),
                    ShowCharacterMap = null, //not currently used
                    SetDefaultZoomLevel = null, //not currently used
                    IncreaseZoomLevel = null, //not currently used
                    DecreaseZoomLevel = null, //not currently used
                    LockTranscription = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Alt | ModifierKeys.Control),
                    MaximizeEditor = ModelFactory.CreateKeyGesture(Key.Tab, ModifierKeys.Control),
                    StopDownloads = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt | ModifierKeys.Control),

                    //Editor menu gestures
                    Bold = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control),
                    Italic = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control),
                    Underline = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control),
                    Strike = null,
                    Superscript = null, //not currently used
                    Subscript = null, //not currently used
                    RemoveFormat = null, //not currently used
                    NumberedList = null, //not currently used
                    BulletedList = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Alt),
                    Indent = null, //not currently used
                    Outdent = ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift),
                    AlignLeft = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignCenter = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignRight = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignJustify = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Alt),
                    ShowGlyphs = null, //not currently used
                    SetFontFamily = null, //not currently used
                    SetFontSize = null, //not currently used
                    SetStyle = null, //not currently used
                    SetTextColor = null, //not currently used
                    SetBackgroundColor = null, //not currently used
                    SetZoomLevel = null, //not currently used
                    InsertPageBreak = null, //not currently used
                    InsertHorizontalRule = null, //not currently used
                    EditWithWord = null, //not currently used
                    InsertTable = null, //not currently used
                    ShowTableProperties = null, //not currently used
                    DeleteTable = null, //not currently used
                    ShowCellProperties = null, //not currently used
                    DeleteRow = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Shift),
                    InsertRowBefore = null, //not currently used
                    InsertRowAfter = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Shift),
                    DeleteColumn = null, //not currently used
                    InsertColumnBefore = null, //not currently used
                    InsertColumnAfter = null, //not currently used
                    DeleteCell = null, //not currently used
                    MergeCell = null, //not currently used
                    MergeCellRight = null, //not currently used
                    MergeCellDown = null, //not currently used
                    SplitCellVertically = null, //not currently used
                    SplitCellHorizontally = null, //not currently used
                    InsertCellBefore = null, //not currently used
                    InsertCellAfter = null, //not currently used
                    ToggleScayt = null, //not currently used
                    SpellCheckOptions = null, //not currently used
                    ToggleCase = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control | ModifierKeys.Alt),
                    DeletePreviousWord = ModelFactory.CreateKeyGesture(Key.Back, ModifierKeys.Control),
                    DeleteNextWord = ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control),
                    FindExistingTranscription = null, //not currently used
                    Find = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift),
                    Replace = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Shift),
                    Jump = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt),

                    //Gestures which conflict with the default set.
                    EditProblemList = ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Alt | ModifierKeys.Control),
                    InsertProblemList = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Control),
                    SpellCheck = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control),

                    //Gestures which have no default set
                    FixEditorLag = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Alt | ModifierKeys.Shift),
                    GoToStart = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control | ModifierKeys.Alt),
                    GoToEnd = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control | ModifierKeys.Alt),
                    ShowDictationDetails = ModelFactory.CreateKeyGesture(Key.OemQuestion, ModifierKeys.Control | ModifierKeys.Shift),

                    //Gestures which are not currently in use
                    RemoveSection = ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Shift),
                    RemoveSectionContents = ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Alt),
                    SectionProperties = ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Control),
                    PromoteSection = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control),
                    DemoteSection = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control),
                    MoveSectionUp = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveSectionDown = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveSectionContentUp = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Shift),
                    MoveSectionContentDown = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Shift),
                    AddSection = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Alt | ModifierKeys.Control),
                    AddSubsection = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt | ModifierKeys.Control),

                    //Gestures which don't conflict with any others (so far), and therefore don't really need overriding - don't know what the keyGesture actually is from original BIGQA application.                    
                    AttachVoiceCursorToEditCursor = ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control),
                    MoveVoiceToEditCursor = ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift),
                    ToggleCorrectionPlayback = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift),
                    RemoveContentAfterCursor = ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control | ModifierKeys.Shift),
                    SplitTranscription = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Alt | ModifierKeys.Control),
                    Cut = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control),
                    Copy = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control),
                    Paste = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control),
                    Undo = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control),
                    Redo = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control),
                    SelectAll = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control),
                    ShowShortcutKeyList = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift)
                };
            }
            finally
            {
                // Closes the Modified pair on both the normal and the exceptional path. Control
                // then returns to GetShortcutKeys, which may still clear the repool and invalidate
                // gestures.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Gets ASR/V shortcut keys
        /// </summary>
        /// <returns>Shortcut keys</returns>
        private ShortcutKeys GetASRShortcutKeys()
        {
            // Start label for the ASR builder. A trace listener records this method's entry under
            // the label passed here, so search the trace output for that label rather than for the
            // method name.
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetVRShortcutKeys");

            // Same try/finally shape as the other two builders. Inside, MarkDictationIndex, EditCC
            // and GetCharacterCount are null although Classic and Modified bind them. Indent gets
            // Ctrl+M although both other layouts leave it null. InsertAuthor takes Ctrl+Shift+F12,
            // which Classic and Modified give to MoveVoiceToEditCursor.
            try
            {
                // This layout moves many commands and hands the freed keys to others. Ctrl+R goes
                // to SetPlaybackRateToNormal, and JumpToRatings moves to Ctrl+OemTilde. Ctrl+T and
                // Ctrl+E go to faster and slower playback. Ctrl+L goes to BulletedList. Ctrl+M
                // goes to Indent, and JumpToComments becomes Ctrl+Alt+M. Ctrl+F goes to Find.
                // Ctrl+N and Ctrl+Shift+N go to AddSection and AddSubsection. Ctrl+U goes to
                // ToggleCase, and Underline becomes Ctrl+Shift+U. Because of these chains, moving
                // one entry can collide with another, so check this whole initializer for the
                // target key and modifiers first.
                return new ShortcutKeys
                {
                    // General navigation gestures
                    MoveToPreviousParagraph = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control),
                    MoveToNextParagraph = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control),
                    MoveToNextWord = ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control),
                    MoveToPreviousWord = ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control),
                    MoveToTopOfReportOrSection = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control),
                    MoveToBottomOfReportOrSection = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control),
                    ScrollToTopOfReport = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control | ModifierKeys.Alt),
                    ScrollToBottomOfReport = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control | ModifierKeys.Alt),
                    MoveToStartOfLine = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.None),
                    MoveToEndOfLine = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.None),

                    SelectPreviousParagraph = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectNextParagraph = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectNextWord = ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectPreviousWord = ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control | ModifierKeys.Shift),
                    SelectStartOfLine = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Shift),
                    SelectEndOfLine = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Shift),

                    // Panel gestures
                    JumpToEditor = ModelFactory.CreateKeyGesture(Key.Oem1, ModifierKeys.Alt),
                    JumpToPatientID = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt),
                    JumpToPatientName = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Alt),
                    JumpToGender = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt),
                    JumpToBirthDate = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt),
                    JumpToAppointmentDate = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt),
                    JumpToOrderNumber = ModelFactory.CreateKeyGesture(Key.D6, ModifierKeys.Alt),
                    JumpToAuthor = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Alt),
                    JumpToDocumentType = ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Alt),
                    JumpToLocation = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Alt),
                    JumpToPatientLetter = ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Alt),
                    JumpToUserField1 = ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Alt),
                    JumpToUserField2 = ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Alt),
                    JumpToUserField3 = ModelFactory.CreateKeyGesture(Key.D3, ModifierKeys.Alt),
                    JumpToUserField4 = ModelFactory.CreateKeyGesture(Key.D4, ModifierKeys.Alt),
                    JumpToUserField5 = ModelFactory.CreateKeyGesture(Key.D5, ModifierKeys.Alt),
                    JumpToAssociates = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Alt),
                    JumpToSignatures = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt),
                    JumpToCommentTags = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt),
                    JumpToComments = ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Alt | ModifierKeys.Control),
                    JumpToRatings = ModelFactory.CreateKeyGesture(Key.OemTilde, ModifierKeys.Control),


                    // Transcription editor menu gestures
                    Save = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control),
                    Exit = ModelFactory.CreateKeyGesture(Key.F4, ModifierKeys.Alt),  // Won't work until actually handled
                    CompleteTranscription = ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control),
                    ShowPool = ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowOptions = null, //not currently used
                    NewTranscription = ModelFactory.CreateKeyGesture(Key.OemPlus, ModifierKeys.Control),
                    MarkForQA = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control),
                    MarkForReview = ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Control),
                    DownloadNextJob = ModelFactory.CreateKeyGesture(Key.Enter, ModifierKeys.Control | ModifierKeys.Shift),
                    UploadJobs = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Alt),
                    ViewFeedback = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Alt | ModifierKeys.Control),
                    SearchPatientsByID = ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Alt | ModifierKeys.Shift),
                    SearchPatientsByName = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Alt | ModifierKeys.Shift),
                    SearchPatientsByFullName = null, //not currently used
                    SearchAppointmentsByAuthor = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Alt | ModifierKeys.Shift),
                    SearchAppointmentsByPatient = null, //not currently used
                    SearchAppointmentsByOrderNumber = null, //not currently used
                    EditPatient = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Alt | ModifierKeys.Control),
                    ClearPatientLetter = null, //not currently used
                    SelectNextJob = ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Alt | ModifierKeys.Control),
                    SelectPreviousJob = ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Alt | ModifierKeys.Control),
                    MarkDictationIndex = null,
                    JumpToDictationIndex = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Shift),
                    ClearDictationIndex = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control | ModifierKeys.Shift),
                    InvalidateTranscription = ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Alt | ModifierKeys.Shift),
                    RepoolTranscription = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control),
                    ResetPanelSizes = null, //not currently used
                    InsertAuthor = ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift),
                    ListDocumentTypesByDescriptionChanged = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Alt | ModifierKeys.Control),
                    Play = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Shift),
                    Pause = ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift),
                    Stop = null, //not currently used
                    Rewind = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift),
                    FastForward = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Shift),
                    RestartDictation = ModelFactory.CreateKeyGesture(Key.F5, ModifierKeys.Control),
                    SetPlaybackRateToNormal = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control),
                    SetPlaybackRate = null, //not currently used
                    SetPlaybackRateFaster = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control),
                    SetPlaybackRateSlower = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control),
                    SetVolume = null, //not currently used
                    SetVolumeSofter = ModelFactory.CreateKeyGesture(Key.D8, ModifierKeys.Control | ModifierKeys.Shift),
                    SetVolumeLouder = ModelFactory.CreateKeyGesture(Key.D9, ModifierKeys.Control | ModifierKeys.Shift),
                    InsertDictationIndex = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Alt),
                    CopyTranscription = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Shift),
                    CopyDictation = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Alt),
                    CopyDictationAndHeader = null, //not currently used
                    AddAuthenticator = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt | ModifierKeys.Control),
                    DeleteAuthenticator = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveAuthenticatorUp = null, //not currently used
                    MoveAuthenticatorDown = null, //not currently used
                    DeleteCommentTag = ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Alt),
                    AddCommentTag = ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Alt),
                    AddCC = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Alt),
                    DeleteCC = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control),
                    EditCC = null, //not currently used
                    InsertToWhom = null, //not currently used
                    MakeAssociatePrimary = ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Control),
                    CreatePatientAssociate = ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Control),
                    SearchAssociateByFullName = null, //not currently used
                    ClearComments = null, //not currently used
                    ShowDiscreteData = null, //not currently used
                    InsertCannedComment = null, //not currently used
                    InsertAutoText = null, //not currently used
                    EditDiscreteData = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Shift),
                    DeleteDiscreteData = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowComments = null, //not currently used
                    JumpToNextField = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control),
                    ClearRemainingFields = ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Control),
                    AddQARating = null, //not currently used
                    RemoveQARating = null, //not currently used
                    GetDictationTemplates = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt | ModifierKeys.Control),
                    GetDocumentTemplates = ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift),
                    ViewPriorTranscriptions = ModelFactory.CreateKeyGesture(Key.F1, ModifierKeys.Shift),
                    ShowAutoText = ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift),
                    EditProblemList = ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Alt | ModifierKeys.Control),
                    InsertProblemList = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Control),
                    ShowTranscriptionLog = ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift),
                    ShowMTNotes = null, //not currently used
                    ExplorePersonalFiles = null, //not currently used
                    BackupPersonalFiles = null, //not currently used
                    RestorePersonalFiles = null, //not currently used
                    SpellCheck = ModelFactory.CreateKeyGesture(Key.F9, ModifierKeys.Control),
                    AppendByTID = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift),
                    PreviewTranscription = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt | ModifierKeys.Control),
                    GetCharacterCount = null, //not currently used
                    ShowCharacterMap = null, //not currently used
                    SetDefaultZoomLevel = null, //not currently used
                    IncreaseZoomLevel = null, //not currently used
                    DecreaseZoomLevel = null, //not currently used
                    LockTranscription = ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Alt | ModifierKeys.Control),
                    MaximizeEditor = ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Control),
                    StopDownloads = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt | ModifierKeys.Control),

                    //Editor menu gestures
                    Bold = ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Shift), //Was shortcutes.Bold
                    Italic = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift),//Was shortcutes.Italic
                    Underline = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control | ModifierKeys.Shift),//Was shortcutes.underline
                    Strike = null,
                    Superscript = null, //not currently used
                    Subscript = null, //not currently used
                    RemoveFormat = null, //not currently used
                    NumberedList = null, //not currently used
                    BulletedList = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control),
                    Indent = ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control),
                    Outdent = ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift),
                    AlignLeft = ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignCenter = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignRight = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Alt),
                    AlignJustify = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Alt),
                    ShowGlyphs = null, //not currently used
                    SetFontFamily = null, //not currently used
                    SetFontSize = null, //not currently used
                    SetStyle = null, //not currently used
                    SetTextColor = null, //not currently used
                    SetBackgroundColor = null, //not currently used
                    SetZoomLevel = null, //not currently used
                    InsertPageBreak = null, //not currently used
                    InsertHorizontalRule = null, //not currently used
                    EditWithWord = null, //not currently used
                    InsertTable = null, //not currently used
                    ShowTableProperties = null, //not currently used
                    DeleteTable = null, //not currently used
                    ShowCellProperties = null, //not currently used
                    DeleteRow = ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Shift),
                    InsertRowBefore = null, //not currently used
                    InsertRowAfter = ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Shift),
                    DeleteColumn = null, //not currently used
                    InsertColumnBefore = null, //not currently used
                    InsertColumnAfter = null, //not currently used
                    DeleteCell = null, //not currently used
                    MergeCell = null, //not currently used
                    MergeCellRight = null, //not currently used
                    MergeCellDown = null, //not currently used
                    SplitCellVertically = null, //not currently used
                    SplitCellHorizontally = null, //not currently used
                    InsertCellBefore = null, //not currently used
                    InsertCellAfter = null, //not currently used
                    ToggleScayt = null, //not currently used
                    SpellCheckOptions = null, //not currently used
                    ToggleCase = ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control),
                    FindExistingTranscription = null, //not currently used
                    DeletePreviousWord = ModelFactory.CreateKeyGesture(Key.Back, ModifierKeys.Control),
                    DeleteNextWord = ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control),
                    Find = ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control),
                    Replace = ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Shift),
                    Jump = ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt),

                    //Gestures which have no related functionality
                    FixEditorLag = ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Alt | ModifierKeys.Shift),
                    GoToStart = ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control | ModifierKeys.Alt),
                    GoToEnd = ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control | ModifierKeys.Alt),
                    ShowDictationDetails = ModelFactory.CreateKeyGesture(Key.OemQuestion, ModifierKeys.Control | ModifierKeys.Shift),


                    //Gestures which are not currently in use
                    RemoveSection = ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Shift),
                    RemoveSectionContents = ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Alt),
                    SectionProperties = ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Control),
                    PromoteSection = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control),
                    DemoteSection = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control),
                    MoveSectionUp = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveSectionDown = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Control),
                    MoveSectionContentUp = ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Shift),
                    MoveSectionContentDown = ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Shift),
                    AddSection = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control),
                    AddSubsection = ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift),

                    //Gestures which don't conflict with any others (so far), and therefore don't really need overriding - don't know what the keyGesture actually is from original BIGQA application.

                    AttachVoiceCursorToEditCursor = ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control),
                    MoveVoiceToEditCursor = ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Shift),
                    ToggleCorrectionPlayback = ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift),
                    RemoveContentAfterCursor = ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control | ModifierKeys.Shift),
                    Cut = ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control), // formally "Capital &Edit Cut Ctrl+X");
                    Copy = ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control), // formally "&Edit Copy Ctrl+C");
                    Paste = ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control),// formally "&Edit Paste Ctrl+V"); 
                    Undo = ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control), // formally "&Edit Undo Ctrl+Z");
                    Redo = ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control),// formally "&Edit Redo Ctrl+Y"); 
                    SplitTranscription = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Alt | ModifierKeys.Control),
                    SelectAll = ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control), //formally "Capital &Edit Select All Ctrl+A");
                    ShowShortcutKeyList = ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift)
                };
            }
            finally
            {
                // Closes the ASR pair on both the normal and the exceptional path. Control then
                // returns to GetShortcutKeys, which may still set RepoolTranscription and
                // InvalidateTranscription on this object to null.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
