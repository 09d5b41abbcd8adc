/*
 * Hosts the auto-text editor window, runs associate searches against a knowledge-base library,
 * builds the carbon-copy associate commands, and wires routed commands to this window. Only one
 * auto-text window exists at a time: the autoTextWindow field guards it and is reset when the
 * window closes. Every routed command goes through the core CreateCommandBinding overload. That
 * overload traces each execution, disables the command if the mediator's can-execute check throws,
 * and logs any exception instead of letting it escape. The generic overloads call the mediator's
 * Produce when the command runs and spread the resulting values into the handler's arguments. The
 * operation overloads wrap the handler in OperationSubsystem start and complete calls and rethrow
 * the handler's exception afterwards.
 */
using System;
using System.Linq;
using System.Threading;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : System.Windows.Controls.Ribbon.RibbonWindow, Subsystems.AudioPlayer.IAudioPlayerSubsystemSink, Subsystems.ConnectionSettings.IConnectionSettingsSubsystemSink, Editor.Common.IEditorSink, Subsystems.FootPedal.IFootPedalSubsystemSink, Subsystems.HotKeys.IHotKeySubsystemSink, Subsystems.Job.IJobSubsystemSink, Subsystems.Jump.IJumpSubsystemSink, Subsystems.Operation.IOperationSubsystemSink, Subsystems.Session.ISessionSubsystemSink, Subsystems.Settings.ISettingsSubsystemSink, Subsystems.Transfer.ITransferSubsystemSink
    {
        /// <summary>
        /// Returns null at once if an auto-text window is already open. Otherwise it opens a new
        /// window, waits until the view model reports it is done, and returns the view model's
        /// CurrentItem. If any awaited step throws, each nested finally still runs: the window is
        /// closed, the job listener is removed, and the field is cleared. The exception then
        /// reaches the caller, so no item is returned. Activate is also skipped in that case,
        /// because it sits outside those finally blocks.
        /// </summary>
        public async System.Threading.Tasks.Task<ViewModels.AutoTextFileViewModel> ShowAutoTextAsync(Windows.AutoText.AutoTextViewModel autoTextViewModel, System.Uri ckEditorEndpoint, System.Threading.CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ShowAutoTextAsync");

            try
            {
                // The field serves as a single-instance guard. A second call only restores and
                // shows the existing window and does not wait for it. Callers must therefore treat
                // a null result as "already open", not as "nothing chosen".
                if (autoTextWindow != null)
                {
                    autoTextWindow.WindowState = System.Windows.WindowState.Normal;
                    autoTextWindow.Show();
                    return null;
                }

                // The new window is owned by this window, centred on it, and given the same
                // Language. It shares this window's auto-text, session, settings and analytics
                // subsystems.
                autoTextWindow = new Windows.AutoText.AutoTextWindow(AutoTextSubsystem, SessionSubsystem, SettingsSubsystem, AnalyticsSubsystem)
                {
                    AutoTextViewModel = autoTextViewModel,

                    Owner = this,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                    Language = Language,
                };

                try
                {
                    // The window listens to job events only while it is open. The matching
                    // RemoveListener sits in a finally block, so it runs even when Show or editor
                    // setup throws.
                    JobSubsystem.AddListener(autoTextWindow);

                    try
                    {
                        // NOTE: We must show the window before initializing CKEditor
                        autoTextWindow.Show();

                        try
                        {
                            // Only after the editor finishes initialising is the first item
                            // selected. If AutoTextItems is empty, FirstOrDefault returns null and
                            // SelectedItem becomes null.
                            await autoTextWindow.InitializeCKEditorAsync(ckEditorEndpoint);

                            autoTextViewModel.SelectedItem = autoTextViewModel.AutoTextItems.FirstOrDefault();

                            // Control stays here until the view model signals completion or the
                            // token cancels the wait. If the wait throws, the list refresh below
                            // is skipped, but the window is still closed.
                            await autoTextViewModel.WaitUntilDoneAsync(cancellationToken);

                            // The auto-text lists are refreshed only on the normal path, before
                            // the window is closed.
                            await RefreshAutoTextListsAsync(cancellationToken);
                        }
                        finally
                        {
                            // NOTE: We must complete the viewModel and close the window before restoring the MainWindow
                            autoTextWindow.Close();
                        }
                    }
                    finally
                    {
                        // Runs after the window has been closed and before this window is
                        // activated, so the order is: close, stop listening, activate.
                        JobSubsystem.RemoveListener(autoTextWindow);
                    }

                    // NOTE: We must restore the MainWindow on the Dispatcher since CKEditor is shuting down right now!
                    await Dispatcher.InvokeAsync(() => Activate());
                }
                finally
                {
                    // Clearing the field in the outermost finally means the next call builds a
                    // fresh window, even after an earlier call failed partway.
                    autoTextWindow = null;
                }
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }

            // CurrentItem is read after the window has closed and the field has been cleared. This
            // line is reached only when no step threw.
            return autoTextViewModel.CurrentItem;
        }

        /// <summary>
        /// Turns the search form into a paged query and logs in with the user's knowledge-base
        /// credentials plus the integrator credentials from settings. It searches, logs out, then
        /// converts each entry into a database entity and then into an associate view model with
        /// its greeting recomputed. A null search result yields null, not an empty list.
        /// </summary>
        private async System.Threading.Tasks.Task<System.Collections.Generic.List<ViewModels.AssociateViewModel>> SearchBenchmarkAssociatesAsync(Windows.Associates.AssociateSearchCriteriaViewModel associateSearchCriteriaViewModel, Subsystems.Settings.Entities.User userSettings, BenchmarkKb.BenchmarkKbLibrary benchmarkLibrary, System.Threading.CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "SearchBenchmarkAssociatesAsync");

            try
            {
                var cancellationTokenSource = new System.Threading.CancellationTokenSource(System.TimeSpan.FromSeconds(10.0)); // NOTE: This is a custom timeout
                var combinedCancellationTokenSource = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, cancellationTokenSource.Token);

                // Each of the six text criteria uses the same rule: a null, empty or
                // whitespace-only value is passed on as null, never as a blank string.
                var lastName = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.LastName) ? null : associateSearchCriteriaViewModel.LastName;
                var firstName = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.FirstName) ? null : associateSearchCriteriaViewModel.FirstName;
                var specialty = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.Specialty) ? null : associateSearchCriteriaViewModel.Specialty;
                var city = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.City) ? null : associateSearchCriteriaViewModel.City;
                var state = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.State) ? null : associateSearchCriteriaViewModel.State;
                var zipCode = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.ZipCode) ? null : associateSearchCriteriaViewModel.ZipCode;
                // The page index is zero-based, so the first record is index times size. For
                // example, PageIndex 2 with PageSize 25 gives startRecord 50 and asks for 25
                // records, which are records 50 to 74.
                var startRecord = associateSearchCriteriaViewModel.PageIndex * associateSearchCriteriaViewModel.PageSize;
                var numberOfRecords = associateSearchCriteriaViewModel.PageSize;
                // PunctuateGreeting is nullable, and an unset value counts as false.
                var punctuateGreeting = associateSearchCriteriaViewModel.PunctuateGreeting.GetValueOrDefault();

                // The caller's cancellationToken is passed to both the login and the search.
                await benchmarkLibrary.LoginAsync(userSettings.BenchmarkUserName, userSettings.BenchmarkPassword, SettingsSubsystem.GetBenchmarkKBIntegratorID(), SettingsSubsystem.GetBenchmarkKBIntegratorPassword(), cancellationToken);

                var physicianEntries = await benchmarkLibrary.AssociateSearchAsync(startRecord, numberOfRecords, lastName, firstName, specialty, city, state, zipCode, cancellationToken);

                // Logout comes after the search returns and before any conversion work.
                benchmarkLibrary.Logout();

                // Callers must handle both a null return and an empty list, because an empty entry
                // sequence still produces an empty list.
                if (physicianEntries != null)
                {
                    var physicianEntriesList = physicianEntries.ToList();
                    // Entries go through DatabaseSubsystem.Create first, and ViewModelFactory then
                    // builds the view models from those entities, using
                    // AssociateCreationType.Normal.
                    var databaseEntities = DatabaseSubsystem.Create(physicianEntriesList);

                    var associateViewModels = ViewModelFactory.CreateAssociateViewModels(databaseEntities, AssociateCreationType.Normal, DatabaseSubsystem);
                    var associateViewModelsList = associateViewModels.ToList();

                    // Every resulting view model recomputes its greeting with the same punctuation
                    // flag taken from the search form.
                    associateViewModelsList.ForEach(i => i.UpdateGreeting(punctuateGreeting));

                    return associateViewModelsList;
                }

                return null;
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Credentials count as valid only if a real login succeeds. A blank user name or password
        /// returns false without creating the library. Any exception from the login, including a
        /// cancellation, is swallowed and also yields false. Only a successful login records the
        /// credentials-present analytics event.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> AreBenchmarkCredentialsValidAsync(string benchmarkUserName, string benchmarkPassword, System.Threading.CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "AreBenchmarkCredentialsValid");

            try
            {
                if (string.IsNullOrWhiteSpace(benchmarkUserName) || string.IsNullOrWhiteSpace(benchmarkPassword))
                {
                    return false;
                }

                // A fresh library instance is created for each check, so this check shares no
                // login state with the search above.
                var benchmarkLibrary = new BenchmarkKb.BenchmarkKbLibrary();

                await benchmarkLibrary.LoginAsync(benchmarkUserName, benchmarkPassword, SettingsSubsystem.GetBenchmarkKBIntegratorID(), SettingsSubsystem.GetBenchmarkKBIntegratorPassword(), cancellationToken);

                benchmarkLibrary.Logout();

                // The analytics event is tracked after Logout, and only when both the login and
                // the logout complete without throwing.
                AnalyticsSubsystem.TrackFeatureUse(Subsystems.Analytics.FeatureEventKeys.BenchmarkKBHasCredentials);

                return true;
            }
            catch (Exception)
            {
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }

            // Reached only through the empty catch, which means some step threw after the
            // blank-input check.
            return false;
        }

        /// <summary>
        /// When JobSubsystem is null, returns a token that is already cancelled. Callers then see
        /// cancellation immediately instead of getting a token that can never cancel.
        /// </summary>
        private System.Threading.CancellationToken GetJobCancellationToken()
        {
            if (JobSubsystem == null)
            {
                return new System.Threading.CancellationToken(canceled: true);
            }

            return JobSubsystem.ActiveJobCancellationToken;
        }

        /// <summary>
        /// Follows the same rule as GetJobCancellationToken, but for the session. A null
        /// SessionSubsystem gives an already-cancelled token.
        /// </summary>
        private System.Threading.CancellationToken GetSessionCancellationToken()
        {
            if (SessionSubsystem == null)
            {
                return new System.Threading.CancellationToken(canceled: true);
            }

            return SessionSubsystem.ActiveSessionCancellationToken;
        }

        /// <summary>
        /// Builds a command that looks up the current associate by its Code and replaces it with
        /// the first match. The status message is "Associate Loaded." or "Associate not found." on
        /// those outcomes. It is cleared on cancellation and set to a failure message on any other
        /// error.
        /// </summary>
        private global::System.Windows.Input.ICommand CreateCarbonCopySearchByIdCommand(Windows.Associates.AssociateDetailsViewModel associateDetailsViewModel, Subsystems.Session.Session session, Subsystems.Database.Entities.Client clientEntity, Subsystems.Settings.Entities.User userSettings, System.Threading.CancellationToken jobCancellationToken)
        {
            Func<System.Threading.Tasks.Task> searchByIdFunction = async () =>
            {
                try
                {
                    // Code is passed as the first criterion and all other text filters are null.
                    // The search asks for page 0 with up to 100 records, but only the first client
                    // result is used.
                    var id = associateDetailsViewModel.CurrentAssociate.Code;
                    var punctuateGreeting = associateDetailsViewModel.AssociateSettings.PunctuateGreeting.GetValueOrDefault();
                    var associateSearchCriteria = CreateAssociateSearchCriteriaViewModel(id, null, null, null, null, null, null, null, punctuateGreeting, 0, 100);
                    var associateSearchViewModel = CreateAssociateSearchViewModel(associateSearchCriteria, session, clientEntity, userSettings, jobCancellationToken);

                    await SearchAssociatesAsync(associateSearchViewModel, session, clientEntity, userSettings, false, jobCancellationToken);

                    // FirstOrDefault yields null when ClientSearchResults is empty, and that leads
                    // to the "not found" branch.
                    var associate = associateSearchViewModel.ClientSearchResults.FirstOrDefault();

                    if (associate != null)
                    {
                        // The new associate is updated from the one it replaces before the
                        // assignment. After the assignment, the old associate is no longer
                        // reachable through the view model.
                        associate.UpdateAssociateFlags(associateDetailsViewModel.CurrentAssociate);

                        associateDetailsViewModel.CurrentAssociate = associate;

                        associateDetailsViewModel.StatusMessage = "Associate Loaded.";
                    }
                    else
                    {
                        associateDetailsViewModel.StatusMessage = "Associate not found.";
                    }
                }
                catch (OperationCanceledException)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "searchByIdFunction was cancelled.");

                    // A cancelled search clears the status message instead of reporting a failure.
                    associateDetailsViewModel.StatusMessage = null;
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "AssociateSearchById Failed: {0}", e);

                    associateDetailsViewModel.StatusMessage = "Associate search failed.";
                }
            };

            // The command calls the async function and discards the returned task. That is
            // workable only because the function catches every exception itself, so its failures
            // show up as status messages and trace events.
            return new WpfPatterns.Commands.ActionCommand(i =>
            {
                searchByIdFunction();
            });
        }

        /// <summary>
        /// Builds a command that opens an associate picker with no filters filled in, parented to a
        /// suitable window. The chosen associate replaces the current one. The search stops when
        /// either the job token or the associate-details token is cancelled.
        /// </summary>
        private global::System.Windows.Input.ICommand CreateCarbonCopySearchByNameCommand(Windows.Associates.AssociateDetailsViewModel associateDetailsViewModel, Subsystems.Session.Session session, Subsystems.Database.Entities.Client clientEntity, Subsystems.Settings.Entities.User userSettings, System.Threading.CancellationToken jobCancellationToken, System.Threading.CancellationToken associateDetailsCancellationToken)
        {
            Func<System.Threading.Tasks.Task> searchByNameFunction = async () =>
            {
                try
                {
                    // The linked token cancels as soon as either source token cancels, and it is
                    // used both for building the search and for the picker.
                    var cancellationToken = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(jobCancellationToken, associateDetailsCancellationToken).Token;

                    var punctuateGreeting = associateDetailsViewModel.AssociateSettings.PunctuateGreeting.GetValueOrDefault();
                    // All eight text criteria are null, so the picker starts unfiltered on page 0
                    // with up to 100 records.
                    var associateSearchCriteria = CreateAssociateSearchCriteriaViewModel(null, null, null, null, null, null, null, null, punctuateGreeting, 0, 100);
                    var associateSearchViewModel = CreateAssociateSearchViewModel(associateSearchCriteria, session, clientEntity, userSettings, cancellationToken);

                    // The search is parented to the first open AssociateDetailsWindow owned by
                    // this window, or to this window if none is open.
                    var associateDetailsWindow = this.OwnedWindows.OfType<Windows.Associates.AssociateDetailsWindow>().FirstOrDefault();

                    var associate = await AskForAssociateAsync(associateSearchViewModel, showSingleAssociates: true, showEmptyAssociates: true, owner: (System.Windows.Window)associateDetailsWindow ?? this, cancellationToken: cancellationToken);

                    // A null result, whether nothing was found or nothing was chosen, is reported
                    // as "Associate Not Found.".
                    if (associate == null)
                    {
                        associateDetailsViewModel.StatusMessage = "Associate Not Found.";
                    }
                    else
                    {
                        // As in the by-Id command, the replacement is updated from the outgoing
                        // associate before the assignment.
                        associate.UpdateAssociateFlags(associateDetailsViewModel.CurrentAssociate);

                        associateDetailsViewModel.CurrentAssociate = associate;

                        associateDetailsViewModel.StatusMessage = "Associate Loaded.";
                    }
                }
                catch (OperationCanceledException)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "SearchByNameFunction was cancelled.");

                    associateDetailsViewModel.StatusMessage = null;
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "AssociateSearchByName Failed: {0}", e);

                    associateDetailsViewModel.StatusMessage = "Associate search failed.";
                }
            };

            // This works the same way as the by-Id command: the task is not awaited, and the
            // function handles its own exceptions.
            return new WpfPatterns.Commands.ActionCommand(i =>
            {
                searchByNameFunction();
            });
        }

        /// <summary>
        /// Builds a synchronous command that asks with a Yes/No message box whether to clear
        /// demographics. Yes replaces the current associate with a freshly created one. No keeps
        /// the current associate but clears its Id and copies in the fresh one's Code and Greeting.
        /// </summary>
        private global::System.Windows.Input.ICommand CreateCarbonCopyTWIMCCommand(Windows.Associates.AssociateDetailsViewModel associateDetailsViewModel)
        {
            Action generateTWIMCFunction = () =>
            {
                try
                {
                    // The fresh associate is created before the question is asked, so both
                    // branches can use its values.
                    var associateViewModel = ViewModelFactory.CreateTWIMCAssociateViewModel(false);

                    if (System.Windows.MessageBox.Show("Would you like to clear out all demographic fields when generating the TWIMC contact?", "Clear Demographics", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                    {
                        associateViewModel.UpdateAssociateFlags(associateDetailsViewModel.CurrentAssociate);

                        associateDetailsViewModel.CurrentAssociate = associateViewModel;
                    }
                    else
                    {
                        // On this branch only Id, Code and Greeting change, and every other field
                        // of the current associate keeps its value.
                        associateDetailsViewModel.CurrentAssociate.Id = null;
                        associateDetailsViewModel.CurrentAssociate.Code = associateViewModel.Code;
                        associateDetailsViewModel.CurrentAssociate.Greeting = associateViewModel.Greeting;
                    }
                }
                catch (OperationCanceledException)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "GenerateTWIMCAssociate was cancelled.");

                    associateDetailsViewModel.StatusMessage = null;
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "generateTWIMC Failed: {0}", e);

                    // Unlike the search commands, any other failure here is traced at Error level
                    // rather than Warning.
                    associateDetailsViewModel.StatusMessage = "Unable to generate 'To Whom It May Concern' associate.";
                }
            };

            // The function is synchronous, so the message box and the update finish before Execute
            // returns.
            return new WpfPatterns.Commands.ActionCommand(i =>
            {
                generateTWIMCFunction();
            });
        }

        /// <summary>
        /// Sets up the main window's editor and then registers this window as the editor's
        /// listener. If InitializeAsync throws, AddListener is never reached.
        /// </summary>
        private async System.Threading.Tasks.Task InitializeCKEditorAsync(System.Uri ckEditorEndpoint)
        {
            await editorControl.InitializeAsync(ckEditorEndpoint);

            editorControl.AddListener(this);
        }

        /// <summary>
        /// Moves the focus call onto the window's Dispatcher. Any exception from Focus is traced
        /// and not rethrown, so awaiting this method does not fail because of Focus.
        /// </summary>
        private async System.Threading.Tasks.Task SetEditorFocusAsync()
        {
            await Dispatcher.InvokeAsync(() =>
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "SetEditorFocusAsync");

                try
                {
                    editorControl.Focus();
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in SetEditorFocusAsync: {0}", e);
                }
                finally
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
                }
            });
        }


        /// <summary>
        /// The core binding that every other overload reaches. The command name is captured once,
        /// for use in every trace message. The can-execute check is delegated to the mediator, and
        /// execution runs the async func.
        /// </summary>
        private void CreateCommandBinding(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.ICommandMediator commandMediator, global::System.Func<global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func)
        {
            var routedCommandName = routedCommand.Name;

            // If the mediator's check throws, the error is traced and the command is marked as not
            // executable. The exception is not passed back into WPF's command query.
            var canExecuteHandler = new global::System.Windows.Input.CanExecuteRoutedEventHandler((global::System.Object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e) =>
            {
                try
                {
                    commandMediator.OnCanExecute(e);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "MainWindow CanExecuteRoutedEventHandler for {0} had an error: {1}", routedCommandName, e1);

                    e.CanExecute = false;
                }
            });

            // The handler delegate returns void, so nothing upstream can observe its task. This
            // try block is therefore the last place an exception can be caught: cancellations are
            // traced as warnings, other exceptions as errors, and a Stop event always closes the
            // trace.
            var executedHandler = new global::System.Windows.Input.ExecutedRoutedEventHandler(async (global::System.Object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e) =>
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "MainWindow ExecutedRoutedEventHandler for {0}", routedCommandName);

                try
                {
                    await func(e);
                }
                catch (OperationCanceledException)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} was cancelled.", routedCommandName);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in {0}: {1}", routedCommandName, e1);
                }
                finally
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
                }
            });

            // The binding is added to this window's CommandBindings, so it handles the routed
            // command when the command is routed to this window.
            CommandBindings.Add(new global::System.Windows.Input.CommandBinding(routedCommand, executedHandler, canExecuteHandler));
        }

        /// <summary>
        /// Produce is called inside the handler, each time the command runs, not when the binding
        /// is created. The handler therefore receives the mediator's values as they are at
        /// execution time.
        /// </summary>
        private void CreateCommandBinding<T>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T> commandMediator, global::System.Func<T, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func) where T : class
        {
            CreateCommandBinding(routedCommand, commandMediator, e =>
            {
                var production = commandMediator.Produce();

                return func(production, e);
            });
        }

        /// <summary>
        /// The two-value form calls Produce and spreads Item1 and Item2 into the handler before the
        /// event args. The three-, four- and five-value forms below follow the same pattern.
        /// </summary>
        private void CreateCommandBinding<T1, T2>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T1, T2> commandMediator, global::System.Func<T1, T2, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func) where T1 : class where T2 : class
        {
            CreateCommandBinding(routedCommand, commandMediator, e =>
            {
                var production = commandMediator.Produce();

                return func(production.Item1, production.Item2, e);
            });
        }

        private void CreateCommandBinding<T1, T2, T3>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T1, T2, T3> commandMediator, global::System.Func<T1, T2, T3, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func) where T1 : class where T2 : class where T3 : class
        {
            CreateCommandBinding(routedCommand, commandMediator, e =>
            {
                var production = commandMediator.Produce();

                return func(production.Item1, production.Item2, production.Item3, e);
            });
        }

        private void CreateCommandBinding<T1, T2, T3, T4>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T1, T2, T3, T4> commandMediator, global::System.Func<T1, T2, T3, T4, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func) where T1 : class where T2 : class where T3 : class where T4 : class
        {
            CreateCommandBinding(routedCommand, commandMediator, e =>
            {
                var production = commandMediator.Produce();

                return func(production.Item1, production.Item2, production.Item3, production.Item4, e);
            });
        }

        private void CreateCommandBinding<T1, T2, T3, T4, T5>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T1, T2, T3, T4, T5> commandMediator, global::System.Func<T1, T2, T3, T4, T5, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func) where T1 : class where T2 : class where T3 : class where T4 : class where T5 : class
        {
            CreateCommandBinding(routedCommand, commandMediator, e =>
            {
                var production = commandMediator.Produce();

                return func(production.Item1, production.Item2, production.Item3, production.Item4, production.Item5, e);
            });
        }

        /// <summary>
        /// Brackets the handler in an operation. It first starts the operation with
        /// CancellationToken.None, and if starting fails it logs a warning and returns without
        /// running the handler or completing the operation. Otherwise it runs the handler,
        /// completes the operation whether or not the handler threw, and then rethrows the
        /// handler's exception.
        /// </summary>
        private void CreateCommandBinding(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.ICommandMediator commandMediator, global::System.Func<global::Solridex.InScribe.Subsystems.Operation.Operation, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func, global::Solridex.InScribe.Subsystems.Operation.Operation operation)
        {
            var routedCommandName = routedCommand.Name;

            CreateCommandBinding(routedCommand, commandMediator, async e =>
            {
                try
                {
                    var cancellationToken = CancellationToken.None; // NOTE: Operations are not cancellable!

                    // NOTE: A non-cancellable operation will return only after starting
                    await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not start: {1}", routedCommandName, e1);

                    return;
                }

                // The handler's exception is held here rather than allowed to propagate, so that
                // CompleteOperationAsync still runs after a failed handler.
                Exception funcException = null;

                try
                {
                    await func(operation, e);
                }
                catch (Exception e1)
                {
                    funcException = e1;
                }

                try
                {
                    // NOTE: A job operation will return only after completion
                    await OperationSubsystem.CompleteOperationAsync(operation);
                }
                catch (Exception e1)
                {
                    // A failure to complete is only traced. It does not stop a held handler
                    // exception from being rethrown below.
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not be completed: {1}", routedCommandName, e1);
                }

                // NOTE: Give the job subsystem the opportunity to re-throw exceptions that happened in func()
                if (funcException != null)
                {
                    // The rethrown exception reaches the core binding's executed handler, which
                    // traces a cancellation as a warning and anything else as an error.
                    throw funcException;
                }
            });
        }

        /// <summary>
        /// Combines the one-value production with the operation bracket. Produce runs before the
        /// operation starts, so if Produce throws, no operation is started and the core handler
        /// logs the error.
        /// </summary>
        private void CreateCommandBinding<T>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T> commandMediator, global::System.Func<T, global::Solridex.InScribe.Subsystems.Operation.Operation, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func, global::Solridex.InScribe.Subsystems.Operation.Operation operation) where T : class
        {
            var routedCommandName = routedCommand.Name;

            CreateCommandBinding(routedCommand, commandMediator, async e =>
            {
                var production = commandMediator.Produce();

                try
                {
                    var cancellationToken = CancellationToken.None; // NOTE: Operations are not cancellable!

                    // NOTE: A non-cancellable operation will return only after starting
                    await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not start: {1}", routedCommandName, e1);

                    return;
                }

                Exception funcException = null;

                try
                {
                    await func(production, operation, e);
                }
                catch (Exception e1)
                {
                    funcException = e1;
                }

                try
                {
                    // NOTE: A job operation will return only after completion
                    await OperationSubsystem.CompleteOperationAsync(operation);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not be completed: {1}", routedCommandName, e1);
                }

                // NOTE: Give the job subsystem the opportunity to re-throw exceptions that happened in func()
                if (funcException != null)
                {
                    throw funcException;
                }
            });
        }

        /// <summary>
        /// This is the two-value variant of the operation bracket, with the same order: produce,
        /// start, run the handler, complete, then rethrow the handler's exception.
        /// </summary>
        private void CreateCommandBinding<T1, T2>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T1, T2> commandMediator, global::System.Func<T1, T2, global::Solridex.InScribe.Subsystems.Operation.Operation, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func, global::Solridex.InScribe.Subsystems.Operation.Operation operation) where T1 : class where T2 : class
        {
            var routedCommandName = routedCommand.Name;

            CreateCommandBinding(routedCommand, commandMediator, async e =>
            {
                var production = commandMediator.Produce();

                try
                {
                    var cancellationToken = CancellationToken.None; // NOTE: Operations are not cancellable!

                    // NOTE: A non-cancellable operation will return only after starting
                    await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not start: {1}", routedCommandName, e1);

                    return;
                }

                Exception funcException = null;

                try
                {
                    await func(production.Item1, production.Item2, operation, e);
                }
                catch (Exception e1)
                {
                    funcException = e1;
                }

                try
                {
                    // NOTE: A job operation will return only after completion
                    await OperationSubsystem.CompleteOperationAsync(operation);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not be completed: {1}", routedCommandName, e1);
                }

                // NOTE: Give the job subsystem the opportunity to re-throw exceptions that happened in func()
                if (funcException != null)
                {
                    throw funcException;
                }
            });
        }

        /// <summary>
        /// This is the three-value variant. Only a failure to start skips both the handler and the
        /// completion.
        /// </summary>
        private void CreateCommandBinding<T1, T2, T3>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T1, T2, T3> commandMediator, global::System.Func<T1, T2, T3, global::Solridex.InScribe.Subsystems.Operation.Operation, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func, global::Solridex.InScribe.Subsystems.Operation.Operation operation) where T1 : class where T2 : class where T3 : class
        {
            var routedCommandName = routedCommand.Name;

            CreateCommandBinding(routedCommand, commandMediator, async e =>
            {
                var production = commandMediator.Produce();

                try
                {
                    var cancellationToken = CancellationToken.None; // NOTE: Operations are not cancellable!

                    // NOTE: A non-cancellable operation will return only after starting
                    await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not start: {1}", routedCommandName, e1);

                    return;
                }

                Exception funcException = null;

                try
                {
                    await func(production.Item1, production.Item2, production.Item3, operation, e);
                }
                catch (Exception e1)
                {
                    funcException = e1;
                }

                try
                {
                    // NOTE: A job operation will return only after completion
                    await OperationSubsystem.CompleteOperationAsync(operation);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not be completed: {1}", routedCommandName, e1);
                }

                // NOTE: Give the job subsystem the opportunity to re-throw exceptions that happened in func()
                if (funcException != null)
                {
                    throw funcException;
                }
            });
        }

        /// <summary>
        /// This is the four-value variant. Completion always runs once the start has succeeded, and
        /// any handler exception is rethrown after it.
        /// </summary>
        private void CreateCommandBinding<T1, T2, T3, T4>(global::System.Windows.Input.RoutedCommand routedCommand, WpfPatterns.CommandMediators.IProductionCommandMediator<T1, T2, T3, T4> commandMediator, global::System.Func<T1, T2, T3, T4, global::Solridex.InScribe.Subsystems.Operation.Operation, global::System.Windows.Input.ExecutedRoutedEventArgs, System.Threading.Tasks.Task> func, global::Solridex.InScribe.Subsystems.Operation.Operation operation) where T1 : class where T2 : class where T3 : class where T4 : class
        {
            var routedCommandName = routedCommand.Name;

            CreateCommandBinding(routedCommand, commandMediator, async e =>
            {
                var production = commandMediator.Produce();

                try
                {
                    var cancellationToken = CancellationToken.None; // NOTE: Operations are not cancellable!

                    // NOTE: A non-cancellable operation will return only after starting
                    await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not start: {1}", routedCommandName, e1);

                    return;
                }

                Exception funcException = null;

                try
                {
                    await func(production.Item1, production.Item2, production.Item3, production.Item4, operation, e);
                }
                catch (Exception e1)
                {
                    funcException = e1;
                }

                try
                {
                    // NOTE: A job operation will return only after completion
                    await OperationSubsystem.CompleteOperationAsync(operation);
                }
                catch (Exception e1)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} failed because operation could not be completed: {1}", routedCommandName, e1);
                }

                // NOTE: Give the job subsystem the opportunity to re-throw exceptions that happened in func()
                if (funcException != null)
                {
                    throw funcException;
                }
            });
        }

    }
}
