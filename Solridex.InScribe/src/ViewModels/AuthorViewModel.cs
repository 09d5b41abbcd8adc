/*
 * Holds one author's identity and name for binding; every property is a stored value that raises
 * PropertyChanged only when it changes. Nothing is derived here: unlike AssociateViewModel, a null
 * FullName stays null. DisplayName is not rebuilt when the name parts change, so it holds only
 * what is assigned to it. AuthenticatorViewModel inherits all of this without adding members, so
 * its instances raise the same property names.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A clinician of the client. DisplayName is the name as lists show it, first or last name
    /// first as the user chose.
    /// </summary>
    public class AuthorViewModel : INotifyPropertyChanged
    {
        private Uri _Id;
        private string _FullName;
        private string _FirstName;
        private string _MiddleName;
        private string _LastName;
        private string _Prefix;
        private string _Suffix;
        /// <summary>
        /// Three states: null, true and false. The setter treats a change from null to false as a
        /// change and raises the event, and nothing in this class reads the value when a name is
        /// built.
        /// </summary>
        private bool? _UseCommaBeforeSuffix;
        private string _DisplayName;

        /// <summary>
        /// Compared with Uri's equality operator, so assigning an equal Uri in a new instance keeps
        /// the current one and raises nothing.
        /// </summary>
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

        public string FullName
        {
            get { return _FullName; }
            set
            {
                if (_FullName != value)
                {
                    _FullName = value;
                    OnPropertyChanged(nameof(FullName));
                }
            }
        }

        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                if (_FirstName != value)
                {
                    _FirstName = value;
                    OnPropertyChanged(nameof(FirstName));
                }
            }
        }

        public string MiddleName
        {
            get { return _MiddleName; }
            set
            {
                if (_MiddleName != value)
                {
                    _MiddleName = value;
                    OnPropertyChanged(nameof(MiddleName));
                }
            }
        }

        public string LastName
        {
            get { return _LastName; }
            set
            {
                if (_LastName != value)
                {
                    _LastName = value;
                    OnPropertyChanged(nameof(LastName));
                }
            }
        }

        public string Prefix
        {
            get { return _Prefix; }
            set
            {
                if (_Prefix != value)
                {
                    _Prefix = value;
                    OnPropertyChanged(nameof(Prefix));
                }
            }
        }

        public string Suffix
        {
            get { return _Suffix; }
            set
            {
                if (_Suffix != value)
                {
                    _Suffix = value;
                    OnPropertyChanged(nameof(Suffix));
                }
            }
        }

        public bool? UseCommaBeforeSuffix
        {
            get { return _UseCommaBeforeSuffix; }
            set
            {
                if (_UseCommaBeforeSuffix != value)
                {
                    _UseCommaBeforeSuffix = value;
                    OnPropertyChanged(nameof(UseCommaBeforeSuffix));
                }
            }
        }

        /// <summary>
        /// Setting FirstName or LastName raises only that property's event, so a view bound to
        /// DisplayName keeps the old text until DisplayName itself is assigned.
        /// </summary>
        public string DisplayName
        {
            get { return _DisplayName; }
            set
            {
                if (_DisplayName != value)
                {
                    _DisplayName = value;
                    OnPropertyChanged(nameof(DisplayName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so a derived class such as AuthenticatorViewModel cannot raise the event for a
        /// property of its own through it.
        /// </summary>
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
