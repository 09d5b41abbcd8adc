/*
 * JumpTipControl only loads its XAML. JumpTipViewModel holds one hot-key string and raises
 * PropertyChanged when it changes, for binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Solridex.InScribe.Extensions;

namespace Solridex.InScribe.Controls.Jump
{
    /// <summary>
    /// Interaction logic for JumpTipControl.xaml
    /// </summary>
    public partial class JumpTipControl : UserControl
    {
        public JumpTipControl()
        {
            InitializeComponent();
        }
    }

    public class JumpTipViewModel : INotifyPropertyChanged
    {
        private string _HotKey;
        public string HotKey
        {
            get 
            { 
                return _HotKey;
            }
            set 
            {
                // Because of the equality check, assigning the same text raises no notification.
                if (_HotKey != value)
                {
                    _HotKey = value;
                    this.OnPropertyChanged("HotKey");
                }
            }
        }

        void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied before the null check, so a handler that unsubscribes in
            // between cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
