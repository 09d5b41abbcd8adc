/*
 * Describes one associate type by an Id, a client code and a name, each raising PropertyChanged
 * only when its value really changes. Id is compared with Uri's own equality operator, so
 * assigning a different Uri instance that equals the current one keeps the old instance and raises
 * nothing. The two strings compare by content.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A type a client gives its associates (e.g. referring physician).
    /// </summary>
    public class AssociateTypeViewModel : INotifyPropertyChanged
    {
        private Uri _Id;
        private string _ClientCode;
        private string _Name;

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

        public string ClientCode
        {
            get { return _ClientCode; }
            set
            {
                if (_ClientCode != value)
                {
                    _ClientCode = value;
                    OnPropertyChanged(nameof(ClientCode));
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

        /// <summary>
        /// Raised after the field is stored, so a handler that reads the property sees the new
        /// value.
        /// </summary>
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
