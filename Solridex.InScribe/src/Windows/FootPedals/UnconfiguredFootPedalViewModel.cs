/*
 * Holds a yes-or-no prompt about one foot pedal: the window title, the pedal concerned, the answer
 * in Result and the done flag. Each property raises PropertyChanged only when its value changes,
 * and Result starts false, so an answer left unset reads as no.
 */
using System.ComponentModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.FootPedals
{
    /// <summary>
    /// Asks whether a newly connected foot pedal that has no button configuration should be
    /// configured now (Result).
    /// </summary>
    public class UnconfiguredFootPedalViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _Title;
        private FootPedalViewModel _FootPedal;
        private bool _Result;
        private bool _IsDone;

        public string Title
        {
            get { return _Title; }
            set
            {
                // String content comparison, so reassigning the same title text raises nothing.
                if (_Title != value)
                {
                    _Title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }
        }

        public FootPedalViewModel FootPedal
        {
            get { return _FootPedal; }
            set
            {
                if (_FootPedal != value)
                {
                    _FootPedal = value;
                    OnPropertyChanged(nameof(FootPedal));
                }
            }
        }

        public bool Result
        {
            get { return _Result; }
            set
            {
                // Because the field starts false, assigning false before any true raises no
                // notification; only a switch to true, or back again, is reported.
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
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
            // The local copy guards against the delegate becoming null between the check and the
            // call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
