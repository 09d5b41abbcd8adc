/*
 * Builds the search window's controls at run time from a SearchingConfiguration.
 * ApplySearchConfiguration sets the title and then fills three areas in turn: an editable criteria
 * grid, with a view model for each criterion appended to viewModel.Criteria; a read-only strip
 * whose values come from the job; and the result columns, which bind to FieldValues by field tag.
 * IncludeCheckBoxes switches the grid between checkbox selection, where Space runs ToggleChecked,
 * and double-click to apply. The window's DataContext is expected to expose SearchCommand,
 * ToggleChecked and ApplyResult. The focus helpers move focus to a result row or to the first
 * focusable criterion control.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Solridex.InScribe.Controls;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.WpfPatterns;


namespace Solridex.InScribe.Windows.ArtifactSearch
{
    public partial class ArtifactSearchWindow : Window
    {
        public ArtifactSearchWindow()
        {
            InitializeComponent();
        }

        public void ApplySearchConfiguration(ArtifactSearchViewModel viewModel, Job job, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            // A null label gives the plain title "Search". A label such as "Invoice" gives
            // "Invoice Search".
            string searchTargetLabel = Main.MainWindow.GetSearchTargetLabel(searchConfiguration.Target, clientLabels, localizedStrings);
            if (searchTargetLabel == null)
                {
                    Title = "Search";
                }
                else
                {
                    Title = $"{searchTargetLabel} Search";
                }

            // PopulateDataGridColumns clears every grid column, so IncludeCheckBoxes has to run
            // after this method, or its checkbox column is removed.
            PopulateCriteriaControls(viewModel, searchConfiguration, clientLabels, localizedStrings);
            PopulateReadOnlyCriteriaControls(viewModel, job, searchConfiguration, clientLabels, localizedStrings);
            PopulateDataGridColumns(viewModel, searchConfiguration, clientLabels, localizedStrings);
        }

        /// <summary>
        /// Lays out the editable criteria in two label/control column pairs, filling the left pair
        /// from top to bottom before the right. Example: with 5 criteria there are 3 rows. Criteria
        /// 0 to 2 go to columns 0/1 on rows 0 to 2, and criteria 3 and 4 go to columns 2/3 on rows
        /// 0 and 1.
        /// </summary>
        private void PopulateCriteriaControls(ArtifactSearchViewModel viewModel, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            // With no Criteria collection, the grid is left exactly as it was and no criterion
            // view models are added.
            if (searchConfiguration.Criteria is null)
            {
                return;
            }

            var visitor = new Visitors.InScribeLabelFieldVisitor(clientLabels, localizedStrings);

            gridCriteriaControls.Children.Clear();
            gridCriteriaControls.RowDefinitions.Clear();
            gridCriteriaControls.ColumnDefinitions.Clear();

            // Auto width for each label and star width for each input, so the two inputs share the
            // spare width equally.
            gridCriteriaControls.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            gridCriteriaControls.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            gridCriteriaControls.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            gridCriteriaControls.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            int i = 0;
            int j = 0;
            // (Count + 1) / 2 is half the count rounded up: 5 gives 3, 4 gives 2, and 0 gives 0,
            // so no rows are added.
            int rows = (searchConfiguration.Criteria.Count + 1) / 2;

            foreach (var _ in Enumerable.Range(0, rows))
            {
                gridCriteriaControls.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            }

            foreach (var criterion in searchConfiguration.Criteria)
            {
                ArtifactSearchCriterionViewModel viewModelCriterion;

                // we map what is basically the criterion's Field's type to the type of field we want to also use for our fields
                // for now that is always InScribeLabelField since it has Label/DisplayForm support in it
                var label = criterion.Field.ApplyVisitor(visitor, criterion.Label); // this represents the contents of what we're going to display on the screen to the end user IE "This is a search label that the user can see, this tells the user what they are meant to input into the control that is next to this control"

                var uiLabel = new Label()
                {
                    Content = label,
                    Padding = new Thickness(5, 5, 5, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right
                };

                UIElement uiCriterion;

                // Each branch creates an input control and its own criterion view model, and uses
                // that view model as the control's DataContext. The value binding is therefore
                // relative to the criterion and not to the window.
                switch (criterion.Type)
                {
                    // text criterion
                    case FieldDataType.Text:
                        var textBox = new TextBox()
                        {
                            Padding = new Thickness(3),
                            Margin = new Thickness(0, 5, 0, 0)
                        };

                        var textCriterionViewModel = new ArtifactSearchTextCriterionViewModel(criterion.Field);
                        textBox.DataContext = textCriterionViewModel;
                        // PropertyChanged as the trigger pushes each keystroke into Value at once
                        // instead of waiting for the box to lose focus.
                        var bindTextCriterionValue = new Binding(nameof(textCriterionViewModel.Value)) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
                        BindingOperations.SetBinding(textBox, TextBox.TextProperty, bindTextCriterionValue);

                        // IsValid is recomputed after any property change on the criterion, which
                        // makes any non-empty text valid.
                        textCriterionViewModel.PropertyChanged += (s, e) =>
                        {
                            textCriterionViewModel.IsValid = !string.IsNullOrEmpty(textCriterionViewModel.Value);
                        };

                        viewModelCriterion = textCriterionViewModel;
                        uiCriterion = textBox;

                        break;

                    // Date only criterion (no time field)
                    case FieldDataType.Date:
                        {
                            var datePicker = new CustomDatePicker()
                            {
                                Margin = new Thickness(0, 5, 0, 0)
                            };

                            var dateCriterionViewModel = new ArtifactSearchDateCriterionViewModel(criterion.Field);
                            datePicker.DataContext = dateCriterionViewModel;
                            var bindDateCriterionValue = new Binding(nameof(dateCriterionViewModel.Value)) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
                            BindingOperations.SetBinding(datePicker, CustomDatePicker.SelectedDateProperty, bindDateCriterionValue);

                            // The search command is read once, from whatever DataContext holds
                            // while the picker is being built, and the Return handler below keeps
                            // using that instance.
                            var searchCommand = new Binding("SearchCommand") { Source = DataContext }.GetValue<ICommand>();

                            // PreviewKeyUp tunnels down from the window, so Return reaches this
                            // handler even when the picker's own text box handles the key.
                            datePicker.PreviewKeyUp += (sender, keyEventArgs) =>
                            {
                                if (keyEventArgs.Key == Key.Return && searchCommand.CanExecute(null))
                                {
                                    searchCommand.Execute(null);
                                }
                            };
                            
                            dateCriterionViewModel.PropertyChanged += (s, e) =>
                            {
                                // A date criterion is valid only while a date is selected.
                                dateCriterionViewModel.IsValid = dateCriterionViewModel.Value.HasValue;
                            };

                            viewModelCriterion = dateCriterionViewModel;
                            uiCriterion = datePicker;
                            break;
                        }
                    // Only Text and Date criteria can be edited. Any other type, Moment
                    // included, stops the window from being built.
                    default:
                        throw new InvalidOperationException($"Unsupported search configuration field type: {criterion.Type}");
                }

                // Criterion view models are appended in configuration order, which matches the
                // order the controls are placed in.
                viewModel.Criteria.Add(viewModelCriterion);

                // When the left pair has filled all of its rows, placement moves two columns to
                // the right and starts again at the top row.
                if (i >= rows)
                {
                    j += 2;
                    i = 0;
                }

                // Each label sits in column j and its input in column j + 1, on the same row.
                Grid.SetRow(uiLabel, i);
                Grid.SetColumn(uiLabel, j);
                Grid.SetRow(uiCriterion, i);
                Grid.SetColumn(uiCriterion, 1 + j);
                ++i;

                gridCriteriaControls.Children.Add(uiLabel);
                gridCriteriaControls.Children.Add(uiCriterion);
            }
        }

        /// <summary>
        /// Shows the read-only criteria side by side, each with its label on row 0 and its value on
        /// row 1 below it, one criterion after another from left to right. Each value is read from
        /// the job through PullReadOnlyStringFieldVisitor and shown in a read-only text box.
        /// </summary>
        private void PopulateReadOnlyCriteriaControls(ArtifactSearchViewModel viewModel, Job job, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            // With no ReadOnlyCriteria collection, the strip keeps whatever it already held.
            if (searchConfiguration.ReadOnlyCriteria is null)
            {
                return;
            }

            var visitor = new Visitors.InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            var fieldVisitor = new PullReadOnlyStringFieldVisitor(job);

            gridReadOnlyCriteriaControls.Children.Clear();
            gridReadOnlyCriteriaControls.RowDefinitions.Clear();
            gridReadOnlyCriteriaControls.ColumnDefinitions.Clear();

            //2 row definition, 1 for the label one for the value
            gridReadOnlyCriteriaControls.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            gridReadOnlyCriteriaControls.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });

            int j = 0;

            foreach (var criterion in searchConfiguration.ReadOnlyCriteria)
            {
                // we map what is basically the criterion's Field's type to the type of field we want to also use for our fields
                // for now that is always InScribeLabelField since it has Label/DisplayForm support in it
                var label = criterion.Field.ApplyVisitor(visitor, criterion.Label); // this represents the contents of what we're going to display on the screen to the end user IE "This is a search label that the user can see, this tells the user what they are meant to input into the control that is next to this control"

                var uiLabel = new Label()
                {
                    Content = label,
                    Padding = new Thickness(5, 5, 5, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left
                };

                UIElement uiCriterion;

                // The Text case falls through to default, so every field type, dates included, is
                // shown as the text produced by the field visitor.
                switch (criterion.Type)
                {
                    // text criterion
                    case FieldDataType.Text:
                    default:

                        var textBox = new TextBox()
                        {
                            Padding = new Thickness(3),
                            Margin = new Thickness(5, 5, 5, 0),
                            IsReadOnly = true,
                            Text = criterion.Field.ApplyVisitor(fieldVisitor)
                        };
                        uiCriterion = textBox;

                        break;
                }

                gridReadOnlyCriteriaControls.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });

                // The label and the value share column j and are stacked by row, so advancing j by
                // one moves to the next criterion.
                Grid.SetColumn(uiLabel, j);
                Grid.SetRow(uiLabel, 0);
                gridReadOnlyCriteriaControls.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
                Grid.SetColumn(uiCriterion, j);
                Grid.SetRow(uiCriterion, 1);

                j++;

                gridReadOnlyCriteriaControls.Children.Add(uiLabel);
                gridReadOnlyCriteriaControls.Children.Add(uiCriterion);
            }
        }

        /// <summary>
        /// Rebuilds the result columns. Each column is a read-only text column bound to the row's
        /// FieldValues entry for the field's tag, with a header from the label visitor. The columns
        /// are cleared before the null check, so a missing Columns collection leaves the grid with
        /// no columns.
        /// </summary>
        private void PopulateDataGridColumns(ArtifactSearchViewModel viewModel, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            dataGrid.Columns.Clear();

            var visitor = new Visitors.InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            var tagFieldVisitor = new TagFieldVisitor();

            // As in the main window's panels, a missing Columns collection builds no columns.
            if (searchConfiguration.Columns == null)
            {
                return;
            }

            foreach (var column in searchConfiguration.Columns)
            {
                var dataGridColumn = new DataGridTextColumn();
                dataGridColumn.IsReadOnly = true;

                var fieldName = column.Field.ApplyVisitor(tagFieldVisitor);
                // This is WPF indexer path syntax. A tag of "Ref" gives "FieldValues[Ref]", which
                // reads the Ref entry of each row item's FieldValues.
                string bindingPath = $"FieldValues[{fieldName}]";

                var bindingValue = new Binding(bindingPath);
                // Date and Moment values are turned into text by converters; every other type is
                // shown as bound.
                switch (column.Type)
                {
                    case FieldDataType.Date:
                        bindingValue.Converter = new ValueConverters.DateTimeStringValueConverter();
                        break;

                    case FieldDataType.Moment:
                        bindingValue.Converter = new ValueConverters.DateTimeOffsetStringValueConverter();
                        break;
                }

                dataGridColumn.Binding = bindingValue;
                dataGridColumn.Header = column.Field.ApplyVisitor(visitor, column.Label);

                // The binding path is also stored on the column as its attached Tag text, so each
                // column carries the FieldValues key it shows.
                Solridex.WpfPatterns.AttachedProperties.Tag.SetText(dataGridColumn, bindingPath);

                dataGrid.Columns.Add(dataGridColumn);
            }
        }

        /// <summary>
        /// Passing true turns on checkbox selection: a leading checkbox column is added, and every
        /// row gets a Space key binding when it loads. Passing false makes double-clicking a row
        /// run ApplyResult instead. Both modes add an event setter to the row style.
        /// </summary>
        public void IncludeCheckBoxes(bool includeCheckboxes)
        {
            // style to store setter for 'hide selection border'
            var rowStyle = dataGrid.RowStyle;
            // Setters can only be added to an existing style, so one is created for DataGridRow
            // when the grid has none.
            if (rowStyle == null)
            {
                rowStyle = new Style(typeof(DataGridRow));
                dataGrid.RowStyle = rowStyle;
            }

            if (includeCheckboxes)
            {
                // Each checkbox binds two-way to the row item's IsChecked, and the change is
                // written back as soon as the box is clicked.
                var factoryCheckbox = new FrameworkElementFactory(typeof(CheckBox));

                // checkbox binding
                factoryCheckbox.SetValue(CheckBox.IsCheckedProperty, new Binding("IsChecked")
                {
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                });

                // The checkbox cannot take focus, so keyboard focus stays on the row, where the
                // Space key binding is attached.
                factoryCheckbox.SetValue(FocusableProperty, false);

                // ItemContainerTemplate derives from DataTemplate, which lets it serve as the
                // column's CellTemplate.
                var dataTemplateCheckbox = new ItemContainerTemplate();
                dataTemplateCheckbox.VisualTree = factoryCheckbox;

                var columnTemplate = new DataGridTemplateColumn
                {
                    IsReadOnly = true,
                    CanUserReorder = false,
                    CanUserResize = false,
                    CanUserSort = false,
                    CellTemplate = dataTemplateCheckbox
                };

                // Inserting at index 0 places the checkbox column before the columns already built
                // from the configuration.
                dataGrid.Columns.Insert(0, columnTemplate);
                dataGrid.RowStyle.Setters.Add(new EventSetter(DataGridRow.LoadedEvent, new RoutedEventHandler(DataGridRow_Loaded)));
            }
            else
            {
                dataGrid.RowStyle.Setters.Add(new EventSetter(Control.MouseDoubleClickEvent, new MouseButtonEventHandler(DataGridRow_MouseDoubleClick)));
            }
        }

        public void RestoreDataGridSettings(DataGridSettings dataGridSettings)
        {
            dataGrid.RestoreDataGridSettings(dataGridSettings);
        }

        public void StoreDataGridSettings(DataGridSettings dataGridSettings)
        {
            dataGrid.StoreDataGridSettings(dataGridSettings);
        }

        /// <summary>
        /// Adds a Space key binding to each row as it loads. Its Command is bound to ToggleChecked
        /// on the window's DataContext, not on the row, and no CommandParameter is set, so the
        /// command receives no row argument.
        /// </summary>
        private void DataGridRow_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is DataGridRow row))
                return;

            var keyBindingSpaceToggle = new KeyBinding
            {
                Key = Key.Space
            };

            var viewmodelBindingSpace = new Binding("ToggleChecked")
            {
                Source = DataContext
            };

            BindingOperations.SetBinding(keyBindingSpaceToggle, KeyBinding.CommandProperty, viewmodelBindingSpace);

            row.InputBindings.Add(keyBindingSpaceToggle);
        }

        /// <summary>
        /// Flips IsChecked on the row's item, which it expects to be an ArtifactSearchRowViewModel.
        /// </summary>
        private void ToggleIsChecked(DataGridRow row)
        {
            var viewModel = row.DataContext as ArtifactSearchRowViewModel;
            viewModel.IsChecked = !viewModel.IsChecked;
        }

        /// <summary>
        /// ApplyResult is looked up on the window's DataContext at every double-click. It runs only
        /// when it exists and can execute. Any exception from the lookup or the call is swallowed,
        /// so a failed apply leaves the window as it is.
        /// </summary>
        private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var applyResultCommand = new Binding("ApplyResult") { Source = DataContext }.GetValue<ICommand>();

                if (applyResultCommand != null && applyResultCommand.CanExecute(null))
                {
                    applyResultCommand.Execute(null);
                }
            }
            catch (Exception)
            {
                //Do not throw exception, as we can't do anything with this
            }
        }

        /// <summary>
        /// Sets focus to the selelected search result in the data grid if there is one,
        /// otherwise sets focus to the first item in the data grid.
        /// </summary>
        public async Task SetFocusToSearchResultsAsync(ArtifactSearchViewModel viewModel)
        {
            if (viewModel.SelectedResult != null)
            {
                await dataGrid.SetFocusToItemAsync(viewModel.SelectedResult);
            }
            else
            {
                await dataGrid.SetFocusToFirstItemAsync();
            }
        }

        /// <summary>
        /// Sets the default focus to the grid if the grid has rows, if the grid does not have rows
        /// this method attempts to set focus to the first focusable search control.
        /// </summary>
        public async Task SetDefaultFocusAsync(ArtifactSearchViewModel viewModel)
        {
            // A null or empty result list sends focus to the criteria instead. Labels are not
            // focusable by default in WPF, so the first focusable element found is normally an
            // input control. If none is found, focus does not change.
            if (viewModel.Results is null || viewModel.Results.Count == 0)
            {
                var controls = gridCriteriaControls.GetVisualChildrenOfType<UIElement>();

                if (controls is null)
                    return;

                var control = controls.FirstOrDefault(i => i.Focusable);
                control?.Focus();
            }
            else
            {
                // When results exist, focus goes to the selected result if there is one, otherwise
                // to the first row.
                await SetFocusToSearchResultsAsync(viewModel);
            }
        }
    }
}
