/*
 * Holds a foot pedal picker: the pedals offered, the one highlighted, the chosen Result, a status
 * line and the done flag. SelectedFootPedal and Result are separate fields, so highlighting a
 * pedal does not choose it; Result changes only when it is assigned. Each property raises
 * PropertyChanged only when its value changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.FootPedals
{
    /// <summary>
    /// Asks which of the connected foot pedals to use; Result is the one chosen (null: none).
    /// </summary>
    public class SelectFootPedalViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private ObservableCollection<FootPedalViewModel> _FootPedals;
        private FootPedalViewModel _SelectedFootPedal;
        private FootPedalViewModel _Result;
        private string _StatusMessage;
        private bool _IsDone;

        public ObservableCollection<FootPedalViewModel> FootPedals
        {
            get { return _FootPedals; }
            set
            {
                // Reference check: a new collection raises, while in-place additions or removals
                // raise only the collection's CollectionChanged.
                if (_FootPedals != value)
                {
                    _FootPedals = value;
                    OnPropertyChanged(nameof(FootPedals));
                }
            }
        }

        public FootPedalViewModel SelectedFootPedal
        {
            get { return _SelectedFootPedal; }
            set
            {
                if (_SelectedFootPedal != value)
                {
                    _SelectedFootPedal = value;
                    OnPropertyChanged(nameof(SelectedFootPedal));
                }
            }
        }

        public FootPedalViewModel Result
        {
            get { return _Result; }
            set
            {
                // Result stays null until assigned, so a dialog that finishes without setting it
                // reads as no pedal chosen.
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate before the null check keeps the call from failing if the last
            // handler is removed in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
