/*
 * Code-behind for a window that shows the details of the job currently activated in the job
 * subsystem. As an IJobSubsystemSink it acts only on ActivatedJobAsync, which calls
 * UpdateViewModel to copy the job's dictation fields into DictationDetailsViewModel. There,
 * identifiers for document type, location, user and client are turned into display names through
 * DatabaseSubsystem, and every field label falls back to a localized default and then to a fixed
 * English string. The other sink callbacks return completed tasks at once, the two that return
 * bool give true, and closing the window sets the view model's IsDone if it is still false.
 */
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.ViewModels;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Solridex.InScribe.Windows.Demographics
{
    public partial class DictationDetailsWindow : Window, IJobSubsystemSink
    {
        /// <summary>
        /// Backing store for DictationDetailsViewModel, defaulting to null; UpdateViewModel and
        /// OnClosed dereference it, so it must be set before a job is activated or the window
        /// closes.
        /// </summary>
        public static readonly DependencyProperty DictationDetailsViewModelProperty = DependencyProperty.Register("DictationDetailsViewModel", typeof(DictationDetailsViewModel), typeof(DictationDetailsWindow), new PropertyMetadata(null));
        private TraceSource traceSource;
        private DatabaseSubsystem databaseSubsystem;
        private LocalizationSubsystem localizationSubsystem;

        public DictationDetailsViewModel DictationDetailsViewModel
        {
            get { return (DictationDetailsViewModel)GetValue(DictationDetailsViewModelProperty); }
            set { SetValue(DictationDetailsViewModelProperty, value); }
        }

        /// <summary>
        /// Both subsystems are stored before InitializeComponent; UpdateViewModel needs them for
        /// name lookups and default labels.
        /// </summary>
        public DictationDetailsWindow(DatabaseSubsystem databaseSubsystem, LocalizationSubsystem localizationSubsystem)
        {
            this.databaseSubsystem = databaseSubsystem;
            this.localizationSubsystem = localizationSubsystem;
            this.traceSource = new TraceSource(GetType().FullName);
            InitializeComponent();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                // Closing always ends with IsDone true; unlike the appointment window, there is no
                // selection to clear.
                if (!this.DictationDetailsViewModel.IsDone)
                {
                    this.DictationDetailsViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Fills the view model from one job. Null-conditional access turns a job with no Dictation
        /// into null fields instead of an exception, but job itself must not be null. Each value is
        /// overwritten on every call, so nothing from a previously activated job remains.
        /// </summary>
        public void UpdateViewModel(Job job)
        {
            this.DictationDetailsViewModel.AccountNumber = job.Dictation?.AccountNumber;
            this.DictationDetailsViewModel.AppointmentDate = job.Dictation?.AppointmentDate;
            this.DictationDetailsViewModel.Comment = job.Dictation?.Comment;
            this.DictationDetailsViewModel.IsStat = job.Dictation?.IsStat;
            this.DictationDetailsViewModel.OrderNumber = job.Dictation?.OrderNumber;
            this.DictationDetailsViewModel.PatientId = job.Dictation?.PatientId;
            this.DictationDetailsViewModel.UserField1 = job.Dictation?.UserField1;
            this.DictationDetailsViewModel.UserField2 = job.Dictation?.UserField2;
            this.DictationDetailsViewModel.UserField3 = job.Dictation?.UserField3;
            this.DictationDetailsViewModel.UserField4 = job.Dictation?.UserField4;
            this.DictationDetailsViewModel.UserField5 = job.Dictation?.UserField5;

            // Only the last entry of DictationSource.Segments is shown; for segments
            // ["recordings/", "a.wav"] this stores "a.wav". A null source or empty segments gives
            // "" rather than null.
            if (job.Dictation?.DictationSource == null)
            {
                this.DictationDetailsViewModel.DictationSource = "";
            }
            else
            {
                var segments = job.Dictation.DictationSource.Segments;

                if (segments.Length > 0)
                {
                    this.DictationDetailsViewModel.DictationSource = segments[segments.Length - 1];
                }
                else
                {
                    this.DictationDetailsViewModel.DictationSource = "";
                }
            }

            // The lookup runs only for a non-null identifier, because && short-circuits. A null
            // identifier or a failed lookup sets the name to null, so a name resolved for an
            // earlier job is not left showing.
            if (job.Dictation?.DocumentType != null && this.databaseSubsystem.TryGetClientDocumentType(job.Dictation.DocumentType, out var clientDocumentType))
            {
                this.DictationDetailsViewModel.DocumentType = clientDocumentType.Name;
            }
            else
            {
                this.DictationDetailsViewModel.DocumentType = null;
            }

            if (job.Dictation?.Location != null && this.databaseSubsystem.TryGetClientLocation(job.Dictation.Location, out var clientLocation))
            {
                this.DictationDetailsViewModel.Location = clientLocation.Name;
            }
            else
            {
                this.DictationDetailsViewModel.Location = null;
            }

            if (job.Dictation?.User != null && this.databaseSubsystem.TryGetClientUser(job.Dictation.User, out var clientUser))
            {
                this.DictationDetailsViewModel.User = clientUser.FullName;
            }
            else
            {
                this.DictationDetailsViewModel.User = null;
            }

            // Labels is replaced on every call. When the client has no labels, a new
            // ClientLabelsViewModel is used, and all of its labels are then filled by the
            // fallbacks below.
            if (job.Dictation?.Client != null && this.databaseSubsystem.TryGetClientLabelsForClient(job.Dictation.Client, out var clientLabels))
            {
                this.DictationDetailsViewModel.Labels = ViewModelFactory.CreateLabelsViewModel(clientLabels);
            }
            else
            {
                this.DictationDetailsViewModel.Labels = new ClientLabelsViewModel();
            }

            // Each label takes the first non-null of three: the client label, the localized
            // default, then a fixed string. For example, with no client PatientId label and no
            // localized DefaultPatientIDLabel, the label becomes "Patient ID".
            // localizationSubsystem.Current and its GlobalStrings must not be null.
            this.DictationDetailsViewModel.Labels.PatientId = this.DictationDetailsViewModel.Labels.PatientId ?? this.localizationSubsystem.Current.GlobalStrings.DefaultPatientIDLabel ?? "Patient ID";
            this.DictationDetailsViewModel.Labels.AppointmentDate = this.DictationDetailsViewModel.Labels.AppointmentDate ?? this.localizationSubsystem.Current.GlobalStrings.DefaultAppointmentDateLabel ?? "DOS";
            this.DictationDetailsViewModel.Labels.Dictator = this.DictationDetailsViewModel.Labels.Dictator ?? this.localizationSubsystem.Current.GlobalStrings.DefaultAuthorLabel ?? "Author";
            this.DictationDetailsViewModel.Labels.UserField1 = this.DictationDetailsViewModel.Labels.UserField1 ?? this.localizationSubsystem.Current.GlobalStrings.DefaultUserField1Label ?? "UF1";
            this.DictationDetailsViewModel.Labels.UserField2 = this.DictationDetailsViewModel.Labels.UserField2 ?? this.localizationSubsystem.Current.GlobalStrings.DefaultUserField2Label ?? "UF2";
            this.DictationDetailsViewModel.Labels.UserField3 = this.DictationDetailsViewModel.Labels.UserField3 ?? this.localizationSubsystem.Current.GlobalStrings.DefaultUserField3Label ?? "UF3";
            this.DictationDetailsViewModel.Labels.UserField4 = this.DictationDetailsViewModel.Labels.UserField4 ?? this.localizationSubsystem.Current.GlobalStrings.DefaultUserField4Label ?? "UF4";
            this.DictationDetailsViewModel.Labels.UserField5 = this.DictationDetailsViewModel.Labels.UserField5 ?? this.localizationSubsystem.Current.GlobalStrings.DefaultUserField5Label ?? "UF5";
            this.DictationDetailsViewModel.Labels.OrderNumber = this.DictationDetailsViewModel.Labels.OrderNumber ?? this.localizationSubsystem.Current.GlobalStrings.DefaultOrderNumberLabel ?? "Order";
            this.DictationDetailsViewModel.Labels.AccountNumber = this.DictationDetailsViewModel.Labels.AccountNumber ?? this.localizationSubsystem.Current.GlobalStrings.DefaultAccountNumberLabel ?? "Account Number";
        }

        #region IJobSubsystemSink Members
        /// <summary>
        /// The window does not react to a job being added, so it returns an already completed task.
        /// </summary>
        public Task AddingJobAsync(JobSubsystem subsystem, Job job)
        {
            return Task.FromResult(0);
        }

        public Task RemovingJobAsync(JobSubsystem subsystem, Job job)
        {
            return Task.FromResult(0);
        }

        public Task ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        public Task ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// This is the only sink callback that does work. A failure in UpdateViewModel is logged
        /// and swallowed, so the returned task always completes successfully and the cancellation
        /// token is not consulted.
        /// </summary>
        public Task ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ActivatedJobAsync");
            try
            {
                UpdateViewModel(job);
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ActivatedJobAsync: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
            return Task.FromResult(0);
        }

        public Task DeactivatingJobAsync(JobSubsystem subsystem, Job job)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns true for every job without looking at it.
        /// </summary>
        public Task<bool> CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }

        public Task CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        public Task UncompletedJobAsync(JobSubsystem jobSubsystem, Job job)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Like CompletingJobAsync, this returns true without looking at the job or the token.
        /// </summary>
        public Task<bool> QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }
        #endregion IJobSubsystemSink Members
    }
}
