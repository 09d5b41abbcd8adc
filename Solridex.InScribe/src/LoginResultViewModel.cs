/*
 * Holds the inputs and results of one login as bindable properties: company code, user name and
 * password, a Session, the company, user, user-settings, password-complexity and support
 * containers, plus last-login time, an expiry flag, days left on the password and a server id.
 * Every setter stores its value and then raises PropertyChanged with its name, but only when the
 * value differs. Nothing here derives one value from another. IsExpired and PasswordDaysLeft, for
 * instance, are set separately by whoever fills the object, so they agree only if that code makes
 * them agree.
 */
using System; 
using System.ComponentModel; 

using System.Collections.Generic;namespace Solridex.InScribe.ViewModels { using Solridex.InScribe.ServiceProxy.Data; using Solridex.InScribe.ServiceProxy.Containers; 




public  class LoginResultViewModel : System.ComponentModel.INotifyPropertyChanged {

    

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
/// <summary>
/// Notification is synchronous. If a handler throws, the exception leaves the setter, but the field
/// already holds the new value.
/// </summary>
private void OnPropertyChanged(System.String propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        private Session _SessionToken;
        public Session SessionToken
        {
            get { return _SessionToken; }
            // Session is compared with its type's != operator. For a class with no such overload
            // this is reference equality, so an equal but distinct instance still notifies, while
            // reassigning the same instance does not.
            set { if (_SessionToken  != value) 
                    {  
                        _SessionToken = value;
                        this.OnPropertyChanged("SessionToken");
                    }                
				}
        }
        
        private CompanyContainer _Company;
        /// <summary>
        /// Assigning null clears the container and notifies only if one was held.
        /// </summary>
        public CompanyContainer Company
        {
            get { return _Company; }
            set { if (_Company  != value) 
                    {  
                        _Company = value;
                        this.OnPropertyChanged("Company");
                    }                
				}
        }
        
        private CompanyUserContainer _CompanyUser;
        public CompanyUserContainer CompanyUser
        {
            get { return _CompanyUser; }
            set { if (_CompanyUser  != value) 
                    {  
                        _CompanyUser = value;
                        this.OnPropertyChanged("CompanyUser");
                    }                
				}
        }
        
        private CompanyUserSettingsContainer _CompanyUserSettings;
        public CompanyUserSettingsContainer CompanyUserSettings
        {
            get { return _CompanyUserSettings; }
            set { if (_CompanyUserSettings  != value) 
                    {  
                        _CompanyUserSettings = value;
                        this.OnPropertyChanged("CompanyUserSettings");
                    }                
				}
        }
        
        private PasswordComplexitySettingsContainer _PasswordSettings;
        public PasswordComplexitySettingsContainer PasswordSettings
        {
            get { return _PasswordSettings; }
            set { if (_PasswordSettings  != value) 
                    {  
                        _PasswordSettings = value;
                        this.OnPropertyChanged("PasswordSettings");
                    }                
				}
        }
        
        private CompanySupportInformationContainer _SupportInformation;
        public CompanySupportInformationContainer SupportInformation
        {
            get { return _SupportInformation; }
            set { if (_SupportInformation  != value) 
                    {  
                        _SupportInformation = value;
                        this.OnPropertyChanged("SupportInformation");
                    }                
				}
        }
        
        private System.String _CompanyCode;
        public System.String CompanyCode
        {
            get { return _CompanyCode; }
            set { if (_CompanyCode  != value) 
                    {  
                        _CompanyCode = value;
                        this.OnPropertyChanged("CompanyCode");
                    }                
				}
        }
        
        private System.String _Password;
        public System.String Password
        {
            get { return _Password; }
            // String comparison is ordinal and case-sensitive, so assigning the same text again
            // raises nothing, while any change in case notifies.
            set { if (_Password  != value) 
                    {  
                        _Password = value;
                        this.OnPropertyChanged("Password");
                    }                
				}
        }
        
        private System.String _UserName;
        public System.String UserName
        {
            get { return _UserName; }
            set { if (_UserName  != value) 
                    {  
                        _UserName = value;
                        this.OnPropertyChanged("UserName");
                    }                
				}
        }
        
        private System.Nullable<System.DateTime> _LastLogin;
        /// <summary>
        /// Null stands for no recorded login. DateTime comparison uses ticks only, so the same
        /// instant with a different Kind counts as equal and raises nothing.
        /// </summary>
        public System.Nullable<System.DateTime> LastLogin
        {
            get { return _LastLogin; }
            set { if (_LastLogin  != value) 
                    {  
                        _LastLogin = value;
                        this.OnPropertyChanged("LastLogin");
                    }                
				}
        }
        
        private System.Boolean _IsExpired;
        /// <summary>
        /// A plain bool defaults to false, so assigning false to a new instance raises no event. A
        /// view cannot tell "not expired" from "not yet set".
        /// </summary>
        public System.Boolean IsExpired
        {
            get { return _IsExpired; }
            set { if (_IsExpired  != value) 
                    {  
                        _IsExpired = value;
                        this.OnPropertyChanged("IsExpired");
                    }                
				}
        }
        
        private int _PasswordDaysLeft;
        /// <summary>
        /// This defaults to 0, like IsExpired, so setting 0 first raises nothing, while setting 30
        /// and then 0 raises twice. No range is enforced, so negative values are stored as given.
        /// </summary>
        public int PasswordDaysLeft
        {
            get { return _PasswordDaysLeft; }
            set { if (_PasswordDaysLeft  != value) 
                    {  
                        _PasswordDaysLeft = value;
                        this.OnPropertyChanged("PasswordDaysLeft");
                    }                
				}
        }
        
        private System.String _ServerId;
        /// <summary>
        /// Compared as a string with no trimming or case folding, so " A" and "a" both differ from
        /// "A".
        /// </summary>
        public System.String ServerId
        {
            get { return _ServerId; }
            set { if (_ServerId  != value) 
                    {  
                        _ServerId = value;
                        this.OnPropertyChanged("ServerId");
                    }                
				}
        }
    

 
 }}
