using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;


namespace Solridex.WpfPatterns.AttachedProperties
{
    // Attached dependency properties that add a commandable row click and a
    // selection workaround to a DataGrid.
    public class DataGridBehaviors
    {
        // Identifies a sub-object that holds behavorial, but not dependent, data.
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached(
            "BehaviorData",
            typeof(DataGridBehaviorData),
            typeof(DataGridBehaviors),
            null
            );


        // The Attached "RowClick" dependency property, exposes a commandable 'click'
        // event for rows in the collection.
        public static readonly DependencyProperty RowClickProperty =
            DependencyProperty.RegisterAttached(
            "RowClick",
            typeof(ICommand), 
            typeof( DataGridBehaviors ),
            new FrameworkPropertyMetadata(
                null
              , FrameworkPropertyMetadataOptions.None
              , (DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                {
                    DataGrid           dataGrid = (DataGrid)d;
                    // One subscription per DataGrid holds the gesture state shared by every row.
                    DataGridBehaviorData behav = GetSubscription( dataGrid );
                    // The flag prevents adding the row setters twice when the RowClick command is
                    // replaced.
                    if( behav.IsUsingRowClickBehavior is false )
                    {
                        // The grid gets a row style of its own, based on the one it has: a style
                        // in use is sealed, and one shared with other grids would hand their rows
                        // this grid's handlers.
                        Style  rowstyle = new Style( typeof(DataGridRow), dataGrid.RowStyle );

                        SetterBaseCollection setters = rowstyle.Setters;

                        // Down, move and up together form a click gesture; the handlers live on
                        // the subscription so they can reach the grid's command.
                        setters.Add( new EventSetter(
                            UIElement.PreviewMouseLeftButtonDownEvent
                          , new MouseButtonEventHandler( behav.DataGridRow_PreviewMouseLeftButtonDown ) ) );

                        setters.Add( new EventSetter(
                            UIElement.PreviewMouseMoveEvent
                          , new MouseEventHandler( behav.DataGridRow_PreviewMouseMove ) ) );

                        setters.Add( new EventSetter(
                            UIElement.PreviewMouseLeftButtonUpEvent
                          , new MouseButtonEventHandler( behav.DataGridRow_PreviewMouseLeftButtonUp ) ) );

                        dataGrid.RowStyle = rowstyle;
                        behav.IsUsingRowClickBehavior = true;
                    }
                }
            )
        );


        // Identifies the IsSelectionHackEnabled attached property
        // causing this behavior to be locked into the dependency property
        // system.
        public static readonly DependencyProperty IsSelectionHackEnabledProperty = 
            DependencyProperty.RegisterAttached(
                "IsSelectionHackEnabled"
              , typeof(bool)
              , typeof( DataGridBehaviors ) 
              , new FrameworkPropertyMetadata(
                  false
                , FrameworkPropertyMetadataOptions.None
                , (DependencyObject d, DependencyPropertyChangedEventArgs e) => {
                    DataGrid dataGrid = (DataGrid)d;
                    DataGridBehaviorData data = GetSubscription( dataGrid );

                    bool newValue = (bool) e.NewValue;
                    bool oldValue = (bool) e.OldValue;

                    // The setter is added on the first false-to-true change only; turning the
                    // property off removes nothing, so turning it on again has nothing to add.
                    if( newValue && newValue != oldValue && data.IsUsingSelectionHack is false )
                    {
                        // As with the row style, the grid gets a cell style of its own, based on
                        // the one it has.
                        Style cellstyle = new Style( typeof(DataGridCell), dataGrid.CellStyle );

                        SetterBaseCollection setters = cellstyle.Setters;
                        setters.Add( new EventSetter( 
                            UIElement.PreviewMouseLeftButtonDownEvent
                          , new MouseButtonEventHandler( DataGridCell_PreviewMouseLeftButtonDownEvent ) ) );
                        dataGrid.CellStyle = cellstyle;
                        data.IsUsingSelectionHack = true;
                    }
                    else if( newValue != oldValue )
                    {
                    }
                }));

        // We need to manually update the selection for the DataGrid
        // because Preview mouse down is ignore if IsFocused is not true,
        // and presumably this is because of how prevent stealing focus is implemented.
        // Eitherway, this is the best workaround so far.
        //
        // Note. close coupling, but fine due to the document standing for
        // internal/private usage only.
        private static void DataGridCell_PreviewMouseLeftButtonDownEvent(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            // Cells in edit mode are left alone so clicks inside editors behave normally.
            if( cell.IsEditing is false )
            {
                DataGridRow row;
                // Walks up the visual tree from the cell until the containing row is found.
                for( DependencyObject parent = cell; parent is not null; parent = VisualTreeHelper.GetParent(parent) )
                {
                    row = parent as DataGridRow;
                    if( row is not null )
                    {
                        row.IsSelected = true;
                        break;
                    }
                }

                // Focus is forced so keyboard navigation follows the selected row.
                if( cell.IsFocused is false )
                {
                    cell.Focus();
                }
            }
        }

        // Changes the attached sub-behavorial DependencyObject.
        private static void SetBehaviorData(DataGrid element, DataGridBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        // Gets the attached sub-behavorial dependency object.
        private static DataGridBehaviorData GetBehaviorData(DataGrid element)
        {
            return (DataGridBehaviorData) element.GetValue(BehaviorDataProperty);
        }


        // Gets a subscription object, allocating one if necessary.
        private static DataGridBehaviorData GetSubscription(DataGrid dataGrid)
        {
            DataGridBehaviorData data = GetBehaviorData(dataGrid);
            if( data != null )
            {
                return data;
            }
            else
            {
                data          = new DataGridBehaviorData();
                // The grid reference lets row handlers read the RowClick command from it.
                data.dataGrid = dataGrid;

                SetBehaviorData(dataGrid, data);

                return data;
            }
        }

        // Gets the command executed when a row is clicked.
        public static ICommand GetRowClick(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(RowClickProperty);
        }

        // Sets the command executed when a row is clicked.
        public static void SetRowClick( DependencyObject obj, ICommand value)
        {
            obj.SetValue(RowClickProperty, value);
        }

        /// <summary>
        /// Gets whether the cell selection workaround is enabled.
        /// </summary>
        public static bool GetIsSelectionHackEnabled( DependencyObject obj )
        {
            return (bool)obj.GetValue( IsSelectionHackEnabledProperty ); 
        }

        /// <summary>
        /// Setting true adds the cell setter; setting false afterwards keeps it in place.
        /// </summary>
        public static void SetIsSelectionHackEnabled( DependencyObject obj, bool value)
        {
            obj.SetValue( IsSelectionHackEnabledProperty, value );
        }
    }
}
