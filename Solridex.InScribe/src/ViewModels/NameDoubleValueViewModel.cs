/*
 * Pairs a double with its display text and raises PropertyChanged by name when either property
 * receives a different value.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A number with the text a list shows for it (e.g. the zoom levels: 1.75 "175 %").
    /// </summary>
    public class NameDoubleValueViewModel : INotifyPropertyChanged
    {
        private double _Value;
        private string _Name;

        public double Value
        {
            get { return _Value; }
            set
            {
                // This is plain double comparison. NaN never equals itself, so assigning NaN
                // raises the event on every set even when NaN is already stored. 0.0 and -0.0
                // compare equal, so swapping one for the other raises nothing.
                if (_Value != value)
                {
                    _Value = value;
                    OnPropertyChanged(nameof(Value));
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
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
