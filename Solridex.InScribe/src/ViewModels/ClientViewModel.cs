/*
 * Holds one client's identifier, code and postal address as bindable properties. Each setter
 * stores the value and raises PropertyChanged with the property's name only when it differs from
 * the stored one. The address parts are independent strings, so changing City does not touch State
 * or ZipCode, and nothing checks that together they form a valid address.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A client the user works for, with its address (the associate search copies city, state and
    /// zip code from it).
    /// </summary>
    public class ClientViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Compared with Uri's overloaded equality rather than by reference, so a new Uri object
        /// for the same address is treated as unchanged and the old object is kept.
        /// </summary>
        private Uri _Id;
        private string _Code;
        /// <summary>
        /// Three free address lines. An empty line and a null line are different values, and
        /// nothing moves a later line up when an earlier one is cleared.
        /// </summary>
        private string _Address1;
        private string _Address2;
        private string _Address3;
        private string _City;
        private string _State;
        /// <summary>
        /// A string, not a number, so leading zeros as in "01234" are kept, and "1234" counts as a
        /// different value.
        /// </summary>
        private string _ZipCode;

        public Uri Id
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

        public string Code
        {
            get { return _Code; }
            set
            {
                if (_Code != value)
                {
                    _Code = value;
                    OnPropertyChanged(nameof(Code));
                }
            }
        }

        public string Address1
        {
            get { return _Address1; }
            set
            {
                if (_Address1 != value)
                {
                    _Address1 = value;
                    OnPropertyChanged(nameof(Address1));
                }
            }
        }

        public string Address2
        {
            get { return _Address2; }
            set
            {
                if (_Address2 != value)
                {
                    _Address2 = value;
                    OnPropertyChanged(nameof(Address2));
                }
            }
        }

        public string Address3
        {
            get { return _Address3; }
            set
            {
                if (_Address3 != value)
                {
                    _Address3 = value;
                    OnPropertyChanged(nameof(Address3));
                }
            }
        }

        public string City
        {
            get { return _City; }
            set
            {
                if (_City != value)
                {
                    _City = value;
                    OnPropertyChanged(nameof(City));
                }
            }
        }

        public string State
        {
            get { return _State; }
            set
            {
                if (_State != value)
                {
                    _State = value;
                    OnPropertyChanged(nameof(State));
                }
            }
        }

        public string ZipCode
        {
            get { return _ZipCode; }
            set
            {
                if (_ZipCode != value)
                {
                    _ZipCode = value;
                    OnPropertyChanged(nameof(ZipCode));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps an unsubscribe on another thread from turning it
            // null between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
