/*
 * Adds to the main window a generic helper that wires a routed command to a production command
 * mediator whose handler takes five typed arguments. Each time the command runs, the five
 * arguments are looked up from the routed event's sources and passed to the handler. The fixed
 * operation and the event args are passed along with them. The binding itself is done by another
 * CreateCommandBinding overload, which receives a handler that takes only the event args.
 */
#region Usings

using Solridex.Core.ExtensionMethods;
using Solridex.DataFlow;
using Solridex.Diagnostics.BaseClasses;
using Solridex.Diagnostics.GoogleAnalytics.Extensions;
using Solridex.FootPedals;
using Solridex.ImageTools;
using Solridex.InScribe.AutotextService;
using Solridex.InScribe.Client;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.HotKeys.Configuration;
using Solridex.InScribe.IssueCollection;
using Solridex.InScribe.Layout;
using Solridex.InScribe.LayoutSkinning;
using Solridex.InScribe.Localization;
using Solridex.InScribe.ORM;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutotextFrigateStorage;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.DocViewer;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Job.Workflow;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.ManageAutotextService;
using Solridex.InScribe.Subsystems.ManageAutotextService.DictionaryWizard;
using Solridex.InScribe.Subsystems.ModelAssetManagement;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Segment;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Speech;
using Solridex.InScribe.Subsystems.Speller;
using Solridex.InScribe.Subsystems.Speller.SpellerSuggestions;
using Solridex.InScribe.Subsystems.Track;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.Subsystems.Word;
using Solridex.InScribe.Subsystems.Worktype;
using Solridex.InScribe.Subsystems.Worktype.WorktypeIndicateAudio;
using Solridex.InScribe.Subsystems.Worktype.WorktypeSelectCurrent;
using Solridex.InScribe.Subsystems.Worktype.WorktypeSelector;
using Solridex.InScribe.Subsystems.Worktype.WorktypeSetAsDefaultForCustomer;
using Solridex.InScribe.User.UserPreferences.WorktypeAssignments;
using Solridex.InScribe.Windows.About;
using Solridex.InScribe.ClientSettings;
using Solridex.InScribe.Dialogs.SystemMessage;
using Solridex.InScribe.Windows.Jobs;
using Solridex.InScribe.Windows.Jobs.Columns;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model.ManageModel;
using Solridex.WpfPatterns.Commands;
using Solridex.WpfPatterns.CommandMediators;
using Solridex.WpfPatterns.MVVM;
using ModernWpf.Controls.Primitives;
using Nuance.Him.Environment.Client;
using Nuance.InScribe.Framework.Recognizers;
using Nuance.InScribe.Framework.Services;
using Nuance.InScribe.Framework.Strategies;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Note;
using Solridex.InScribe.Subsystems.Track.Contracts;
using Solridex.SubSystems.Track.HistoryChange;
using ModernWpf.Controls;
using Infragistics.Windows.Themes;
using Solridex.Logging.Abstractions;
using Solridex.Logging;
using Solridex.Logging.Serilog;
using Solridex.Logging.Tracing;
using static System.Runtime.CompilerServices.RuntimeHelpers;

#endregion

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow,
        IAudioPlayerSubsystemSink,
        IConnectionSettingsSubsystemSink,
        IEditorSink,
        IFootPedalSubsystemSink,
        IHotKeySubsystemSink,
        IJobSubsystemSink,
        IJumpSubsystemSink,
        IOperationSubsystemSink,
        ISessionSubsystemSink,
        ISettingsSubsystemSink,
        ITransferSubsystemSink
    {   
        /// <summary>
        /// Binds routedCommand through commandMediator so that func runs with five arguments
        /// resolved at execution time, plus the fixed operation and the ExecutedRoutedEventArgs.
        /// The class constraints on T1 to T5 let each argument be a reference that may be null, so
        /// every ?? chain can fall through to null when no match exists. The operation value is
        /// captured once, here, and is the same on every execution.
        /// </summary>
        private void CreateCommandBinding<T1, T2, T3, T4, T5>(RoutedCommand routedCommand,
            IProductionCommandMediator<T1, T2, T3, T4, T5> commandMediator,
            Func<T1, T2, T3, T4, T5, Operation, ExecutedRoutedEventArgs, Task> func, Operation operation)
            where T1 : class
            where T2 : class
            where T3 : class
            where T4 : class
            where T5 : class
        {
            var routedCommandName = routedCommand.Name;
    
            // The lambda runs on each execution, so arguments reflect the element that raised that
            // particular event. T1 tries, in order, a cast of OriginalSource, a cast of Source,
            // then TryFindParent from OriginalSource and from Source. T2 to T5 try the same casts
            // but then TryFindChild instead of a parent lookup. For example, if OriginalSource is
            // an inner element and T1 is its container, both casts miss and the parent lookup
            // supplies the container. If all four lookups for a type yield null, func receives
            // null for that argument and must handle it.
            CreateCommandBinding(routedCommand, commandMediator,
                    e => func(
                        e.OriginalSource.TryCastAs<T1>() ?? e.Source.TryCastAs<T1>() ?? e.OriginalSource.TryFindParent<T1>() ?? e.Source.TryFindParent<T1>(),
                        e.OriginalSource.TryCastAs<T2>() ?? e.Source.TryCastAs<T2>() ?? e.OriginalSource.TryFindChild<T2>() ?? e.Source.TryFindChild<T2>(),
                        e.OriginalSource.TryCastAs<T3>() ?? e.Source.TryCastAs<T3>() ?? e.OriginalSource.TryFindChild<T3>() ?? e.Source.TryFindChild<T3>(),
                        e.OriginalSource.TryCastAs<T4>() ?? e.Source.TryCastAs<T4>() ?? e.OriginalSource.TryFindChild<T4>() ?? e.Source.TryFindChild<T4>(),
                        e.OriginalSource.TryCastAs<T5>() ?? e.Source.TryCastAs<T5>() ?? e.OriginalSource.TryFindChild<T5>() ?? e.Source.TryFindChild<T5>(),
                        operation, e));
        }
    }
}
