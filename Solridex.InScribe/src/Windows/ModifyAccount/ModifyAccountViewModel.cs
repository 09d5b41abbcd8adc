/*
 * Holds account-editing state. Each setter stores a value only when it differs from the current
 * one and then raises PropertyChanged, so assigning an unchanged value notifies nobody. Editing
 * any of the six name, email or phone fields also clears ModifyAccountErrorMessage unless a
 * modification is in progress, so a stale error goes away once the user changes the input.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.ModifyAccount
{
  public class ModifyAccountViewModel : INotifyPropertyChanged, ICanBeDone
  {
    private string _FirstName;
    public string FirstName
    {
      get { return _FirstName; }
      set
      {
        // Strings compare by value here, so setting the same text again raises no notification and
        // does not clear the error message.
        if (_FirstName != value)
        {
          _FirstName = value;
          OnPropertyChanged(nameof(FirstName));
        }
      }
    }

    private string _MiddleName;
    public string MiddleName
    {
      get { return _MiddleName; }
      set
      {
        if (_MiddleName != value)
        {
          _MiddleName = value;
          OnPropertyChanged(nameof(MiddleName));
        }
      }
    }

    private string _LastName;
    public string LastName
    {
      get { return _LastName; }
      set
      {
        if (_LastName != value)
        {
          _LastName = value;
          OnPropertyChanged(nameof(LastName));
        }
      }
    }

    private string _Email;
    public string Email
    {
      get { return _Email; }
      set
      {
        if (_Email != value)
        {
          _Email = value;
          OnPropertyChanged(nameof(Email));
        }
      }
    }

    private string _Phone1;
    public string Phone1
    {
      get { return _Phone1; }
      set
      {
        if (_Phone1 != value)
        {
          _Phone1 = value;
          OnPropertyChanged(nameof(Phone1));
        }
      }
    }

    private string _Phone2;
    public string Phone2
    {
      get { return _Phone2; }
      set
      {
        if (_Phone2 != value)
        {
          _Phone2 = value;
          OnPropertyChanged(nameof(Phone2));
        }
      }
    }

    /// <summary>
    /// Null is read as false by every check shown, both in the error-clearing rule below and in the
    /// command mediator.
    /// </summary>
    private bool? _IsModifyingAccount;
    public bool? IsModifyingAccount
    {
      get { return _IsModifyingAccount; }
      set
      {
        if (_IsModifyingAccount != value)
        {
          _IsModifyingAccount = value;
          OnPropertyChanged(nameof(IsModifyingAccount));
        }
      }
    }

    private string _ModifyAccountErrorMessage;
    public string ModifyAccountErrorMessage
    {
      get { return _ModifyAccountErrorMessage; }
      set
      {
        if (_ModifyAccountErrorMessage != value)
        {
          _ModifyAccountErrorMessage = value;
          OnPropertyChanged(nameof(ModifyAccountErrorMessage));
        }
      }
    }

    private bool _IsDone;
    public bool IsDone
    {
      get { return _IsDone; }
      set
      {
        if (_IsDone != value)
        {
          _IsDone = value;
          OnPropertyChanged(nameof(IsDone));
        }
      }
    }

    private ICommand _ModifyAccountCommand;
    public ICommand ModifyAccountCommand
    {
      get { return _ModifyAccountCommand; }
      set
      {
        // ICommand instances compare by reference, so assigning a new command object raises
        // PropertyChanged even if it behaves the same way.
        if (_ModifyAccountCommand != value)
        {
          _ModifyAccountCommand = value;
          OnPropertyChanged(nameof(ModifyAccountCommand));
        }
      }
    }

    /// <summary>
    /// IsEmailVerified and IsEmailNotVerified are stored separately, and setting one does not
    /// change the other, so keeping them opposite is up to whatever code assigns them.
    /// </summary>
    private bool _IsEmailVerified;
    public bool IsEmailVerified
    {
      get { return _IsEmailVerified; }
      set
      {
        if (_IsEmailVerified != value)
        {
          _IsEmailVerified = value;
          OnPropertyChanged(nameof(IsEmailVerified));
        }
      }
    }

    private bool _IsEmailNotVerified;
    public bool IsEmailNotVerified
    {
      get { return _IsEmailNotVerified; }
      set
      {
        if (_IsEmailNotVerified != value)
        {
          _IsEmailNotVerified = value;
          OnPropertyChanged(nameof(IsEmailNotVerified));
        }
      }
    }

    private bool _CanResendEmail;
    public bool CanResendEmail
    {
      get { return _CanResendEmail; }
      set
      {
        if (_CanResendEmail != value)
        {
          _CanResendEmail = value;
          OnPropertyChanged(nameof(CanResendEmail));
        }
      }
    }

    private ICommand _ResendVerification;
    public ICommand ResendVerification
    {
      get { return _ResendVerification; }
      set
      {
        if (_ResendVerification != value)
        {
          _ResendVerification = value;
          OnPropertyChanged(nameof(ResendVerification));
        }
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // Subscribers are notified of the changed property before the error is cleared, so they see
      // the new field value while the old error message is still set.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

      switch (propertyName)
      {
        case nameof(FirstName):
        case nameof(MiddleName):
        case nameof(LastName):
        case nameof(Email):
        case nameof(Phone1):
        case nameof(Phone2):
          // The error is cleared only while IsModifyingAccount is not true; a null value counts as
          // false.
          if (!(IsModifyingAccount ?? false))
          {
            // This assignment re-enters OnPropertyChanged for ModifyAccountErrorMessage, which is
            // not in the switch, so the call stops there; when the message is already null,
            // nothing is raised.
            ModifyAccountErrorMessage = null; 
          }
          break;
      }
    }
  }
}
