/*
 * Wraps a single text value for data binding and raises PropertyChanged whenever a different
 * string is assigned.
 */
#region using directives

using System;
using System.ComponentModel;

#endregion using directives

namespace Solridex.InScribe.ViewModels
{
  public class UserFieldChoiceViewModel : INotifyPropertyChanged
  {
    #region property changed events

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      var e = PropertyChanged;

      if (null != e)
      {
        e(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion property changed events

    #region public properties

    /// <summary>
    /// Starts null. Strings compare by content, so assigning an equal string from elsewhere raises
    /// nothing, while any change, including one to or from null, notifies listeners.
    /// </summary>
    private string _Value;
    public string Value
    {
      get
      {
        return _Value;
      }
      set
      {
        if (_Value != value)
        {
          _Value = value;

          OnPropertyChanged("Value");
        }
      }
    }

    #endregion public properties
  }
}
