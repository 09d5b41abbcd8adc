/*
 * Holds a set of nullable password-rule settings for data binding and keeps a derived HasCriteria
 * flag in step with them. Every setter stores its value only when it differs from the stored one,
 * then calls OnPropertyChanged. OnPropertyChanged raises PropertyChanged and afterwards recomputes
 * HasCriteria through UpdateHasRequirements. HasCriteria's own setter goes through the same path,
 * so a change to it triggers one more recomputation, which finds the value unchanged and stops.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    public class PasswordComplexitySettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start as null. When HasCriteria is worked out, a null number is read as 0
        /// and a null flag as false, so an unset value counts as no requirement.
        /// </summary>
        private int? _MinimumLength;
        private int? _HistoryCount;
        private int? _PatternLength;
        private bool? _IsCaseSensitive;
        private bool? _RequireUpperCase;
        private bool? _RequireLowerCase;
        private bool? _RequireNumerical;
        private bool? _RequireSpecial;
        private int? _UsernamePatternLength;
        private bool? _HasCriteria;

        public int? MinimumLength
        {
            get { return _MinimumLength; }
            set
            {
                // Lifted nullable comparison: null and 0 are different here, so setting 0 on a
                // never-set value still raises a change and a HasCriteria recomputation.
                if (_MinimumLength != value)
                {
                    _MinimumLength = value;
                    OnPropertyChanged("MinimumLength");
                }
            }
        }

        public int? HistoryCount
        {
            get { return _HistoryCount; }
            set
            {
                if (_HistoryCount != value)
                {
                    _HistoryCount = value;
                    OnPropertyChanged("HistoryCount");
                }
            }
        }

        public int? PatternLength
        {
            get { return _PatternLength; }
            set
            {
                if (_PatternLength != value)
                {
                    _PatternLength = value;
                    OnPropertyChanged("PatternLength");
                }
            }
        }

        public bool? IsCaseSensitive
        {
            get { return _IsCaseSensitive; }
            set
            {
                if (_IsCaseSensitive != value)
                {
                    _IsCaseSensitive = value;
                    OnPropertyChanged("IsCaseSensitive");
                }
            }
        }

        public bool? RequireUpperCase
        {
            get { return _RequireUpperCase; }
            set
            {
                if (_RequireUpperCase != value)
                {
                    _RequireUpperCase = value;
                    OnPropertyChanged("RequireUpperCase");
                }
            }
        }

        public bool? RequireLowerCase
        {
            get { return _RequireLowerCase; }
            set
            {
                if (_RequireLowerCase != value)
                {
                    _RequireLowerCase = value;
                    OnPropertyChanged("RequireLowerCase");
                }
            }
        }

        public bool? RequireNumerical
        {
            get { return _RequireNumerical; }
            set
            {
                if (_RequireNumerical != value)
                {
                    _RequireNumerical = value;
                    OnPropertyChanged("RequireNumerical");
                }
            }
        }

        public bool? RequireSpecial
        {
            get { return _RequireSpecial; }
            set
            {
                if (_RequireSpecial != value)
                {
                    _RequireSpecial = value;
                    OnPropertyChanged("RequireSpecial");
                }
            }
        }

        public int? UsernamePatternLength
        {
            get { return _UsernamePatternLength; }
            set
            {
                if (_UsernamePatternLength != value)
                {
                    _UsernamePatternLength = value;
                    OnPropertyChanged("UsernamePatternLength");
                }
            }
        }

        /// <summary>
        /// Derived flag: it stays null until the first property change. Any value assigned from
        /// outside is replaced at once by the recomputed one, because the setter's own
        /// OnPropertyChanged call reruns UpdateHasRequirements.
        /// </summary>
        public bool? HasCriteria
        {
            get { return _HasCriteria; }
            set
            {
                if (_HasCriteria != value)
                {
                    _HasCriteria = value;
                    OnPropertyChanged("HasCriteria");
                }
            }
        }

        /// <summary>
        /// Sets HasCriteria to true/false based on the issue of whether complexity
        /// profile criteria exists.
        /// </summary>
        void UpdateHasRequirements()
        {
            // Any non-zero number counts, negatives included, as does any flag that is true. For
            // example, MinimumLength 8 with everything else null gives true, while all null, 0 or
            // false gives false.
            if (MinimumLength.GetValueOrDefault(0) != 0
                || HistoryCount.GetValueOrDefault(0) != 0
                || PatternLength.GetValueOrDefault(0) != 0
                || IsCaseSensitive.GetValueOrDefault()
                || RequireUpperCase.GetValueOrDefault()
                || RequireLowerCase.GetValueOrDefault()
                || RequireNumerical.GetValueOrDefault()
                || RequireSpecial.GetValueOrDefault()
                || UsernamePatternLength.GetValueOrDefault(0) != 0)
                HasCriteria = true;
            else
                HasCriteria = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Listeners hear about the changed property before HasCriteria is recomputed, so they see
        /// that change first and any HasCriteria change second.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));

            // Runs after every raised change, including HasCriteria's own. The recursion ends
            // because the second pass computes the same HasCriteria value and the setter's
            // equality check skips it.
            UpdateHasRequirements();
        }
    }
}
