/*
 * Groups a training program's id and name with its collection of lessons, raising PropertyChanged
 * when any of the three is replaced.
 */
#region using directives

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;

#endregion using directives

namespace Solridex.InScribe.ViewModels
{
  public class TrainingProgramViewModel : INotifyPropertyChanged
  {
    #region constructor

    #endregion constructor

    #region public properties

    private string _Id;
    public string Id
    {
      get
      {
        return _Id;
      }
      set
      {
        if (_Id != value)
        {
          _Id = value;
          OnPropertyChanged("Id");
        }
      }
    }

    private string _Name;
    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        if (_Name != value)
        {
          _Name = value;
          OnPropertyChanged("Name");
        }
      }
    }

    /// <summary>
    /// Only assigning a different collection instance raises TrainingLessons. Adding, removing or
    /// editing lessons inside the collection is reported by the collection's own CollectionChanged
    /// instead.
    /// </summary>
    private ObservableCollection<TrainingLessonViewModel> _TrainingLessons;
    public ObservableCollection<TrainingLessonViewModel> TrainingLessons
    {
      get
      {
        return _TrainingLessons;
      }
      set
      {
        if (_TrainingLessons != value)
        {
          _TrainingLessons = value;
          OnPropertyChanged("TrainingLessons");
        }
      }
    }

    #endregion public properties

    #region property changed events

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // The local copy keeps the null test and the call on one delegate, even if handlers are
      // removed concurrently.
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion property changed events
  }
}
