/*
 * Holds the metadata for one template (its Uri links, name, notes, dictation flag and character
 * counts) as bindable properties. Each setter stores a new value only when it differs from the
 * current one and then raises PropertyChanged with that property's name, so listeners are told
 * only about real changes. All notifications go through OnPropertyChanged. No values are set in
 * the constructor, so every property starts at null, false or default until assigned.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    public class TemplateViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are read and written only through the matching properties, so that every
        /// change goes through the equality check and raises its notification.
        /// </summary>
        private Uri _Id;
        private string _Name;
        private Uri _EditMediaURL;
        private Uri _TemplateURL;
        private Uri _CDAOptionsURL;
        /// <summary>
        /// Being nullable lets this hold three states: true, false, or not yet known.
        /// </summary>
        private bool? _CanDismiss;
        private string _MTNotes;
        private DateTimeOffset? _LastMTNotesUpdate;
        private bool _IsDictationTemplate;
        /// <summary>
        /// These four counts are nullable, so null can stand for a count not yet supplied, as
        /// distinct from a real count of zero.
        /// </summary>
        private int? _VisibleCharacters;
        private int? _NonVisibleCharacters;
        private int? _TemplateVisibleCharacters;
        private int? _TemplateNonVisibleCharacters;

        /// <summary>
        /// Raised after a field has already been updated, so a handler that reads the property sees
        /// the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public TemplateViewModel()
        { }

        public Uri Id
        {
            get { return _Id; }
            set
            {
                // Uri overloads != to compare by value, so assigning a different Uri instance that
                // is equal to the current one raises no notification.
                if (_Id != value)
                {
                    _Id = value;
                    // The property name is passed as a literal, so renaming the property without
                    // changing this string means listeners get a name that no longer matches any
                    // property.
                    OnPropertyChanged("Id");
                }
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                // String != compares contents rather than references, so assigning an equal string
                // raises nothing.
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public Uri EditMediaURL
        {
            get { return _EditMediaURL; }
            set
            {
                if (_EditMediaURL != value)
                {
                    _EditMediaURL = value;
                    OnPropertyChanged("EditMediaURL");
                }
            }
        }

        public Uri TemplateURL
        {
            get { return _TemplateURL; }
            set
            {
                if (_TemplateURL != value)
                {
                    _TemplateURL = value;
                    OnPropertyChanged("TemplateURL");
                }
            }
        }

        public Uri CDAOptionsURL
        {
            get { return _CDAOptionsURL; }
            set
            {
                if (_CDAOptionsURL != value)
                {
                    _CDAOptionsURL = value;
                    OnPropertyChanged("CDAOptionsURL");
                }
            }
        }

        public bool? CanDismiss
        {
            get { return _CanDismiss; }
            set
            {
                // Comparison of nullable values counts null as a distinct value: null to false
                // raises a change, but null to null does not.
                if (_CanDismiss != value)
                {
                    _CanDismiss = value;
                    OnPropertyChanged("CanDismiss");
                }
            }
        }

        /// <summary>
        /// The MT notes associated with the template.
        /// </summary>
        public string MTNotes
        {
            get { return _MTNotes; }
            set
            {
                if (_MTNotes != value)
                {
                    _MTNotes = value;
                    OnPropertyChanged("MTNotes");
                }
            }
        }

        /// <summary>
        /// The last update time for the MT notes.
        /// </summary>
        public DateTimeOffset? LastMTNotesUpdate
        {
            get { return _LastMTNotesUpdate; }
            set
            {
                if (_LastMTNotesUpdate != value)
                {
                    _LastMTNotesUpdate = value;
                    OnPropertyChanged("LastMTNotesUpdate");
                }
            }
        }

        /// <summary>
        /// A flag to determine whether the template is a dictation template or not.
        /// </summary>
        public bool IsDictationTemplate
        {
            get { return _IsDictationTemplate; }
            set
            {
                if (_IsDictationTemplate != value)
                {
                    _IsDictationTemplate = value;
                    OnPropertyChanged("IsDictationTemplate");
                }
            }
        }

        /// <summary>
        /// The number of visible characters.
        /// </summary>
        public int? VisibleCharacters
        {
            get { return _VisibleCharacters; }
            set
            {
                // Example: a change from null to 0 raises VisibleCharacters, while assigning 0
                // again when the value is already 0 raises nothing.
                if (_VisibleCharacters != value)
                {
                    _VisibleCharacters = value;
                    OnPropertyChanged("VisibleCharacters");
                }
            }
        }

        /// <summary>
        /// The number of non visible characters.
        /// </summary>
        public int? NonVisibleCharacters
        {
            get { return _NonVisibleCharacters; }
            set
            {
                if (_NonVisibleCharacters != value)
                {
                    _NonVisibleCharacters = value;
                    OnPropertyChanged("NonVisibleCharacters");
                }
            }
        }

        /// <summary>
        /// The number of characters in the template document
        /// </summary>
        public int? TemplateVisibleCharacters
        {
            get { return _TemplateVisibleCharacters; }
            set
            {
                if (_TemplateVisibleCharacters != value)
                {
                    _TemplateVisibleCharacters = value;
                    OnPropertyChanged("TemplateVisibleCharacters");
                }
            }
        }

        /// <summary>
        /// The number of non visible characters in the template document
        /// </summary>
        public int? TemplateNonVisibleCharacters
        {
            get { return _TemplateNonVisibleCharacters; }
            set
            {
                if (_TemplateNonVisibleCharacters != value)
                {
                    _TemplateNonVisibleCharacters = value;
                    OnPropertyChanged("TemplateNonVisibleCharacters");
                }
            }
        }

        /// <summary>
        /// Shared by every setter to raise PropertyChanged with this instance as the sender and the
        /// given name in the event args.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a call on null.
            var h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// For a non-null Id this returns the Uri's own string form, so the Id serves as the
        /// object's text.
        /// </summary>
        public override string ToString()
        {
            // With a null Id this returns an empty string.
            return _Id != null ? _Id.ToString() : string.Empty;
        }
    }
}
