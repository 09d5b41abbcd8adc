/*
 * Builds the combo boxes for Uri-valued header fields: author, document type, location and patient
 * letter. Each supported case takes its items from a collection view source on the main window
 * view model and binds SelectedValue two-way, by the item's Id, to the matching CurrentJob
 * property. It then applies ComboBoxBehaviors settings, and three of the four cases also bind a
 * commit command. Any other header property, and every non-header field kind, yields null. The
 * view model is supplied once through the constructor and only read afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    /// <summary>
    /// Controller class for Uri based data. 
    /// </summary>
    public class UriDataFieldVisitor : IFieldVisitor<ComboBox, DemographicControl>
    {
        #region "Constructors"
        /// <summary>
        /// The view model must be non-null by the time a supported header field is visited, because
        /// its collection view sources are read then.
        /// </summary>
        public UriDataFieldVisitor(MainWindowViewModel mainWindowViewModel)
        {
            this.mainWindowViewModel = mainWindowViewModel;
        }
        #endregion

        #region "Member properties"
        private readonly MainWindowViewModel mainWindowViewModel;
        #endregion

        #region "Public methods"

        public ComboBox Visit(OrderField field, DemographicControl state)
        {
            return null;
        }

        public ComboBox Visit(UnknownField field, DemographicControl state)
        {
            return null;
        }

        public ComboBox Visit(HeaderField field, DemographicControl state)
        {
            // Created before the switch so each case can configure it; it is dropped when the
            // property is unsupported.
            var comboBox = new ComboBox();

            var dataField = field.Property;
            switch (dataField)
            {
                case HeaderFieldProperty.Author:
                {
                    // With SelectedValuePath set to Id, CurrentJob.Author receives the selected
                    // item's Id, not the item itself, while DisplayMemberPath chooses the text
                    // shown. With IsSynchronizedWithCurrentItem false, a selection here does not
                    // move the collection view's current item, and a change of the current item
                    // does not move the selection.
                    comboBox.SelectedValuePath = "Id";
                    comboBox.DisplayMemberPath = "DisplayName";
                    comboBox.IsSynchronizedWithCurrentItem = false;

                    //Binding SelectedValue to CurrentJob.Author
                    var selectedItemBinding = new Binding("CurrentJob.Author")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay
                    };
                    
                    comboBox.SetBinding(Selector.SelectedValueProperty, selectedItemBinding);

                    //Binding ItemsSource
                    var itemsSourceBinding = new Binding
                    {
                        Source = mainWindowViewModel.AuthorsCollectionViewSource
                    };
                    // Binding Source to a CollectionViewSource makes WPF use its View as the
                    // items, so sorting or filtering applied to that source shows up in this box.
                    comboBox.SetBinding(ItemsControl.ItemsSourceProperty, itemsSourceBinding);
                    
                    //Binding CommitSelectionCommand
                    comboBox.SetBinding(ComboBoxBehaviors.CommitSelectionCommandProperty, new Binding("AuthorChanged"));

                    // Commit on blur is left on, Enter moves focus and the scrolling behavior is
                    // enabled. The document type and location cases repeat these same three
                    // settings.
                    ComboBoxBehaviors.SetSuppressCommitOnBlur(comboBox, false);
                    ComboBoxBehaviors.SetEnterKeyMovesFocus(comboBox, true);
                    ComboBoxBehaviors.SetIsScrollingHackEnabled(comboBox, true);
                    break;
                }
                case HeaderFieldProperty.DocumentType:
                {
                    // Same pattern as the author case, with Title as the shown text,
                    // DocumentTypesCollectionViewSource as the items and DocumentTypeChanged as
                    // the commit command.
                    comboBox.SelectedValuePath = "Id";
                    comboBox.DisplayMemberPath = "Title";
                    comboBox.IsSynchronizedWithCurrentItem = false;

                    //Binding SelectedValue to CurrentJob.DocumentType
                    var selectedItemBinding = new Binding("CurrentJob.DocumentType")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay
                    };
                    comboBox.SetBinding(Selector.SelectedValueProperty, selectedItemBinding);

                    //Binding ItemsSource
                    var itemsSourceBinding = new Binding
                    {
                        Source = mainWindowViewModel.DocumentTypesCollectionViewSource
                    };
                    comboBox.SetBinding(ItemsControl.ItemsSourceProperty, itemsSourceBinding);
                    
                    //Binding CommitSelectionCommand
                    comboBox.SetBinding(ComboBoxBehaviors.CommitSelectionCommandProperty, new Binding("DocumentTypeChanged"));

                    ComboBoxBehaviors.SetSuppressCommitOnBlur(comboBox, false);
                    ComboBoxBehaviors.SetEnterKeyMovesFocus(comboBox, true);
                    ComboBoxBehaviors.SetIsScrollingHackEnabled(comboBox, true);
                    break;
                }
                case HeaderFieldProperty.Location:
                {
                    // Location and patient letter both show the Name member, while author shows
                    // DisplayName and document type shows Title.
                    comboBox.SelectedValuePath = "Id";
                    comboBox.DisplayMemberPath = "Name";
                    comboBox.IsSynchronizedWithCurrentItem = false;

                    //Binding SelectedValue to CurrentJob.Location
                    var selectedItemBinding = new Binding("CurrentJob.Location")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay
                    };
                    comboBox.SetBinding(Selector.SelectedValueProperty, selectedItemBinding);

                    //Binding ItemsSource
                    var itemsSourceBinding = new Binding
                    {
                        Source = mainWindowViewModel.LocationsCollectionViewSource
                    };
                    comboBox.SetBinding(ItemsControl.ItemsSourceProperty, itemsSourceBinding);
                    
                    //Binding CommitSelectionCommand
                    comboBox.SetBinding(ComboBoxBehaviors.CommitSelectionCommandProperty, new Binding("LocationChanged"));

                    ComboBoxBehaviors.SetSuppressCommitOnBlur(comboBox, false);
                    ComboBoxBehaviors.SetEnterKeyMovesFocus(comboBox, true);
                    ComboBoxBehaviors.SetIsScrollingHackEnabled(comboBox, true);
                    break;
                }
                // Patient letter differs from the other three cases: it binds no
                // CommitSelectionCommand and sets no SuppressCommitOnBlur. Only the two-way
                // SelectedValue binding carries the choice to CurrentJob.PatientLetter.
                case HeaderFieldProperty.PatientLetter:
                {
                    comboBox.SelectedValuePath = "Id";
                    comboBox.DisplayMemberPath = "Name";
                    comboBox.IsSynchronizedWithCurrentItem = false;

                    //Binding SelectedValue to CurrentJob.PatientLetter
                    var selectedItemBinding = new Binding("CurrentJob.PatientLetter")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay
                    };
                    comboBox.SetBinding(Selector.SelectedValueProperty, selectedItemBinding);

                    //Binding ItemsSource
                    var itemsSourceBinding = new Binding
                    {
                        Source = mainWindowViewModel.PatientLettersCollectionViewSource
                    };
                    comboBox.SetBinding(ItemsControl.ItemsSourceProperty, itemsSourceBinding);
                    
                    ComboBoxBehaviors.SetEnterKeyMovesFocus(comboBox, true);
                    ComboBoxBehaviors.SetIsScrollingHackEnabled(comboBox, true);
                    break;
                }
                // Any other HeaderFieldProperty returns here, before the read-only and margin
                // settings below are applied.
                default: return null;
            }
            // Read-only state goes through IsReadOnly and also disables the box. The time picker
            // likewise sets IsEnabled.
            comboBox.IsReadOnly = state.IsReadOnly;
            comboBox.IsEnabled = !state.IsReadOnly;
            // Leaves a margin of one unit on every side, the same margin the time control uses.
            comboBox.Margin = new Thickness(1);
            return comboBox;
        }

        /// <summary>
        /// Patient visit fields and patient fields get no combo box from this visitor.
        /// </summary>
        public ComboBox Visit(PatientVisitField field, DemographicControl state)
        {
            return null;
        }

        public ComboBox Visit(PatientField field, DemographicControl state)
        {
            return null;
        }
        #endregion
    }
}
