/*
 * Keeps the user's auto-texts as files in the one folder given to Initialize, which must run first
 * because every path is built from it. A name maps to name.htx for its content, and a name.hcc
 * beside it marks a canned comment. Listing and lookups read only the .htx files and test for the
 * .hcc at the moment they run. Names pass a file-name check before any path is formed, and content
 * moves between these files and caller streams in both directions. The field and function lists
 * are built in memory and hold field strings made by BracketedFieldParser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Subsystems.AutoText.Entities;

namespace Solridex.InScribe.Subsystems.AutoText
{
    /// <summary>
    /// The user's auto-texts: one .htx file each in the auto-text folder, named after the
    /// auto-text, with a .hcc file of the same name beside the ones that are canned comments.
    /// These are the files BackupSubsystem backs up and restores.
    /// </summary>
    public class AutoTextSubsystem
    {
        /// <summary>
        /// The content file; its presence is what makes an auto-text exist for GetFile and the
        /// listing.
        /// </summary>
        private const string AutoTextExtension = ".htx";
        /// <summary>
        /// Only a marker in this class: its existence is tested, but its content is never read or
        /// written here.
        /// </summary>
        private const string CannedCommentExtension = ".hcc";

        private readonly TraceSource traceSource;
        /// <summary>
        /// Null until Initialize; Path.Combine throws on a null path, so file methods called before
        /// it fail.
        /// </summary>
        private string autoTextDirectory;

        public AutoTextSubsystem()
        {
            this.traceSource = new TraceSource(GetType().FullName);
        }

        public void Initialize(string autoTextDirectory)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize: {0}", autoTextDirectory);
            try
            {
                this.autoTextDirectory = autoTextDirectory;
                // Creates the folder and any missing parents, and does nothing when it already
                // exists, so the listing never fails on a missing folder.
                Directory.CreateDirectory(autoTextDirectory);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public string GetAutoTextDirectory()
        {
            return this.autoTextDirectory;
        }

        #region Files

        /// <summary>
        /// A name is refused when it can't be a file name or an auto-text or canned comment of
        /// that name already exists.
        /// </summary>
        public bool IsValid(string name)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "IsValid: {0}", name);
            try
            {
                // A null, blank or invalid name is refused before it is combined into a path.
                if (!IsFileName(name))
                {
                    return false;
                }

                // Both extensions are checked because the two files share the name. A lone
                // Knee.hcc with no Knee.htx still blocks the name Knee.
                return !File.Exists(GetPath(name, AutoTextExtension)) && !File.Exists(GetPath(name, CannedCommentExtension));
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The plain auto-texts, the canned comments or both, by name.
        /// </summary>
        public Task<List<AutoTextFile>> GetFilesAsync(bool includeAutoText, bool includeCannedComments, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetFilesAsync: {0}, {1}", includeAutoText, includeCannedComments);
            try
            {
                // Only .htx files are listed, so a .hcc without one shows up nowhere. Each name's
                // canned-comment state decides which flag admits it, so with both flags false the
                // list is empty. Sorting ignores case in the current culture.
                List<AutoTextFile> files = Directory.GetFiles(this.autoTextDirectory, "*" + AutoTextExtension)
                    .Select(i => CreateAutoTextFile(Path.GetFileNameWithoutExtension(i)))
                    .Where(i => i.IsCannedComment ? includeCannedComments : includeAutoText)
                    .OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase)
                    .ToList();

                // The work is already done synchronously; the task is returned complete.
                return Task.FromResult(files);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Null when there is no auto-text of that name.
        /// </summary>
        public Task<AutoTextFile> GetFileAsync(string name, CancellationToken cancellationToken)
        {
            return Task.FromResult(GetFile(name, cancellationToken));
        }

        /// <summary>
        /// The editor asks for the file of a typed word while it waits, hence the synchronous
        /// form. Null when there is no auto-text of that name.
        /// </summary>
        public AutoTextFile GetFile(string name, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetFile: {0}", name);
            try
            {
                // The name check runs first so an invalid name never reaches Path.Combine or
                // File.Exists.
                if (!IsFileName(name) || !File.Exists(GetPath(name, AutoTextExtension)))
                {
                    return null;
                }

                return CreateAutoTextFile(name);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Copies the auto-text's content into the stream, which is left at its end.
        /// </summary>
        public async Task LoadContentAsync(AutoTextFile autoTextFile, Stream stream, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadContentAsync: {0}", autoTextFile.Name);
            try
            {
                // FileShare.Read lets other readers open the file during the copy but keeps
                // writers out.
                using (FileStream fileStream = new FileStream(autoTextFile.AutoTextFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The token goes to the copy, so cancelling can stop it partway and leave the
                    // stream holding only part of the content.
                    await fileStream.CopyToAsync(stream, cancellationToken);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The synchronous form of LoadContentAsync, for the editor's auto-text expansion.
        /// </summary>
        public void LoadContent(AutoTextFile autoTextFile, Stream stream, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadContent: {0}", autoTextFile.Name);
            try
            {
                // The token is checked once, before the file is opened; the copy itself can't be
                // cancelled.
                cancellationToken.ThrowIfCancellationRequested();
                using (FileStream fileStream = new FileStream(autoTextFile.AutoTextFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    fileStream.CopyTo(stream);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Writes a new auto-text of a name that IsValid accepts, with the stream's content from
        /// its position on.
        /// </summary>
        public async Task<AutoTextFile> AddFileAsync(string name, Stream stream, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "AddFileAsync: {0}", name);
            try
            {
                // IsValid also refuses a name whose .hcc already exists, so a new auto-text never
                // starts out as a canned comment.
                if (!IsValid(name))
                {
                    throw new ArgumentException(string.Format("Invalid AutoText name: {0}", name), "name");
                }

                // Built before the file exists, since CreateAutoTextFile only forms paths and
                // tests for the .hcc, which IsValid has just shown absent.
                AutoTextFile autoTextFile = CreateAutoTextFile(name);
                await SaveContentAsync(autoTextFile, stream, cancellationToken);

                return autoTextFile;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Replaces the auto-text's content with the stream's, from its position on; the reverse
        /// of LoadContentAsync.
        /// </summary>
        public async Task SaveContentAsync(AutoTextFile autoTextFile, Stream stream, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveContentAsync: {0}", autoTextFile.Name);
            try
            {
                // FileMode.Create makes the file or truncates an existing one, so no tail of
                // longer old content survives; FileShare.None keeps readers out until the write
                // ends.
                using (FileStream fileStream = new FileStream(autoTextFile.AutoTextFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Copies from the stream's current position to its end, so a stream the caller
                    // has just filled must be rewound first or the file is saved empty.
                    await stream.CopyToAsync(fileStream, cancellationToken);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The canned-comment state is read from disk on each call, so it reflects the .hcc at that
        /// moment; the .htx path is formed whether or not that file exists.
        /// </summary>
        private AutoTextFile CreateAutoTextFile(string name)
        {
            string cannedCommentFilePath = GetPath(name, CannedCommentExtension);
            bool isCannedComment = File.Exists(cannedCommentFilePath);

            return new AutoTextFile
            {
                Name = name,
                IsCannedComment = isCannedComment,
                AutoTextFilePath = GetPath(name, AutoTextExtension),
                CannedCommentFilePath = isCannedComment ? cannedCommentFilePath : null
            };
        }

        /// <summary>
        /// A name with a separator would reach outside the auto-text folder.
        /// </summary>
        private static bool IsFileName(string name)
        {
            // Blank names are refused too; Chest/Lung fails because '/' is among the invalid
            // file-name characters.
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        private string GetPath(string name, string extension)
        {
            return Path.Combine(this.autoTextDirectory, name + extension);
        }

        #endregion Files

        #region Fields and Functions

        /// <summary>
        /// The demographic fields an auto-text can hold, each under the given label. Labels with
        /// no demographic value behind them (appointment time, patient letter) give no field.
        /// </summary>
        public IEnumerable<AutoTextField> GetAutoTextFields(AutoTextFieldLabels labels)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetAutoTextFields");
            try
            {
                // The list is built and returned inside the try, not yielded lazily, so the Stop
                // trace follows the work. It holds thirteen entries, each a label paired with a
                // demographic reference.
                return new List<AutoTextField>
                {
                    CreateAutoTextField(labels.PatientId, DemographicsFieldReference.PatientID),
                    CreateAutoTextField(labels.PatientName, DemographicsFieldReference.PatientName),
                    CreateAutoTextField(labels.Gender, DemographicsFieldReference.PatientGender),
                    CreateAutoTextField(labels.BirthDate, DemographicsFieldReference.PatientBirthdate),
                    CreateAutoTextField(labels.AppointmentDate, DemographicsFieldReference.EncounterDate),
                    CreateAutoTextField(labels.DateDictated, DemographicsFieldReference.DictatedDate),
                    CreateAutoTextField(labels.Dictator, DemographicsFieldReference.AuthorName),
                    CreateAutoTextField(labels.OrderNumber, DemographicsFieldReference.OrderNumber),
                    CreateAutoTextField(labels.UserField1, DemographicsFieldReference.UserField1),
                    CreateAutoTextField(labels.UserField2, DemographicsFieldReference.UserField2),
                    CreateAutoTextField(labels.UserField3, DemographicsFieldReference.UserField3),
                    CreateAutoTextField(labels.UserField4, DemographicsFieldReference.UserField4),
                    CreateAutoTextField(labels.UserField5, DemographicsFieldReference.UserField5)
                };
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The field functions, each shown on a field that uses it with placeholder arguments.
        /// </summary>
        public IEnumerable<AutoTextFunction> GetAutoTextFunctions()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetAutoTextFunctions");
            try
            {
                // Ten entries; arguments such as Caption, Value, First and Second are placeholders
                // that only fill each function's example field.
                return new List<AutoTextFunction>
                {
                    CreateAutoTextFunction("Caption", "The caption of the prompt that fills the field.", new CaptionFieldFunction { Text = "Caption" }),
                    CreateAutoTextFunction("Conditional", "An empty field takes one value or another, by whether a discrete data item has a given value.", new ConditionalFieldFunction { FieldName = "Field", FieldValue = "Value", TrueValue = "If equal", FalseValue = "If not" }),
                    CreateAutoTextFunction("Default Selection", "The value chosen or filled in beforehand.", new DefaultSelectionFieldFunction { Value = "Value" }),
                    CreateAutoTextFunction("Get Discrete Data", "An empty field takes the value of the transcription's discrete data item of that name.", new GetDiscreteDataFieldFunction { Name = "Name" }),
                    CreateAutoTextFunction("Set Discrete Data", "The field's value is kept as the transcription's discrete data item of that name.", new SetDiscreteDataFieldFunction { Name = "Name" }),
                    CreateAutoTextFunction("Hidden", "The field is filled, but its text is left out of the transcription.", new HiddenFieldFunction()),
                    CreateAutoTextFunction("No Progress", "Filling the field does not move on to the next one.", new NoProgressFieldFunction()),
                    CreateAutoTextFunction("Multiple Selection", "Several choices may be made, joined by the conjunction.", new MultiSelectFieldFunction { Conjunction = "and" }),
                    CreateAutoTextFunction("Text Case", "The case of the field's value: upper, lower, title or sentence.", new TextCaseFieldFunction { Value = TextCase.Upper }),
                    CreateAutoTextFunction("List", "The choices the field is filled from; a last ... allows a value not in the list.", new ListFieldFunction { Choices = new List<string> { "First", "Second" }, CanChooseOther = true })
                };
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A null label falls back to the reference's enum name, so a missing PatientId label gives
        /// the name PatientID. The description is always that enum name, and the value is the field
        /// string for a demographics field with that reference.
        /// </summary>
        private static AutoTextField CreateAutoTextField(string label, DemographicsFieldReference reference)
        {
            return new AutoTextField
            {
                Name = label ?? reference.ToString(),
                Description = reference.ToString(),
                Value = BracketedFieldParser.GetFieldString(new DemographicsField { Reference = reference })
            };
        }

        private static AutoTextFunction CreateAutoTextFunction(string name, string description, FieldFunction function)
        {
            // Each function is wrapped alone in a choice field whose display name is the
            // function's own name, so the value shows that function on a field of its own.
            return new AutoTextFunction
            {
                Name = name,
                Description = description,
                Value = BracketedFieldParser.GetFieldString(new ChoiceField { DisplayName = name, Functions = new List<FieldFunction> { function } })
            };
        }

        #endregion Fields and Functions
    }
}
