/*
 * Holds two tri-state spellcheck options for data binding and raises PropertyChanged only when an
 * assigned value differs from the stored one. Null counts as its own state, so a move from null to
 * false is a change and notifies listeners.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Net.Http;

#endregion using directives

namespace Solridex.InScribe.ViewModels
{
  public class SpellcheckSettingsViewModel : INotifyPropertyChanged
  {
    #region constructor

    #endregion constructor

    #region public properties

    /// <summary>
    /// Starts as null, so a bound view sees neither checked nor unchecked until a value is
    /// assigned.
    /// </summary>
    private bool? _SpellcheckAsYouType;
    public bool? SpellcheckAsYouType
    {
      get
      {
        return _SpellcheckAsYouType;
      }
      set
      {
        if (_SpellcheckAsYouType != value)
        {
          _SpellcheckAsYouType = value;
          OnPropertyChanged("SpellcheckAsYouType");
        }
      }
    }

    private bool? _CapitalizeFirstLetterOfSentence;
    public bool? CapitalizeFirstLetterOfSentence
    {
      get
      {
        return _CapitalizeFirstLetterOfSentence;
      }
      set
      {
        if (_CapitalizeFirstLetterOfSentence != value)
        {
          _CapitalizeFirstLetterOfSentence = value;
          OnPropertyChanged("CapitalizeFirstLetterOfSentence");
        }
      }
    }

    #endregion public properties

    #region property changed events

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // The delegate is copied to a local first, so the delegate that passed the null test is the
      // one invoked, even if a handler is removed on another thread in between.
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion property changed events
  }
}
