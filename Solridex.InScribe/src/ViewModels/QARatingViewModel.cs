/*
 * A rating-tree node with rating attributes: its CategoryId Uri, a nullable active flag and sort
 * order, a Shortcut string and a nullable decimal Points. Setters notify through the base class's
 * protected OnPropertyChanged only when the value changes. The nullable fields read null until
 * assigned, so consumers can tell unset apart from false or zero.
 */
using System;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A QA rating of a category (CategoryId), with the letter that picks it (Shortcut) and the
    /// points it costs; its Items are the feedback given for it on the current job.
    /// </summary>
    public class QARatingViewModel : QARatingTreeViewModel
    {
        private Uri _CategoryId;
        private bool? _IsActive;
        private int? _SortOrder;
        private string _Shortcut;
        private decimal? _Points;

        public Uri CategoryId
        {
            get { return _CategoryId; }
            set
            {
                if (_CategoryId != value)
                {
                    _CategoryId = value;
                    OnPropertyChanged(nameof(CategoryId));
                }
            }
        }

        public bool? IsActive
        {
            get { return _IsActive; }
            set
            {
                // Lifted bool? comparison: null to false is a change, false to false is not.
                if (_IsActive != value)
                {
                    _IsActive = value;
                    OnPropertyChanged(nameof(IsActive));
                }
            }
        }

        public int? SortOrder
        {
            get { return _SortOrder; }
            set
            {
                if (_SortOrder != value)
                {
                    _SortOrder = value;
                    OnPropertyChanged(nameof(SortOrder));
                }
            }
        }

        public string Shortcut
        {
            get { return _Shortcut; }
            set
            {
                // Ordinal value comparison, so "A" to "a" is a change and notifies.
                if (_Shortcut != value)
                {
                    _Shortcut = value;
                    OnPropertyChanged(nameof(Shortcut));
                }
            }
        }

        public decimal? Points
        {
            get { return _Points; }
            set
            {
                // Decimal equality ignores scale, so changing 1.0 to 1.00 raises nothing, while
                // null to 0 raises PropertyChanged for Points.
                if (_Points != value)
                {
                    _Points = value;
                    OnPropertyChanged(nameof(Points));
                }
            }
        }
    }
}
