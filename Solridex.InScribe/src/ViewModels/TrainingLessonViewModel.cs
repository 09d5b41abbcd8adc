/*
 * Describes one training lesson for a list view and keeps a derived DisplayName in step with its
 * name and topic. When a value changes, its setter stores it and calls OnPropertyChanged. For
 * LessonName or LessonTopic, that method also rebuilds DisplayName, whose own setter raises a
 * second notification. Number, FilePath and IsSelected are stored as given and play no part in the
 * display text.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Net.Http;

#endregion using directives

namespace Solridex.InScribe.ViewModels
{
  public class TrainingLessonViewModel : INotifyPropertyChanged
  {
    #region constructor

    #endregion constructor

    #region public properties

    private string _LessonName;
    public string LessonName
    {
      get
      {
        return _LessonName;
      }
      set
      {
        if (_LessonName != value)
        {
          _LessonName = value;
          OnPropertyChanged("LessonName");
        }
      }
    }

    private string _LessonTopic;
    public string LessonTopic
    {
      get
      {
        return _LessonTopic;
      }
      set
      {
        if (_LessonTopic != value)
        {
          _LessonTopic = value;
          OnPropertyChanged("LessonTopic");
        }
      }
    }

    private int? _Number;
    public int? Number
    {
      get
      {
        return _Number;
      }
      set
      {
        if (_Number != value)
        {
          _Number = value;
          OnPropertyChanged("Number");
        }
      }
    }

    private string _FilePath;
    public string FilePath
    {
      get
      {
        return _FilePath;
      }
      set
      {
        if (_FilePath != value)
        {
          _FilePath = value;
          OnPropertyChanged("FilePath");
        }
      }
    }

    /// <summary>
    /// Can be assigned directly, but any later change to LessonName or LessonTopic overwrites it.
    /// </summary>
    private string _DisplayName;
    public string DisplayName
    {
      get
      {
        return _DisplayName;
      }
      set
      {
        if (_DisplayName != value)
        {
          _DisplayName = value;
          OnPropertyChanged("DisplayName");
        }
      }
    }

    /// <summary>
    /// A plain bool, so it starts false and has no unset state.
    /// </summary>
    private bool _IsSelected;
    public bool IsSelected
    {
      get
      {
        return _IsSelected;
      }
      set
      {
        if (_IsSelected != value)
        {
          _IsSelected = value;
          OnPropertyChanged("IsSelected");
        }
      }
    }

    #endregion public properties

    #region property changed events

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }

      // This runs after the handlers for the name or topic event, so those handlers still read the
      // old DisplayName. Setting DisplayName here re-enters this method with a name that fails
      // this test, so it does not loop.
      if (propertyName == "LessonName" || propertyName == "LessonTopic")
      {
        if (LessonName == null)
        {
          DisplayName = LessonTopic;
        }
        else if (LessonTopic == null)
        {
          DisplayName = LessonName;
        }
        else
        {
          // With LessonName "Lesson 3" and LessonTopic "Anatomy" this gives "Lesson 3 Anatomy";
          // when both are null, the first branch sets DisplayName to null.
          DisplayName = String.Format("{0} {1}", LessonName, LessonTopic);
        }
      }
    }

    #endregion property changed events
  }
}
