/*
 * CustomDatePicker keeps a DatePicker's selection inside optional MinimumDate and MaximumDate
 * bounds. Each bound is also copied to the display range. Whenever a bound or the selection
 * changes, OnPropertyChanged clamps the selection. When keyboard focus leaves the control, the
 * typed text is parsed with the current culture and the result is written to SelectedDate, which
 * then goes through the same clamping. Exceptions in both paths are written to a TraceSource named
 * after the runtime type. DataContextSpy is a Freezable whose DataContext is bound to the data
 * context of its surroundings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Input;

namespace Solridex.InScribe.Controls
{
    public class CustomDatePicker : DatePicker
    {
        private TraceSource traceSource = null;

        public CustomDatePicker() : base()
        {
            // Instantiate the TraceSource (for tracing events)
            traceSource = new TraceSource(this.GetType().FullName);

            // The focus handler is the only place where typed text becomes SelectedDate; opening
            // the calendar does not change the selection.
            this.CalendarOpened += new RoutedEventHandler(date_CalendarOpened);
            this.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(CustomDatePicker_LostKeyboardFocus);
        }

        #region Public Properties
        /// <summary>
        /// Null means no upper bound; a change to it sets DisplayDateEnd and re-clamps the current
        /// selection in OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty MaximumDateProperty =
            DependencyProperty.Register("MaximumDate", typeof(DateTime?), typeof(CustomDatePicker), new PropertyMetadata(null));

        /// <summary>
        /// Null means no lower bound; a change to it sets DisplayDateStart and also re-clamps the
        /// current selection.
        /// </summary>
        public static readonly DependencyProperty MinimumDateProperty =
            DependencyProperty.Register("MinimumDate", typeof(DateTime?), typeof(CustomDatePicker), new PropertyMetadata(null));

        public DateTime? MaximumDate
        {
            get { 
                return (DateTime?)GetValue(MaximumDateProperty); 
            }
            set 
            { 
                SetValue(MaximumDateProperty, value); 
            }
        }
        
        public DateTime? MinimumDate
        {
            get { 
                return (DateTime?)GetValue(MinimumDateProperty); 
            }
            set 
            { 
                SetValue(MinimumDateProperty, value); 
            }
        }
        #endregion

        
        #region Protected Methods
       
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

           try
            {
               // Bound changes fall through to the clamping below, so narrowing a bound also pulls
               // an existing selection inside it; any other property leaves at the final else.
               if(e.Property == CustomDatePicker.MinimumDateProperty)
                {
                    this.DisplayDateStart = this.MinimumDate;
                }
               else if(e.Property == CustomDatePicker.MaximumDateProperty)
                {
                    this.DisplayDateEnd = this.MaximumDate;
                }
               else if(e.Property == DatePicker.SelectedDateProperty)
                {

                }
               else
                {
                    return;
                }

               if (this.SelectedDate.HasValue == false)
               {
                   return;
               }

               if (this.MinimumDate.HasValue)
               {
                   // A selection three days before MinimumDate is replaced by MinimumDate itself.
                   // That assignment raises a SelectedDate change again, and the re-entrant pass
                   // finds the value in range and runs the maximum check, so this pass returns.
                   if (this.SelectedDate.Value < this.MinimumDate.Value)
                   {
                       this.SelectedDate = this.MinimumDate.Value;
                       return;
                   }
               }

               if (this.MaximumDate.HasValue)
               {
                   if (this.SelectedDate.Value > this.MaximumDate.Value)
                   {
                       this.SelectedDate = this.MaximumDate.Value;
                   }
               }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the property change that caused it
                // still completes.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CustomDatePicker_OnPropertyChanged: {0}", ex);
            }
        }
      
        #endregion

        #region Event Handlers

        private void date_CalendarOpened(object sender, RoutedEventArgs e)
        {
            // With no selection, today is assigned and then cleared again, so the selection is
            // still empty after the calendar opens; the brief value still passes through
            // OnPropertyChanged.
            if (!SelectedDate.HasValue)
            {
                SelectedDate = DateTime.Today;
                SelectedDate = null;
            }
        }


        private static DateTime? ConvertTextToDate(string dateString, DatePickerFormat datePickerFormat)
        {
            //if we don't have a date we don't need to do anything
            if (string.IsNullOrWhiteSpace(dateString))
            {
                return null;
            }

            // "d" is the culture's short date pattern and "D" the long one, following
            // SelectedDateFormat. Exact parsing is tried first, then the culture's general
            // parsing, and text that neither accepts yields null.
            string format = (datePickerFormat == DatePickerFormat.Short) ? "d" : "D";

            //Try to parse our input to a valid date
            DateTime dateProcessedSuccess;
            if (DateTime.TryParseExact(dateString, format, CultureInfo.CurrentCulture, DateTimeStyles.None, out dateProcessedSuccess))
            {
                return dateProcessedSuccess;
            }
           else if (DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out dateProcessedSuccess))
            {
                return dateProcessedSuccess;
            }

            return null;
        }

        /// <summary>
        /// Leaving the control replaces the selection with whatever the text parses to, so blank or
        /// unparsable text clears SelectedDate.
        /// </summary>
        private void CustomDatePicker_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {

                //Based on the user input change our date, if anything
                this.SelectedDate = ConvertTextToDate(Text, this.SelectedDateFormat);

            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CustomDatePicker_LostKeyboardFocus: {0}", ex);
            }
        }
        #endregion
    }


    /// <summary>
    /// Allows you to get DataContext values that are passed by other controls
    /// </summary>
    public class DataContextSpy : Freezable
    {
        /// <summary>
        /// AddOwner makes this type another owner of FrameworkElement's DataContext property rather
        /// than registering a new one.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty = FrameworkElement.DataContextProperty.AddOwner(typeof(DataContextSpy));
        
        public DataContextSpy()
        {
            // A Binding with no path and no source takes the data context the spy inherits from
            // the element that holds it, so DataContext follows that element's DataContext.
            BindingOperations.SetBinding(this, DataContextProperty, new Binding());
        }

        public object DataContext
        {
            get { return GetValue(DataContextProperty); }
            set { SetValue(DataContextProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            // Freezable needs this factory to make copies; each copy sets up its own binding in
            // the constructor.
            return new DataContextSpy();
        }
    }
}
