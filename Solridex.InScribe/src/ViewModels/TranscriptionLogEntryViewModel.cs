/*
 * Represents one row of a transcription log, combining line counts, a price, and descriptions of
 * the document, author, location and patient. Unlike TranscriptionViewModel, which holds nested
 * view models, every descriptive field here is a plain string stored as given. Each setter raises
 * PropertyChanged only when the new value differs from the old one, and no property is derived
 * from another.
 */
#region using directives

using System;
using System.ComponentModel;

#endregion using directives

namespace Solridex.InScribe.ViewModels
{
  public class TranscriptionLogEntryViewModel : INotifyPropertyChanged
  {
    #region property changed events

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // The copy to a local makes sure the delegate that was tested is the one invoked.
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion property changed events

    #region public properties

    /// <summary>
    /// Lines, QTLines and ShadowScribeLines are independent counts; the class does not require one
    /// to be part of another or compute any total.
    /// </summary>
    private int _Lines;
    public int Lines
    {
      get
      {
        return _Lines;
      }
      set
      {
        if (_Lines != value)
        {
          _Lines = value;

          OnPropertyChanged("Lines");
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

    private int _ShadowScribeLines;
    public int ShadowScribeLines
    {
      get
      {
        return _ShadowScribeLines;
      }
      set
      {
        if (_ShadowScribeLines != value)
        {
          _ShadowScribeLines = value;

          OnPropertyChanged("ShadowScribeLines");
        }
      }
    }

    /// <summary>
    /// Decimal equality compares numeric value, so replacing 12.5 with 12.50 raises no event, and
    /// the stored value keeps its old scale.
    /// </summary>
    private decimal _DocumentPrice;
    public decimal DocumentPrice
    {
      get
      {
        return _DocumentPrice;
      }
      set
      {
        if (_DocumentPrice != value)
        {
          _DocumentPrice = value;

          OnPropertyChanged("DocumentPrice");
        }
      }
    }

    /// <summary>
    /// Strings compare by content, so assigning an equal string from another source raises nothing.
    /// </summary>
    private string _Author;
    public string Author
    {
      get
      {
        return _Author;
      }
      set
      {
        if (_Author != value)
        {
          _Author = value;

          OnPropertyChanged("Author");
        }
      }
    }

    private string _DocumentType;
    public string DocumentType
    {
      get
      {
        return _DocumentType;
      }
      set
      {
        if (_DocumentType != value)
        {
          _DocumentType = value;

          OnPropertyChanged("DocumentType");
        }
      }
    }

    private string _Location;
    public string Location
    {
      get
      {
        return _Location;
      }
      set
      {
        if (_Location != value)
        {
          _Location = value;

          OnPropertyChanged("Location");
        }
      }
    }

    /// <summary>
    /// PatientId and PatientName are separate strings with no link enforced between them; changing
    /// one leaves the other as it was.
    /// </summary>
    private string _PatientId;
    public string PatientId
    {
      get
      {
        return _PatientId;
      }
      set
      {
        if (_PatientId != value)
        {
          _PatientId = value;

          OnPropertyChanged("PatientId");
        }
      }
    }

    private string _PatientName;
    public string PatientName
    {
      get
      {
        return _PatientName;
      }
      set
      {
        if (_PatientName != value)
        {
          _PatientName = value;

          OnPropertyChanged("PatientName");
        }
      }
    }

    private string _ReceiptCode;
    public string ReceiptCode
    {
      get
      {
        return _ReceiptCode;
      }
      set
      {
        if (_ReceiptCode != value)
        {
          _ReceiptCode = value;

          OnPropertyChanged("ReceiptCode");
        }
      }
    }

    /// <summary>
    /// Starts null, and assigning any number afterwards counts as a change.
    /// </summary>
    private int? _TranscriptionId;
    public int? TranscriptionId
    {
      get
      {
        return _TranscriptionId;
      }
      set
      {
        if (_TranscriptionId != value)
        {
          _TranscriptionId = value;

          OnPropertyChanged("TranscriptionId");
        }
      }
    }

    /// <summary>
    /// Tri-state: null, true and false each compare unequal, so every move between them raises the
    /// event.
    /// </summary>
    private bool? _IsStat;
    public bool? IsStat
    {
      get
      {
        return _IsStat;
      }
      set
      {
        if (_IsStat != value)
        {
          _IsStat = value;

          OnPropertyChanged("IsStat");
        }
      }
    }

    #endregion public properties
  }
}
