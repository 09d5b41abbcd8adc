/*
 * Holds one logged-in user's service token, identity, credentials, user id, training-mode flag and
 * system name, and reports each change through PropertyChanged so bound views can refresh. Every
 * setter compares the new value with the stored one and raises the event, named after the
 * property, only on a real change. The session can also own an open file stream that
 * SessionSubsystem attaches as an exclusive lock; Dispose closes that stream, so the lock lasts
 * until the session is disposed.
 */
using System;
using System.ComponentModel;
using System.IO;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Database.Entities;

namespace Solridex.InScribe.Subsystems.Session
{
    /// <summary>
    /// Disposal matters only when a lock stream has been attached; without one, Dispose just marks
    /// the object as disposed.
    /// </summary>
    public class Session : IDisposable, INotifyPropertyChanged
    {
        private bool disposed;

        private Solridex.InScribe.ServiceProxy.Data.Session _Token;
        private Uri _Identity;
        private string _CompanyCode;
        private string _UserName;
        private string _Password;
        private int _UserId;
        private bool _IsTrainingMode;
        private string _SystemName;
        private CompanyUserSettings _CompanyUserSettings;

        /// <summary>
        /// Fields are assigned directly, so no PropertyChanged fires for the initial values;
        /// CompanyUserSettings is not a parameter and starts null, which keeps IsAdmin false until
        /// it is set.
        /// </summary>
        public Session(Solridex.InScribe.ServiceProxy.Data.Session token, Uri identity, string companyCode, string userName, string password, int userId, bool isTrainingMode, string systemName)
        {
            _Token = token;
            _Identity = identity;
            _CompanyCode = companyCode;
            _UserName = userName;
            _Password = password;
            _UserId = userId;
            _IsTrainingMode = isTrainingMode;
            _SystemName = systemName;
        }

        public Solridex.InScribe.ServiceProxy.Data.Session Token
        {
            get { return _Token; }
            set
            {
                if (_Token != value)
                {
                    _Token = value;
                    OnPropertyChanged("Token");
                }
            }
        }

        public Uri Identity
        {
            get { return _Identity; }
            set
            {
                // Uri overloads != to compare the addresses, so assigning an equal but separate
                // Uri instance raises no event.
                if (_Identity != value)
                {
                    _Identity = value;
                    OnPropertyChanged("Identity");
                }
            }
        }

        public string CompanyCode
        {
            get { return _CompanyCode; }
            set
            {
                // Strings compare by value here, so assigning the same text again raises nothing.
                if (_CompanyCode != value)
                {
                    _CompanyCode = value;
                    OnPropertyChanged("CompanyCode");
                }
            }
        }

        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }

        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password != value)
                {
                    _Password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        public int UserId
        {
            get { return _UserId; }
            set
            {
                if (_UserId != value)
                {
                    _UserId = value;
                    OnPropertyChanged("UserId");
                }
            }
        }

        public bool IsTrainingMode
        {
            get { return _IsTrainingMode; }
            set
            {
                if (_IsTrainingMode != value)
                {
                    _IsTrainingMode = value;
                    OnPropertyChanged("IsTrainingMode");
                }
            }
        }

        public string SystemName
        {
            get { return _SystemName; }
            set
            {
                if (_SystemName != value)
                {
                    _SystemName = value;
                    OnPropertyChanged("SystemName");
                }
            }
        }

        /// <summary>
        /// What the company lets the user do, as read at login; null when the service gave none.
        /// </summary>
        public CompanyUserSettings CompanyUserSettings
        {
            get { return _CompanyUserSettings; }
            set
            {
                if (_CompanyUserSettings != value)
                {
                    _CompanyUserSettings = value;
                    OnPropertyChanged("CompanyUserSettings");
                    // IsAdmin has no setter and is computed from these settings, so its change is
                    // announced here too; otherwise bound views would keep showing the old value.
                    OnPropertyChanged("IsAdmin");
                }
            }
        }

        /// <summary>
        /// True for a user whom the company lets edit the patient.
        /// </summary>
        public bool IsAdmin
        {
            get { return _CompanyUserSettings != null && _CompanyUserSettings.CanEditPatient == true; }
        }

        /// <summary>
        /// Set by SessionSubsystem.TryExclusiveLock; the open stream itself is the lock, so it has
        /// to stay open for the life of the session and is closed only in Dispose.
        /// </summary>
        internal FileStream ExclusiveFileHandle { get; set; }

        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return here, so Dispose can run more than once without closing the
            // stream twice.
            if (disposed)
            {
                return;
            }

            // When disposing is false, only the flag is set and the managed stream is left alone.
            if (disposing && ExclusiveFileHandle != null)
            {
                ExclusiveFileHandle.Close();
                ExclusiveFileHandle = null;
            }

            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
