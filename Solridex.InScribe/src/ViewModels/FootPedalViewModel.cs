/*
 * Wraps a foot-pedal Device with its id, name and a configured flag as bindable properties. Each
 * setter raises PropertyChanged only on a real change, and the properties are independent: setting
 * Device does not update Id, Name or IsConfigured, so the caller must set them together.
 */
using System.ComponentModel;
using Solridex.FootPedals;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A connected foot pedal, with whether it has a valid button configuration.
    /// </summary>
    public class FootPedalViewModel : INotifyPropertyChanged
    {
        private string _Id;
        private string _Name;
        /// <summary>
        /// Compared with the != operator of Device, which is reference identity unless that type
        /// overloads it; assigning the same object again raises nothing.
        /// </summary>
        private Device _Device;
        /// <summary>
        /// Starts false and changes only through its setter; nothing here works it out from the
        /// Device.
        /// </summary>
        private bool _IsConfigured;

        public string Id
        {
            get { return _Id; }
            set
            {
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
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

        public Device Device
        {
            get { return _Device; }
            set
            {
                if (_Device != value)
                {
                    _Device = value;
                    OnPropertyChanged(nameof(Device));
                }
            }
        }

        public bool IsConfigured
        {
            get { return _IsConfigured; }
            set
            {
                if (_IsConfigured != value)
                {
                    _IsConfigured = value;
                    OnPropertyChanged(nameof(IsConfigured));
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
