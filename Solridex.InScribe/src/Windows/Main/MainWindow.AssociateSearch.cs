/*
 * Runs associate searches for the main window and merges fetched associates into the current job.
 * SearchAssociatesAsync posts the client criteria to the service and stores the response through
 * DatabaseSubsystem. It keeps both the full sorted result list and its first page, and can also
 * run a benchmark library search. GetAssociateSearchPageAsync moves a page index. It re-queries
 * for benchmark pages, slices client pages in memory, and rolls the index back when a page is
 * unavailable. Associates fetched by URL, or removed after a prompt, change
 * MainWindowViewModel.CurrentJobAssociates, and SyncAssociates(job) is called afterwards.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.BenchmarkKb;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        private async Task SearchAssociatesAsync(AssociateSearchViewModel associateSearchViewModel, Session session, Client clientEntity, User userSettings, bool searchBenchmarkIfEnabled, CancellationToken cancellationToken)
        {
            // Set before the try so the finally always clears it, even if the proxy call throws or
            // is cancelled.
            associateSearchViewModel.IsSearching = true;

            try
            {
                var proxy = GetProxy();
                var newSearchCriteriaViewModel = associateSearchViewModel.NewSearchCriteria;

                // The criteria used for this search are stored on ClientSearchCriteria.
                // GetAssociateSearchPageAsync later changes that object's PageIndex, not
                // NewSearchCriteria.
                associateSearchViewModel.ClientSearchCriteria = newSearchCriteriaViewModel.Clone();

                var associateSearch = ModelFactory.CreateAssociateSearch(associateSearchViewModel.ClientSearchCriteria);

                var responseModel = await proxy.PostClientAssociatesSearchAsync(associateSearch, clientEntity.AssociatesSearchURL, session.Token, cancellationToken);

                // The response is persisted first; the returned entities, not the raw response,
                // feed the view models.
                var associateEntities = DatabaseSubsystem.Update(responseModel);

                var pageSize = associateSearchViewModel.ClientSearchCriteria.PageSize;

                // Sorted by LastName, FirstName, then BusinessName; GetAssociateSearchPageAsync
                // re-sorts with the same keys, so its pages line up with this list.
                var associateViewModels = associateEntities.CreateAssociateViewModels(AssociateCreationType.Normal, DatabaseSubsystem).OrderBy(i => i.LastName).ThenBy(j => j.FirstName).ThenBy(k => k.BusinessName).ToList();

                // Shows the first page only: with 25 results and a page size of 10, items 0–9.
                // Fewer results than the page size yields all of them.
                var pagedAssociateViewModels = associateViewModels.Take(pageSize).ToList();

                associateSearchViewModel.ClientSearchResults = new System.Collections.ObjectModel.ObservableCollection<AssociateViewModel>(associateViewModels);
                associateSearchViewModel.PagedClientSearchResults = new System.Collections.ObjectModel.ObservableCollection<AssociateViewModel>(pagedAssociateViewModels);
                // Null when the search returned nothing.
                associateSearchViewModel.SelectedClientSearchResult = pagedAssociateViewModels.FirstOrDefault();

                // The benchmark search needs both the view model switch and the caller's flag.
                // Otherwise the old benchmark results are cleared so they cannot sit beside new
                // client results.
                if (associateSearchViewModel.EnableBenchmarkSearch && searchBenchmarkIfEnabled)
                {
                    associateSearchViewModel.BenchmarkSearchCriteria = newSearchCriteriaViewModel.Clone();

                    // The library is disposed as soon as this search finishes; paging creates its
                    // own instance.
                    using (var benchmarkLibrary = new BenchmarkKbLibrary())
                    {
                        var searchResults = await SearchBenchmarkAssociatesAsync(associateSearchViewModel.BenchmarkSearchCriteria, userSettings, benchmarkLibrary, cancellationToken);

                        // A null result clears the benchmark results and selection rather than
                        // keeping the previous ones.
                        if (searchResults != null)
                        {
                            associateSearchViewModel.BenchmarkSearchResults = new System.Collections.ObjectModel.ObservableCollection<AssociateViewModel>(searchResults);
                            // Only the selection uses Code then FullName ordering; the collection
                            // keeps the order the search returned.
                            associateSearchViewModel.SelectedBenchmarkSearchResult = associateSearchViewModel.BenchmarkSearchResults.OrderBy(i => i.Code).ThenBy(j => j.FullName).FirstOrDefault();
                        }
                        else
                        {
                            associateSearchViewModel.BenchmarkSearchResults = null;
                            associateSearchViewModel.SelectedBenchmarkSearchResult = null;
                        }
                    }
                }
                else
                {
                    associateSearchViewModel.BenchmarkSearchResults = null;
                    associateSearchViewModel.SelectedBenchmarkSearchResult = null;
                }
            }
            finally
            {
                // IsSearchComplete becomes true even when the search failed or was cancelled.
                associateSearchViewModel.IsSearching = false;
                associateSearchViewModel.IsSearchComplete = true;
            }
        }

        /// <summary>
        /// previousPage picks the direction; a page that cannot be shown leaves the index and
        /// displayed results as they were.
        /// </summary>
        private async Task GetAssociateSearchPageAsync(AssociateSearchViewModel associateSearchViewModel, bool previousPage, Session session, User userSettings, CancellationToken cancellationToken)
        {
            associateSearchViewModel.IsSearching = true;

            try
            {
                // Benchmark paging relies on BenchmarkSearchCriteria having been assigned by an
                // earlier SearchAssociatesAsync with benchmark search enabled.
                if (associateSearchViewModel.UseBenchmarkSearchResult && associateSearchViewModel.EnableBenchmarkSearch)
                {
                    if (previousPage)
                    {
                        // The index moves before the query so the criteria passed below carry the
                        // new page.
                        associateSearchViewModel.BenchmarkSearchCriteria.PageIndex--;
                    }
                    else
                    {
                        associateSearchViewModel.BenchmarkSearchCriteria.PageIndex++;
                    }

                    using (var benchmarkLibrary = new BenchmarkKbLibrary())
                    {
                        var associateViewModels = await SearchBenchmarkAssociatesAsync(associateSearchViewModel.BenchmarkSearchCriteria, userSettings, benchmarkLibrary, cancellationToken);

                        // On a null result the old benchmark page stays displayed and the branches
                        // below undo the index change.
                        if (associateViewModels != null)
                        {
                            associateSearchViewModel.BenchmarkSearchResults = new System.Collections.ObjectModel.ObservableCollection<AssociateViewModel>(associateViewModels);
                            associateSearchViewModel.SelectedBenchmarkSearchResult = associateSearchViewModel.BenchmarkSearchResults.OrderBy(i => i.Code).ThenBy(j => j.FullName).FirstOrDefault();
                        }
                        else if (previousPage)
                        {
                            associateSearchViewModel.BenchmarkSearchCriteria.PageIndex++;
                        }
                        else
                        {
                            associateSearchViewModel.BenchmarkSearchCriteria.PageIndex--;
                        }
                    }
                }
                else
                {
                    if (previousPage)
                    {
                        associateSearchViewModel.ClientSearchCriteria.PageIndex--;
                    }
                    else
                    {
                        associateSearchViewModel.ClientSearchCriteria.PageIndex++;
                    }

                    // Zero-based page number, so the slice below skips pageSpot * pageSize items.
                    var pageSpot = associateSearchViewModel.ClientSearchCriteria.PageIndex;
                    var pageSize = associateSearchViewModel.ClientSearchCriteria.PageSize;

                    // For example, page size 10 at pageSpot 2 skips 20 and takes items 20–29 of
                    // the re-sorted full list.
                    var pagedAssociateViewModels = associateSearchViewModel.ClientSearchResults.OrderBy(i => i.LastName).ThenBy(j => j.FirstName).ThenBy(k => k.BusinessName).Skip(pageSpot * pageSize).Take(pageSize).ToList();

                    // Skip treats a negative count as zero, so without the pageSpot check index -1
                    // would show page 0 again. An empty slice means the index went past the last
                    // page. In both cases the index is reverted, so previous from page 0 ends back
                    // at 0.
                    if (pageSpot >= 0 && pagedAssociateViewModels.FirstOrDefault() != null)
                    {
                        associateSearchViewModel.PagedClientSearchResults = new System.Collections.ObjectModel.ObservableCollection<AssociateViewModel>(pagedAssociateViewModels);
                        associateSearchViewModel.SelectedClientSearchResult = pagedAssociateViewModels.FirstOrDefault();
                    }
                    else if (previousPage)
                    {
                        associateSearchViewModel.ClientSearchCriteria.PageIndex++;
                    }
                    else
                    {
                        associateSearchViewModel.ClientSearchCriteria.PageIndex--;
                    }
                }
            }
            finally
            {
                associateSearchViewModel.IsSearching = false;
                associateSearchViewModel.IsSearchComplete = true;
            }
        }

        /// <summary>
        /// The prompt covers associates loaded automatically for a patient or appointment. Yes
        /// removes them. No keeps them and reclassifies them as Normal, so later prompts for that
        /// type skip them.
        /// </summary>
        private void AskForAttachedAssociateRemoval(Subsystems.Job.Job job, AssociateCreationType associateCreationType)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "AskForAttachedAssociateRemoval");

            try
            {
                var existingAssociates = MainWindowViewModel.CurrentJobAssociates.Where(i => i.AssociateCreationType == associateCreationType).ToList();

                // Returns before the type check and before SyncAssociates, so an unsupported type
                // with no matching associates does not throw.
                if (existingAssociates.Count == 0)
                {
                    return;
                }

                var caption = "Remove Associates";
                string creationTypeText;

                // Only PatientAttached and AppointmentAttached have prompt text; any other type
                // with matching associates throws here.
                switch (associateCreationType)
                {
                    case AssociateCreationType.PatientAttached:
                        creationTypeText = "patient";
                        break;
                    case AssociateCreationType.AppointmentAttached:
                        creationTypeText = "appointment";
                        break;
                    default:
                        throw new InvalidOperationException(string.Format("Unexpected AssociateCreationType: {0}", associateCreationType));
                }

                if (System.Windows.MessageBox.Show(string.Format("Do you want to remove the associates that were loaded automatically with the previous {0}?", creationTypeText), caption, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    // Checked before removal because the removed items can no longer be inspected
                    // in the collection.
                    var hasPrimaryAssociates = existingAssociates.Any(i => i.IsPrimary);

                    existingAssociates.ForEach(i => MainWindowViewModel.CurrentJobAssociates.Remove(i));

                    var firstAssociate = MainWindowViewModel.CurrentJobAssociates.FirstOrDefault();

                    // The primary role is offered to the first remaining associate only if a
                    // removed one was primary. If the user declines or none remain, no associate
                    // is primary.
                    if (hasPrimaryAssociates && firstAssociate != null && System.Windows.MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.CCPrimaryMessage, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCPrimaryMessageCaption, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                    {
                        firstAssociate.IsPrimary = true;
                    }
                }
                else
                {
                    existingAssociates.ForEach(i => i.AssociateCreationType = AssociateCreationType.Normal);
                }

                // Runs after either answer so the job reflects removals or the changed creation
                // types.
                SyncAssociates(job);
            }
            finally
            {
                // Logged even when the type check throws.
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        private void ApplyAssociateViewModelToCurrentAssociates(AssociateViewModel associateViewModel)
        {
            // A snapshot is taken so the count below reflects the list before this add.
            var currentAssociates = MainWindowViewModel.CurrentJobAssociates.ToList();
            var associate = currentAssociates.FirstOrDefault(i => i.Id == associateViewModel.Id);

            if (associate == null)
            {
                // A new associate becomes primary only when the job had none; for example, the
                // first one added to an empty list.
                associateViewModel.IsPrimary = currentAssociates.Count == 0;
                MainWindowViewModel.CurrentJobAssociates.Add(associateViewModel);
            }
            else
            {
                // A matching Id keeps the existing view model and updates only its creation type.
                associate.AssociateCreationType = associateViewModel.AssociateCreationType;
            }
        }

        /// <summary>
        /// The primary associate is applied before the list, so on an empty job it gets IsPrimary
        /// through the empty-list rule. A null URL skips that fetch.
        /// </summary>
        private async Task GetAndApplyAssociatesToJobAsync(AssociateCreationType associateCreationType, Uri associatesURL, Uri primaryAssociateURL, Subsystems.Job.Job job, Session session, CancellationToken cancellationToken)
        {
            var proxy = GetProxy();

            if (primaryAssociateURL != null)
            {
                var responseModel = await proxy.GetClientAssociateAsync(primaryAssociateURL, session.Token, cancellationToken);

                // A null response or entity skips the primary associate without stopping the list
                // fetch.
                if (responseModel != null)
                {
                    var associateEntity = DatabaseSubsystem.Update(responseModel);
                    
                    if (associateEntity != null)
                    {
                        var associateViewModel = associateEntity.CreateAssociateViewModel(associateCreationType, DatabaseSubsystem);

                        ApplyAssociateViewModelToCurrentAssociates(associateViewModel);
                    }
                }
            }

            if (associatesURL != null)
            {
                var responseModel = await proxy.GetClientAssociatesAsync(associatesURL, session.Token, cancellationToken);
                var associateEntities = DatabaseSubsystem.Update(responseModel);

                var associateViewModels = associateEntities.Select(i => i.CreateAssociateViewModel(associateCreationType, DatabaseSubsystem)).ToList();

                // Entries whose Id matches an associate already present, including the primary
                // fetched above, only update its creation type.
                associateViewModels.ForEach(i => ApplyAssociateViewModelToCurrentAssociates(i));
            }

            // Runs even when both URLs were null.
            SyncAssociates(job);
        }

        private async Task ShowDictationDetailsAsync(Session session, Subsystems.Job.Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ShowDictationDetailsAsync");

            try
            {
                // Reuses a window still held in the field; otherwise builds one owned by and
                // centred on this window.
                if (dictationDetailsWindow == null)
                {
                    dictationDetailsWindow = new Windows.Demographics.DictationDetailsWindow(DatabaseSubsystem, LocalizationSubsystem)
                    {
                        DictationDetailsViewModel = new DictationDetailsViewModel(),
                        Owner = this,
                        WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                        Language = this.Language
                    };
                }

                // The view model is loaded from the job before the window starts receiving job
                // events.
                dictationDetailsWindow.UpdateViewModel(job);
                JobSubsystem.AddListener(dictationDetailsWindow);

                try
                {
                    dictationDetailsWindow.Show();

                    // Show does not restore a minimized window, so it is restored before
                    // activation.
                    if (dictationDetailsWindow.WindowState == System.Windows.WindowState.Minimized)
                    {
                        dictationDetailsWindow.WindowState = System.Windows.WindowState.Normal;
                    }

                    dictationDetailsWindow.Activate();
                    // The inner finally runs whether this wait completes, is cancelled or throws.
                    await dictationDetailsWindow.WhenDataContextIsDoneAsync(cancellationToken);
                }
                finally
                {
                    // The listener is removed before closing, so the closed window receives no
                    // further job events.
                    JobSubsystem.RemoveListener(dictationDetailsWindow);
                    dictationDetailsWindow.Close();

                    // Cleared so the next call builds a fresh window instead of reusing a closed
                    // one.
                    dictationDetailsWindow = null;
                }
            }
            catch (Exception e)
            {
                // Any exception, including from the wait above, is logged and not rethrown to the
                // caller.
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in ShowDictationDetailsAsync: {0}", e);
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
    }
}
