using System.ComponentModel;
using System;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Pool-level settings definition. Contains pool-level settings that typically
    /// effect the current workflow in terms of what features are/are not currently
    /// available. Some of these settings do not "default" with workflow globals - cases
    /// where there is work copied into the pool in this case, but the settings still 
    /// apply to the options available.
    /// </summary>
    public class PoolSettings : INotifyPropertyChanged
    {
        #region Fields of this instance

        /// <summary>
        /// Every option is nullable. Null means the pool does not specify the option, and the
        /// caller should use the global setting instead of treating it as false or 0.
        /// </summary>
        private bool? _QAIsOptional;
        private int? _QAPercent;
        private bool? _CanCorrect;
        private bool? _CanChooseQALevel;
        private bool? _CanDeliverToClient;
        private bool? _CanViewPrior;
        private bool? _MarkPriorAsQT;
        private bool? _CanInvalidate;
        /// <summary>
        /// Null means no override is configured for the pool.
        /// </summary>
        private Uri _DefaultWorkflowOverride;

        private bool? _AlwaysSearchForPatientRelatedArtifactsOnLoad;
        private bool? _AlwaysShowSinglePatientArtifact;
        private bool? _AlwaysShowSinglePatientRelatedArtifact;
        private bool? _AlwaysLoadFirstPatientVisitArtifact;
        private bool? _AlwaysShowSinglePatientArtifactFromAuthorListing;
        private bool? _CanPrint;
        #endregion //Fields of this instance

        #region Properties of this instance

        #region QAIsOptional

        /// <summary>
        /// When TRUE, QA is possible. When FALSE, QA is not allowed. 
        /// When NULL, this value is unspecified and should use the 
        /// value specified globally.
        /// </summary>
        public bool? QAIsOptional
        {
            get { return _QAIsOptional; }
            set
            {
                // The lifted != on bool? treats null as a distinct third state, so going from null
                // to false, or from true back to null, counts as a change and notifies. Assigning
                // the value already held raises nothing. Every other nullable setter in this class
                // follows the same rule.
                if (_QAIsOptional != value)
                {
                    _QAIsOptional = value;
                    // The event name is a plain string and must match the property name exactly.
                    // WPF bindings look properties up by this name, so renaming the property
                    // without updating the string stops bound views from refreshing.
                    OnPropertyChanged("QAIsOptional");
                }
            }
        }

        #endregion //QAIsOptional

        #region QAPercent

        /// <summary>
        /// Percentage of documents which require 1st pass automated QA.
        /// When NULL, this value is unspecified and should use the 
        /// value specified globally.
        /// </summary>
        public int? QAPercent
        {
            get { return _QAPercent; }
            set
            {
                // No range check is applied. Any int, including negatives or values above 100, is
                // stored and notified as given. Null still means the global percentage applies.
                if (_QAPercent != value)
                {
                    _QAPercent = value;
                    OnPropertyChanged("QAPercent");
                }
            }
        }

        #endregion //QAPercent


        #region CanCorrect

        /// <summary>
        /// When TRUE, correction is possible. When FALSE, correction is not allowed. 
        /// When NULL, this value is unspecified and should use the 
        /// value specified globally.
        /// </summary>
        public bool? CanCorrect
        {
            get { return _CanCorrect; }
            set
            {
                if (_CanCorrect != value)
                {
                    _CanCorrect = value;
                    OnPropertyChanged("CanCorrect");
                }
            }
        }

        #endregion //CanCorrect

        #region CanChooseQALevel

        /// <summary>
        /// When TRUE, QA level can be selected. When FALSE, the default (first)
        /// QA level selected is always to be used. 
        /// When NULL, this value is unspecified and should use the 
        /// value specified globally.
        /// </summary>
        public bool? CanChooseQALevel
        {
            get { return _CanChooseQALevel; }
            set
            {
                if (_CanChooseQALevel != value)
                {
                    _CanChooseQALevel = value;
                    OnPropertyChanged("CanChooseQALevel");
                }
            }
        }

        #endregion //CanChooseQALevel

        #region CanDeliverToClient

        /// <summary>
        /// When true, this instance is delivered to the client when stamping is complete. When false, upon completion this instance should
        /// simply move to the correction task. When NULL, this value is unspecified and should use the 
        /// value specified globally.
        /// </summary>
        public bool? CanDeliverToClient
        {
            get { return _CanDeliverToClient; }
            set
            {
                if (_CanDeliverToClient != value)
                {
                    _CanDeliverToClient = value;
                    OnPropertyChanged("CanDeliverToClient");
                }
            }
        }

        #endregion //CanDeliverToClient

        #region CanViewPrior

        /// <summary>
        /// When true, this instance displays an indicator to the client if the work is the first transcription.
        /// When NULL, this value is unspecified and should use the 
        /// value specified globally.
        /// </summary>
        public bool? CanViewPrior
        {
            get { return _CanViewPrior; }
            set
            {
                if (_CanViewPrior != value)
                {
                    _CanViewPrior = value;
                    OnPropertyChanged("CanViewPrior");
                }
            }
        }

        #endregion //CanViewPrior

        #region MarkPriorAsQT

        /// <summary>
        /// When NULL, this value is unspecified and should use the 
        /// value specified globally.
        /// </summary>
        public bool? MarkPriorAsQT
        {
            get { return _MarkPriorAsQT; }
            set
            {
                if (_MarkPriorAsQT != value)
                {
                    _MarkPriorAsQT = value;
                    OnPropertyChanged("MarkPriorAsQT");
                }
            }
        }

        #endregion //MarkPriorAsQT

        #region CanInvalidate

        /// <summary>
        /// When true, an indicator is shown that the instance is available
        /// to be picked up as "to be invalidated".
        /// </summary>
        public bool? CanInvalidate
        {
            get { return _CanInvalidate; }
            set
            {
                if (_CanInvalidate != value)
                {
                    _CanInvalidate = value;
                    OnPropertyChanged("CanInvalidate");
                }
            }
        }

        #endregion //CanInvalidate

        #region DefaultWorkflowOverride

        /// <summary>
        /// Customer configured default workflow to use if none is applicable.
        /// </summary>
        public Uri DefaultWorkflowOverride
        {
            get { return _DefaultWorkflowOverride; }
            set
            {
                // Uri overloads != to compare by value, so assigning a different Uri instance with
                // the same address keeps the old instance and raises no event. A null on either
                // side compares as unequal to any non-null Uri, so clearing the override does
                // notify.
                if (_DefaultWorkflowOverride != value)
                {
                    _DefaultWorkflowOverride = value;
                    OnPropertyChanged("DefaultWorkflowOverride");
                }
            }
        }

        #endregion DefaultWorkflowOverride

        #region AlwaysSearchForPatientRelatedArtifactsOnLoad

        /// <summary>
        /// When true, pool artifacts will set a setting that when first opened, will load,
        /// and automatically search for available patient artifacts.
        /// </summary>
        public bool? AlwaysSearchForPatientRelatedArtifactsOnLoad
        {
            get { return _AlwaysSearchForPatientRelatedArtifactsOnLoad; }
            set
            {
                if (_AlwaysSearchForPatientRelatedArtifactsOnLoad != value)
                {
                    _AlwaysSearchForPatientRelatedArtifactsOnLoad = value;
                    OnPropertyChanged("AlwaysSearchForPatientRelatedArtifactsOnLoad");
                }
            }
        }

        #endregion //AlwaysSearchForPatientRelatedArtifactsOnLoad

        #region AlwaysShowSinglePatientArtifact

        /// <summary>
        /// When true, pool artifacts will set a setting that when first opened and no artifacts
        /// are provided, the visit artifacts will be performed - and if a single patient
        /// artifact is returned, then it will be displayed by default to the user.
        /// </summary>
        public bool? AlwaysShowSinglePatientArtifact
        {
            get { return _AlwaysShowSinglePatientArtifact; }
            set
            {
                if (_AlwaysShowSinglePatientArtifact != value)
                {
                    _AlwaysShowSinglePatientArtifact = value;
                    OnPropertyChanged("AlwaysShowSinglePatientArtifact");
                }
            }
        }

        #endregion //AlwaysShowSinglePatientArtifact

        #region AlwaysShowSinglePatientRelatedArtifact
        
        /// <summary>
        /// When true, pool artifacts will set a setting that when first opened and the
        /// artifact being freshly edited (not previously edited) - then the first artifact
        /// related to the current artifact will be opened up, unless no artifacts are
        /// related to the source material, then the editor will simply proceed as normal.
        /// 
        /// If more than one artifact is related (regardless of type), then we will open the
        /// first one only.
        /// </summary>
        public bool? AlwaysShowSinglePatientRelatedArtifact
        {
            get { return _AlwaysShowSinglePatientRelatedArtifact; }
            set
            {
                if (_AlwaysShowSinglePatientRelatedArtifact != value)
                {
                    _AlwaysShowSinglePatientRelatedArtifact = value;
                    OnPropertyChanged("AlwaysShowSinglePatientRelatedArtifact");
                }
            }
        }

        #endregion //AlwaysShowSinglePatientRelatedArtifact

        #region AlwaysLoadFirstPatientVisitArtifact

        /// <summary>
        /// When true, pool artifacts will set a setting that when first opened, no
        /// artifacts are provided or available, artifacts are filtered on patient id
        /// (and not visit), and the number of related visits is defined in the settings
        /// - the system will pull in that first visit artifact and display it.
        /// </summary>
        public bool? AlwaysLoadFirstPatientVisitArtifact
        {
            get { return _AlwaysLoadFirstPatientVisitArtifact; }
            set
            {
                if (_AlwaysLoadFirstPatientVisitArtifact != value)
                {
                    _AlwaysLoadFirstPatientVisitArtifact = value;
                    OnPropertyChanged("AlwaysLoadFirstPatientVisitArtifact");
                }
            }
        }

        #endregion //AlwaysLoadFirstPatientVisitArtifact

        #region AlwaysShowSinglePatientArtifactFromAuthorListing

        /// <summary>
        /// When true, pool artifacts will set a setting that when first opened and no artifacts
        /// are provided, the visit artifacts will be performed - and if a single patient
        /// artifact is returned, then it will be displayed by default to the user.
        /// </summary>
        public bool? AlwaysShowSinglePatientArtifactFromAuthorListing
        {
            get { return _AlwaysShowSinglePatientArtifactFromAuthorListing; }
            set
            {
                if (_AlwaysShowSinglePatientArtifactFromAuthorListing != value)
                {
                    _AlwaysShowSinglePatientArtifactFromAuthorListing = value;
                    OnPropertyChanged("AlwaysShowSinglePatientArtifactFromAuthorListing");
                }
            }
        }

        #endregion //AlwaysShowSinglePatientArtifactFromAuthorListing

        #region CanPrint

        /// <summary>
        /// When true, displays a "Print" function to print based off the current artifacts draft
        /// </summary>
        public bool? CanPrint
        {
            get { return _CanPrint; }
            set
            {
                if (_CanPrint != value)
                {
                    _CanPrint = value;
                    OnPropertyChanged("CanPrint");
                }
            }
        }

        #endregion //CanPrint


        #endregion //Properties of this instance

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised after the backing field has been updated, so a handler reading the property sees
        /// the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached. With no listeners a change
        /// is stored silently. The sender is always this instance, never a clone.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion //INotifyPropertyChanged

        #region Methods

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public PoolSettings Clone()
        {
            // The object initializer runs each public setter on the fresh instance. That instance
            // has no PropertyChanged subscribers yet, so no events fire. Subscribers of this
            // instance are not carried over to the copy. Nulls are copied as null, so the copy
            // still falls back to the global values wherever this one does. A property added to
            // the class but left out of this list comes back null on the copy, which silently
            // means "use the global value". Property order here does not matter because no setter
            // reads another property.
            return new PoolSettings()
                {
                    CanChooseQALevel = this.CanChooseQALevel,
                    CanCorrect = this.CanCorrect,
                    CanInvalidate = this.CanInvalidate,
                    CanDeliverToClient = this.CanDeliverToClient,
                    CanViewPrior = this.CanViewPrior,
                    CanPrint = this.CanPrint,
                    DefaultWorkflowOverride = this.DefaultWorkflowOverride,
                    MarkPriorAsQT = this.MarkPriorAsQT,
                    QAIsOptional = this.QAIsOptional,
                    QAPercent = this.QAPercent,

                    AlwaysShowSinglePatientRelatedArtifact = this.AlwaysShowSinglePatientRelatedArtifact,
                    AlwaysShowSinglePatientArtifactFromAuthorListing = this.AlwaysShowSinglePatientArtifactFromAuthorListing,
                    AlwaysLoadFirstPatientVisitArtifact = this.AlwaysLoadFirstPatientVisitArtifact,
                    AlwaysSearchForPatientRelatedArtifactsOnLoad = this.AlwaysSearchForPatientRelatedArtifactsOnLoad,
                    AlwaysShowSinglePatientArtifact = this.AlwaysShowSinglePatientArtifact,
                };
        }

        #endregion //Methods
    }
}
