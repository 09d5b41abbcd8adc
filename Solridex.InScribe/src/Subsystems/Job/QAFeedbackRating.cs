namespace Solridex.InScribe.Subsystems.Job
{
   using System;
   using System.ComponentModel;

   /// <summary>
   /// Identifies a feedback for a single error identified during the QA process.
   /// </summary>
   public class QAFeedbackRating : INotifyPropertyChanged
   {
      #region Fields

      Uri _Id;
      Uri _RatingId;
      Uri _CategoryId;
      string _Notes;
      TimeSpan? _DictationTime;
      string _ErrorMarker;
      /// <summary>
      /// Every Id is this scheme combined with a new GUID string, so identifiers from different
      /// instances do not collide in practice.
      /// </summary>
      readonly Uri baseUri = new Uri("qafeedbackrating:");

      #endregion //Fields

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the QAFeedbackRating class.
      /// </summary>
      public QAFeedbackRating ()
      {
         String id = Guid.NewGuid().ToString();
         Id = new Uri(baseUri, id);
      }

      #endregion //Constructor

      #region Data Resources

      /// <summary>
      /// Gets the unique identifier for this feedback.
      /// </summary>
      public Uri Id
      {
         get { return _Id; }
         set
            {
            // Uri's == compares by value, so assigning an equal but separate Uri raises no
            // PropertyChanged.
            if (_Id == value) return;
            _Id = value;
            OnPropertyChanged("Id");
         }
      }

      /// <summary>
      /// Gets the unique identifier for the rating term that was chosen for this error.
      /// </summary>
      public Uri RatingId
      {
         get { return _RatingId; }
         set
         {
            if (_RatingId == value) return;
            _RatingId = value;
            OnPropertyChanged("RatingId");
         }
      }

      /// <summary>
      /// Gets the unique identifier for the category of the rating term that was chosen for this error.
      /// </summary>
      public Uri CategoryId
      {
         get { return _CategoryId; }
         set
         {
            if (_CategoryId == value) return;
            _CategoryId = value;
            OnPropertyChanged("CategoryId");
         }
      }

      /// <summary>
      /// Gets the user notes attached to this feedback.
      /// </summary>
      public String Notes
      {
         get { return _Notes; }
         set
         {
            if (_Notes == value) return;
            _Notes = value;
            OnPropertyChanged("Notes");
         }
      }

      /// <summary>
      /// Gets the time the QA process spent dictating the line.
      /// </summary>
      public TimeSpan? DictationTime
      {
         get { return _DictationTime; }
         set
         {
            // Lifted nullable comparison: assigning null over null, or the same duration again,
            // raises no event.
            if (_DictationTime == value) return;
            _DictationTime = value;
            OnPropertyChanged("DictationTime");
         }
      }

      /// <summary>
      /// Gets the marker of the error.
      /// </summary>
      public String ErrorMarker
      {
         get { return _ErrorMarker; }
         set
         {
            if (_ErrorMarker == value) return;
            _ErrorMarker = value;
            OnPropertyChanged("ErrorMarker");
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
         // Copied to a local so a handler unsubscribed between the null check and the call cannot
         // cause a NullReferenceException.
         PropertyChangedEventHandler eventHandler = PropertyChanged;
         if (eventHandler != null)
            eventHandler(this, new PropertyChangedEventArgs(propertyName));
      }

      #endregion

      /// <summary>
      /// Returns a copy of this QaFeedback
      /// </summary>
      /// <returns>A new QaFeedback instance which is not referenced in the local data.</returns>
      public QAFeedbackRating Clone()
      {
         // The constructor already assigns an Id, which is replaced below, so the clone never
         // shares the source's Id. A new clone has no subscribers, so these setters raise nothing
         // observable.
         QAFeedbackRating clone = new QAFeedbackRating ();
         //...create a unique identifier.
         String id = Guid.NewGuid().ToString();
         clone.Id = new Uri(baseUri, id);
         // Uri and string instances are immutable, so sharing these references lets neither copy
         // alter the other.
         clone.RatingId = RatingId;
         clone.CategoryId = CategoryId;
         clone.Notes = Notes;
         clone.DictationTime = DictationTime;
         clone.ErrorMarker = ErrorMarker;

         return clone;
      }

     }
}
