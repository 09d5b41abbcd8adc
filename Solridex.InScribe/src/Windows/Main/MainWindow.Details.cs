using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.ProblemList;
using ActionCommand = Solridex.WpfPatterns.Commands.ActionCommand;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The associate search and details, the patient details and the problem list the main
    /// window opens.
    /// </summary>
    public partial class MainWindow
    {
        #region Associates

        private static AssociateSearchCriteriaViewModel CreateAssociateSearchCriteriaViewModel(string code, string lastName, string firstName,
            string fullName, string specialty, string city, string state, string zipCode, bool punctuateGreeting, int pageIndex, int pageSize)
        {
            return new AssociateSearchCriteriaViewModel
            {
                Code = code,
                LastName = lastName,
                FirstName = firstName,
                FullName = fullName,
                Specialty = specialty,
                City = city,
                State = state,
                ZipCode = zipCode,
                PunctuateGreeting = punctuateGreeting,
                PageIndex = pageIndex,
                PageSize = pageSize
            };
        }

        /// <summary>
        /// An associate search of the client from the given criteria: the client's associates,
        /// and the Benchmark KB directory beside them where the client's settings enable it. Search
        /// and the page commands report in StatusMessage; cancellation clears it.
        /// </summary>
        private AssociateSearchViewModel CreateAssociateSearchViewModel(AssociateSearchCriteriaViewModel criteria, Session session,
            Client clientEntity, User userSettings, CancellationToken cancellationToken)
        {
            ClientSettings clientSettings;
            bool benchmarkEnabled = DatabaseSubsystem.TryGetClientSettingsForClient(clientEntity.Id, out clientSettings)
                && clientSettings.IsBenchmarkKBEnabled.GetValueOrDefault();

            var viewModel = new AssociateSearchViewModel
            {
                Client = ViewModelFactory.CreateClientViewModel(clientEntity),
                NewSearchCriteria = criteria,
                ClientSearchCriteria = criteria.Clone(),
                ClientSearchResults = new ObservableCollection<AssociateViewModel>(),
                PagedClientSearchResults = new ObservableCollection<AssociateViewModel>(),
                EnableBenchmarkSearch = benchmarkEnabled
            };

            viewModel.SearchCommand = new ActionCommand(o => _ = RunAssociateSearchStepAsync(viewModel, "Associate search failed.",
                () => SearchAssociatesAsync(viewModel, session, clientEntity, userSettings, true, cancellationToken)));
            viewModel.NextPageCommand = new ActionCommand(o => _ = RunAssociateSearchStepAsync(viewModel, "Unable to get the next page.",
                () => GetAssociateSearchPageAsync(viewModel, false, session, userSettings, cancellationToken)));
            viewModel.PreviousPageCommand = new ActionCommand(o => _ = RunAssociateSearchStepAsync(viewModel, "Unable to get the previous page.",
                () => GetAssociateSearchPageAsync(viewModel, true, session, userSettings, cancellationToken)));

            return viewModel;
        }

        /// <summary>
        /// Runs a search or paging step of the associate search window; every failure ends as its
        /// status, since the window's command does not wait for it.
        /// </summary>
        private async Task RunAssociateSearchStepAsync(AssociateSearchViewModel viewModel, string failedMessage, Func<Task> step)
        {
            try
            {
                await step();
                var results = viewModel.UseBenchmarkSearchResult ? viewModel.BenchmarkSearchResults : viewModel.PagedClientSearchResults;
                viewModel.StatusMessage = results != null && results.Count > 0 ? "Associates Found." : "No Associates Found.";
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The associate search was cancelled.");
                viewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The associate search failed: {0}", ex);
                viewModel.StatusMessage = failedMessage;
            }
        }

        /// <summary>
        /// Shows the associate details as a dialog at the place last kept for it. The associate
        /// when confirmed, else null.
        /// </summary>
        private async Task<AssociateViewModel> GetAssociateDetailsAsync(AssociateDetailsViewModel associateDetailsViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetAssociateDetailsAsync");
            try
            {
                User settings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                var window = new AssociateDetailsWindow
                {
                    AssociateDetailsViewModel = associateDetailsViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                window.SetWindowState(settings.AssociateDetailsSettings ?? new AssociateDetailsSettings());

                await window.ShowDialogAsync(associateDetailsViewModel, cancellationToken);

                var windowState = new AssociateDetailsSettings();
                window.UpdateWindowState(windowState);
                SettingsSubsystem.Update(windowState);
                await SettingsSubsystem.SaveAsync();

                // OK keeps the associate; Cancel and closing clear it.
                return associateDetailsViewModel.CurrentAssociate;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Patient

        /// <summary>
        /// The patient details of the job's patient (a copy: the job changes only when the dialog
        /// is saved) under the client's labels.
        /// </summary>
        private PatientDetailsViewModel CreatePatientDetailsViewModel(Job job)
        {
            return new PatientDetailsViewModel
            {
                Patient = ModelPersistence.CreatePatientViewModel(job.Patient),
                Labels = MainWindowViewModel.Labels
            };
        }

        /// <summary>
        /// Shows the patient details as a dialog over the owner given (else the main window), at
        /// the place last kept for it. True when saved.
        /// </summary>
        private async Task<bool> GetPatientDetailsAsync(PatientDetailsViewModel patientDetailsViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetPatientDetailsAsync");
            try
            {
                User settings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                var window = new PatientDetailsWindow
                {
                    PatientDetailsViewModel = patientDetailsViewModel,
                    Owner = owner ?? this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                window.SetWindowState(settings.PatientDetailsSettings ?? new PatientDetailsSettings());

                await window.ShowDialogAsync(patientDetailsViewModel, cancellationToken);

                var windowState = new PatientDetailsSettings();
                window.UpdateWindowState(windowState);
                SettingsSubsystem.Update(windowState);
                await SettingsSubsystem.SaveAsync();

                return patientDetailsViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Problem list

        /// <summary>
        /// The client's problem list categories, fetched again from the service and kept, in their
        /// order.
        /// </summary>
        private async Task<IEnumerable<ClientProblemListCategory>> RefreshClientProblemListCategoryEntitiesAsync(Uri clientId, Uri clientURL,
            IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshClientProblemListCategoryEntitiesAsync");
            try
            {
                Client client = await CachingSubsystem.GetClientAsync(clientId, clientURL, cancellationToken);
                if (client == null || client.ProblemListCategoriesURL == null)
                {
                    return Enumerable.Empty<ClientProblemListCategory>();
                }

                IEnumerable<ClientProblemListCategoryContainer> containers = await proxy.GetClientProblemListCategoriesAsync(
                    client.ProblemListCategoriesURL, session.Token, cancellationToken);
                return DatabaseSubsystem.Update(client, containers ?? Enumerable.Empty<ClientProblemListCategoryContainer>())
                    .OrderBy(i => i.Order ?? int.MaxValue)
                    .ThenBy(i => i.Name)
                    .ToList();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the problem list beside the main window until it is done; its editor starts once
        /// the window is shown. True when the typist finished rather than cancelled.
        /// </summary>
        private async Task<bool> ShowProblemListAsync(ProblemListViewModel problemListViewModel, Uri ckEditorEndpoint, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ShowProblemListAsync");
            try
            {
                var window = new ProblemListWindow
                {
                    ProblemListViewModel = problemListViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };

                try
                {
                    // The editor can only start in a window that is shown.
                    window.Show();
                    await window.InitializeCKEditorAsync(ckEditorEndpoint);
                    await problemListViewModel.WaitUntilDoneAsync(cancellationToken);
                }
                finally
                {
                    window.Close();
                }

                // The editor shuts down as the window closes; the main window is activated after.
                await Dispatcher.InvokeAsync(() => Activate());
                return problemListViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
