/*
 * Base node for a tree of rating items bound to a UI. Each node has a Uri Id, a display Name, a
 * Parent link, a child collection, and expansion and selection flags. Setters store and notify
 * only on change through OnPropertyChanged, which is protected so that derived nodes raise the
 * same PropertyChanged event for their own members. Parent and Items are independent: assigning
 * one does not update the other. Items starts null, so a builder must create the collection before
 * adding children.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A node of the QA rating tree the QA ratings control shows: a category, a rating under it,
    /// or feedback given for a rating. Parent is the node above (null for a category).
    /// </summary>
    public class QARatingTreeViewModel : INotifyPropertyChanged
    {
        private Uri _Id;
        private string _Name;
        private QARatingTreeViewModel _Parent;
        /// <summary>
        /// Adds and removes inside the collection are reported by its own CollectionChanged; this
        /// node reports Items only when the whole collection reference is replaced.
        /// </summary>
        private ObservableCollection<QARatingTreeViewModel> _Items;
        private bool _IsExpanded;
        private bool _IsSelected;

        public Uri Id
        {
            get { return _Id; }
            set
            {
                // Uri compares by address value, so a fresh Uri for the same address is not
                // treated as a change.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public QARatingTreeViewModel Parent
        {
            get { return _Parent; }
            set
            {
                // The class defines no equality of its own, so this is a reference comparison:
                // only a different node object counts as a change.
                if (_Parent != value)
                {
                    _Parent = value;
                    OnPropertyChanged(nameof(Parent));
                }
            }
        }

        public ObservableCollection<QARatingTreeViewModel> Items
        {
            get { return _Items; }
            set
            {
                if (_Items != value)
                {
                    _Items = value;
                    OnPropertyChanged(nameof(Items));
                }
            }
        }

        /// <summary>
        /// A plain bool starting false, so a new node is collapsed until set; the same holds for
        /// IsSelected below.
        /// </summary>
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                if (_IsExpanded != value)
                {
                    _IsExpanded = value;
                    OnPropertyChanged(nameof(IsExpanded));
                }
            }
        }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected so QACategoryViewModel, QARatingViewModel and QAFeedbackRatingViewModel raise
        /// their own members' changes on this one event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the invocation on the same delegate even if
            // subscribers change in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
