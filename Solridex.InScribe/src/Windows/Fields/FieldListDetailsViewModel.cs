/*
 * View model for choosing a field's value from a list, either as a single pick or as several picks
 * joined into one string. When the picks, the single selection or the connector change,
 * OnPropertyChanged calls UpdateCurrentFieldValue, which writes the composed text into
 * CurrentField.Value, and that field is the result the caller reads. HasField follows
 * CurrentField, and IsDone marks the end of the dialog. AvailableSelections, CanUseOther and
 * OtherValue are only stored and announced here; the window copies a typed OtherValue into
 * CurrentSelection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Fields
{
    public class FieldListDetailsViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Connector defaults to a comma, and multiple selection and free text are off. Setting
        /// Connector here already calls UpdateCurrentFieldValue, which does nothing because
        /// CurrentField is still null.
        /// </summary>
        public FieldListDetailsViewModel()
        {
             HasField = false;
             IsDone = false;
             CanSelectMultiple = false;
             Connector = ",";
             CanUseOther = false;
        }
        #region Public Properties
        public string Caption
        {
            get
            {
                return _Caption;
            }
            set
            {
                if (_Caption != value)
                {
                    _Caption = value;
                    OnPropertyChanged("Caption");
                }
            }
        }
        public FieldViewModel CurrentField
        {
            get
            {
                return _CurrentField;
            }
            set
            {
                if (_CurrentField != value)
                {
                    _CurrentField = value;
                    OnPropertyChanged("CurrentField");
                }
            }
        }
        public bool? HasField
        {
            get
            {
                return _HasField;
            }
            set
            {
                if (_HasField != value)
                {
                    _HasField = value;
                    OnPropertyChanged("HasField");
                }
            }
        }
        /// <summary>
        /// True if the dialog is done.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return _IsDone;
            }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }
        /// <summary>
        /// List of available selections.
        /// </summary>
        public ObservableCollection<string> AvailableSelections
        {
            get
            {
                return _AvailableSelections;
            }
            set
            {
                if (_AvailableSelections != value)
                {
                    _AvailableSelections = value;
                    OnPropertyChanged("AvailableSelections");
                }
            }
        }
        /// <summary>
        /// List of currently selected selections.
        /// </summary>
        public ObservableCollection<string> CurrentSelections
        {
            get
            {
                return _CurrentSelections;
            }
            set
            {
                if (_CurrentSelections != value)
                {
                    _CurrentSelections = value;
                    OnPropertyChanged("CurrentSelections");
                }
            }
        }
        /// <summary>
        /// The currently selected selection.
        /// </summary>
        public string CurrentSelection
        {
            get
            {
                return _CurrentSelection;
            }
            set
            {
                if (_CurrentSelection != value)
                {
                    _CurrentSelection = value;
                    OnPropertyChanged("CurrentSelection");
                }
            }
        }
        /// <summary>
        /// Word placed before the last item when several picks are joined; a null or empty
        /// connector switches to a plain comma-separated list.
        /// </summary>
        public string Connector
        {
            get
            {
                return _Connector;
            }
            set
            {
                if (_Connector != value)
                {
                    _Connector = value;
                    OnPropertyChanged("Connector");
                }
            }
        }
        /// <summary>
        /// Read as on only when exactly true; null behaves like false in UpdateCurrentFieldValue
        /// and in the window's Window_Loaded.
        /// </summary>
        public bool? CanSelectMultiple
        {
            get
            {
                return _CanSelectMultiple;
            }
            set
            {
                if (_CanSelectMultiple != value)
                {
                    _CanSelectMultiple = value;
                    OnPropertyChanged("CanSelectMultiple");
                }
            }
        }
        public bool? CanUseOther
        {
            get
            {
                return _CanUseOther;
            }
            set
            {
                if (_CanUseOther != value)
                {
                    _CanUseOther = value;
                    OnPropertyChanged("CanUseOther");
                }
            }
        }
        /// <summary>
        /// Free text typed instead of a pick; this class never reads it, and the window copies a
        /// non-empty value into CurrentSelection.
        /// </summary>
        public string OtherValue
        {
            get
            {
                return _OtherValue;
            }
            set
            {
                if (_OtherValue != value)
                {
                    _OtherValue = value;
                    OnPropertyChanged("OtherValue");
                }
            }
        }
        public string StatusMessage
        {
            get
            {
                return _StatusMessage;
            }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }
        #region private functions
        /// <summary>
        /// Recomputes CurrentField.Value from the current choices and does nothing while there is
        /// no field. In multiple mode the picks are folded pairwise: each item after the first gets
        /// ", " before it unless it is the last, which gets " " + Connector + " ". Example with
        /// picks a, b, c and connector "and": the first step gives "a, b", the second sees c at the
        /// last index and gives "a, b and c". Two picks give "a and b", one pick gives just "a",
        /// and a null or empty list clears Value to null.
        /// </summary>
        private void UpdateCurrentFieldValue()
        {
            if (CurrentField != null)
            {
                if (CanSelectMultiple == true)
                {
                    if (CurrentSelections != null && CurrentSelections.Count > 0)
                    {
                        if (string.IsNullOrEmpty(Connector))
                        {
                            // With no connector every pair is joined by ", ", so picks a, b, c
                            // become "a, b, c".
                            CurrentField.Value = CurrentSelections.Aggregate((i, j) => string.Format("{0}, {1}", i, j));
                        }
                        else
                        {
                            // The last index is Count() - 1, so with three picks the connector
                            // goes only before the item at index 2.
                            CurrentField.Value = CurrentSelections.Aggregate((i, j) => string.Format("{0}{1} {2}", i, ((CurrentSelections.IndexOf(j) == CurrentSelections.Count() - 1) ? " " + Connector : ","), j));
                        }
                    }
                    else
                    {
                        CurrentField.Value = null;
                    }
                }
                else
                {
                    // Single mode copies CurrentSelection as it is, so a null selection also
                    // clears Value.
                    CurrentField.Value = CurrentSelection;
                }
            }
        }
        #endregion
        #endregion

        #region Fields
        private string _Caption;
        private FieldViewModel _CurrentField;
        private bool? _HasField;
        private bool _IsDone;
        private ObservableCollection<string> _AvailableSelections;
        private ObservableCollection<string> _CurrentSelections;
        private string _CurrentSelection;
        private string _Connector;
        private bool? _CanSelectMultiple;
        private bool? _CanUseOther;
        private string _OtherValue;
        private string _StatusMessage;
        #endregion

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Raises PropertyChanged, then updates dependent state. A CurrentField change resets
        /// HasField, and changes to CurrentSelections, CurrentSelection or Connector recompute the
        /// field value. Changes to CanSelectMultiple or CurrentField do not recompute it, so the
        /// value catches up at the next change of one of those three.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            if (propertyName == "CurrentField")
            {
                HasField = CurrentField != null;
            }
            else if (propertyName == "CurrentSelections")
            {
                // The new collection gets a CollectionChanged handler, so adding or removing
                // single picks, as the window does, rewrites the field value without replacing the
                // collection; each Add or Remove recomputes once.
                if (CurrentSelections != null)
                {
                    CurrentSelections.CollectionChanged += (object a, System.Collections.Specialized.NotifyCollectionChangedEventArgs b) =>
                    {
                        UpdateCurrentFieldValue();
                    };
                }
                // Also recomputes at once, because assigning a collection that already holds items
                // raises no CollectionChanged.
                UpdateCurrentFieldValue();
            }
            else if (propertyName == "CurrentSelection")
            {
                UpdateCurrentFieldValue();
            }
            else if (propertyName == "Connector")
            {
                UpdateCurrentFieldValue();
            }
        }
    }
}
