/*
 * Links a WPF routed command to a named editor command. When the command reaches a
 * CKEditorControl, the binding asks the control for that command's state to decide whether it can
 * run, and passes the command parameter on when it executes. Exceptions from the control go to its
 * OnException handler.
 */
using System;
using System.Windows.Input;

namespace Solridex.InScribe.Editor.CKEditor {
    internal class CKEditorCommandBinding : CommandBinding {
        public string CKEditorCommandName { get; set; }

        /// <summary>
        /// Command is left unset here, so Command and CKEditorCommandName must be assigned before
        /// routing does anything.
        /// </summary>
        public CKEditorCommandBinding() {
            CanExecute += CKEditorCommandBinding_CanExecute;

            Executed += CKEditorCommandBinding_Executed;
        }

        public CKEditorCommandBinding(
            ICommand command, string ckeditorCommandName,
            ExecutedRoutedEventHandler onExecuted,
            CanExecuteRoutedEventHandler onCanExecute)
        : base(command) {
            CKEditorCommandName = ckeditorCommandName;
            CanExecute += CKEditorCommandBinding_CanExecute;
            // Caller handlers are added after the built-in ones, so they run later and see
            // e.CanExecute as already set.
            if (onCanExecute != null) {
                CanExecute += onCanExecute;
            }

            Executed += CKEditorCommandBinding_Executed;
            if (onExecuted != null) {
                Executed += onExecuted;
            }
        }

        public CKEditorCommandBinding(ICommand command, string ckeditorCommandName)
        : this(command, ckeditorCommandName, null, null) {
        }

        private void CKEditorCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e) {
            CKEditorControl ckEditorControl = sender as CKEditorControl;
            // Senders that are not a CKEditorControl are ignored.
            if (ckEditorControl == null) {
                return;
            }
            if (string.IsNullOrWhiteSpace(CKEditorCommandName)) {
                return;
            }

            try {
                ckEditorControl.ExecuteCommand(CKEditorCommandName, e.Parameter);
                e.Handled = false;
            }
            catch (Exception ex) {
                // Editor failures are reported through the control instead of escaping the command
                // routing.
                ckEditorControl.OnException(ex);
            }
        }

        private void CKEditorCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            CKEditorControl ckEditorControl = sender as CKEditorControl;
            // Returning early leaves e.CanExecute at its default of false.
            if (ckEditorControl == null) {
                return;
            }
            if (string.IsNullOrWhiteSpace(CKEditorCommandName)) {
                return;
            }

            try {
                CKEditorTriState execState = ckEditorControl.GetCommandState(CKEditorCommandName);
                // Only Disabled blocks the command, so a toggle reported as Off can still run.
                e.CanExecute = (execState != CKEditorTriState.Disabled);
                e.Handled = false;
            }
            catch (Exception ex) {
                ckEditorControl.OnException(ex);
            }
        }
    }
}
