namespace Solridex.InScribe.Subsystems.Job
{
   using System;
   using System.ComponentModel;

   /// <summary>
   /// Identifies the person who edited a work item.
   /// </summary>
   public class WorkItemLogEntry : INotifyPropertyChanged
   {
      #region Fields

      /// <summary>
      /// Defaults are 0 and null until set; assigning 0 to a new entry raises no PropertyChanged.
      /// </summary>
      int _UserId;
      string _UserName;

      #endregion //Fields

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the WorkItemLogEntry class.
      /// </summary>
      public WorkItemLogEntry ()
      {
      }

      #endregion //Constructor

      #region Data Resources

      /// <summary>
      /// Gets the unique numeric identifier for the person who edited this work item.
      /// </summary>
      public int UserId
      {
         get { return _UserId; }
         set
            {
            if (_UserId == value) return;
            _UserId = value;
            OnPropertyChanged("UserId");
         }
      }

      /// <summary>
      /// Gets the name for the person who edited this work item.
      /// </summary>
      public String UserName
      {
         get { return _UserName; }
         set
         {
            // String == compares ordinally and case-sensitively, so a change of case alone raises
            // the event.
            if (_UserName == value) return;
            _UserName = value;
            OnPropertyChanged("UserName");
         }
      }

      #endregion //Data Resources

      #region INotifyPropertyChanged

      /// <summary>
      /// Occurs when a property value changes.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Raises the PropertyChanged event.
      /// </summary>
      /// <param name="propertyName"></param>
      void OnPropertyChanged(String propertyName)
      {
         // The local copy keeps the null check and the call on the same delegate if a handler
         // unsubscribes on another thread.
         PropertyChangedEventHandler eventHandler = PropertyChanged;
         if (eventHandler != null)
            eventHandler(this, new PropertyChangedEventArgs(propertyName));
      }

      #endregion
      }
}
