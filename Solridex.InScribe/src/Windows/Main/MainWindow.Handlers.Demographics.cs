using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Windows.Demographics;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The demographics' commands: the patient's details edited in their dialog, and the jumps to
    /// the demographic controls that the current header configuration built.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The job's patient changes only when the details are saved; the dialog closes with the
        /// job.
        /// </summary>
        private async Task OnEditPatientAsync(Session session, Job job, bool isJobNotDone, bool isAdmin, Operation operation)
        {
            var jobCancellationToken = GetJobCancellationToken();
            try
            {
                PatientDetailsViewModel patientDetailsViewModel = CreatePatientDetailsViewModel(job);
                if (!await GetPatientDetailsAsync(patientDetailsViewModel, null, jobCancellationToken))
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.EditPatientCancelled);
                    return;
                }

                ModelPersistence.ApplyEditPatientViewModelToJob(patientDetailsViewModel, job);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.EditPatientUpdated);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.EditPatientFailed);
                throw;
            }
        }

        /// <summary>
        /// Every demographic jump: the demographics tab is selected and laid out, so that its
        /// control can take the focus (which scrolls the control into view).
        /// </summary>
        private Task OnJumpToDemographicsFieldAsync(UIElement demographicsTab, UIElement fieldControl)
        {
            Selector.SetIsSelected(demographicsTab, true);
            demographicsTab.UpdateLayout();
            fieldControl.Focus();
            return Task.FromResult(0);
        }
    }
}
