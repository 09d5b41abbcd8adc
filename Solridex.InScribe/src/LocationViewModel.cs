/*
 * Represents one location with a Uri Id, a Code, a Name and a separate int? LocationId, each
 * raising PropertyChanged only on a real change. Id and LocationId are not linked, so setting one
 * leaves the other as it was. ToString renders only the Id, so the Code and Name never appear
 * through it.
 */
using System;using System.ComponentModel; 

using System.Collections.Generic;namespace Solridex.InScribe.ViewModels {



public  class LocationViewModel : System.ComponentModel.INotifyPropertyChanged {

    

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
private void OnPropertyChanged(System.String propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        private System.Uri _Id;
        public System.Uri Id
        {
            get { return _Id; }
            // Uri's != operator compares addresses rather than references. A freshly parsed Uri
            // equal to the current one produces no event.
            set { if (_Id  != value) 
                    {  
                        _Id = value;
                        this.OnPropertyChanged("Id");
                    }                
				}
        }
        
        private System.String _Code;
        public System.String Code
        {
            get { return _Code; }
            // The string comparison is case-sensitive, so changing only the case of the code still
            // notifies.
            set { if (_Code  != value) 
                    {  
                        _Code = value;
                        this.OnPropertyChanged("Code");
                    }                
				}
        }
        
        private System.String _Name;
        public System.String Name
        {
            get { return _Name; }
            set { if (_Name  != value) 
                    {  
                        _Name = value;
                        this.OnPropertyChanged("Name");
                    }                
				}
        }
        
        private System.Nullable<int> _LocationId;
        /// <summary>
        /// The value is nullable, so null means unassigned. A change from null to 0 still notifies,
        /// and no range is checked.
        /// </summary>
        public System.Nullable<int> LocationId
        {
            get { return _LocationId; }
            set { if (_LocationId  != value) 
                    {  
                        _LocationId = value;
                        this.OnPropertyChanged("LocationId");
                    }                
				}
        }
    
    public override string ToString()
        {
            // WPF shows an item that has no template by calling ToString, so a location displays
            // as its Id text; a new location without an Id shows as empty.
            return System.Convert.ToString(this._Id);
        }
 
 }}
