/*
 * Extends the rating-tree node with two nullable values, IsActive and SortOrder. Both read null
 * until they are assigned. Like the members it inherits, they raise PropertyChanged through the
 * base class's protected OnPropertyChanged, and only when the new value differs from the stored
 * one.
 */
namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A QA category of the program; its Items are its ratings.
    /// </summary>
    public class QACategoryViewModel : QARatingTreeViewModel
    {
        private bool? _IsActive;
        private int? _SortOrder;

        public bool? IsActive
        {
            get { return _IsActive; }
            set
            {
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
                // The comparison is on int?, so null to 0 counts as a change and notifies, while 3
                // to 3 does not.
                if (_SortOrder != value)
                {
                    _SortOrder = value;
                    OnPropertyChanged(nameof(SortOrder));
                }
            }
        }
    }
}
