/*
 * Holds the state of a template picker: the template list, the chosen template, a status text, the
 * command that performs an insert, and an IsDone flag that TemplateListWindow sets when the
 * interaction ends. Each setter compares against the stored value and raises PropertyChanged only
 * on a real change, so assigning the same value twice notifies bindings once.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Templates {
  public class TemplateListViewModel : INotifyPropertyChanged, ICanBeDone {
    #region Fields (5) 

    private ObservableCollection<TemplateViewModel> _Templates;

    private TemplateViewModel _SelectedTemplate;

    private string _StatusMessage;

    private ICommand _InsertCommand;
    /// <summary>
    /// Starts false; TemplateListWindow sets it to true from its cancel, close, insert-and-close
    /// and job-subsystem paths.
    /// </summary>
    private bool _IsDone;

    #endregion Fields 

    #region Properties (5) 

    public ObservableCollection<TemplateViewModel> Templates {
      get { return _Templates; }
      set {
        if (_Templates != value) {
          _Templates = value;
          OnPropertyChanged("Templates");
        }
      }
    }

    public TemplateViewModel SelectedTemplate {
      get { return _SelectedTemplate; }
      set {
        if (_SelectedTemplate != value) {
          _SelectedTemplate = value;
          OnPropertyChanged("SelectedTemplate");
        }
      }
    }

    public string StatusMessage {
      get { return _StatusMessage; }
      set {
        if (_StatusMessage != value) {
          _StatusMessage = value;
          OnPropertyChanged("StatusMessage");
        }
      }
    }

    public ICommand InsertCommand {
      get { return _InsertCommand; }
      set {
        if (_InsertCommand != value) {
          _InsertCommand = value;
          OnPropertyChanged("InsertCommand");
        }
      }
    }
    /// <summary>
    /// Once true, setting true again raises nothing because of the equality check.
    /// </summary>
    public bool IsDone {
      get { return _IsDone; }
      set { if (_IsDone != value) { _IsDone = value; OnPropertyChanged("IsDone"); } }
    }


    #endregion Properties 

    #region INotifyPropertyChanged Members 

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion INotifyPropertyChanged Members 

    #region Methods (1)

    // Private Methods (1) 

    /// <summary>
    /// OnPropertyChanged
    /// </summary>
    /// <param name="propertyName"></param>
    private void OnPropertyChanged(string propertyName) {
      // With no subscriber the event is null, so this check keeps raising a change from throwing.
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion Methods 
  }
}
