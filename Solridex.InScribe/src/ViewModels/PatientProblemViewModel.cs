/*
 * Holds a bindable description of one patient problem, with its identifiers, name, sort order,
 * link and selection state, together with a private in-memory copy of a document.
 * LoadDocumentAsync replaces that copy with the full contents of a stream, and SaveDocumentAsync
 * writes the copy out to another stream. The two share only the memory buffer, and Save can follow
 * Load any number of times because it rewinds the buffer first.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;

namespace Solridex.InScribe.ViewModels
{
    public class PatientProblemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Buffer for the document bytes, created once in the constructor and reused by every load.
        /// </summary>
        private readonly MemoryStream documentMemoryStream;
        private Uri _Id;
        private Uri _CategoryId;
        private string _Name;
        private int? _SortOrder;
        private Uri _ProblemURL;
        private bool? _IsSelected;

        public PatientProblemViewModel()
        {
            // Goes through the setter, so IsSelected starts as false rather than null; the change
            // event it raises has no subscribers yet.
            IsSelected = false;
            documentMemoryStream = new MemoryStream();
        }

        public Uri Id
        {
            get { return _Id; }
            set
            {
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public Uri CategoryId
        {
            get { return _CategoryId; }
            set
            {
                if (_CategoryId != value)
                {
                    _CategoryId = value;
                    OnPropertyChanged("CategoryId");
                }
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public int? SortOrder
        {
            get { return _SortOrder; }
            set
            {
                if (_SortOrder != value)
                {
                    _SortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }

        public Uri ProblemURL
        {
            get { return _ProblemURL; }
            set
            {
                if (_ProblemURL != value)
                {
                    _ProblemURL = value;
                    OnPropertyChanged("ProblemURL");
                }
            }
        }

        public bool? IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public async Task LoadDocumentAsync(Stream stream)
        {
            // Truncating first keeps a shorter second document from leaving old bytes behind. It
            // also moves the buffer position back to 0, so the copy writes from the start.
            documentMemoryStream.SetLength(0);
            // The source is read from its beginning whatever its current position, so it must
            // support seeking.
            stream.Seek(0, SeekOrigin.Begin);
            await stream.CopyToAsync(documentMemoryStream);
        }

        public async Task SaveDocumentAsync(Stream stream)
        {
            documentMemoryStream.Seek(0, SeekOrigin.Begin);
            // Writes at the target's current position; the target is neither rewound nor truncated
            // here.
            await documentMemoryStream.CopyToAsync(stream);
        }
    }
}
