namespace Solridex.InScribe.ViewModels
{
	using System.ComponentModel;

	/// <summary>Represents the view-model for a window configuration.</summary>
	public class WindowConfigurationViewModel : INotifyPropertyChanged
	{
		/// <summary>Backing store for the <see cref="Left"/> property.</summary>
		private double? _Left;
		/// <summary>Backing store for the <see cref="Top"/> property.</summary>
		private double? _Top;
		/// <summary>Backing store for the <see cref="Height"/> property.</summary>
		private double? _Height;
		/// <summary>Backing store for the <see cref="Width"/> property.</summary>
		private double? _Width;
		/// <summary>Backing store for the <see cref="IsMaximized"/> property.</summary>
		private bool _IsMaximized;
		/// <summary>Backing store for the <see cref="ShowDiscreteData"/> property.</summary>
		private bool? _ShowDiscreteData;
		/// <summary>Backing store for the <see cref="MaximizeEditor"/> property.</summary>
		private bool? _MaximizeEditor;
		/// <summary>Backing store for the <see cref="DemographicsColumnWidth"/> property.</summary>
		private double? _DemographicsColumnWidth;
		/// <summary>Backing store for the <see cref="DemographicsLabelsColumnWidth"/> property.</summary>
		private double? _DemographicsLabelsColumnWidth;
		/// <summary>Backing store for the <see cref="AvailableJobsHeight"/> property.</summary>
		private double? _AvailableJobsHeight;
		/// <summary>Backing store for the <see cref="AdditionalPanelsHeight"/> property.</summary>
		private double? _AdditionalPanelsHeight;
		/// <summary>Backing store for the <see cref="AssociatesPanelWidth"/> property.</summary>
		private double? _AssociatesPanelWidth;
		/// <summary>Backing store for the <see cref="AuthorizersPanelWidth"/> property.</summary>
		private double? _AuthorizersPanelWidth;
		/// <summary>Backing store for the <see cref="CommentTagsPanelWidth"/> property.</summary>
		private double? _CommentTagsPanelWidth;
		/// <summary>Backing store for the <see cref="CommentsPanelWidth"/> property.</summary>
		private double? _CommentsPanelWidth;
		/// <summary>Backing store for the <see cref="OrdersPanelHeight"/> property.</summary>
		private double? _OrdersPanelHeight;
		/// <summary>Backing store for the <see cref="PriorityColumnWidth"/> property.</summary>
		private double? _PriorityColumnWidth;
		/// <summary>Backing store for the <see cref="TIDColumnWidth"/> property.</summary>
		private double? _TIDColumnWidth;
		/// <summary>Backing store for the <see cref="ClientColumnWidth"/> property.</summary>
		private double? _ClientColumnWidth;
		/// <summary>Backing store for the <see cref="DocumentTypeColumnWidth"/> property.</summary>
		private double? _DocumentTypeColumnWidth;
		/// <summary>Backing store for the <see cref="AuthorColumnWidth"/> property.</summary>
		private double? _AuthorColumnWidth;
		/// <summary>Backing store for the <see cref="LocationColumnWidth"/> property.</summary>
		private double? _LocationColumnWidth;
		/// <summary>Backing store for the <see cref="DateDictatedColumnWidth"/> property.</summary>
		private double? _DateDictatedColumnWidth;
		/// <summary>Backing store for the <see cref="DictationLengthColumnWidth"/> property.</summary>
		private double? _DictationLengthColumnWidth;
		/// <summary>Backing store for the <see cref="DueDateColumnWidth"/> property.</summary>
		private double? _DueDateColumnWidth;
		/// <summary>Backing store for the <see cref="StatusColumnWidth"/> property.</summary>
		private double? _StatusColumnWidth;
		/// <summary>Backing store for the <see cref="LessonNameColumnWidth"/> property.</summary>
		private double? _LessonNameColumnWidth;
		/// <summary>Backing store for the <see cref="LessonTopicColumnWidth"/> property.</summary>
		private double? _LessonTopicColumnWidth;
		/// <summary>Backing store for the <see cref="DateQueuedColumnWidth"/> property.</summary>
		private double? _DateQueuedColumnWidth;

		/// <summary>Initializes a new instance of <see cref="WindowConfigurationViewModel"/>.</summary>
		public WindowConfigurationViewModel()
		{
		}

		/// <summary>Raised when a property has changed.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
		/// <param name="propertyName">The name of the property that has changed.</param>
		private void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate to a local first means a handler removed on another thread
			// between the null check and the call cannot leave a null to invoke. With no
			// subscribers nothing is raised.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>Gets or sets the left location of the window.</summary>
		public double? Left
		{
			// Null is kept apart from zero. An unset left position reads back as null, never as 0.
			get { return this._Left; }
			set
			{
				// The lifted != on double? treats two nulls as equal and null against any number
				// as unequal. Assigning null twice raises at most one notification, and clearing a
				// stored value raises one. NaN never equals itself, so every NaN assignment raises
				// again.
				if (this._Left != value)
				{
					this._Left = value;
					// The string must match the property name exactly, because bindings listen by
					// name. Renaming the property without this literal silently stops updates to
					// the view.
					this.OnPropertyChanged("Left");
				}
			}
		}

		/// <summary>Gets or sets the top location of the window.</summary>
		public double? Top
		{
			get { return this._Top; }
			set
			{
				// Assigning the value already held is ignored, so reporting an unchanged position
				// does not fire PropertyChanged.
				if (this._Top != value)
				{
					this._Top = value;
					this.OnPropertyChanged("Top");
				}
			}
		}

		/// <summary>Gets or sets the height of the window.</summary>
		public double? Height
		{
			get { return this._Height; }
			set
			{
				if (this._Height != value)
				{
					// The field is written before the event is raised, so listeners that read the
					// property see the new value. Swapping these two lines would hand them the old
					// one.
					this._Height = value;
					this.OnPropertyChanged("Height");
				}
			}
		}

		/// <summary>Gets or sets the width of the window.</summary>
		public double? Width
		{
			get { return this._Width; }
			set
			{
				// No range is enforced here. Negative, zero or infinite widths are stored and
				// announced as given.
				if (this._Width != value)
				{
					this._Width = value;
					this.OnPropertyChanged("Width");
				}
			}
		}

		/// <summary>Gets or sets a value indicating whether the window is maximized.</summary>
		public bool IsMaximized
		{
			// Unlike the size and position values, this flag is not nullable. It starts false, so
			// a fresh instance reads as not maximized.
			get { return this._IsMaximized; }
			set
			{
				if (this._IsMaximized != value)
				{
					this._IsMaximized = value;
					this.OnPropertyChanged("IsMaximized");
				}
			}
		}

		/// <summary>Gets or sets a value indicating whether discrete data should be shown.</summary>
		public bool? ShowDiscreteData
		{
			get { return this._ShowDiscreteData; }
			set
			{
				// With bool? the setter tells null, true and false apart. Moving from null to
				// false counts as a change and notifies.
				if (this._ShowDiscreteData != value)
				{
					this._ShowDiscreteData = value;
					this.OnPropertyChanged("ShowDiscreteData");
				}
			}
		}

		/// <summary>Gets or sets a value indicating whether the editor should be maximized.</summary>
		public bool? MaximizeEditor
		{
			get { return this._MaximizeEditor; }
			set
			{
				if (this._MaximizeEditor != value)
				{
					this._MaximizeEditor = value;
					this.OnPropertyChanged("MaximizeEditor");
				}
			}
		}

		/// <summary>Gets or sets the width of the Demographics column inside the editor.</summary>
		public double? DemographicsColumnWidth
		{
			// Column and panel sizes are independent of the window size. Nothing here keeps them
			// within Width or Height.
			get { return this._DemographicsColumnWidth; }
			set
			{
				if (this._DemographicsColumnWidth != value)
				{
					this._DemographicsColumnWidth = value;
					this.OnPropertyChanged("DemographicsColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the width of the Demographics labels column inside the editor.</summary>
		public double? DemographicsLabelsColumnWidth
		{
			get { return this._DemographicsLabelsColumnWidth; }
			set
			{
				if (this._DemographicsLabelsColumnWidth != value)
				{
					this._DemographicsLabelsColumnWidth = value;
					this.OnPropertyChanged("DemographicsLabelsColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the height of the Available Jobs panel.</summary>
		public double? AvailableJobsHeight
		{
			get { return this._AvailableJobsHeight; }
			set
			{
				if (this._AvailableJobsHeight != value)
				{
					this._AvailableJobsHeight = value;
					this.OnPropertyChanged("AvailableJobsHeight");
				}
			}
		}

		/// <summary>Gets or sets the height of the additional panels' backstages.</summary>
		public double? AdditionalPanelsHeight
		{
			get { return this._AdditionalPanelsHeight; }
			set
			{
				if (this._AdditionalPanelsHeight != value)
				{
					this._AdditionalPanelsHeight = value;
					this.OnPropertyChanged("AdditionalPanelsHeight");
				}
			}
		}

		/// <summary>Gets or sets the width of the Associates panel.</summary>
		public double? AssociatesPanelWidth
		{
			get { return this._AssociatesPanelWidth; }
			set
			{
				if (this._AssociatesPanelWidth != value)
				{
					this._AssociatesPanelWidth = value;
					this.OnPropertyChanged("AssociatesPanelWidth");
				}
			}
		}

		/// <summary>Gets or sets the width of the Authorizers panel.</summary>
		public double? AuthorizersPanelWidth
		{
			get { return this._AuthorizersPanelWidth; }
			set
			{
				if (this._AuthorizersPanelWidth != value)
				{
					this._AuthorizersPanelWidth = value;
					this.OnPropertyChanged("AuthorizersPanelWidth");
				}
			}
		}

		/// <summary>Gets or sets the width of the Comment Tags panel.</summary>
		public double? CommentTagsPanelWidth
		{
			get { return this._CommentTagsPanelWidth; }
			set
			{
				if (this._CommentTagsPanelWidth != value)
				{
					this._CommentTagsPanelWidth = value;
					this.OnPropertyChanged("CommentTagsPanelWidth");
				}
			}
		}

		/// <summary>Gets or sets the width of the Comments panel.</summary>
		public double? CommentsPanelWidth
		{
			get { return this._CommentsPanelWidth; }
			set
			{
				if (this._CommentsPanelWidth != value)
				{
					this._CommentsPanelWidth = value;
					this.OnPropertyChanged("CommentsPanelWidth");
				}
			}
		}

		/// <summary>Gets or sets the height of the Orders panel.</summary>
		public double? OrdersPanelHeight
		{
			get { return this._OrdersPanelHeight; }
			set
			{
				if (this._OrdersPanelHeight != value)
				{
					this._OrdersPanelHeight = value;
					this.OnPropertyChanged("OrdersPanelHeight");
				}
			}
		}

		/// <summary>Gets or sets the Priority column width.</summary>
		public double? PriorityColumnWidth
		{
			get { return this._PriorityColumnWidth; }
			set
			{
				if (this._PriorityColumnWidth != value)
				{
					this._PriorityColumnWidth = value;
					this.OnPropertyChanged("PriorityColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the TID column width.</summary>
		public double? TIDColumnWidth
		{
			get { return this._TIDColumnWidth; }
			set
			{
				if (this._TIDColumnWidth != value)
				{
					this._TIDColumnWidth = value;
					this.OnPropertyChanged("TIDColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the Client column width.</summary>
		public double? ClientColumnWidth
		{
			get { return this._ClientColumnWidth; }
			set
			{
				if (this._ClientColumnWidth != value)
				{
					this._ClientColumnWidth = value;
					this.OnPropertyChanged("ClientColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the DocumentType column width.</summary>
		public double? DocumentTypeColumnWidth
		{
			get { return this._DocumentTypeColumnWidth; }
			set
			{
				if (this._DocumentTypeColumnWidth != value)
				{
					this._DocumentTypeColumnWidth = value;
					this.OnPropertyChanged("DocumentTypeColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the Author column width.</summary>
		public double? AuthorColumnWidth
		{
			get { return this._AuthorColumnWidth; }
			set
			{
				if (this._AuthorColumnWidth != value)
				{
					this._AuthorColumnWidth = value;
					this.OnPropertyChanged("AuthorColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the Location column width.</summary>
		public double? LocationColumnWidth
		{
			get { return this._LocationColumnWidth; }
			set
			{
				if (this._LocationColumnWidth != value)
				{
					this._LocationColumnWidth = value;
					this.OnPropertyChanged("LocationColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the DateDictated column width.</summary>
		public double? DateDictatedColumnWidth
		{
			get { return this._DateDictatedColumnWidth; }
			set
			{
				if (this._DateDictatedColumnWidth != value)
				{
					this._DateDictatedColumnWidth = value;
					this.OnPropertyChanged("DateDictatedColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the DictationLength column width.</summary>
		public double? DictationLengthColumnWidth
		{
			get { return this._DictationLengthColumnWidth; }
			set
			{
				if (this._DictationLengthColumnWidth != value)
				{
					this._DictationLengthColumnWidth = value;
					this.OnPropertyChanged("DictationLengthColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the DueDate column width.</summary>
		public double? DueDateColumnWidth
		{
			get { return this._DueDateColumnWidth; }
			set
			{
				if (this._DueDateColumnWidth != value)
				{
					this._DueDateColumnWidth = value;
					this.OnPropertyChanged("DueDateColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the Status column width.</summary>
		public double? StatusColumnWidth
		{
			get { return this._StatusColumnWidth; }
			set
			{
				if (this._StatusColumnWidth != value)
				{
					this._StatusColumnWidth = value;
					this.OnPropertyChanged("StatusColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the LessonName column width.</summary>
		public double? LessonNameColumnWidth
		{
			get { return this._LessonNameColumnWidth; }
			set
			{
				if (this._LessonNameColumnWidth != value)
				{
					this._LessonNameColumnWidth = value;
					this.OnPropertyChanged("LessonNameColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the LessonTopic column width.</summary>
		public double? LessonTopicColumnWidth
		{
			get { return this._LessonTopicColumnWidth; }
			set
			{
				if (this._LessonTopicColumnWidth != value)
				{
					this._LessonTopicColumnWidth = value;
					this.OnPropertyChanged("LessonTopicColumnWidth");
				}
			}
		}

		/// <summary>Gets or sets the DateQueued column width.</summary>
		public double? DateQueuedColumnWidth
		{
			get { return this._DateQueuedColumnWidth; }
			set
			{
				if (this._DateQueuedColumnWidth != value)
				{
					this._DateQueuedColumnWidth = value;
					this.OnPropertyChanged("DateQueuedColumnWidth");
				}
			}
		}
	}
}
