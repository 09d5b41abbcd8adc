/*
 * Stores nineteen independent spell-check switches as bool properties and reports each change
 * through one PropertyChanged event. Every setter follows the same path: it compares the new value
 * with its backing field, stores the value only if it differs, then calls OnPropertyChanged with
 * the property's name as a string literal. OnPropertyChanged reads the shared delegate once and
 * invokes it synchronously on the setter's thread. The constructor runs every setter with false
 * before any caller can subscribe, so construction never notifies anyone. No property reads or
 * changes another, so the options combine freely.
 */
using System;using System.ComponentModel; 

using System.Collections.Generic;namespace Solridex.InScribe.ViewModels {



/// <summary>
/// Spell-check switches for the editor. These are plain bools, so there is no unset state: every
/// option is either on or off.
/// </summary>
public  class EditorSpellcheckSettingsViewModel : System.ComponentModel.INotifyPropertyChanged {

        
        /// <summary>
        /// Each of the nineteen properties has one assignment below, and each goes through its
        /// setter rather than its field. Changing one default to true would therefore call
        /// OnPropertyChanged, which would find no subscriber, since no caller can attach a handler
        /// before the constructor returns.
        /// </summary>
        public EditorSpellcheckSettingsViewModel()
        {
            // The bool fields already start false, so none of these assignments passes the change
            // check and no event is raised. A new instance has every option off. Names such as
            // AllowPossives and SuggestPhoeneticWords must stay spelled as they are in the strings
            // below and in any binding that refers to them.
            AllowAccentedCaps = false;
AllowPossives = false;
CaseSensitive = false;
IgnoreDomainNames = false;
IgnoreMixedCaseWords = false;
IgnoreNumbers = false;
IgnoreWordsInAllCaps = false;
IgnoreWordsWithDigits = false;
IgnoreCapitalizedWords = false;
ReportDoubledWords = false;
ReportMixedCaseWords = false;
ReportUncapitalizedWords = false;
ReportWordsWithDigits = false;
SplitContractedWords = false;
SplitHyphenatedWords = false;
SuggestPhoeneticWords = false;
SuggestSplitWords = false;
SuggestTypographicalWords = false;
// A property added to the class starts false from its field default even without a line here, so a
// line is needed only if its starting value should differ.
CheckWordParts = false;
        }
    

    /// <summary>
    /// One delegate serves all nineteen properties, so a subscriber receives every change and must
    /// tell them apart by PropertyChangedEventArgs.PropertyName, which is always the exact property
    /// name.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
/// <summary>
/// Copying the delegate to a local keeps the null check and the call consistent if the last
/// listener detaches in between. The string must equal the property name, because bound controls
/// match on it.
/// </summary>
private void OnPropertyChanged(System.String propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            // Handlers run one after another inside the setter call. If one throws, later handlers
            // are not called, and the exception reaches whoever assigned the property after the
            // new value has already been stored.
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        private bool _IgnoreWordsInAllCaps;
        public bool IgnoreWordsInAllCaps
        {
            get { return _IgnoreWordsInAllCaps; }
            // Assigning the current value does nothing, so setting an option repeatedly never
            // sends repeated events.
            set { if (_IgnoreWordsInAllCaps  != value) 
                    {  
                        _IgnoreWordsInAllCaps = value;
                        // The store happens before notifying, so a handler that reads
                        // IgnoreWordsInAllCaps sees the new value. For example, on a new instance,
                        // assigning true raises one event, assigning true again raises none, and
                        // assigning false then raises a second.
                        this.OnPropertyChanged("IgnoreWordsInAllCaps");
                    }                
				}
        }
        
        private bool _IgnoreDomainNames;
        public bool IgnoreDomainNames
        {
            get { return _IgnoreDomainNames; }
            set { if (_IgnoreDomainNames  != value) 
                    {  
                        _IgnoreDomainNames = value;
                        // The compiler does not tie this string literal to the property. Renaming
                        // the property without changing the literal leaves subscribers hearing the
                        // old name, while the property itself keeps working.
                        this.OnPropertyChanged("IgnoreDomainNames");
                    }                
				}
        }
        
        /// <summary>
        /// IgnoreMixedCaseWords and ReportMixedCaseWords are stored independently. Nothing here
        /// stops both from being true at once, so any precedence between them is decided by
        /// whatever reads these settings.
        /// </summary>
        private bool _IgnoreMixedCaseWords;
        public bool IgnoreMixedCaseWords
        {
            get { return _IgnoreMixedCaseWords; }
            set { if (_IgnoreMixedCaseWords  != value) 
                    {  
                        _IgnoreMixedCaseWords = value;
                        // A handler that assigns this property again from inside the event
                        // re-enters the setter and, if the value differs, raises a nested event
                        // before the outer call returns.
                        this.OnPropertyChanged("IgnoreMixedCaseWords");
                    }                
				}
        }
        
        /// <summary>
        /// IgnoreWordsWithDigits and ReportWordsWithDigits are likewise independent and can both be
        /// set.
        /// </summary>
        private bool _IgnoreWordsWithDigits;
        public bool IgnoreWordsWithDigits
        {
            get { return _IgnoreWordsWithDigits; }
            set { if (_IgnoreWordsWithDigits  != value) 
                    {  
                        _IgnoreWordsWithDigits = value;
                        this.OnPropertyChanged("IgnoreWordsWithDigits");
                    }                
				}
        }
        
        private bool _IgnoreNumbers;
        public bool IgnoreNumbers
        {
            get { return _IgnoreNumbers; }
            // IgnoreNumbers is stored apart from IgnoreWordsWithDigits and ReportWordsWithDigits,
            // and setting it changes neither of them.
            set { if (_IgnoreNumbers  != value) 
                    {  
                        _IgnoreNumbers = value;
                        this.OnPropertyChanged("IgnoreNumbers");
                    }                
				}
        }
        
        private bool _IgnoreCapitalizedWords;
        public bool IgnoreCapitalizedWords
        {
            get { return _IgnoreCapitalizedWords; }
            // This flag is likewise stored apart from ReportUncapitalizedWords, CaseSensitive and
            // AllowAccentedCaps, since no setter here touches a second field.
            set { if (_IgnoreCapitalizedWords  != value) 
                    {  
                        _IgnoreCapitalizedWords = value;
                        this.OnPropertyChanged("IgnoreCapitalizedWords");
                    }                
				}
        }
        
        private bool _SplitHyphenatedWords;
        public bool SplitHyphenatedWords
        {
            get { return _SplitHyphenatedWords; }
            // SplitHyphenatedWords and SplitContractedWords are separate flags, so either or both
            // may be on.
            set { if (_SplitHyphenatedWords  != value) 
                    {  
                        _SplitHyphenatedWords = value;
                        this.OnPropertyChanged("SplitHyphenatedWords");
                    }                
				}
        }
        
        private bool _SplitContractedWords;
        public bool SplitContractedWords
        {
            get { return _SplitContractedWords; }
            set { if (_SplitContractedWords  != value) 
                    {  
                        _SplitContractedWords = value;
                        this.OnPropertyChanged("SplitContractedWords");
                    }                
				}
        }
        
        private bool _AllowAccentedCaps;
        public bool AllowAccentedCaps
        {
            get { return _AllowAccentedCaps; }
            set { if (_AllowAccentedCaps  != value) 
                    {  
                        _AllowAccentedCaps = value;
                        this.OnPropertyChanged("AllowAccentedCaps");
                    }                
				}
        }
        
        private bool _AllowPossives;
        public bool AllowPossives
        {
            get { return _AllowPossives; }
            set { if (_AllowPossives  != value) 
                    {  
                        _AllowPossives = value;
                        this.OnPropertyChanged("AllowPossives");
                    }                
				}
        }
        
        private bool _ReportUncapitalizedWords;
        public bool ReportUncapitalizedWords
        {
            get { return _ReportUncapitalizedWords; }
            set { if (_ReportUncapitalizedWords  != value) 
                    {  
                        _ReportUncapitalizedWords = value;
                        this.OnPropertyChanged("ReportUncapitalizedWords");
                    }                
				}
        }
        
        private bool _ReportDoubledWords;
        public bool ReportDoubledWords
        {
            get { return _ReportDoubledWords; }
            set { if (_ReportDoubledWords  != value) 
                    {  
                        _ReportDoubledWords = value;
                        this.OnPropertyChanged("ReportDoubledWords");
                    }                
				}
        }
        
        private bool _ReportMixedCaseWords;
        public bool ReportMixedCaseWords
        {
            get { return _ReportMixedCaseWords; }
            set { if (_ReportMixedCaseWords  != value) 
                    {  
                        _ReportMixedCaseWords = value;
                        this.OnPropertyChanged("ReportMixedCaseWords");
                    }                
				}
        }
        
        private bool _ReportWordsWithDigits;
        public bool ReportWordsWithDigits
        {
            get { return _ReportWordsWithDigits; }
            set { if (_ReportWordsWithDigits  != value) 
                    {  
                        _ReportWordsWithDigits = value;
                        this.OnPropertyChanged("ReportWordsWithDigits");
                    }                
				}
        }
        
        private bool _SuggestSplitWords;
        public bool SuggestSplitWords
        {
            get { return _SuggestSplitWords; }
            // SuggestSplitWords is stored independently of the two Split flags above, so turning
            // them on does not turn it on.
            set { if (_SuggestSplitWords  != value) 
                    {  
                        _SuggestSplitWords = value;
                        this.OnPropertyChanged("SuggestSplitWords");
                    }                
				}
        }
        
        private bool _SuggestPhoeneticWords;
        public bool SuggestPhoeneticWords
        {
            get { return _SuggestPhoeneticWords; }
            // The three Suggest flags are independent, so any subset of them, from none up to all
            // three, may be true at once.
            set { if (_SuggestPhoeneticWords  != value) 
                    {  
                        _SuggestPhoeneticWords = value;
                        this.OnPropertyChanged("SuggestPhoeneticWords");
                    }                
				}
        }
        
        private bool _SuggestTypographicalWords;
        public bool SuggestTypographicalWords
        {
            get { return _SuggestTypographicalWords; }
            set { if (_SuggestTypographicalWords  != value) 
                    {  
                        _SuggestTypographicalWords = value;
                        this.OnPropertyChanged("SuggestTypographicalWords");
                    }                
				}
        }
        
        private bool _CaseSensitive;
        public bool CaseSensitive
        {
            get { return _CaseSensitive; }
            set { if (_CaseSensitive  != value) 
                    {  
                        _CaseSensitive = value;
                        this.OnPropertyChanged("CaseSensitive");
                    }                
				}
        }
        
        private bool _CheckWordParts;
        public bool CheckWordParts
        {
            // A caller can restore every option to off by assigning false to each property. Each
            // option that was on raises one event, and each that was already off raises none.
            get { return _CheckWordParts; }
            set { if (_CheckWordParts  != value) 
                    {  
                        _CheckWordParts = value;
                        this.OnPropertyChanged("CheckWordParts");
                    }                
				}
        }
    

 
 }}
