/*
 * A WPF notes window that also listens to job subsystem events. Most sink members do nothing and
 * return completed tasks. Deactivating a job marks the notes view model done, in the same way as
 * the button or closing the window. Completion and queuing queries are always answered with true.
 * Work is traced between Start and Stop events, and errors are logged. On failure the window
 * closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.Subsystems.Job;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;

namespace Solridex.InScribe.Windows.MTNotes
{
	/// <summary>
	/// Interaction logic for MTNotesWindow.xaml
	/// </summary>
	public partial class MTNotesWindow : Window, IJobSubsystemSink
	{
		private TraceSource traceSource;

		/// <summary>
		/// A completed task lets the subsystem await this member at no cost. The later empty
		/// members follow the same pattern.
		/// </summary>
		Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Job job)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Job job)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		/// <summary>
		/// Deactivating the job ends the notes session by setting IsDone synchronously. The
		/// returned task is already complete when this method returns.
		/// </summary>
		Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Job job)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "DeactivatingJobAsync");
			try
			{
				this.MTNotesViewModel.IsDone = true;
			}
			catch (Exception e)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeactivatingJobAsync: {0}", e);
				// If the model cannot be updated, closing the window still ends it. The resulting
				// OnClosed call tries IsDone again and logs any new error.
				Close();
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}

			return Task.FromResult(0);
		}

		/// <summary>
		/// The answer is true whatever the job or token is, so this window never gives a negative
		/// answer.
		/// </summary>
		Task<bool> IJobSubsystemSink.CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
		{
			return Task.FromResult(true);
		}

		Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Job job)
		{
			return Task.FromResult(0);
		}

		/// <summary>
		/// The queuing query likewise always yields true without looking at the job.
		/// </summary>
		Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken)
		{
			return Task.FromResult(true);
		}

        public MTNotesWindow()
		{
			this.traceSource = new TraceSource(this.GetType().FullName);

			InitializeComponent();
		}

		public MTNotesViewModel MTNotesViewModel
		{
			get { return (MTNotesViewModel)GetValue(MTNotesViewModelProperty); }
			set { SetValue(MTNotesViewModelProperty, value); }
		}

		/// <summary>
		/// Until this is assigned, it is null, and every member that uses it throws inside its try
		/// block, where the error is logged.
		/// </summary>
		public static readonly DependencyProperty MTNotesViewModelProperty =
			DependencyProperty.Register("MTNotesViewModel", typeof(MTNotesViewModel), typeof(MTNotesWindow));

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try
			{
				// The check leaves IsDone unchanged if deactivation or the button already set it.
				if (!this.MTNotesViewModel.IsDone)
				{
					this.MTNotesViewModel.IsDone = true;
				}
			}
			catch (Exception exc)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exc);
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
			try
			{
				this.MTNotesViewModel.IsDone = true;
			}
			catch (Exception exc)
			{
				// Closing here covers a failed assignment, so the window does not stay open.
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exc);
				Close();
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
