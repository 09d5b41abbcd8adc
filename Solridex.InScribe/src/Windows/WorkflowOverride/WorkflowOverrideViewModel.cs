/*
 * Holds the state of the workflow-override window for data binding. Each settable property stores
 * its value and raises PropertyChanged through OnPropertyChanged, but only when the new value
 * differs from the stored one. IsDone is the ICanBeDone member. OverrideLevels is not stored: it
 * is rebuilt from CurrentLevel, QALevels and the two delivery flags each time it is read, so those
 * members must be set before the list is bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Solridex.InScribe.Subsystems.Job;

namespace Solridex.InScribe.Windows.WorkflowOverride
{
	public class WorkflowOverrideViewModel : INotifyPropertyChanged, ICanBeDone
	{
		#region ICanBeDone Members

		private bool _IsDone;
		public bool IsDone
		{
			get { return this._IsDone; }
			set
			{
				// The equality guard stops a binding that writes back the same value from raising
				// a second notification.
				if (this._IsDone != value)
				{
					this._IsDone = value;
					this.OnPropertyChanged("IsDone");
				}
			}
		}

		#endregion

		private Uri _OverrideLevel;
		public Uri OverrideLevel
		{
			get { return this._OverrideLevel; }
			set
			{
				if (this._OverrideLevel != value)
				{
					this._OverrideLevel = value;
					this.OnPropertyChanged("OverrideLevel");
				}
			}
		}
		

		/// <summary>
		/// Null is treated as 0 when OverrideLevels builds its list.
		/// </summary>
		private int? _CurrentLevel;
		public int? CurrentLevel
		{
			get { return this._CurrentLevel; }
			set
			{
				if (this._CurrentLevel != value)
				{
					this._CurrentLevel = value;
					this.OnPropertyChanged("CurrentLevel");
				}
			}
		}

		/// <summary>
		/// The highest QA level offered; null is treated as 0, and then no QA levels are listed.
		/// </summary>
		private int? _QALevels;
		public int? QALevels
		{
			get { return this._QALevels; }
			set
			{
				if (this._QALevels != value)
				{
					this._QALevels = value;
					this.OnPropertyChanged("QALevels");
				}
			}
		}
		

		private bool? _CanDeliverToClient;
		public bool? CanDeliverToClient
		{
			get { return this._CanDeliverToClient; }
			set
			{
				if (this._CanDeliverToClient != value)
				{
					this._CanDeliverToClient = value;
					this.OnPropertyChanged("CanDeliverToClient");
				}
			}
		}


		private bool? _CanDeliverToOutsourceQA;
		public bool? CanDeliverToOutsourceQA
		{
			get { return this._CanDeliverToOutsourceQA; }
			set
			{
				if (this._CanDeliverToOutsourceQA != value)
				{
					this._CanDeliverToOutsourceQA = value;
					this.OnPropertyChanged("CanDeliverToOutsourceQA");
				}
			}
		}

		private string _StatusMessage;
		public string StatusMessage
		{
			get { return this._StatusMessage; }
			set
			{
				if (this._StatusMessage != value)
				{
					this._StatusMessage = value;
					this.OnPropertyChanged("StatusMessage");
				}
			}
		}

		/// <summary>
		/// The choices the window lists for OverrideLevel, with their captions: the QA levels above
		/// the user's own, then the client and outsourced QA where the pool and the client allow
		/// them. The opener sets the members they come from before the window shows them.
		/// </summary>
		public IList<KeyValuePair<string, Uri>> OverrideLevels
		{
			get
			{
				var levels = new List<KeyValuePair<string, Uri>>();
				// Example: with CurrentLevel 1 and QALevels 3, this adds "QA Level 2" and "QA
				// Level 3". With CurrentLevel null and QALevels 2, it adds levels 1 and 2. If
				// CurrentLevel is not below QALevels, no QA levels are added.
				for (int level = this.CurrentLevel.GetValueOrDefault() + 1; level <= this.QALevels.GetValueOrDefault(); level++)
				{
					levels.Add(new KeyValuePair<string, Uri>("QA Level " + level, QALevelStatusUri.Level(level)));
				}
				// Comparing the nullable flag with true treats null the same as false, so an unset
				// flag adds no entry.
				if (this.CanDeliverToClient == true)
				{
					levels.Add(new KeyValuePair<string, Uri>("Client", QALevelStatusUri.Client));
				}
				if (this.CanDeliverToOutsourceQA == true)
				{
					levels.Add(new KeyValuePair<string, Uri>("Outsource QA", QALevelStatusUri.OutsourceQA));
				}
				return levels;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			// The handler is copied to a local so that a subscriber removed between the null check
			// and the call cannot leave a null delegate to invoke.
			PropertyChangedEventHandler eh = this.PropertyChanged;
			if (eh != null)
				eh(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
