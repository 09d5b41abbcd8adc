/*
 * Holds a name/value pair and keeps two flags, HasName and HasValue, that record whether each
 * string is non-null. OnPropertyChanged does double duty: after raising the event, it recomputes
 * the matching flag. That flag's own setter then raises a second notification if the flag changed.
 */
using System;using System.ComponentModel; 

using System.Collections.Generic;namespace Solridex.InScribe.ViewModels {



public  class FieldViewModel : System.ComponentModel.INotifyPropertyChanged {

    

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
private void OnPropertyChanged(System.String propertyName)
{
System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
if (handler != null)
handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

// The flag is recomputed after the "Name" handlers have run, so those handlers still see the old
// HasName. For example, setting Name from null to "x" raises "Name", then sets HasName to true and
// raises "HasName". An empty string counts as present.
if(propertyName == "Name")
{
	// Recursion stops at this point, because the "HasName" and "HasValue" notifications match
	// neither branch.
	this.HasName = (this.Name != null);
}
if(propertyName == "Value")
{
	this.HasValue = (this.Value != null);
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
        
        private System.String _Value;
        public System.String Value
        {
            get { return _Value; }
            set { if (_Value  != value) 
                    {  
                        _Value = value;
                        this.OnPropertyChanged("Value");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _HasName;
        /// <summary>
        /// Both flags start null and are computed only after a real change. Setting Name to null on
        /// a fresh instance is no change, so HasName stays null rather than false. A direct write
        /// to HasName is overwritten by the next change to Name.
        /// </summary>
        public System.Nullable<System.Boolean> HasName
        {
            get { return _HasName; }
            set { if (_HasName  != value) 
                    {  
                        _HasName = value;
                        this.OnPropertyChanged("HasName");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _HasValue;
        public System.Nullable<System.Boolean> HasValue
        {
            get { return _HasValue; }
            set { if (_HasValue  != value) 
                    {  
                        _HasValue = value;
                        this.OnPropertyChanged("HasValue");
                    }                
				}
        }
    

 
 }}
