/*
 * Holds character and line tallies for a transcription, plus the switches that govern how they are
 * counted, for display through data binding. Each property is stored exactly as assigned. The
 * class neither derives one count from another nor checks that the parts add up to a total, so
 * keeping TotalCharacters consistent with QTCharacters, TemplateQTCharacters, AutoTextCharacters
 * and StandardCharacters is up to the code that sets them. A change raises PropertyChanged for
 * that property alone.
 */
#region using directives

using System;

using System.Windows;
using System.ComponentModel;
using System.Net.Http;

#endregion using directives

namespace Solridex.InScribe.ViewModels
{
  public class TranscriptionCountsViewModel : INotifyPropertyChanged
  {
    #region property changed events

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // Handlers run synchronously inside the setter, after the field already holds the new value.
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion property changed events

    #region constructor

    /// <summary>
    /// Calls only Object's constructor, so every field keeps its default: counts start at 0,
    /// CharactersPerLine and UseAAMT start null, and UseQT and UseVisibleCharacters start false.
    /// </summary>
    public TranscriptionCountsViewModel() : base() 
    {
    }

    #endregion constructor

    #region public properties

    /// <summary>
    /// A plain int with no range check, so a negative value is stored and announced like any other.
    /// </summary>
    private int _TotalCharacters;
    public int TotalCharacters 
    {
      get 
      {
        return _TotalCharacters;
      }
      set 
      {
        if (_TotalCharacters != value) 
        {
          _TotalCharacters = value;

          OnPropertyChanged("TotalCharacters");
        }
      }
    }

    private int _QTCharacters;
    public int QTCharacters
    {
      get 
      {
        return _QTCharacters;
      }
      set 
      {
        if (_QTCharacters != value) 
        {
          _QTCharacters = value;

          OnPropertyChanged("QTCharacters");
        }
      }
    }

    private int _TemplateQTCharacters;
    public int TemplateQTCharacters
    {
      get 
      {
        return _TemplateQTCharacters;
      }
      set 
      {
        if (_TemplateQTCharacters != value) 
        {
          _TemplateQTCharacters = value;

          OnPropertyChanged("TemplateQTCharacters");
        }
      }
    }

    private int _AutoTextCharacters;
    public int AutoTextCharacters
    {
      get 
      {
        return _AutoTextCharacters;
      }
      set 
      {
        if (_AutoTextCharacters != value) 
        {
          _AutoTextCharacters = value;

          OnPropertyChanged("AutoTextCharacters");
        }
      }
    }

    private int _StandardCharacters;
    public int StandardCharacters
    {
      get 
      {
        return _StandardCharacters;
      }
      set 
      {
        if (_StandardCharacters != value) 
        {
          _StandardCharacters = value;

          OnPropertyChanged("StandardCharacters");
        }
      }
    }

    /// <summary>
    /// Line counts are independent of the character counts and of CharactersPerLine; nothing here
    /// recalculates lines when those change.
    /// </summary>
    private int _TotalLines;
    public int TotalLines
    {
      get 
      {
        return _TotalLines;
      }
      set 
      {
        if (_TotalLines != value) 
        {
          _TotalLines = value;

          OnPropertyChanged("TotalLines");
        }
      }
    }

    private int _StandardLines;
    public int StandardLines
    {
      get 
      {
        return _StandardLines;
      }
      set 
      {
        if (_StandardLines != value) 
        {
          _StandardLines = value;

          OnPropertyChanged("StandardLines");
        }
      }
    }

    private int _QTLines;
    public int QTLines
    {
      get 
      {
        return _QTLines;
      }
      set 
      {
        if (_QTLines != value) 
        {
          _QTLines = value;

          OnPropertyChanged("QTLines");
        }
      }
    }

    /// <summary>
    /// Nullable, so null is kept apart from 0, and switching between the two raises the event.
    /// </summary>
    private int? _CharactersPerLine;
    public int? CharactersPerLine
    {
      get 
      {
        return _CharactersPerLine;
      }
      set 
      {
        if (_CharactersPerLine != value) 
        {
          _CharactersPerLine = value;

          OnPropertyChanged("CharactersPerLine");
        }
      }
    }

    /// <summary>
    /// Three states: null, true and false each compare unequal to the others, so any move between
    /// them notifies listeners.
    /// </summary>
    private bool? _UseAAMT;
    public bool? UseAAMT
    {
      get 
      {
        return _UseAAMT;
      }
      set 
      {
        if (_UseAAMT != value) 
        {
          _UseAAMT = value;

          OnPropertyChanged("UseAAMT");
        }
      }
    }

    /// <summary>
    /// Unlike UseAAMT this is non-nullable, so it has no unset state and starts false.
    /// </summary>
    private bool _UseQT;
    public bool UseQT
    {
      get 
      {
        return _UseQT;
      }
      set 
      {
        if (_UseQT != value) 
        {
          _UseQT = value;

          OnPropertyChanged("UseQT");
        }
      }
    }

    private bool _UseVisibleCharacters;
    public bool UseVisibleCharacters
    {
      get 
      {
        return _UseVisibleCharacters;
      }
      set 
      {
        if (_UseVisibleCharacters != value) 
        {
          _UseVisibleCharacters = value;

          OnPropertyChanged("UseVisibleCharacters");
        }
      }
    }

    #endregion public properties
  }
}
