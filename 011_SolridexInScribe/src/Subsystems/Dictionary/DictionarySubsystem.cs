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

        private readonly TraceSource traceSource;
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
                Directory.CreateDirectory(directory);
                foreach (string installedFile in GetInstalledFiles(extension))
                {
                    string file = Path.Combine(directory, Path.GetFileName(installedFile));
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

            return Directory.GetFiles(this.installedDictionaryDirectory, "*" + extension).OrderBy(i => i);
        }

        #endregion Installed Dictionaries

        #region Editor Dictionaries

        public Task<IEnumerable<DictionaryFile>> GetCompiledDictionaryFilesAsync(string directory, CancellationToken cancellationToken)
        {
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
    }
}
