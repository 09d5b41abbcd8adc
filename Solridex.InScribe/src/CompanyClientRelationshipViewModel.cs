/*
 * Holds the settings of one company-client relationship as bindable properties: a Uri Id, an int?
 * StatusLevels, a TimeSpan? AutomaticDictationCheckIn and a set of nullable flags. Each setter
 * stores the new value first and then raises PropertyChanged with the property's name, but only
 * when the value differs, so a bound view refreshes just the field that moved. Every value is
 * nullable and starts null, so a consumer can tell "not yet set" apart from false or zero. No
 * property reads or writes another, so nothing enforces any relation among the flags.
 */
using System;using System.ComponentModel; 

using System.Collections.Generic;namespace Solridex.InScribe.ViewModels {



public  class CompanyClientRelationshipViewModel : System.ComponentModel.INotifyPropertyChanged {

    

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
/// <summary>
/// The event is copied to a local before the null check so that a handler removed on another thread
/// between the check and the call cannot leave a null delegate being invoked. Handlers run
/// synchronously on the setter's thread after the field already holds the new value.
/// </summary>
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
            // System.Uri overloads !=, so the comparison is by address and not by reference.
            // Assigning a new Uri equal to the current one raises nothing, and null over null is
            // also no change.
            set { if (_Id  != value) 
                    {  
                        _Id = value;
                        this.OnPropertyChanged("Id");
                    }                
				}
        }
        
        private System.Nullable<int> _StatusLevels;
        public System.Nullable<int> StatusLevels
        {
            get { return _StatusLevels; }
            // The int? comparison is lifted, so null over null is no change while null to 0 is a
            // change. The first assignment of 0 therefore still notifies.
            set { if (_StatusLevels  != value) 
                    {  
                        _StatusLevels = value;
                        this.OnPropertyChanged("StatusLevels");
                    }                
				}
        }
        
        private System.Nullable<System.TimeSpan> _AutomaticDictationCheckIn;
        public System.Nullable<System.TimeSpan> AutomaticDictationCheckIn
        {
            get { return _AutomaticDictationCheckIn; }
            // TimeSpan? compares by duration. Setting 00:05:00 over an existing 00:05:00 raises
            // nothing, while clearing it back to null raises "AutomaticDictationCheckIn".
            set { if (_AutomaticDictationCheckIn  != value) 
                    {  
                        _AutomaticDictationCheckIn = value;
                        this.OnPropertyChanged("AutomaticDictationCheckIn");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _MarkTextFromPriorTranscriptionAsQT;
        public System.Nullable<System.Boolean> MarkTextFromPriorTranscriptionAsQT
        {
            get { return _MarkTextFromPriorTranscriptionAsQT; }
            set { if (_MarkTextFromPriorTranscriptionAsQT  != value) 
                    {  
                        _MarkTextFromPriorTranscriptionAsQT = value;
                        // The string passed must match the property name exactly, because bindings
                        // match on it. Renaming the property without changing the string leaves
                        // bound views stale.
                        this.OnPropertyChanged("MarkTextFromPriorTranscriptionAsQT");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _EnableRetrieveAndCorrect;
        public System.Nullable<System.Boolean> EnableRetrieveAndCorrect
        {
            get { return _EnableRetrieveAndCorrect; }
            set { if (_EnableRetrieveAndCorrect  != value) 
                    {  
                        _EnableRetrieveAndCorrect = value;
                        this.OnPropertyChanged("EnableRetrieveAndCorrect");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _EnableClientFeedback;
        public System.Nullable<System.Boolean> EnableClientFeedback
        {
            get { return _EnableClientFeedback; }
            set { if (_EnableClientFeedback  != value) 
                    {  
                        _EnableClientFeedback = value;
                        this.OnPropertyChanged("EnableClientFeedback");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _CanKeepWorkLocal;
        public System.Nullable<System.Boolean> CanKeepWorkLocal
        {
            get { return _CanKeepWorkLocal; }
            set { if (_CanKeepWorkLocal  != value) 
                    {  
                        _CanKeepWorkLocal = value;
                        this.OnPropertyChanged("CanKeepWorkLocal");
                    }                
				}
        }
        
        /// <summary>
        /// QABeforeRelease and QAIsOptional are stored independently. Both may be true, both false
        /// or both null, and nothing here keeps them consistent.
        /// </summary>
        private System.Nullable<System.Boolean> _QABeforeRelease;
        public System.Nullable<System.Boolean> QABeforeRelease
        {
            get { return _QABeforeRelease; }
            set { if (_QABeforeRelease  != value) 
                    {  
                        _QABeforeRelease = value;
                        this.OnPropertyChanged("QABeforeRelease");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _CanAddAssociates;
        public System.Nullable<System.Boolean> CanAddAssociates
        {
            get { return _CanAddAssociates; }
            set { if (_CanAddAssociates  != value) 
                    {  
                        _CanAddAssociates = value;
                        this.OnPropertyChanged("CanAddAssociates");
                    }                
				}
        }
        
        /// <summary>
        /// Like every flag here, this has three states: null until first assigned, then true or
        /// false. Assigning null again later raises a change.
        /// </summary>
        private System.Nullable<System.Boolean> _IsClientPrimaryCompany;
        public System.Nullable<System.Boolean> IsClientPrimaryCompany
        {
            get { return _IsClientPrimaryCompany; }
            set { if (_IsClientPrimaryCompany  != value) 
                    {  
                        _IsClientPrimaryCompany = value;
                        this.OnPropertyChanged("IsClientPrimaryCompany");
                    }                
				}
        }
        
        private System.Nullable<System.Boolean> _QAIsOptional;
        public System.Nullable<System.Boolean> QAIsOptional
        {
            get { return _QAIsOptional; }
            set { if (_QAIsOptional  != value) 
                    {  
                        _QAIsOptional = value;
                        this.OnPropertyChanged("QAIsOptional");
                    }                
				}
        }
    

 
 }}
