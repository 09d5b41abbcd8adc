/*
 * Fills fields while a document is being parsed. A problem-list field inserts the patient problem
 * section named by the field. Any other field goes through ProcessFieldAsync, which runs the
 * field's functions through three visitors in a fixed order. GetFieldFunctionVisitor gathers the
 * caption, default, hidden, stop and multi-select settings and may pull a value from discrete
 * data. Next, an optional dialog lets the user pick or type the value.
 * ModifyingFieldFunctionVisitor then applies text case, and SetFieldFunctionVisitor writes the
 * result back into the job's discrete data fields. Finally the text is inserted into the editor.
 */
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Field = Solridex.InScribe.Editor.Common.Fields.Field;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Fields;
using IFX.KB.Services.Contracts;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : IEditorSink
    {
        private partial class FieldVisitor : IAsyncFieldVisitor<bool>
        {
            /// <summary>
            /// Uses the field's Name as the section name; a null name or no matching section
            /// inserts nothing. Returns false on every path, whether or not a problem was inserted.
            /// </summary>
            public async Task<bool> VisitAsync(ProblemListField field, CancellationToken cancellationToken)
            {
                mainWindow.traceSource.TraceEvent(TraceEventType.Start, 0, "VisitAsync: ProblemListField");
                // The finally block makes sure the Stop trace event pairs with the Start above,
                // even when the lookup throws or is cancelled.
                try
                {
                    string sectionName = field.Name;

                    if (sectionName != null)
                    {
                        PatientProblemViewModel patientProblem = await mainWindow.GetPatientProblemSectionByNameAsync(sectionName, cancellationToken);

                        if (patientProblem != null)
                        {
                            await mainWindow.InsertPatientProblemIntoTranscriptionAsync(patientProblem);
                        }
                    }
                    return false;
                }
                finally
                {
                    mainWindow.traceSource.TraceEvent(TraceEventType.Stop, 0);
                }
            }

            /// <summary>
            /// Returns whether parsing should go on past this field. Text is inserted only when a
            /// current job exists and replacement is not Disabled. If the user closes a dialog
            /// without a value, the method returns false early: it skips the modify and set passes,
            /// leaves discrete data untouched and inserts nothing.
            /// </summary>
            private async Task<bool> ProcessFieldAsync(string stringValue, Field field, CancellationToken cancellationToken)
            {
                mainWindow.traceSource.TraceEvent(TraceEventType.Start, 0, "ProcessFieldAsync");
                try
                {
                    // Both flags start true; only the no-job branch, the Disabled branch and
                    // NoProgressFieldFunction clear them.
                    bool shouldContinue = true, shouldReplace = true;
                    Job currentJob = mainWindow.MainWindowViewModel.CurrentJob;
                    // Without a current job there is nowhere to store discrete data, so the field
                    // is left as is and parsing stops.
                    if (currentJob == null)
                    {
                        shouldReplace = false;
                        shouldContinue = false;
                    }
                    else
                    {
                        if (fieldReplacementBehavior == FieldReplacementBehavior.Disabled)
                        {
                            shouldReplace = false;
                            shouldContinue = false;
                        }
                        else
                        {
                            // If the field is unedited and we have a user input field, prompt the user and replace the field
                            IEnumerable<FieldFunction> functions = field.Functions ?? new List<FieldFunction>();
                            // The first pass only gathers settings. Its StringValue can still
                            // change, through a discrete-data lookup or a conditional, when the
                            // incoming value is empty.
                            GetFieldFunctionVisitor visitor = new GetFieldFunctionVisitor(stringValue, mainWindowViewModel.CurrentJobDiscreteDataFields);
                            foreach (FieldFunction function in functions)
                            {
                                function.ApplyVisitor(visitor);
                            }
                            stringValue = visitor.StringValue;

                            // A non-empty resolved value becomes the default; otherwise the
                            // DefaultSelectionFieldFunction value is used, which may be null.
                            // Example: an empty value plus a default selection of "none" pre-fills
                            // the dialog with "none".
                            string defaultValue = string.IsNullOrEmpty(stringValue) ? visitor.DefaultValue : stringValue;
                            string fieldNameForCaption = field.DisplayName;
                            // A caption from the visitor wins. Otherwise the display name is used,
                            // with each underscore doubled because WPF treats a single underscore
                            // in a label as an access-key marker. Example: "blood_pressure" gives
                            // "Fill blood__pressure with:", which shows as "Fill blood_pressure
                            // with:".
                            string caption = string.IsNullOrEmpty(visitor.Caption)
                                                 ? (string.IsNullOrEmpty(field.DisplayName)
                                                        ? "Fill field with:"
                                                        : string.Format(
                                                            "Fill {0} with:",
                                                            field.DisplayName.Replace("_", "__")))
                                                 : visitor.Caption;

                            // When choices exist, the list dialog is shown whether the behavior is
                            // Prompt or not. Only Disabled, handled above, skips it.
                            if (choices != null && choices.Count() > 0)
                            {
                                // CurrentField starts non-null, so the null check after the dialog
                                // is what tells a dismissed dialog apart from a chosen value.
                                FieldListDetailsViewModel viewModel =
                                    new FieldListDetailsViewModel
                                    {
                                        Caption = caption,
                                        AvailableSelections = new ObservableCollection<string>(choices),
                                        CanSelectMultiple = visitor.IsMultiSelect,
                                        CanUseOther = canChooseOther,
                                        Connector = visitor.MultiSelectConjunction,
                                        CurrentSelections = new ObservableCollection<string>(),
                                        CurrentField = new FieldViewModel
                                        {
                                            Name = "Field",
                                            Value = "Value"
                                        }
                                    };

                                // The default becomes the initial selection only when it is not
                                // null.
                                if (defaultValue != null)
                                {
                                    viewModel.CurrentSelections.Add(defaultValue);
                                }

                                FieldListDetailsWindow fieldListDetailsWindow =
                                    new FieldListDetailsWindow
                                    {
                                        FieldListDetailsViewModel = viewModel,
                                        Owner = mainWindow,
                                        WindowStartupLocation = WindowStartupLocation.Manual
                                    };
                                // WindowStartupLocation.Manual, set above, lets this alignment
                                // decide the position, with no automatic centering.
                                fieldListDetailsWindow.AlignToWindow(mainWindow, AlignLocation.TopCenter);

                                await fieldListDetailsWindow.ShowDialogAsync(viewModel, cancellationToken);

                                // With no value chosen, focus goes back to the editor and false
                                // stops parsing, with nothing inserted.
                                if (viewModel.CurrentField == null)
                                {
                                    await mainWindow.SetEditorFocusAsync();
                                    return false;
                                }
                                stringValue = viewModel.CurrentField.Value;
                            }
                            else if (fieldReplacementBehavior == FieldReplacementBehavior.Prompt ||
                                     string.IsNullOrEmpty(stringValue))
                            {
                                // The single-value dialog appears only for Prompt behavior or when
                                // no value was resolved. Example: with another behavior and
                                // discrete data already holding "120/80", no dialog is shown and
                                // "120/80" is used.
                                FieldDetailsViewModel viewModel = new FieldDetailsViewModel
                                {
                                    Caption = caption,
                                    CurrentField = new FieldViewModel
                                    {
                                        Name = "Field",
                                        Value = defaultValue
                                    }
                                };

                                FieldDetailsWindow fieldDetailsWindow = new FieldDetailsWindow
                                {
                                    FieldDetailsViewModel = viewModel,
                                    WindowStartupLocation = WindowStartupLocation.Manual,
                                    Owner = mainWindow
                                };
                                fieldDetailsWindow.AlignToWindow(mainWindow, AlignLocation.TopCenter);
                                await fieldDetailsWindow.ShowDialogAsync(viewModel, cancellationToken);

                                if (viewModel.CurrentField == null)
                                {
                                    await mainWindow.SetEditorFocusAsync();
                                    return false;
                                }
                                stringValue = viewModel.CurrentField.Value;
                            }
                            // Each function returns the visitor's running StringValue. The visitor
                            // keeps that value between calls, so several TextCase functions build
                            // on one another and the last return is the final text. Only TextCase
                            // changes it.
                            ModifyingFieldFunctionVisitor functionVisitor = new ModifyingFieldFunctionVisitor(stringValue);
                            foreach (FieldFunction function in functions)
                            {
                                stringValue = function.ApplyVisitor(functionVisitor);
                            }

                            // The setter runs after the case change, so discrete data stores the
                            // same text the editor gets. It also runs before the hidden check, so
                            // hidden fields still store their real value.
                            SetFieldFunctionVisitor setterVisitor = new SetFieldFunctionVisitor(stringValue, mainWindowViewModel.CurrentJobDiscreteDataFields);
                            foreach (FieldFunction function in functions)
                            {
                                function.ApplyVisitor(setterVisitor);
                            }

                            // Called after every setter has run, so it sees all the values written
                            // for this field.
                            mainWindow.SyncDiscreteData(currentJob);

                            // A NoProgress function still lets the value be inserted; it only
                            // makes the method return false.
                            if (visitor.ForceStop)
                            {
                                shouldContinue = false;
                            }

                            // A hidden field replaces the field with empty text, though its value
                            // was already saved to discrete data above.
                            if (visitor.IsHidden)
                            {
                                stringValue = string.Empty;
                            }
                        }
                    }

                    if (shouldReplace)
                    {
                        editor.InsertText(stringValue);
                    }

                    return shouldContinue;
                }
                finally
                {
                    mainWindow.traceSource.TraceEvent(TraceEventType.Stop, 0);
                }
            }
        }

        /// <summary>
        /// Gathers settings from a field's functions for ProcessFieldAsync to read after the loop.
        /// The order of the functions matters for Caption and StringValue.
        /// </summary>
        private class GetFieldFunctionVisitor : IFieldFunctionVisitor
        {
            private readonly IEnumerable<FieldViewModel> discreteDataFields;

            public GetFieldFunctionVisitor(string initialStringValue, IEnumerable<FieldViewModel> discreteDataFields)
            {
                this.StringValue = initialStringValue;
                this.discreteDataFields = discreteDataFields;
            }
            public bool IsHidden { get; set; }
            public bool IsMultiSelect {get; set; }
            public bool ForceStop { get; set; }
            public string StringValue { get; set; }
            public string MultiSelectConjunction { get; set; }
            public string DefaultValue { get; set; }
            public string Caption { get; set; }
            public void Visit(UnknownFieldFunction fieldFunction)
            {
            }
            public void Visit(TextCaseFieldFunction fieldFunction)
            {
            }            
            /// <summary>
            /// Sets a caption only if none is set yet. A later CaptionFieldFunction still overrides
            /// it.
            /// </summary>
            public void Visit(SetDiscreteDataFieldFunction fieldFunction)
            {
                if (string.IsNullOrEmpty(this.Caption))
                {
                    this.Caption = string.Format("Fill [{0}] with:", fieldFunction.Name);
                }
            }
            public void Visit(NoProgressFieldFunction fieldFunction)
            {
                ForceStop = true;
            }
            public void Visit(MultiSelectFieldFunction fieldFunction)
            {
                IsMultiSelect = true;
                MultiSelectConjunction = fieldFunction.Conjunction;
            }

            public void Visit(HiddenFieldFunction fieldFunction)
            {
                IsHidden = true;
            }
            /// <summary>
            /// A non-empty incoming value takes precedence over discrete data. The lookup matches
            /// names ignoring case and takes the first match, leaving null if none is found.
            /// </summary>
            public void Visit(GetDiscreteDataFieldFunction fieldFunction)
            {
                if (string.IsNullOrEmpty(this.Caption))
                {
                    this.Caption = string.Format("Fill [{0}] with:", fieldFunction.Name);
                }
                if (!string.IsNullOrEmpty(StringValue))
                {
                    return;
                }
                var stringValues =
                    from d in discreteDataFields
                    where string.Equals(d.Name, fieldFunction.Name, StringComparison.InvariantCultureIgnoreCase)
                    select d.Value;

                StringValue = stringValues.FirstOrDefault();
            }
            public void Visit(DefaultSelectionFieldFunction fieldFunction)
            {
                DefaultValue = fieldFunction.Value;
            }
            /// <summary>
            /// Runs only while StringValue is still empty, so an earlier GetDiscreteData result
            /// wins. Names match case-sensitively here. If there is no match, or the matched value
            /// is null, StringValue stays as it was. Example: FieldName "Sex" holding "M" with
            /// FieldValue "M" gives TrueValue; "F" gives FalseValue.
            /// </summary>
            public void Visit(ConditionalFieldFunction fieldFunction)
            {
                if (!string.IsNullOrEmpty(StringValue))
                {
                    return;
                }
                var stringValues =
                    from d in discreteDataFields
                    where d.Name == fieldFunction.FieldName
                    select d.Value;
                string stringValue = stringValues.FirstOrDefault();
                if (stringValue == null)
                {

                    return;
                }
                if (stringValue == fieldFunction.FieldValue)
                {
                    StringValue = fieldFunction.TrueValue;
                }
                else
                {
                    StringValue = fieldFunction.FalseValue;
                }
            }

            /// <summary>
            /// Overrides any caption set earlier, unconditionally.
            /// </summary>
            public void Visit(CaptionFieldFunction fieldFunction)
            {
                Caption = fieldFunction.Text;
            }

            public void Visit(ListFieldFunction fieldFunction)
            {
            }
        }
        
        /// <summary>
        /// Writes the final value into discrete data. Only SetDiscreteDataFieldFunction acts; every
        /// other visit does nothing.
        /// </summary>
        private class SetFieldFunctionVisitor : IFieldFunctionVisitor
        {
            private string stringValue;
            private readonly ICollection<FieldViewModel> discreteDataFields;
            public SetFieldFunctionVisitor(string stringValue, ICollection<FieldViewModel> discreteDataFields)
            {
                this.stringValue = stringValue;
                this.discreteDataFields = discreteDataFields;
            }
            public void Visit(UnknownFieldFunction fieldFunction)
            {
            }
            public void Visit(TextCaseFieldFunction fieldFunction)
            {
            }            
            /// <summary>
            /// Names match case-sensitively, so a name that differs only in case from an existing
            /// field adds a second entry. When no entry matches, a new one is added to the
            /// collection before its value is set.
            /// </summary>
            public void Visit(SetDiscreteDataFieldFunction fieldFunction)
            {
                string name = fieldFunction.Name;
                FieldViewModel field = discreteDataFields.FirstOrDefault(i => i.Name == name);
                if (field == null)
                {
                    field = new FieldViewModel
                    {
                        Name = name
                    };
                    discreteDataFields.Add(field);
                }
                field.Value = stringValue;
            }
            public void Visit(NoProgressFieldFunction fieldFunction)
            {
            }
            public void Visit(MultiSelectFieldFunction fieldFunction)
            {
            }

            public void Visit(HiddenFieldFunction fieldFunction)
            {

            }
            public void Visit(GetDiscreteDataFieldFunction fieldFunction)
            {
            }
            public void Visit(DefaultSelectionFieldFunction fieldFunction)
            {

            }
            public void Visit(ConditionalFieldFunction fieldFunction)
            {
            }

            public void Visit(CaptionFieldFunction fieldFunction)
            {
            }

            public void Visit(ListFieldFunction fieldFunction)
            {
            }
        }

        /// <summary>
        /// Applies text changes to a running value held in StringValue. TextCase is the only
        /// function that changes it; every other visit returns the value unchanged.
        /// </summary>
        private class ModifyingFieldFunctionVisitor : IFieldFunctionVisitor<string>
        {
            public string StringValue { get; set; }
            public ModifyingFieldFunctionVisitor(string initialStringValue)
            {
                this.StringValue = initialStringValue;
            }
            public string Visit(UnknownFieldFunction fieldFunction)
            {
                return StringValue;
            }
            public string Visit(TextCaseFieldFunction fieldFunction)
            {
                // A null value stays null, and an unlisted TextCase value leaves the text as it
                // is.
                if (StringValue != null)
                {
                    switch (fieldFunction.Value)
                    {
                        case TextCase.Lower:
                            StringValue = StringValue.ToLowerInvariant();
                            break;
                        case TextCase.Upper:
                            StringValue = StringValue.ToUpperInvariant();
                            break;
                        // An empty string stays empty, since the selector never runs.
                        case TextCase.Sentence:
                            // Sentence affects the whole string: "hELLO wORLD" becomes "Hello
                            // world".
                            string capitalized =
                                new String(StringValue.Select((ch, index) => index == 0
                                                                 ? Char.ToUpperInvariant(ch)
                                                                 : Char.ToLowerInvariant(ch)).ToArray());
                            StringValue = capitalized;
                            break;
                        // Splits only on single spaces and rejoins with single spaces, so runs of
                        // spaces are kept as empty pieces. Tabs and newlines do not start a new
                        // word. Example: "dr.\tsMITH jONES" becomes "Dr.\tsmith Jones".
                        case TextCase.Title:
                            string capitalizedWords =
                                StringValue.Split(' ')
                                    .Select(
                                        i =>
                                        new String(
                                            i.Select((ch, index) =>
                                                     index == 0
                                                         ? Char.ToUpperInvariant(ch)
                                                         : Char.ToLowerInvariant(ch)).ToArray())).Aggregate((i, j) => i + " " + j);

                            StringValue = capitalizedWords;
                            break;
                    }
                    
                }
                return StringValue;
            }
            public string Visit(SetDiscreteDataFieldFunction fieldFunction)
            {
                return StringValue;
            }
            public string Visit(NoProgressFieldFunction fieldFunction)
            {
                return StringValue;
            }
            public string Visit(MultiSelectFieldFunction fieldFunction)
            {
                return StringValue;
            }
            public string Visit(HiddenFieldFunction fieldFunction)
            {
                return StringValue;
            }
            public string Visit(GetDiscreteDataFieldFunction fieldFunction)
            {
                return StringValue;
            }
            public string Visit(DefaultSelectionFieldFunction fieldFunction)
            {
                return StringValue;
                
            }
            public string Visit(ConditionalFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(CaptionFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(ListFieldFunction fieldFunction)
            {
                return StringValue;
            }
        }
    }
}
