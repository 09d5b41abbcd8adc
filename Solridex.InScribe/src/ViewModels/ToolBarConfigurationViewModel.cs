/*
 * Stores five nullable visibility flags for toolbar sections, each in its own field, and announces
 * each change through PropertyChanged. No flag affects another. Nothing here decides what a null
 * flag means, so that is left to whatever binds to or reads these properties.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Net.Http;
using System.Windows;

#endregion using directives

namespace Solridex.InScribe.ViewModels
{
  public class ToolBarConfigurationViewModel : INotifyPropertyChanged
  {
    #region property changed event

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // The event is read into a local before the null test, so the delegate that is called is the
      // same one that was tested, even if subscribers change meanwhile.
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion property changed event

    #region constructor

    #endregion constructor

    #region public properties

    private bool? _ShowEditor;
    public bool? ShowEditor
    {
      get
      {
        return _ShowEditor;
      }
      set
      {
        // The lifted comparison treats null, true and false as three separate values, so each move
        // between them, such as null to true, raises the event; assigning the same value again
        // raises nothing.
        if (_ShowEditor != value)
        {
          _ShowEditor = value;
          OnPropertyChanged("ShowEditor");
        }
      }
    }

    private bool? _ShowDemographics;
    public bool? ShowDemographics
    {
      get
      {
        return _ShowDemographics;
      }
      set
      {
        if (_ShowDemographics != value)
        {
          _ShowDemographics = value;
          OnPropertyChanged("ShowDemographics");
        }
      }
    }

    private bool? _ShowRatings;
    public bool? ShowRatings
    {
      get
      {
        return _ShowRatings;
      }
      set
      {
        if (_ShowRatings != value)
        {
          _ShowRatings = value;
          OnPropertyChanged("ShowRatings");
        }
      }
    }

    private bool? _ShowLists;
    public bool? ShowLists
    {
      get
      {
        return _ShowLists;
      }
      set
      {
        if (_ShowLists != value)
        {
          _ShowLists = value;
          OnPropertyChanged("ShowLists");
        }
      }
    }

    private bool? _ShowStatusBar;
    public bool? ShowStatusBar
    {
      get
      {
        return _ShowStatusBar;
      }
      set
      {
        if (_ShowStatusBar != value)
        {
          _ShowStatusBar = value;
          OnPropertyChanged("ShowStatusBar");
        }
      }
    }

    #endregion public properties
  }
}
