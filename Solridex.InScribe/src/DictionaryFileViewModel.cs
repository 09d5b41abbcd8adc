/*
 * Describes one dictionary file for display: a name, a file path, whether it is compiled and
 * whether it is selected. Each property raises PropertyChanged only when its value actually
 * changes. The constructor makes IsCompiledDictionary false rather than null, while IsSelected
 * stays null until first set.
 */
using System;using System.ComponentModel; 

using System.Collections.Generic;namespace Solridex.InScribe.ViewModels {



public  class DictionaryFileViewModel : System.ComponentModel.INotifyPropertyChanged {

        
        /// <summary>
        /// This runs before any handler can subscribe, so the initial false raises an event that no
        /// one receives. A view bound later simply reads false.
        /// </summary>
        public DictionaryFileViewModel()
        {
            IsCompiledDictionary = false;
        }
    

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
private void OnPropertyChanged(System.String propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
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
        
        private System.String _FilePath;
        public System.String FilePath
        {
            get { return _FilePath; }
            // String != compares content ordinally and case-sensitively. Changing only letter
            // case, such as "a.dic" to "A.dic", notifies, and null and "" count as different
            // values.
            set { if (_FilePath  != value) 
                    {  
                        _FilePath = value;
                        this.OnPropertyChanged("FilePath");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _IsCompiledDictionary;
        public System.Nullable<System.Boolean> IsCompiledDictionary
        {
            get { return _IsCompiledDictionary; }
            set { if (_IsCompiledDictionary  != value) 
                    {  
                        _IsCompiledDictionary = value;
                        this.OnPropertyChanged("IsCompiledDictionary");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _IsSelected;
        /// <summary>
        /// This starts null, so consumers see three states: null before the first assignment, then
        /// true or false.
        /// </summary>
        public System.Nullable<System.Boolean> IsSelected
        {
            get { return _IsSelected; }
            set { if (_IsSelected  != value) 
                    {  
                        _IsSelected = value;
                        this.OnPropertyChanged("IsSelected");
                    }                
				}
        }
    

 
 }}
