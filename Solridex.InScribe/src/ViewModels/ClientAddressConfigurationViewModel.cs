/*
 * Holds eight caption strings for address fields (three address lines, city, state, zip, company
 * and country) and tells data-bound views when any of them changes. Each setter compares the new
 * text with the stored text. Only when they differ does it store the value and call
 * OnPropertyChanged with the property's name, which raises PropertyChanged to subscribers. No
 * field is given an initial value, so every caption reads null until it is set.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// Implementing INotifyPropertyChanged lets a binding engine subscribe to PropertyChanged and
    /// refresh the matching control when one caption changes.
    /// </summary>
    public class ClientAddressConfigurationViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local first means that a subscriber detaching on another
            // thread, between the null test and the call, cannot leave a null delegate to be
            // invoked.
            PropertyChangedEventHandler eventHandler = this.PropertyChanged;
            // With no subscribers the event is null, so the change is simply not announced.
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _Address1Label;
        public string Address1Label
        {
            get
            {
                return _Address1Label;
            }
            set
            {
                // String != compares text rather than references, so assigning equal text, or null
                // over null, raises no event and causes no needless refresh.
                if (_Address1Label != value)
                {
                    // The field is written before notifying because handlers usually read the
                    // property back and must see the new value.
                    _Address1Label = value;
                    // The literal has to match the property name exactly. If it differs, or the
                    // property is renamed without updating it, bound views keep showing the old
                    // text.
                    OnPropertyChanged("Address1Label");
                }
            }
        }

        private string _Address2Label;
        public string Address2Label
        {
            get
            {
                return _Address2Label;
            }
            set
            {
                if (_Address2Label != value)
                {
                    _Address2Label = value;
                    OnPropertyChanged("Address2Label");
                }
            }
        }

        private string _Address3Label;
        public string Address3Label
        {
            get
            {
                return _Address3Label;
            }
            set
            {
                if (_Address3Label != value)
                {
                    _Address3Label = value;
                    OnPropertyChanged("Address3Label");
                }
            }
        }

        private string _CityLabel;
        public string CityLabel
        {
            get
            {
                return _CityLabel;
            }
            set
            {
                if (_CityLabel != value)
                {
                    _CityLabel = value;
                    OnPropertyChanged("CityLabel");
                }
            }
        }
        private string _StateLabel;
        public string StateLabel
        {
            get
            {
                return _StateLabel;
            }
            set
            {
                if (_StateLabel != value)
                {
                    _StateLabel = value;
                    OnPropertyChanged("StateLabel");
                }
            }
        }
        private string _ZipLabel;
        public string ZipLabel
        {
            get
            {
                return _ZipLabel;
            }
            set
            {
                if (_ZipLabel != value)
                {
                    _ZipLabel = value;
                    OnPropertyChanged("ZipLabel");
                }
            }
        }

        private string _CompanyLabel;
        public string CompanyLabel
        {
            get
            {
                return _CompanyLabel;
            }
            set
            {
                if (_CompanyLabel != value)
                {
                    _CompanyLabel = value;
                    OnPropertyChanged("CompanyLabel");
                }
            }
        }

        private string _CountryLabel;
        public string CountryLabel
        {
            get
            {
                return _CountryLabel;
            }
            set
            {
                if (_CountryLabel != value)
                {
                    _CountryLabel = value;
                    OnPropertyChanged("CountryLabel");
                }
            }
        }
    }
}
