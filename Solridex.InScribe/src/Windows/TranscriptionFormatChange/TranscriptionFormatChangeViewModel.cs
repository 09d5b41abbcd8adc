/*
 * Holds the state a format-change dialog binds to: a three-state ShouldContinue answer and two
 * command slots, ChangeFormat and Cancel. The constructor does nothing, so both commands are null
 * until a caller assigns them. Each setter raises PropertyChanged only when the new value differs
 * from the stored one, so bindings refresh without redundant notifications. ShouldContinue starts
 * as null; the window that hosts this view model turns a remaining null into false when it closes.
 */
using System.ComponentModel;
using System.Windows;

using Solridex.InScribe.ViewModels;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.TranscriptionFormatChange
{
    public class TranscriptionFormatChangeViewModel : INotifyPropertyChanged
    {
        #region Public Constructors

        public TranscriptionFormatChangeViewModel()
        {
        }

        #endregion Public Constructors

        #region Member Properties

        #region Bound Properties

        /// <summary>
        /// Null means no answer yet; the window's OnClosed replaces a remaining null with false.
        /// </summary>
        private bool? _ShouldContinue;
        public bool? ShouldContinue
        {
            get
            {
                return this._ShouldContinue;
            }
            set
            {
                if (this._ShouldContinue != value)
                {
                    this._ShouldContinue = value;
                    OnPropertyChanged("ShouldContinue");
                }
            }
        }

        #endregion Bound Properties

        #region Command Properties

        /// <summary>
        /// Neither command is assigned inside this class, so a binding that invokes one before the
        /// creator sets it finds null.
        /// </summary>
        private ICommand _ChangeFormat;
        public ICommand ChangeFormat
        {
            get
            {
                return this._ChangeFormat;
            }
            set
            {
                if (this._ChangeFormat != value)
                {
                    this._ChangeFormat = value;
                    OnPropertyChanged("ChangeFormat");
                }
            }
        }

        private ICommand _Cancel;
        public ICommand Cancel
        {
            get
            {
                return this._Cancel;
            }
            set
            {
                if (this._Cancel != value)
                {
                    this._Cancel = value;
                    OnPropertyChanged("Cancel");
                }
            }
        }

        #endregion Command Properties

        #endregion Member Properties

        #region Member Functions

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers the null check makes this a no-op; the name strings passed by the
        /// setters must match the property names exactly or bindings will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Member Functions
    }
}
