/*
 * Keeps the folder of installed dictionaries and uses it to copy the compiled (.clx) and user
 * (.tlx) dictionaries into the editor's folders, to list the dictionaries in any folder, and to
 * read and rewrite the words of a user dictionary. Initialize must run before the
 * installed-dictionary methods, because they read the folder it stores. The other methods take
 * their folder or file as an argument and share no state. Saving words reads the existing file
 * first, so that header lines and each word's action survive the rewrite.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Dictionary.Entities;

namespace Solridex.InScribe.Subsystems.Dictionary
{
    /// <summary>
    /// The spell checker's dictionaries: the compiled (.clx) and user (.tlx) dictionaries
    /// installed with the program, which are copied into the editor's dictionary folders and are
    /// its defaults, and the dictionaries found in those folders.
    /// </summary>
    public class DictionarySubsystem
    {
        private const string CompiledDictionaryExtension = ".clx";
        private const string UserDictionaryExtension = ".tlx";
        private const string UserDictionaryHeaderPrefix = "#";
        private const char UserDictionaryActionSeparator = '\t';
        /// <summary>
        /// Written for each new word, and given on save to any existing line that has no tab.
        /// </summary>
        private const string UserDictionaryAcceptAction = "i";

        private readonly TraceSource traceSource;
        /// <summary>
        /// Null until Initialize runs; Directory.Exists returns false for null, so the installed
        /// lists are then empty rather than failing.
        /// </summary>
        private string installedDictionaryDirectory;

        public DictionarySubsystem()
        {
            this.traceSource = new TraceSource(GetType().FullName);
        }

        public void Initialize(string installedDictionaryDirectory)
        {
            this.installedDictionaryDirectory = installedDictionaryDirectory;
        }

        #region Installed Dictionaries

        public IEnumerable<string> GetDefaultCompiledDictionaries()
        {
            // Gives only the file names, ordered by full path, and ToList runs the enumeration now
            // rather than on each later pass.
            return GetInstalledFiles(CompiledDictionaryExtension).Select(i => Path.GetFileName(i)).ToList();
        }

        public IEnumerable<string> GetDefaultUserDictionaries()
        {
            return GetInstalledFiles(UserDictionaryExtension).Select(i => Path.GetFileName(i)).ToList();
        }

        /// <summary>
        /// The installed compiled dictionaries replace older copies, since nobody edits them.
        /// </summary>
        public Task CopyInstalledCompiledDictionaryFilesAsync(string directory, CancellationToken cancellationToken)
        {
            return CopyInstalledFilesAsync(CompiledDictionaryExtension, directory, true, cancellationToken);
        }

        /// <summary>
        /// A user dictionary already in the folder holds the user's own words, so it is kept;
        /// only the missing ones are copied.
        /// </summary>
        public Task CopyInstalledUserDictionaryFilesAsync(string directory, CancellationToken cancellationToken)
        {
            return CopyInstalledFilesAsync(UserDictionaryExtension, directory, false, cancellationToken);
        }

        private async Task CopyInstalledFilesAsync(string extension, string directory, bool overwrite, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "CopyInstalledFilesAsync: {0} to {1}", extension, directory);
            try
            {
                // Creates the destination folder if it is missing, so that the FileStream below
                // can create its file; an existing folder is left as it is.
                Directory.CreateDirectory(directory);
                foreach (string installedFile in GetInstalledFiles(extension))
                {
                    string file = Path.Combine(directory, Path.GetFileName(installedFile));
                    // For example, with the flag false and Personal.tlx already in the folder,
                    // that file is skipped and keeps the user's words; with the flag true it would
                    // be truncated and copied over.
                    if (!overwrite && File.Exists(file))
                    {
                        continue;
                    }

                    using (FileStream source = new FileStream(installedFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (FileStream destination = new FileStream(file, FileMode.Create, FileAccess.Write))
                    {
                        await source.CopyToAsync(destination, cancellationToken);
                    }
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// None when the program was installed without dictionaries.
        /// </summary>
        private IEnumerable<string> GetInstalledFiles(string extension)
        {
            if (!Directory.Exists(this.installedDictionaryDirectory))
            {
                return Enumerable.Empty<string>();
            }

            // Sorted by full path, so that the defaults and the copies come in the same order on
            // every call.
            return Directory.GetFiles(this.installedDictionaryDirectory, "*" + extension).OrderBy(i => i);
        }

        #endregion Installed Dictionaries

        #region Editor Dictionaries

        public Task<IEnumerable<DictionaryFile>> GetCompiledDictionaryFilesAsync(string directory, CancellationToken cancellationToken)
        {
            // The work runs synchronously before the Task exists, so a missing folder throws from
            // this call itself rather than faulting the returned task.
            return Task.FromResult(GetDictionaryFiles(directory, CompiledDictionaryExtension));
        }

        public Task<IEnumerable<DictionaryFile>> GetUserDictionaryFilesAsync(string directory, CancellationToken cancellationToken)
        {
            return Task.FromResult(GetDictionaryFiles(directory, UserDictionaryExtension));
        }

        private IEnumerable<DictionaryFile> GetDictionaryFiles(string directory, string extension)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetDictionaryFiles: {0} in {1}", extension, directory);
            try
            {
                // ToList stays inside the try, so the listing is done before the Stop event; a
                // lazy query would run after the finally block had already traced Stop.
                return Directory.GetFiles(directory, "*" + extension)
                    .OrderBy(i => i)
                    .Select(i => new DictionaryFile
                    {
                        Name = Path.GetFileName(i),
                        FilePath = i,
                        IsCompiledDictionary = extension == CompiledDictionaryExtension
                    })
                    .ToList();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Editor Dictionaries

        #region User Dictionary Words

        /// <summary>
        /// The words of a user dictionary, a text lexicon: one entry a line, the word before a tab
        /// and its action after; lines starting with '#' are its header.
        /// </summary>
        public async Task<List<string>> GetUserDictionaryWordsAsync(string filePath, CancellationToken cancellationToken)
        {
            if (!File.Exists(filePath))
            {
                return new List<string>();
            }

            string[] lines = await File.ReadAllLinesAsync(filePath, cancellationToken);
            // Example: "Tylenol\ti" gives "Tylenol", a line starting with '#' and an empty line
            // are skipped, and "\ti" yields an empty word that the second filter drops.
            return lines.Where(i => i.Length > 0 && !i.StartsWith(UserDictionaryHeaderPrefix))
                .Select(i => i.Split(UserDictionaryActionSeparator)[0])
                .Where(i => i.Length > 0)
                .ToList();
        }

        /// <summary>
        /// Writes the user dictionary with the given words: its header lines and the action of
        /// each word it held are kept; a new word is one to accept.
        /// </summary>
        public async Task SaveUserDictionaryWordsAsync(string filePath, IEnumerable<string> words, CancellationToken cancellationToken)
        {
            var header = new List<string>();
            var actions = new Dictionary<string, string>();
            if (File.Exists(filePath))
            {
                // Header lines keep their order and are written back first, before every word
                // entry.
                foreach (string line in await File.ReadAllLinesAsync(filePath, cancellationToken))
                {
                    if (line.StartsWith(UserDictionaryHeaderPrefix))
                    {
                        header.Add(line);
                    }
                    else if (line.Length > 0)
                    {
                        // Splitting into at most two parts keeps everything after the first tab as
                        // the action, tabs included. If a word appears on several lines, the last
                        // line's action is the one kept.
                        string[] parts = line.Split(UserDictionaryActionSeparator, 2);
                        actions[parts[0]] = parts.Length > 1 ? parts[1] : UserDictionaryAcceptAction;
                    }
                }
            }

            // Words missing from the given list are dropped from the file. Trimming happens before
            // Distinct, so " Foo " and "Foo" collapse into one entry; matching is case-sensitive.
            // Example: if the file held "Foo\tx" and the words are [" Foo ", "", "Bar"], the
            // entries written are "Foo\tx" and "Bar\ti", in the order given.
            IEnumerable<string> entries = words.Where(i => !string.IsNullOrWhiteSpace(i))
                .Select(i => i.Trim())
                .Distinct()
                .Select(i => i + UserDictionaryActionSeparator + (actions.TryGetValue(i, out string action) ? action : UserDictionaryAcceptAction));
            // The whole file is rewritten, and a file that did not exist is created with only the
            // new entries.
            await File.WriteAllLinesAsync(filePath, header.Concat(entries), cancellationToken);
        }

        #endregion User Dictionary Words
    }
}
