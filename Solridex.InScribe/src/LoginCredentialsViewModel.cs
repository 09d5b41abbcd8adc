/*
 * Keeps the saved login fields of one user as five strings and a nullable DateTimeOffset. Each
 * sits behind a setter that stores a differing value and then raises PropertyChanged with the
 * property's exact name. Nothing ties the fields together, so any of them may be set in any order
 * or left null.
 */
using System;using System.ComponentModel; 

using System.Collections.Generic;namespace Solridex.InScribe.ViewModels {



/// <summary>
/// Saved login details for one user and server. Every field is null until assigned.
/// </summary>
public  class LoginCredentialsViewModel : System.ComponentModel.INotifyPropertyChanged {

    

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
private void OnPropertyChanged(System.String propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        private System.String _Id;
        public System.String Id
        {
            get { return _Id; }
            // Null and the empty string are different values here: assigning "" to a new instance
            // stores it and raises "Id", while assigning null to it raises nothing.
            set { if (_Id  != value) 
                    {  
                        _Id = value;
                        this.OnPropertyChanged("Id");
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
            // String inequality is ordinal, so a value that differs from the current one only in
            // letter case counts as a change and raises "Password".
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
        
        /// <summary>
        /// DateTimeOffset compares by instant. For example, 10:00 +02:00 replacing 08:00 +00:00
        /// counts as equal, raises no event, and leaves the old offset stored. LoginResultViewModel
        /// holds LastLogin as DateTime?, so moving a value between the two needs a conversion.
        /// </summary>
        private System.Nullable<System.DateTimeOffset> _LastLogin;
        public System.Nullable<System.DateTimeOffset> LastLogin
        {
            get { return _LastLogin; }
            // The comparison is lifted over the nullable, so clearing a stored time to null raises
            // an event, while assigning null when the value is already null does not.
            set { if (_LastLogin  != value) 
                    {  
                        _LastLogin = value;
                        this.OnPropertyChanged("LastLogin");
                    }                
				}
        }
        
        private System.String _ServerId;
        public System.String ServerId
        {
            get { return _ServerId; }
            // ServerId is stored apart from CompanyCode and Id, so changing one leaves the others
            // and their events untouched.
            set { if (_ServerId  != value) 
                    {  
                        _ServerId = value;
                        this.OnPropertyChanged("ServerId");
                    }                
				}
        }
    

 
 }}
