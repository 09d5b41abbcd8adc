/*
 * TimeControl edits a time of day as three bound parts: a 12-hour Hours value, Minutes, and an
 * AM/PM choice from AMPMList. The parts are kept in step with a TimeSpan Value. A change to any
 * part goes through OnPropertyChanged to SetValue, which builds a 24-hour Value. A change to Value
 * goes to SetTimeComponents, which splits it back into parts and updates ValueText. Setters inside
 * these paths re-enter OnPropertyChanged, so assignment order decides which passes happen in
 * between. Digit text boxes filter keys in txt_PreviewKeyDown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.Controls
{
   public partial class TimeControl : UserControl
   {
      /// <summary>
      /// Holds Value formatted by TimeSpan.ToString, for example 13:30:00, or null when Value is
      /// null.
      /// </summary>
      public static readonly DependencyProperty ValueTextProperty =
         DependencyProperty.Register("ValueText", typeof(string), typeof(TimeControl), null);

      public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register("Value", typeof(TimeSpan?), typeof(TimeControl), null);

      /// <summary>
      /// Holds the 12-hour figure; on assignment 0 and 13 to 23 are converted to 12-hour form, and
      /// values outside 0 to 23 are rejected.
      /// </summary>
      public static readonly DependencyProperty HoursProperty =
         DependencyProperty.Register("Hours", typeof(int?), typeof(TimeControl), null);

      public static readonly DependencyProperty MinutesProperty =
         DependencyProperty.Register("Minutes", typeof(int?), typeof(TimeControl), null);

      public static readonly DependencyProperty SelectedAMPMProperty =
         DependencyProperty.Register("SelectedAMPM", typeof(string), typeof(TimeControl), null);

      public static readonly DependencyProperty AMPMListProperty =
         DependencyProperty.Register("AMPMList", typeof(IEnumerable<string>), typeof(TimeControl), null);


      //We set our list of valid values, and then we expose that as a collection for UI binding
      public TimeControl()
      {
         this.InitializeComponent();

         List<string> amPMList = new List<string>();
         amPMList.Add("AM");
         amPMList.Add("PM");

         // Assigning the list makes OnPropertyChanged select its first entry, so AM is chosen by
         // default.
         this.AMPMList = amPMList;
      }

      protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
      {
         base.OnPropertyChanged(e);

         if (e.Property == HoursProperty)
         {
            int? newValue = (int?)e.NewValue;
            int? oldValue = (int?)e.OldValue;

            //if either value is null, then we need to set the display to null
            if (newValue.HasValue)
            {
               // An out-of-range value is undone by putting back the previous value. That
               // assignment re-enters this method with a valid value or null and recomposes Value.
               if (newValue.Value < 0 || newValue.Value > 23)
               {
                  //if we're out of bounds, then don't change the value
                  this.Hours = oldValue;
                  return;
               }

               // Midnight: 0 becomes 12 AM. Setting Hours re-enters and composes Value with the
               // current AM/PM, and the AM assignment then composes it again as hour 0.
               if (newValue.Value == 0)
               {
                  this.Hours = 12;
                  this.SelectedAMPM = AMPMList.Where(i => i == "AM").FirstOrDefault();
                  return;
               }
               
               // Example: 15 becomes 3, then PM is selected. The pass in between uses the AM/PM
               // chosen before, and the PM assignment then gives an hour of 15 in Value.
               if(newValue.Value > 12)
               {
                  this.Hours = (newValue.Value - 12);
                  this.SelectedAMPM = AMPMList.Where(i => i == "PM").FirstOrDefault();
                  return;
               }
            }

            // Hours 1 to 12, or null, are kept as entered and Value is rebuilt.
            this.SetValue();
         }
         else if (e.Property == MinutesProperty)
         {
            int? newValue = (int?)e.NewValue;
            int? oldValue = (int?)e.OldValue;

            if (newValue.HasValue)
            {
               // Out-of-range minutes are undone the same way as hours.
               if (newValue.Value < 0 || newValue.Value > 59)
               {
                  //if we're out of bounds, then don't change the value
                  this.Minutes = oldValue;
                  return;
               }
            }

            this.SetValue();
         }
         else if (e.Property == SelectedAMPMProperty)
         {
            this.SetValue();
         }
         else if (e.Property == AMPMListProperty)
         {
            // A new list selects its first entry, which in turn rebuilds Value.
            this.SelectedAMPM = AMPMList.FirstOrDefault();
         }
         else if (e.Property == TimeControl.ValueProperty)
         {
             // Splitting Value re-enters this method through each part's setter that actually
             // changes its value, and each such pass rebuilds Value from the parts set so far.
             this.SetTimeComponents();

             if (this.Value.HasValue)
             {
                 this.ValueText = Value.ToString();
             }
             else
             {
                 this.ValueText = null;
             }
         }
      }


      /// <summary>
      /// Based on the values of the udpown and combobox both showing TimeSpan formatted 1:30PM
      /// we need to convert from an int value to a time formatted string
      /// </summary>
      private void SetValue()
      {
         // Both Hours and Minutes must be set; if either is null, Value becomes null. Seconds are
         // always zero.
         if (this.Hours.HasValue && Minutes.HasValue)
         {
            int intHours = this.Hours ?? 0;
            int intMinutes = this.Minutes ?? 0;

            // Any AM/PM other than "AM", null included, is treated as PM. Examples: 12 AM gives
            // hour 0, 12 PM stays 12, 1 PM gives 13.
            if (this.SelectedAMPM == "AM")
            {
               if (intHours == 12)
               {
                  intHours = 0;
               }
            }
            else
            {
               if (intHours != 12)
               {
                  intHours = intHours + 12;
               }
            }

            this.Value = new TimeSpan(intHours, intMinutes, 0);
         }
         else
         {
            this.Value = null;
         }
      }

      private void SetTimeComponents()
      {
         // Only the TimeSpan's Hours and Minutes parts are read, so days and seconds do not appear
         // in the parts. Examples: hour 0 gives 12 AM, 12 gives 12 PM, 18 gives 6 PM.
         if (this.Value.HasValue)
         {
            int intHours = this.Value.Value.Hours;
            int intMinutes = this.Value.Value.Minutes;

            bool isPM = false;

            if (intHours >= 12)
            {
               if (intHours != 12)
               {
                  intHours = intHours - 12;
               }

               isPM = true;
            }
            else if (intHours == 0)
            {
               intHours = 12;
            }

            if (isPM)
            {
               this.SelectedAMPM = this.AMPMList.Where(i => i == "PM").FirstOrDefault();
            }
            else
            {
               this.SelectedAMPM = this.AMPMList.Where(i => i == "AM").FirstOrDefault();
            }


            // AM/PM is assigned before Hours and Minutes, so the last pass rebuilds Value with all
            // three new parts.
            this.Hours = intHours;
            this.Minutes = intMinutes;
         }
         else
         {
            this.Hours = null;
            this.Minutes = null;
         }
      }

      public string ValueText
      {
          get
          {
              return (string)GetValue(ValueTextProperty);
          }
          set
          {
              SetValue(ValueTextProperty, value);
          }
      }

      public TimeSpan? Value
      {
         get
         {
            return (TimeSpan?)GetValue(ValueProperty);
         }
         set
         {
            SetValue(ValueProperty, value);
         }
      }

      public int? Hours
      {
         get
         {
            return (int?)GetValue(HoursProperty);
         }
         set
         {
            SetValue(HoursProperty, value);
         }
      }

      public int? Minutes
      {
         get
         {
            return (int?)GetValue(MinutesProperty);
         }
         set
         {
            SetValue(MinutesProperty, value);
         }
      }

      public string SelectedAMPM
      {
         get
         {
            return (string)GetValue(SelectedAMPMProperty);
         }
         set
         {
            SetValue(SelectedAMPMProperty, value);
         }
      }

      public IEnumerable<string> AMPMList
      {
         get
         {
            return (IEnumerable<string>)GetValue(AMPMListProperty);
         }
         set
         {
            SetValue(AMPMListProperty, value);
         }
      }

      /// <summary>
      /// Source: http://msdn.microsoft.com/en-us/library/ms771596.aspx
      /// </summary>
      private void txt_PreviewKeyDown(object sender, KeyEventArgs e)
      {
         TextBox txtBox = (TextBox)sender;

         // Navigation, editing and digit keys on the main row or keypad pass through. Any other
         // key is marked handled, so the text box does not process it and only digits are typed.
         switch (e.Key)
         {
            case Key.Back:
            case Key.Tab:
            case Key.Left:
            case Key.Right:
            case Key.Up:
            case Key.Down:
            case Key.Delete:
            case Key.D0:
            case Key.NumPad0:
            case Key.D1:
            case Key.NumPad1:
            case Key.D2:
            case Key.NumPad2:
            case Key.D3:
            case Key.NumPad3:
            case Key.D4:
            case Key.NumPad4:
            case Key.D5:
            case Key.NumPad5:
            case Key.D6:
            case Key.NumPad6:
            case Key.D7:
            case Key.NumPad7:
            case Key.D8:
            case Key.NumPad8:
            case Key.D9:
            case Key.NumPad9:
               //Only allow these keys
               break;
            default:
               e.Handled = true;
               break;
         }
      }
   }
}
