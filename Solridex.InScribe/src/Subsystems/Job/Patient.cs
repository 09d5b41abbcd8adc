/*
 * Holds a job's patient demographics as plain properties whose setters all go through SetProperty,
 * so listeners hear a change only when a value really differs. Clone gives another job its own
 * copy with no listeners attached. GetNameParts works out first, middle and last name and suffix,
 * taking them from the separate name properties when any is filled and otherwise by parsing
 * FullName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// The patient of a job as typed in the demographics. Changes are announced, since the main
    /// window follows the patient of the active job.
    /// </summary>
    public class Patient : INotifyPropertyChanged
    {
        /// <summary>
        /// Each property keeps its value in the field above it and sets it only through
        /// SetProperty; because the call is made inside the setter, CallerMemberName supplies the
        /// property's own name, here "Id", as the name in the change event.
        /// </summary>
        private Uri _Id;
        public Uri Id
        {
            get { return this._Id; }
            set { this.SetProperty(ref this._Id, value); }
        }

        private string _Code;
        public string Code
        {
            get { return this._Code; }
            set { this.SetProperty(ref this._Code, value); }
        }

        private string _FirstName;
        public string FirstName
        {
            get { return this._FirstName; }
            set { this.SetProperty(ref this._FirstName, value); }
        }

        private string _MiddleName;
        public string MiddleName
        {
            get { return this._MiddleName; }
            set { this.SetProperty(ref this._MiddleName, value); }
        }

        private string _LastName;
        public string LastName
        {
            get { return this._LastName; }
            set { this.SetProperty(ref this._LastName, value); }
        }

        private string _FullName;
        public string FullName
        {
            get { return this._FullName; }
            set { this.SetProperty(ref this._FullName, value); }
        }

        private string _Gender;
        public string Gender
        {
            get { return this._Gender; }
            set { this.SetProperty(ref this._Gender, value); }
        }

        /// <summary>
        /// For a nullable date the default comparer compares the values, so setting the same date
        /// again, or null over null, raises no event.
        /// </summary>
        private DateTime? _Birthdate;
        public DateTime? Birthdate
        {
            get { return this._Birthdate; }
            set { this.SetProperty(ref this._Birthdate, value); }
        }

        private DateTime? _AppointmentDate;
        public DateTime? AppointmentDate
        {
            get { return this._AppointmentDate; }
            set { this.SetProperty(ref this._AppointmentDate, value); }
        }

        private string _Address1;
        public string Address1
        {
            get { return this._Address1; }
            set { this.SetProperty(ref this._Address1, value); }
        }

        private string _Address2;
        public string Address2
        {
            get { return this._Address2; }
            set { this.SetProperty(ref this._Address2, value); }
        }

        private string _Address3;
        public string Address3
        {
            get { return this._Address3; }
            set { this.SetProperty(ref this._Address3, value); }
        }

        private string _City;
        public string City
        {
            get { return this._City; }
            set { this.SetProperty(ref this._City, value); }
        }

        private string _State;
        public string State
        {
            get { return this._State; }
            set { this.SetProperty(ref this._State, value); }
        }

        private string _ZipCode;
        public string ZipCode
        {
            get { return this._ZipCode; }
            set { this.SetProperty(ref this._ZipCode, value); }
        }

        private string _HomePhone;
        public string HomePhone
        {
            get { return this._HomePhone; }
            set { this.SetProperty(ref this._HomePhone, value); }
        }

        private string _WorkPhone;
        public string WorkPhone
        {
            get { return this._WorkPhone; }
            set { this.SetProperty(ref this._WorkPhone, value); }
        }

        private string _Company;
        public string Company
        {
            get { return this._Company; }
            set { this.SetProperty(ref this._Company, value); }
        }

        private string _OrderNumber;
        public string OrderNumber
        {
            get { return this._OrderNumber; }
            set { this.SetProperty(ref this._OrderNumber, value); }
        }

        private string _UserField1;
        public string UserField1
        {
            get { return this._UserField1; }
            set { this.SetProperty(ref this._UserField1, value); }
        }

        private string _UserField2;
        public string UserField2
        {
            get { return this._UserField2; }
            set { this.SetProperty(ref this._UserField2, value); }
        }

        private string _UserField3;
        public string UserField3
        {
            get { return this._UserField3; }
            set { this.SetProperty(ref this._UserField3, value); }
        }

        private string _UserField4;
        public string UserField4
        {
            get { return this._UserField4; }
            set { this.SetProperty(ref this._UserField4, value); }
        }

        private string _UserField5;
        public string UserField5
        {
            get { return this._UserField5; }
            set { this.SetProperty(ref this._UserField5, value); }
        }

        /// <summary>
        /// Three states: going from null to false counts as a change and is announced, the same as
        /// false to true.
        /// </summary>
        private bool? _AddToDB;
        public bool? AddToDB
        {
            get { return this._AddToDB; }
            set { this.SetProperty(ref this._AddToDB, value); }
        }

        /// <summary>
        /// A copy with no subscribers; every member is a value or immutable, so nothing is shared
        /// that can change under the other job.
        /// </summary>
        public Patient Clone()
        {
            Patient clone = (Patient)this.MemberwiseClone();
            // MemberwiseClone also copies the event's delegate, so without this the original's
            // handlers would be told of changes made to the clone.
            clone.PropertyChanged = null;
            return clone;
        }

        /// <summary>
        /// The name's first, middle and last parts and its suffix. The parts typed in the
        /// demographics are used when any is; a patient given only a full name has it split,
        /// written "Last, First Middle[, Suffix]" or "First [Middle] Last" (one word is the last
        /// name). The patient keeps no suffix of its own, so only such a full name gives one.
        /// </summary>
        public void GetNameParts(out string firstName, out string middleName, out string lastName, out string suffix)
        {
            firstName = this.FirstName;
            middleName = this.MiddleName;
            lastName = this.LastName;
            suffix = null;
            // Any typed part wins, even when FullName is also set; a blank FullName with no typed
            // parts also returns here, giving the typed values as they are and a null suffix.
            if (!string.IsNullOrWhiteSpace(firstName) || !string.IsNullOrWhiteSpace(middleName) || !string.IsNullOrWhiteSpace(lastName) || string.IsNullOrWhiteSpace(this.FullName))
            {
                return;
            }

            string[] given;
            // Example: "Doe, John Q, Jr" splits into "Doe", " John Q" and " Jr", giving last name
            // Doe, given names John and Q, and suffix Jr; any parts after a third comma are
            // ignored.
            var commaParts = this.FullName.Split(',');
            if (commaParts.Length > 1)
            {
                lastName = commaParts[0].Trim();
                // Empty entries are dropped so the space after the comma gives no empty first
                // name; "Doe," leaves no given names, so first and middle come out null.
                given = commaParts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // A third part that is empty or only spaces gives a null suffix rather than an
                // empty string.
                suffix = commaParts.Length > 2 && commaParts[2].Trim().Length > 0 ? commaParts[2].Trim() : null;
            }
            else
            {
                // FullName has a non-whitespace character here, so at least one word remains and
                // the index below is in range; "John Q Doe" gives words John, Q and Doe.
                var words = this.FullName.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                lastName = words[words.Length - 1];
                // Every word except the last becomes a given name; for the single word "Doe" this
                // is empty, so only the last name is set.
                given = words[..^1];
            }

            firstName = given.Length > 0 ? given[0] : null;
            // All given names after the first are joined into the middle name, so "Mary Ann Lee
            // Smith" gives first name Mary and middle name "Ann Lee".
            middleName = given.Length > 1 ? string.Join(" ", given[1..]) : null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // For strings the default comparer compares the text, so assigning equal text, or null
            // over null, changes nothing and raises no event.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                // The field is stored before the event is raised, so a handler that reads the
                // property sees the new value.
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
