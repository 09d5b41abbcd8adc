/*
 * Builds the main window's ICommand objects, the header-configuration controls for orders, and two
 * commands used by the About view model. Each CreateCommand and CreateCommandWithParameter
 * overload passes its flows to CommandFactory, routes execution through one of two runners keyed
 * by the command id, and offers the finished command to ActionSubsystem under that same id.
 * BuildHeaderConfigurationControls always builds the demographics panel and, for an "Order"
 * target, an orders list template and orders grid columns, then sets which of them the view model
 * shows. SaveHeaderConfigurationSettings reads the grid's layout back into user settings, and
 * DestructHeaderConfigurationControls tears everything down. The grid's columns are appended on
 * build and only removed by that teardown, so a rebuild needs a teardown before it. The About
 * commands run their work in lambdas that read the view model when executed.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.DataFlow;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.About;
using Solridex.InScribe.Windows.Main.FieldVisitors;
using Solridex.InScribe.Windows.Tickets;
using Solridex.InScribe.Windows.Visitors;
using Solridex.Model.HeaderConfiguration;
using Field = Solridex.Model.HeaderConfiguration.Field;
using Solridex.Model.HeaderConfiguration.Searching;
using ActionCommand = Solridex.WpfPatterns.Commands.ActionCommand;

namespace Solridex.InScribe.Windows.Main
{
	/// <summary>
	///     Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
	{
		#region Private Functions

        /// <summary>
        /// Builds a command fed by two flows: when it runs, the values CommandFactory takes from
        /// producer0 and producer1 are handed to func in the same order, together with the
        /// Operation that __CommandFuncRunnerWithOperation passes to the inner lambda. The
        /// commandId goes to both the runner and the action registration, so one id names the
        /// command in both places.
        /// </summary>
        private ICommand CreateCommand<P0, P1>(string commandId, IFlow<P0> producer0, IFlow<P1> producer1,
            Func<P0, P1, Operation, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1>(producer0, producer1,
                    async (p0, p1) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, op), operation));

            // The result of the Try call is ignored, so the same command instance is returned
            // whether or not an override was registered for commandId.
            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Three-flow form of the overload above: func gets the flow values in producer order and
        /// then the runner's Operation as its last argument.
        /// </summary>
        private ICommand CreateCommand<P0, P1, P2>(string commandId, IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, Func<P0, P1, P2, Operation, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2>(producer0, producer1, producer2, async (p0, p1, p2) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, op), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Four-flow form: producer0 through producer3 fill func's first four arguments, and the
        /// Operation supplied by the runner comes last.
        /// </summary>
        private ICommand CreateCommand<P0, P1, P2, P3>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3,
            Func<P0, P1, P2, P3, Operation, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2, P3>(
                    producer0, producer1, producer2, producer3,
                    async (p0, p1, p2, p3) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, op), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Five-flow form, built the same way, so func's argument list is the five flow values in
        /// order and then the Operation.
        /// </summary>
        private ICommand CreateCommand<P0, P1, P2, P3, P4>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4,
            Func<P0, P1, P2, P3, P4, Operation, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2, P3, P4>(
                    producer0, producer1, producer2, producer3, producer4,
                    async (p0, p1, p2, p3, p4) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, op), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Six-flow form: func receives p0 to p5 in producer order, and the Operation that the
        /// runner supplies is its seventh argument.
        /// </summary>
        private ICommand CreateCommand<P0, P1, P2, P3, P4, P5>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4, IFlow<P5> producer5,
            Func<P0, P1, P2, P3, P4, P5, Operation, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2, P3, P4, P5>(
                    producer0, producer1, producer2, producer3, producer4, producer5,
                    async (p0, p1, p2, p3, p4, p5) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, op), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Seven-flow form, the largest one here: func receives p0 to p6 in producer order followed
        /// by the Operation passed in by __CommandFuncRunnerWithOperation.
        /// </summary>
        private ICommand CreateCommand<P0, P1, P2, P3, P4, P5, P6>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4, IFlow<P5> producer5, IFlow<P6> producer6,
            Func<P0, P1, P2, P3, P4, P5, P6, Operation, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2, P3, P4, P5, P6>(
                    producer0, producer1, producer2, producer3, producer4, producer5, producer6,
                    async (p0, p1, p2, p3, p4, p5, p6) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, p6, op), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }

        /// <summary>
        /// Variant that also forwards the command parameter and uses no Operation. CommandFactory
        /// calls the delegate with the parameter o first, and the lambda moves it to the end, so
        /// func sees (p0, o).
        /// </summary>
        private ICommand CreateCommandWithParameter<P0>(
            string commandId,
            IFlow<P0> producer0,
            Func<P0, object, Task> func)
        {
            // The runner here is __CommandFuncRunnerWithoutOperation, whose delegate takes no
            // arguments, so func only gets the flow value and the command parameter.
            var command =
                CommandFactory.Create<P0>(
                    producer0,
                    async (o, p0) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, o)));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Two-flow, parameter-forwarding variant with no Operation: the factory's (o, p0, p1)
        /// becomes func(p0, p1, o).
        /// </summary>
        private ICommand CreateCommandWithParameter<P0, P1>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1,
            Func<P0, P1, object, Task> func)
        {
            var command =
                CommandFactory.Create<P0, P1>(
                    producer0, producer1,
                    async (o, p0, p1) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, o)));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Three-flow, parameter-forwarding variant with no Operation: the factory's (o, p0, p1,
        /// p2) becomes func(p0, p1, p2, o).
        /// </summary>
        private ICommand CreateCommandWithParameter<P0, P1, P2>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2,
            Func<P0, P1, P2, object, Task> func)
        {
            var command =
                CommandFactory.Create<P0, P1, P2>(
                    producer0, producer1, producer2,
                    async (o, p0, p1, p2) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, p2, o)));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }

        /// <summary>
        /// Same signature shape as the first parameter overload, plus an Operation. The argument
        /// order changes here: func gets the flow value, then the runner's Operation, and the
        /// command parameter last, as (p0, op, o).
        /// </summary>
        private ICommand CreateCommandWithParameter<P0>(
            string commandId,
            IFlow<P0> producer0,
            Func<P0, Operation, object, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0>(
                    producer0,
                    async (o, p0) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, op, o), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Two flows with Operation and parameter: the factory's (o, p0, p1) becomes func(p0, p1,
        /// op, o), where op comes from the runner.
        /// </summary>
        private ICommand CreateCommandWithParameter<P0, P1>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1,
            Func<P0, P1, Operation, object, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1>(
                    producer0, producer1,
                    async (o, p0, p1) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, op, o), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Three flows with Operation and parameter: func(p0, p1, p2, op, o), keeping the Operation
        /// just before the command parameter as in the smaller overloads.
        /// </summary>
        private ICommand CreateCommandWithParameter<P0, P1, P2>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2,
            Func<P0, P1, P2, Operation, object, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2>(
                    producer0, producer1, producer2,
                    async (o, p0, p1, p2) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, op, o), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Four flows with Operation and parameter, following the same rule: the flow values, then
        /// the Operation, then the command parameter.
        /// </summary>
        private ICommand CreateCommandWithParameter<P0, P1, P2, P3>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3,
            Func<P0, P1, P2, P3, Operation, object, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2, P3>(
                    producer0, producer1, producer2, producer3,
                    async (o, p0, p1, p2, p3) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, op, o), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Five flows with Operation and parameter: func(p0, p1, p2, p3, p4, op, o).
        /// </summary>
        private ICommand CreateCommandWithParameter<P0, P1, P2, P3, P4>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4,
            Func<P0, P1, P2, P3, P4, Operation, object, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2, P3, P4>(
                    producer0, producer1, producer2, producer3, producer4,
                    async (o, p0, p1, p2, p3, p4) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, op, o), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }
        
        /// <summary>
        /// Six flows with Operation and parameter: func(p0, … , p5, op, o). The command parameter
        /// is always the final argument.
        /// </summary>
        private ICommand CreateCommandWithParameter<P0, P1, P2, P3, P4, P5>(
            string commandId,
            IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4, IFlow<P5> producer5,
            Func<P0, P1, P2, P3, P4, P5, Operation, object, Task> func, Operation operation)
        {
            var command =
                CommandFactory.Create<P0, P1, P2, P3, P4, P5>(
                    producer0, producer1, producer2, producer3, producer4, producer5,
                    async (o, p0, p1, p2, p3, p4, p5) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, op, o), operation));

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);

            return command;
        }

        /// <summary>
        /// Builds the header-configuration UI. Demographics are built for every configuration. The
        /// orders panel, orders grid and the orders visibility flags are only touched when
        /// ArtifactSearching.Target equals "Order", using C#'s case-sensitive string comparison.
        /// Grid settings are looked up per header configuration by headerConfiguration.Id in the
        /// user settings.
        /// </summary>
        private void BuildHeaderConfigurationControls(
            HeaderConfigurationContainer headerConfiguration,
            ClientLabelsViewModel labels,
            LocalizedStrings localizedStrings)
        {
            BuildDemographicsPanel(headerConfiguration.Model.Demographics, labels, localizedStrings);

            // On the early return the ShowOrders and visibility flags are left as they were, so
            // only DestructHeaderConfigurationControls turns them off.
            if (headerConfiguration.Model.ArtifactSearching.Target != "Order")
            {
                return;
            }

            User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            HeaderConfigurationSettings headerConfigurationSettings =
                userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);

            BuildOrdersPanel(headerConfiguration.Model.ArtifactSearching, labels, localizedStrings);
            BuildOrdersGrid(headerConfiguration.Model.ArtifactSearching,
                headerConfigurationSettings.OrderDataGridSettings, labels, localizedStrings);

            // A null UseOrdersTab counts as false. The panel and the grid are both built, and this
            // value only picks which one is visible. For example, true gives IsOrderTabVisible =
            // true and IsOrderGridVisible = false; null or false gives the reverse.
            bool value = userSettings.UseOrdersTab.GetValueOrDefault(false);
            MainWindowViewModel.ShowOrders = true;
            MainWindowViewModel.IsOrderTabVisible = value;
            MainWindowViewModel.IsOrderGridVisible = !value;

            //Track the orders tab aggregate ratio
            AnalyticsSubsystem.TrackAggregateRatio(value, "Experiment", "UI Preference",
                "Preferential %: Orders Tab over Orders Grid");
        }

        /// <summary>
        /// Uses the same "Order" check as the build step, so grid state is only written for
        /// configurations that built a grid. The layout is copied into the OrderDataGridSettings
        /// object held by the user settings; this method makes no further save call.
        /// </summary>
        private void SaveHeaderConfigurationSettings(HeaderConfigurationContainer headerConfiguration)
        {
            if (headerConfiguration.Model.ArtifactSearching.Target !=
                "Order")
            {
                return;
            }

            HeaderConfigurationSettings headerConfigurationSettings =
                SettingsSubsystem.GetInScribeUserSettingsWithDefaults()
                    .GetHeaderConfigurationSettings(headerConfiguration.Id);

            OrdersGrid.StoreDataGridSettings(headerConfigurationSettings.OrderDataGridSettings);
        }

        /// <summary>
        /// Tears down the UI whatever the target was, and resets all three view-model flags to
        /// false so no orders UI is shown until the next build sets them.
        /// </summary>
        private void DestructHeaderConfigurationControls()
        {
            DestructDemographicsPanel();

            DestructOrdersPanel();
            DestructOrdersGrid();
            MainWindowViewModel.ShowOrders = false;
            MainWindowViewModel.IsOrderGridVisible = false;
            MainWindowViewModel.IsOrderTabVisible = false;
        }

        /// <summary>
        /// Builds the item template for OrdersListBox rather than live controls: a
        /// FrameworkElementFactory tree is created once and instantiated for each PatientOrder
        /// item. The grid has an auto-width left column for labels and a star-width right column
        /// that takes the remaining width for values.
        /// </summary>
        private void BuildOrdersPanel(
            SearchingConfiguration configuration,
            ClientLabelsViewModel clientLabels,
            LocalizedStrings localizedStrings)
        {
            FrameworkElementFactory elementGrid = new FrameworkElementFactory(typeof(Grid));
            elementGrid.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
            elementGrid.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            elementGrid.SetValue(FrameworkElement.MarginProperty,
                new Thickness(0, 0, 0, 0));

            FrameworkElementFactory elementColumnLeft = new FrameworkElementFactory(typeof(ColumnDefinition));
            elementColumnLeft.SetValue(ColumnDefinition.WidthProperty, GridLength.Auto);
            elementGrid.AppendChild(elementColumnLeft);

            FrameworkElementFactory elementColumnRight = new FrameworkElementFactory(typeof(ColumnDefinition));
            elementColumnRight.SetValue(ColumnDefinition.WidthProperty,
                new GridLength(1, GridUnitType.Star));
            elementGrid.AppendChild(elementColumnRight);

            // When Columns is null the method returns before assigning a template, so
            // OrdersListBox keeps its current ItemTemplate, which is null after
            // DestructOrdersPanel.
            if (configuration.Columns == null)
            {
                return;
            }

            InScribeLabelFieldVisitor fieldLabelVisitor =
                new InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            OrderBindingDataFieldVisitor fieldValueVisitor =
                new OrderBindingDataFieldVisitor();

            // level counts only the columns that produced a binding, so shown fields fill
            // consecutive rows. For example, columns A (bound), B (null binding) and C (bound)
            // place A in row 0 and C in row 1.
            int level = 0;
            foreach (Column column in configuration.Columns)
            {
                FrameworkElementFactory elementRowLeft =
                    new FrameworkElementFactory(typeof(RowDefinition));
                elementGrid.AppendChild(elementRowLeft);

                FrameworkElementFactory elementRowRight =
                    new FrameworkElementFactory(typeof(RowDefinition));
                elementGrid.AppendChild(elementRowRight);

                Field field = column.Field;
                // A null binding from the value visitor skips the field entirely, so no label or
                // text box is created and its label is never computed.
                BindingBase binding = field.ApplyVisitor(fieldValueVisitor);
                if (binding != null)
                {
                    // The label visitor gets the configured column.Label as an argument. Its
                    // result is used both as the label's content and as the text box's tooltip.
                    string label = field.ApplyVisitor(fieldLabelVisitor, column.Label);

                    FrameworkElementFactory elementRowLabel =
                        new FrameworkElementFactory(typeof(Label));
                    elementRowLabel.SetValue(FrameworkElement.HorizontalAlignmentProperty,
                        HorizontalAlignment.Right);
                    elementRowLabel.SetValue(ContentControl.ContentProperty, label);
                    elementRowLabel.SetValue(Grid.RowProperty, level);
                    elementRowLabel.SetValue(Grid.ColumnProperty, 0);
                    elementRowLabel.SetValue(FrameworkElement.MarginProperty,
                        new Thickness(2, 2, 2, 0));
                    elementGrid.AppendChild(elementRowLabel);

                    FrameworkElementFactory elementRowValue =
                        new FrameworkElementFactory(typeof(TextBox));
                    // The binding is attached to the factory, so each generated TextBox binds
                    // against the PatientOrder it displays.
                    elementRowValue.SetBinding(TextBox.TextProperty, binding);
                    elementRowValue.SetValue(FrameworkElement.HorizontalAlignmentProperty,
                        HorizontalAlignment.Stretch);
                    // The values are display-only: the box is read-only and uses the system
                    // ControlLightBrush background.
                    elementRowValue.SetValue(TextBoxBase.IsReadOnlyProperty, true);
                    elementRowValue.SetValue(Control.BackgroundProperty, SystemColors.ControlLightBrush);
                    elementRowValue.SetValue(Grid.RowProperty, level);
                    elementRowValue.SetValue(Grid.ColumnProperty, 1);
                    elementRowValue.SetValue(FrameworkElement.MarginProperty,
                        new Thickness(2, 2, 2, 0));
                    elementRowValue.SetValue(FrameworkElement.ToolTipProperty, label);
                    elementGrid.AppendChild(elementRowValue);

                    level++;
                }
            }

            // DataType is PatientOrder, but the template is assigned directly as ItemTemplate
            // below rather than found through resources.
            DataTemplate dataTemplate = new DataTemplate(typeof(PatientOrder))
            {
                VisualTree = elementGrid
            };

            OrdersListBox.ItemTemplate = dataTemplate;
        }

        /// <summary>
        /// Clears ordersPanelJumpTarget together with the template, so neither outlives the header
        /// configuration that produced them.
        /// </summary>
        private void DestructOrdersPanel()
        {
            ordersPanelJumpTarget = null;
            OrdersListBox.ItemTemplate = null;
        }

        /// <summary>
        /// Adds one read-only text column to OrdersGrid for each configured column with a non-null
        /// binding, then reapplies stored grid settings. Columns are appended to whatever the grid
        /// already has, which is why DestructOrdersGrid must run between builds.
        /// </summary>
        private void BuildOrdersGrid(
            SearchingConfiguration searchConfiguration,
            DataGridSettings dataGridSettings,
            ClientLabelsViewModel clientLabels,
            LocalizedStrings localizedStrings)
        {
            InScribeLabelFieldVisitor fieldLabelVisitor =
                new InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            OrderBindingDataFieldVisitor fieldValueVisitor =
                new OrderBindingDataFieldVisitor();
            ArtifactSearch.TagFieldVisitor fieldTagVisitor = new ArtifactSearch.TagFieldVisitor();

            // As in the panel, a missing Columns collection builds no columns.
            if (searchConfiguration.Columns == null)
            {
                return;
            }

            foreach (Column column in searchConfiguration.Columns)
            {
                // Unlike the panel, the label is computed before the binding check, so the label
                // visitor also runs for fields that end up skipped.
                string label = column.Field.ApplyVisitor(fieldLabelVisitor, column.Label);
                BindingBase binding = column.Field.ApplyVisitor(fieldValueVisitor);
                if (binding != null)
                {
                    DataGridTextColumn dataGridColumn = new DataGridTextColumn
                    {
                        IsReadOnly = true,
                        Binding = binding,
                        Header = label
                    };
                    // The tag visitor's result for the field is attached to the column as the
                    // WpfPatterns Tag text.
                    Solridex.WpfPatterns.AttachedProperties.Tag.SetText(dataGridColumn, column.Field.ApplyVisitor(fieldTagVisitor));
                    OrdersGrid.Columns.Add(dataGridColumn);
                }
            }

            // Restore runs only after every column is added, so the stored settings are applied to
            // the full column set. When Columns is null the early return above skips this call.
            OrdersGrid.RestoreDataGridSettings(dataGridSettings);
        }

        private void DestructOrdersGrid()
        {
            // Build appends columns, so clearing here keeps a later build from adding a second
            // set.
            OrdersGrid.Columns.Clear();
        }

        /// <summary>
        /// The command ignores its parameter and reads TranscriptionContent when it runs, not when
        /// the command is created, so it copies the view model's current text.
        /// </summary>
        private ICommand CreateCopyToClipboardCommand(AboutViewModel aboutViewModel)
        {
            Action copyToClipboardFunction = () =>
            {
				try
				{
					// Clipboard.SetText throws on null text or when the clipboard cannot be
					// opened; both cases land in the general catch below, which logs the error and
					// shows the failure box.
					Clipboard.SetText(aboutViewModel.TranscriptionContent);
					MessageBox.Show("Copied to clipboard", "Copied", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				}
				catch (OperationCanceledException)
				{
					// A cancellation is only traced as a warning; no message box is shown, unlike
					// other failures.
					traceSource.TraceEvent(TraceEventType.Warning, 0, "copyToClipboardFunction was cancelled.");
				}
				catch (Exception e)
				{
					traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while copying to the clipboard: {0}", e);
					MessageBox.Show("Unable to Copy to Clipboard", "Copy Failed", MessageBoxButton.OK, MessageBoxImage.Warning);
				}
            };

			return new ActionCommand(i => copyToClipboardFunction());
        }
        
        /// <summary>
        /// submitDiagnosticsFunction is an async lambda assigned to Action, so Execute returns at
        /// the first await, and the exception rethrown in the catch surfaces on the UI thread's
        /// synchronization context rather than to the command's caller. The session, company user,
        /// operation and token are captured here and reused by the inner submit-ticket command.
        /// </summary>
        private ICommand CreateSubmitDiagnosticsCommand(AboutViewModel aboutViewModel, Session session, CompanyUser companyUser, Operation operation, CancellationToken cancellationToken)
        {
            Action submitDiagnosticsFunction = async () =>
            {
                try
                {
                    // A missing company user or tickets URL is turned into an exception so it
                    // takes the same failure path as any other error: the status "Submit Ticket
                    // Failed", a message box, and a rethrow.
                    if (companyUser == null || companyUser.TicketsURL == null)
                    {
                        throw new InvalidOperationException("Company User or Ticket URL is null");
                    }
                    // Phone1 is used unless it is null, and only then does Phone2 apply; an empty
                    // Phone1 string is kept as is.
                    TicketViewModel ticketViewModel = new TicketViewModel
                    {
                        Email = companyUser.Email,
                        Phone = companyUser.Phone1 ?? companyUser.Phone2
                    };

                    // The ticket dialog's submit command is built from the same session, user,
                    // operation and cancellation token, so both commands report against one
                    // Operation.
                    ticketViewModel.SubmitTicketCommand =
                        CreateSubmitTicketCommand(ticketViewModel, session, companyUser, operation, cancellationToken);

                    // Database statistics are captured before the dialog is shown.
                    this.CaptureDatabaseStatistics("Submit ticket");

                    // A true result records "Ticket Submitted." and false records "Submit Ticket
                    // Cancelled." Any exception from this await, a cancellation included, goes to
                    // catch (Exception) and is reported as a failure instead.
                    if (await AskForSubmitTicketAsync(ticketViewModel, cancellationToken))
                    {
                        OperationSubsystem.UpdateOperationStatus(operation, "Ticket Submitted.");
                    }
                    else
                    {
                        OperationSubsystem.UpdateOperationStatus(operation, "Submit Ticket Cancelled.");
                    }
                }
                catch (Exception)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Submit Ticket Failed.");
                    MessageBox.Show("Unable to Submit Ticket.", "Submit Ticket Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                    throw;
                }
            };

			// The command parameter i is discarded; each execution starts a new run of the async
			// lambda.
			return new ActionCommand(i => submitDiagnosticsFunction());
        }


		#endregion
    }
}
