using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.ViewModels;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The carbon copies the associates panel adds without the details dialog: the job's patient,
    /// and the client's associate found by the name typed in the panel.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The job's patient becomes a carbon copy (the command is offered only while none is);
        /// like every new copy it is primary only on a job without copies.
        /// </summary>
        private Task OnCreatePatientAssociateAsync(Job job, bool isJobDone, Patient patient, bool jobHasNoPatientAssociate, Operation operation)
        {
            try
            {
                var cc = ViewModelFactory.CreatePatientAssociateViewModel(patient, job.Associates == null || job.Associates.Count < 1);

                MainWindowViewModel.CurrentJobAssociates.Add(cc);

                SyncAssociates(job);

                MainWindowViewModel.SelectedCurrentAssociate = cc;
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateAdded);
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateUnableToAdd);
                throw;
            }
        }

        /// <summary>
        /// The client's associates (and the Benchmark KB where the client enables it) are searched
        /// by the full name typed in the panel. A single match is added at once; several, or none,
        /// open the associate search so the user can pick or search again. An associate the job
        /// has already is selected rather than added twice.
        /// </summary>
        private async Task OnSearchAssociateByFullNameAsync(Session session, Job job, bool isJobDone, string fullName, Operation operation)
        {
            var cancellationToken = GetJobCancellationToken();
            try
            {
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out Client client))
                {
                    throw new InvalidOperationException("Client entity not found.");
                }

                var punctuateGreeting = userSettings.AssociateSettings?.PunctuateGreeting ?? false;
                var criteria = CreateAssociateSearchCriteriaViewModel(null, null, null, fullName, null, null, null, null, punctuateGreeting, 0, 100);
                var associateSearchViewModel = CreateAssociateSearchViewModel(criteria, session, client, userSettings, cancellationToken);

                await SearchAssociatesAsync(associateSearchViewModel, session, client, userSettings, true, cancellationToken);

                var associate = await AskForAssociateAsync(associateSearchViewModel, showSingleAssociates: false, showEmptyAssociates: true, owner: this, cancellationToken: cancellationToken);
                if (associate == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateCancelled);
                    return;
                }

                var existing = MainWindowViewModel.CurrentJobAssociates.FirstOrDefault(i => i.Id != null && i.Id == associate.Id);
                if (existing == null)
                {
                    associate.IsPrimary = MainWindowViewModel.CurrentJobAssociates.Count < 1;
                    MainWindowViewModel.CurrentJobAssociates.Add(associate);
                    SyncAssociates(job);
                    existing = associate;
                }

                MainWindowViewModel.SelectedCurrentAssociate = existing;
                MainWindowViewModel.AvailableAssociateName = null;
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateAdded);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "SearchAssociateByFullName Failed: {0}", e);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateUnableToAdd);
                throw;
            }
        }
    }
}
