using System;
using System.Text;
using System.Windows;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// Shows an error to the user: the exception with its inner exceptions and, with the hex view,
    /// the message's characters as hex, which shows stray control or encoding characters in
    /// content that failed to load.
    /// </summary>
    public class ExceptionViewer
    {
        private readonly Exception _exception;
        private bool _useFormatter;
        private bool _withHexView;

        public ExceptionViewer(Exception exception)
        {
            this._exception = exception;
        }

        /// <summary>
        /// Shows the full exception (type, message, stack, inner exceptions) rather than the
        /// message alone.
        /// </summary>
        public ExceptionViewer UseFormatter()
        {
            this._useFormatter = true;
            return this;
        }

        public ExceptionViewer WithHexView()
        {
            this._withHexView = true;
            return this;
        }

        public string GetText()
        {
            var text = new StringBuilder(this._useFormatter ? this._exception.ToString() : this._exception.Message);
            if (this._withHexView)
            {
                text.AppendLine().AppendLine();
                foreach (char c in this._exception.Message)
                {
                    text.AppendFormat("{0:X4} ", (int)c);
                }
            }

            return text.ToString();
        }

        public void ShowDialog()
        {
            MessageBox.Show(this.GetText(), this._exception.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
