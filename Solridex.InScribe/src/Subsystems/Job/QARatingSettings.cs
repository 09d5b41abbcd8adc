using System.ComponentModel;
using System;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Pool-level settings definition. Contains properties necessary to define
    /// the behavior of qa rating provided to users in the editor.
    /// </summary>
    public class QARatingSettings : INotifyPropertyChanged
    {
        #region Fields of this instance

        /// <summary>
        /// As with the other fields, null leaves the value unspecified for this pool.
        /// </summary>
        private Uri _Program;
        private bool? _IsFeedbackGraded;
        private bool? _CanChangeIsFeedbackGraded;
        private bool? _RatingsEnabled;
        #endregion //Fields of this instance

        #region Properties of this instance

        #region Program
        public Uri Program
        {
            get { return _Program; }
            set
            {
                // Uri's != compares by value, so an equal Uri in a different instance is ignored
                // and raises no event. Setting null over a non-null Uri counts as a change.
                if (_Program != value)
                {
                    _Program = value;
                    OnPropertyChanged("Program");
                }
            }
        }
        #endregion

        #region IsFeedbackGraded
        /// <summary>
        /// Determines whether the feedback provided as correction by the user can be graded.
        /// </summary>
        public bool? IsFeedbackGraded
        {
            get { return _IsFeedbackGraded; }
            set
            {
                if (_IsFeedbackGraded != value)
                {
                    _IsFeedbackGraded = value;
                    OnPropertyChanged("IsFeedbackGraded");
                }
            }
        }
        #endregion
        #region CanChangeIsFeedbackGraded
        /// <summary>
        /// Determines whether the IsFeedbackGraded value can be changed by the user
        /// </summary>
        public bool? CanChangeIsFeedbackGraded
        {
            get { return _CanChangeIsFeedbackGraded; }
            set
            {
                // This flag is stored independently. Neither this setter nor IsFeedbackGraded's
                // setter checks the other.
                if (_CanChangeIsFeedbackGraded != value)
                {
                    _CanChangeIsFeedbackGraded = value;
                    OnPropertyChanged("CanChangeIsFeedbackGraded");
                }
            }
        }
        #endregion
        #region RatingsEnabled
        /// <summary>
        /// Determines whether this QA Rating object can be used or is disabled
        /// </summary>
        public bool? RatingsEnabled
        {
            get { return _RatingsEnabled; }
            set
            {
                if (_RatingsEnabled != value)
                {
                    _RatingsEnabled = value;
                    OnPropertyChanged("RatingsEnabled");
                }
            }
        }
        #endregion

        #endregion //Properties of this instance

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run only when attached. Names passed in must match the property names exactly
        /// for WPF bindings to update.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion //INotifyPropertyChanged

        #region Methods

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public QARatingSettings Clone()
        {
            // The copy starts with no subscribers, so setting its values raises no events. Program
            // is the same Uri instance as here, and nulls stay null. A property added to this
            // class but not listed here comes back null on the copy.
            return new QARatingSettings()
            {
                Program = this.Program, 
                CanChangeIsFeedbackGraded = this.CanChangeIsFeedbackGraded,
                IsFeedbackGraded = this.IsFeedbackGraded,
                RatingsEnabled = this.RatingsEnabled,

            };
        }

        #endregion //Methods
    }
}
