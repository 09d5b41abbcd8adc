/*
 * Per-DataGrid state and row mouse handlers that turn a left press and release on a row into a run
 * of the grid's RowClick command. DataGridBehaviors creates one instance per grid, sets dataGrid,
 * and attaches all three handlers to every row through EventSetters in a row style, so all rows
 * share the flag and the press point. A press arms the gesture, moving more than ten units disarms
 * it, and a release while still armed runs the command.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData
{
    // Data model for the DataGridBehaviors attached dependency property
    internal class DataGridBehaviorData
    {
        public bool IsUsingRowClickBehavior   = false;
        public bool IsUsingSelectionHack      = false;
        /// <summary>
        /// Armed by a left press on a FrameworkElement row. Cleared by a non-left press, by a drift
        /// past ten units, or by a sender that is not a FrameworkElement.
        /// </summary>
        public bool IsRecognizingRowClickGesture = false;
        public DataGrid dataGrid;

        /// <summary>
        /// Press position relative to the pressed row, in device-independent units.
        /// </summary>
        public Point RowClickMouseDownPoint;

        public void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if( e.ChangedButton is not MouseButton.Left )
            {
                IsRecognizingRowClickGesture = false;
            }
            else
            {
                var focusedControl = sender as FrameworkElement;
                if( focusedControl is null )
                {
                    IsRecognizingRowClickGesture = false;
                }
                else
                {
                    IsRecognizingRowClickGesture = true;
                    RowClickMouseDownPoint = e.GetPosition(focusedControl);
                }
            }
        }
        public void DataGridRow_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if( !IsRecognizingRowClickGesture )
            {
                return;
            }

            var focusedControl = sender as FrameworkElement;
            if( focusedControl is null )
            {
                IsRecognizingRowClickGesture = false;
            }
            else
            {
                Point currentPoint = e.GetPosition(focusedControl);
                // Comparing the squared length with 100 avoids a square root. A move of (6, 8)
                // gives 36 + 64 = 100 and keeps the gesture, while (8, 8) gives 128 and drops it.
                Vector deltaVector = Point.Subtract( currentPoint, RowClickMouseDownPoint );

                // Fairly nominal displacement tolerance of 10
                double lengthSquared = deltaVector.LengthSquared; 
                if( lengthSquared > 100)
                {
                    // This just captures the mouse down location. So if it's
                    // moved 10 pixels we discard the pending claim that we are
                    // recognizing a row click event.
                    IsRecognizingRowClickGesture = false;
                }
            }
        }
        public void DataGridRow_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if( !IsRecognizingRowClickGesture )
            {
                return;
            }
            
            var focusedControl = sender as FrameworkElement;
            if( focusedControl is null )
            {
                IsRecognizingRowClickGesture = false;
            }
            else
            {
                // The command is read from the grid, not the row, so one command serves every row;
                // the row's DataContext is passed as the parameter.
                ICommand command = DataGridBehaviors.GetRowClick(dataGrid);
                if( command is not null )
                {
                    object input = focusedControl.DataContext;
                    // A RoutedCommand is executed with the row as its target, so routing starts
                    // from that row.
                    if( command is RoutedCommand rc )
                    {
                        rc.Execute(input, focusedControl);
                    }
                    else
                    {
                        // If some other kind of command is bound,
                        // we just run the command on the data.
                        command.Execute(input);
                    }
                }
            }
        }
    }
}
