/*
 * Opens two modeless windows beside the main window, one for the company user's transcription pool
 * and one for its transcription log, and keeps each open through one awaited handler call. Each
 * window's view model gets commands that call back into this class to refresh, search, print or
 * save. Results come from the service proxy with the session's token and are printed or saved
 * through the reporting subsystem. The poolWindow and transcriptionLogWindow fields hold the open
 * window, so a second request brings that window forward instead of opening another.
 * CreateReportingLabels and ShowOpenWindow are shared by both windows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Pool;
using Solridex.InScribe.Windows.TranscriptionLog;
using Solridex.ShadowSync.Model;
using ActionCommand = Solridex.WpfPatterns.Commands.ActionCommand;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The pool and the transcription log (MainWindow.CommandBindings's ShowPool and ShowTranscriptionLog):
    /// windows that stay open beside the main window, read from the company user's pool and log,
    /// and print (the log also saves as CSV) through the reporting subsystem.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// These strings are both the entries of the log's date list and the values the search
        /// compares the selection against, so renaming one changes what is shown and what is
        /// matched.
        /// </summary>
        private const string DATE_TRANSCRIBED = "Date Transcribed";
        private const string DATE_DELIVERED = "Date Delivered";

        #region Pool

        /// <summary>
        /// The dictations waiting in the pool; the pool timer refreshes the window while it is
        /// open. A second request brings the open window forward.
        /// </summary>
        private async Task OnShowPoolAsync(Session session, bool canViewPool)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnShowPoolAsync));
            try
            {
                // The field is set only while a call below is still awaiting its window, so a
                // non-null value means a pool window is already showing.
                if (poolWindow != null)
                {
                    ShowOpenWindow(poolWindow);
                    return;
                }

                var viewModel = new PoolViewModel();
                // The refresh task is discarded; RefreshPoolAsync turns a failed lookup or a
                // failed service call into a status message on the view model instead of leaving
                // it in this task.
                viewModel.RefreshPoolCommand = new ActionCommand(_ => _ = RefreshPoolAsync(viewModel, session));
                viewModel.PrintPoolCommand = new ActionCommand(_ => PrintPool(viewModel));
                var window = new PoolWindow { PoolViewModel = viewModel, Owner = this, Language = Language };
                // The field is set before Show, so a request that arrives while the window opens
                // finds it and does not open a second one.
                poolWindow = window;
                try
                {
                    window.Show();
                    try
                    {
                        // The window is filled once on opening; after that it changes only through
                        // its own refresh command.
                        await RefreshPoolAsync(viewModel, session);
                        // The handler stays suspended here until the view model reports it is done
                        // or the session is cancelled, so the window's life is this call's life.
                        await viewModel.WaitUntilDoneAsync(GetSessionCancellationToken());
                    }
                    finally
                    {
                        // The window is closed on every way out, including cancellation and a
                        // failed first refresh; the outer finally then clears the field so the
                        // next request opens a fresh window.
                        window.Close();
                    }
                }
                finally
                {
                    poolWindow = null;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The pool as the service has it now; its size is the pool count the main window shows.
        /// </summary>
        private async Task RefreshPoolAsync(PoolViewModel viewModel, Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RefreshPoolAsync));
            // IsUpdating is cleared in the finally below on every outcome, so the window never
            // stays marked as busy.
            viewModel.IsUpdating = true;
            viewModel.StatusMessage = "Refreshing Pool...";
            try
            {
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUser) || companyUser.TranscriptionPoolURL == null)
                {
                    // The catch below turns this exception into the "Unable to Refresh Pool."
                    // status, so a user without a pool URL sees a message and the exception goes
                    // no further.
                    throw new InvalidOperationException("The company user has no transcription pool.");
                }

                IEnumerable<WorkItemContainer> workItems = await GetProxy().GetCompanyUserTranscriptionPoolAsync(companyUser.TranscriptionPoolURL, session.Token, GetSessionCancellationToken());
                List<PoolItemViewModel> poolItems = workItems
                    .Select(i => ViewModelFactory.CreatePoolItemViewModel(i.Content, DatabaseSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription, false))
                    .ToList();

                viewModel.PoolItems = new ObservableCollection<PoolItemViewModel>(poolItems);
                // The window's count and the main window's PoolCount both come from the same list,
                // so they agree after each refresh that succeeds.
                viewModel.ItemsInPool = poolItems.Count;
                viewModel.LastUpdate = DateTimeOffset.Now;
                MainWindowViewModel.PoolCount = poolItems.Count;
                viewModel.StatusMessage = "Pool Refreshed.";
            }
            catch (OperationCanceledException)
            {
                // On cancellation the status is cleared and the previous items and count are kept.
                viewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Refreshing the pool failed: {0}", ex);
                viewModel.StatusMessage = "Unable to Refresh Pool.";
            }
            finally
            {
                viewModel.IsUpdating = false;
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void PrintPool(PoolViewModel viewModel)
        {
            try
            {
                // Before any refresh has succeeded PoolItems may be null; the empty collection
                // then prints a report with no rows instead of failing.
                IEnumerable<TranscriptionPoolEntity> entities = (viewModel.PoolItems ?? new ObservableCollection<PoolItemViewModel>())
                    .Select(i => new TranscriptionPoolEntity
                    {
                        TranscriptionID = i.TranscriptionId,
                        Client = i.Client?.Code,
                        Author = i.Author?.DisplayName,
                        DocumentType = i.DocumentType?.Title,
                        Location = i.Location?.Name,
                        Priority = i.Priority,
                        DateReceived = i.DateDictationReceived,
                        Length = i.Length,
                        DueDate = i.DueDate,
                        TurnAroundTimeHours = i.TurnAroundTime?.TotalHours,
                        ReceiptCode = i.ReceiptCode
                    })
                    .ToList();
                // A failed print is logged as an error and shown as a status in the pool window;
                // the window stays open.
                ReportingSubsystem.PrintReport(new Subsystems.Reporting.FlowDocumentReports.TranscriptionPoolReport(entities, CreateReportingLabels(), "Transcription Pool"));
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Printing the pool failed: {0}", ex);
                viewModel.StatusMessage = "Unable to Print Pool.";
            }
        }

        #endregion

        #region Transcription Log

        /// <summary>
        /// The user's transcriptions by the date they were transcribed or delivered, for one client
        /// or all, with their lines and prices added up. A second request brings the open window
        /// forward.
        /// </summary>
        private async Task OnShowTranscriptionLogAsync(Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnShowTranscriptionLogAsync));
            try
            {
                // Same single-window rule as the pool: the field is non-null only while a call
                // below is awaiting its window.
                if (transcriptionLogWindow != null)
                {
                    ShowOpenWindow(transcriptionLogWindow);
                    return;
                }

                // The result of the lookup is ignored; a null list becomes an empty client list
                // below, which leaves the search to a typed code or all clients.
                DatabaseSubsystem.TryGetClientsForCompanyUser(session.Identity, out IEnumerable<Client> clients);
                // The window opens on today's date for both ends, searching by date transcribed;
                // the PHI option starts from the user's ExportPHIFromLog setting and is off when
                // that is unset.
                var viewModel = new TranscriptionLogViewModel
                {
                    StartDate = DateTime.Today,
                    EndDate = DateTime.Today,
                    DateTypes = new ObservableCollection<string> { DATE_TRANSCRIBED, DATE_DELIVERED },
                    SelectedDateType = DATE_TRANSCRIBED,
                    UsePHI = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ExportPHIFromLog ?? false,
                    Clients = new ObservableCollection<ClientViewModel>((clients ?? Enumerable.Empty<Client>()).Select(ViewModelFactory.CreateClientViewModel).OrderBy(i => i.Code))
                };
                viewModel.SearchCommand = new ActionCommand(_ => _ = SearchTranscriptionLogAsync(viewModel, session));
                viewModel.PrintCommand = new ActionCommand(_ => PrintTranscriptionLog(viewModel));
                viewModel.SaveCommand = new ActionCommand(_ => _ = SaveTranscriptionLogAsync(viewModel));

                var window = new TranscriptionLogWindow { TranscriptionLogViewModel = viewModel, Owner = this, Language = Language };
                transcriptionLogWindow = window;
                try
                {
                    window.Show();
                    try
                    {
                        // Unlike the pool, no search runs on opening; results appear only when the
                        // user runs the search command.
                        await viewModel.WaitUntilDoneAsync(GetSessionCancellationToken());
                    }
                    finally
                    {
                        window.Close();
                    }
                }
                finally
                {
                    transcriptionLogWindow = null;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Searches the company user's log for the whole days chosen, by the chosen date, for the
        /// chosen (or typed) client code or all clients.
        /// </summary>
        private async Task SearchTranscriptionLogAsync(TranscriptionLogViewModel viewModel, Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SearchTranscriptionLogAsync));
            viewModel.IsSearching = true;
            // IsSearchComplete is cleared first, so if the search fails or is cancelled the window
            // does not mark its earlier results as complete.
            viewModel.IsSearchComplete = false;
            viewModel.StatusMessage = "Searching...";
            try
            {
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUser) || companyUser.TranscriptionLogURL == null)
                {
                    throw new InvalidOperationException("The company user has no transcription log.");
                }

                // The range spans whole days: the start is midnight of the start date and the end
                // is the last tick of the end date. For a start and end on the same day D, the
                // range runs from D at 00:00:00 to D at 23:59:59.9999999. A null StartDate or
                // EndDate throws here and ends in the "Unable to Search" status.
                var dates = new DateRangeConstruct
                {
                    Start = new DateTimeOffset(viewModel.StartDate.Value.Date),
                    End = new DateTimeOffset(viewModel.EndDate.Value.Date.AddDays(1).AddTicks(-1))
                };
                // A client picked from the list takes precedence over a typed code. An empty or
                // blank result becomes a null ClientCode; a typed code is trimmed, so " AB " is
                // sent as "AB".
                string clientCode = viewModel.SelectedClient?.Code ?? viewModel.SelectedClientCode;
                var search = new TranscriptionReportSearch
                {
                    ClientCode = string.IsNullOrWhiteSpace(clientCode) ? null : clientCode.Trim(),
                    DateTranscribed = viewModel.SelectedDateType == DATE_DELIVERED ? null : dates,
                    DateDelivered = viewModel.SelectedDateType == DATE_DELIVERED ? dates : null
                };

                IEnumerable<TranscriptionReportEntryContainer> entries = await GetProxy().PostCompanyUserTranscriptionLogSearchAsync(
                    search, companyUser.TranscriptionLogURL, session.Token, GetSessionCancellationToken());
                viewModel.SearchResults = new ObservableCollection<TranscriptionLogEntryViewModel>(entries.Select(ViewModelFactory.CreateTranscriptionLogEntryViewModel));
                // The first result is selected, or none when the search finds nothing.
                viewModel.SelectedSearchResult = viewModel.SearchResults.FirstOrDefault();
                TranscriptionLogTotals.Apply(viewModel);
                viewModel.IsSearchComplete = true;
                // TotalRecords is read after the totals are applied to the view model.
                viewModel.StatusMessage = string.Format("{0} Transcriptions Found.", viewModel.TotalRecords);
            }
            catch (OperationCanceledException)
            {
                // As with the pool, cancellation clears the status and leaves any earlier results
                // in place.
                viewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Searching the transcription log failed: {0}", ex);
                viewModel.StatusMessage = "Unable to Search Transcription Log.";
            }
            finally
            {
                viewModel.IsSearching = false;
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void PrintTranscriptionLog(TranscriptionLogViewModel viewModel)
        {
            try
            {
                // The print and the CSV save build their rows the same way, so both reflect the
                // last search and the current PHI option. The last argument is true when
                // FlatRateRecords is above zero.
                ReportingSubsystem.PrintReport(new Subsystems.Reporting.FlowDocumentReports.TranscriptionLogReport(
                    CreateTranscriptionLogEntities(viewModel), CreateReportingLabels(), "Transcription Log", viewModel.UsePHI, viewModel.FlatRateRecords > 0));
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Printing the transcription log failed: {0}", ex);
                viewModel.StatusMessage = "Unable to Print Transcription Log.";
            }
        }

        private async Task SaveTranscriptionLogAsync(TranscriptionLogViewModel viewModel)
        {
            try
            {
                // This runs as a discarded task from the save command; its catch records any
                // failure as a status in the log window.
                await ReportingSubsystem.SaveReportAsync(new Subsystems.Reporting.CSVReports.TranscriptionLogReport(
                    CreateTranscriptionLogEntities(viewModel), CreateReportingLabels(), "Transcription Log", viewModel.UsePHI, viewModel.FlatRateRecords > 0));
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Saving the transcription log failed: {0}", ex);
                viewModel.StatusMessage = "Unable to Save Transcription Log.";
            }
        }

        private static List<TranscriptionLogEntity> CreateTranscriptionLogEntities(TranscriptionLogViewModel viewModel)
        {
            // Before any search has run SearchResults may be null; the report is then built from
            // an empty list. A null IsStat is reported as false.
            return (viewModel.SearchResults ?? new ObservableCollection<TranscriptionLogEntryViewModel>())
                .Select(i => new TranscriptionLogEntity
                {
                    TranscriptionID = i.TranscriptionId,
                    PatientID = i.PatientId,
                    PatientFullName = i.PatientName,
                    Author = i.Author,
                    DocumentType = i.DocumentType,
                    Location = i.Location,
                    IsStat = i.IsStat.GetValueOrDefault(),
                    ReceiptCode = i.ReceiptCode,
                    Lines = i.Lines,
                    ShadowScribeLines = i.ShadowScribeLines,
                    QTLines = i.QTLines,
                    DocumentPrice = i.DocumentPrice
                })
                .ToList();
        }

        #endregion

        /// <summary>
        /// The column titles of the reports: the client's own labels where the current job's
        /// client has them, else the defaults.
        /// </summary>
        private ReportingLabelsEntity CreateReportingLabels()
        {
            var defaults = LocalizationSubsystem.Current.GlobalStrings;
            // Labels may be null, for example when no client's labels are loaded; every label then
            // falls back to its default. DocumentType and Location always use the defaults, and
            // the client column is always titled "Client".
            ClientLabelsViewModel labels = MainWindowViewModel.Labels;
            return new ReportingLabelsEntity
            {
                Client = "Client",
                Dictator = labels?.Dictator ?? defaults.DefaultAuthorLabel,
                DocumentType = defaults.DefaultDocumentTypeLabel,
                Location = defaults.DefaultLocationLabel,
                PatientId = labels?.PatientId ?? defaults.DefaultPatientIDLabel,
                PatientName = labels?.PatientName ?? defaults.DefaultPatientNameLabel
            };
        }

        private static void ShowOpenWindow(Window window)
        {
            // A minimized window is restored first, so it comes back at its normal size before
            // Show and Activate bring it in front of the main window.
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Show();
            window.Activate();
        }
    }
}
