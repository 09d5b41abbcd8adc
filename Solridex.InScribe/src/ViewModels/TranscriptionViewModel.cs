/*
 * Holds the details of one transcription for binding: its id, references to author, location,
 * document type and patient view models, dates and flags, five user fields and three addresses.
 * When a new value compares unequal to the old one, its setter stores it and raises
 * PropertyChanged for that property alone. The class links none of its fields, so IsArchived and
 * DateArchived can disagree unless the code that sets them keeps them in step. Edits made inside a
 * referenced view model raise nothing on this object.
 */
#region using directives

using System;
using System.ComponentModel;

using System.Windows;

#endregion using directives
namespace Solridex.InScribe.ViewModels
{
  public class TranscriptionViewModel : INotifyPropertyChanged
  {
    #region property changed events

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // The local copy keeps the null test and the call on one delegate.
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion property changed events

    #region public properties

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
    /// Only replacing the Author reference notifies listeners here; the comparison uses whatever !=
    /// means for AuthorViewModel.
    /// </summary>
    private AuthorViewModel _Author;
    public AuthorViewModel Author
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

    private LocationViewModel _Location;
    public LocationViewModel Location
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

    private DocumentTypeViewModel _DocumentType;
    public DocumentTypeViewModel DocumentType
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

    /// <summary>
    /// DateTimeOffset equality compares the instant, not the offset: replacing 10:00 +00:00 with
    /// 11:00 +01:00 raises no event, and the field keeps the old offset.
    /// </summary>
    private DateTimeOffset? _AppointmentDate;
    public DateTimeOffset? AppointmentDate
    {
      get
      {
        return _AppointmentDate;
      }
      set
      {
        if (_AppointmentDate != value)
        {
          _AppointmentDate = value;

          OnPropertyChanged("AppointmentDate");
        }
      }
    }

    private DateTimeOffset? _DateDictated;
    public DateTimeOffset? DateDictated
    {
      get
      {
        return _DateDictated;
      }
      set
      {
        if (_DateDictated != value)
        {
          _DateDictated = value;

          OnPropertyChanged("DateDictated");
        }
      }
    }

    /// <summary>
    /// Nullable dates start null, and a move from null to a date, or back to null, counts as a
    /// change.
    /// </summary>
    private DateTimeOffset? _DateArchived;
    public DateTimeOffset? DateArchived
    {
      get
      {
        return _DateArchived;
      }
      set
      {
        if (_DateArchived != value)
        {
          _DateArchived = value;

          OnPropertyChanged("DateArchived");
        }
      }
    }

    /// <summary>
    /// Tri-state like IsStat: null, true and false all compare unequal to each other.
    /// </summary>
    private bool? _IsArchived;
    public bool? IsArchived
    {
      get
      {
        return _IsArchived;
      }
      set
      {
        if (_IsArchived != value)
        {
          _IsArchived = value;

          OnPropertyChanged("IsArchived");
        }
      }
    }

    /// <summary>
    /// A different PatientViewModel instance raises Patient; changing fields inside the current one
    /// raises nothing on this object.
    /// </summary>
    private PatientViewModel _Patient;
    public PatientViewModel Patient
    {
      get
      {
        return _Patient;
      }
      set
      {
        if (_Patient != value)
        {
          _Patient = value;

          OnPropertyChanged("Patient");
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

    private string _OrderNumber;
    public string OrderNumber
    {
      get
      {
        return _OrderNumber;
      }
      set
      {
        if (_OrderNumber != value)
        {
          _OrderNumber = value;

          OnPropertyChanged("OrderNumber");
        }
      }
    }

    /// <summary>
    /// The five UserField properties are separate strings with identical change logic, and this
    /// class puts no limit on their length or content.
    /// </summary>
    private string _UserField1;
    public string UserField1
    {
      get
      {
        return _UserField1;
      }
      set
      {
        if (_UserField1 != value)
        {
          _UserField1 = value;

          OnPropertyChanged("UserField1");
        }
      }
    }

    private string _UserField2;
    public string UserField2
    {
      get
      {
        return _UserField2;
      }
      set
      {
        if (_UserField2 != value)
        {
          _UserField2 = value;

          OnPropertyChanged("UserField2");
        }
      }
    }

    private string _UserField3;
    public string UserField3
    {
      get
      {
        return _UserField3;
      }
      set
      {
        if (_UserField3 != value)
        {
          _UserField3 = value;

          OnPropertyChanged("UserField3");
        }
      }
    }

    private string _UserField4;
    public string UserField4
    {
      get
      {
        return _UserField4;
      }
      set
      {
        if (_UserField4 != value)
        {
          _UserField4 = value;

          OnPropertyChanged("UserField4");
        }
      }
    }

    private string _UserField5;
    public string UserField5
    {
      get
      {
        return _UserField5;
      }
      set
      {
        if (_UserField5 != value)
        {
          _UserField5 = value;

          OnPropertyChanged("UserField5");
        }
      }
    }

    /// <summary>
    /// Uri's equality operator compares addresses rather than instances, so assigning a new Uri
    /// built from the same address raises no event.
    /// </summary>
    private Uri _PreviewURL;
    public Uri PreviewURL
    {
      get
      {
        return _PreviewURL;
      }
      set
      {
        if (_PreviewURL != value)
        {
          _PreviewURL = value;

          OnPropertyChanged("PreviewURL");
        }
      }
    }

    private Uri _DocumentVersionFormatURL;
    public Uri DocumentVersionFormatURL
    {
      get
      {
        return _DocumentVersionFormatURL;
      }
      set
      {
        if (_DocumentVersionFormatURL != value)
        {
          _DocumentVersionFormatURL = value;

          OnPropertyChanged("DocumentVersionFormatURL");
        }
      }
    }

    /// <summary>
    /// Null is accepted here and in the other two address properties and counts as a value, so
    /// clearing an address that was set raises the event.
    /// </summary>
    private Uri _ContentVersionFormatURL;
    public Uri ContentVersionFormatURL
    {
      get
      {
        return _ContentVersionFormatURL;
      }
      set
      {
        if (_ContentVersionFormatURL != value)
        {
          _ContentVersionFormatURL = value;

          OnPropertyChanged("ContentVersionFormatURL");
        }
      }
    }

    #endregion public properties
  }
}
