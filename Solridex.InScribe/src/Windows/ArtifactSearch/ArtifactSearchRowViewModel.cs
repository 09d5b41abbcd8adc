using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
	/// <summary>
	/// A text view model encapsulating a search result row.
	/// </summary>
	public class ArtifactSearchRowViewModel : INotifyPropertyChanged
	{
		#region "Constructors"
		public ArtifactSearchRowViewModel()
		{
			// Created up front so columns can be added without a null check. Keys are
			// case-sensitive, so "Name" and "name" are separate columns. Add with an existing key
			// throws, while the indexer overwrites.
			FieldValues = new Dictionary<string, object>();
		}
		#endregion

		#region "Member variables"
		bool _IsChecked;
		Uri _PatientLink;
		Uri _PatientVisitLink;
		Uri _PatientOrderLink;
		#endregion

		#region "Public properties"
		/// <summary>
		/// Gets/sets the artifact's identifier.
		/// </summary>
		public Uri Id { get; set; }

		/// <summary>
		/// Gets/sets whether this row is selected.
		/// </summary>
		public bool IsChecked
		{
			get { return _IsChecked; }
			set
			{
				if (_IsChecked != value)
				{
					_IsChecked = value;
					OnPropertyChanged("IsChecked");
				}
			}
		}

		/// <summary>
		/// Gets/sets the URL of the patient record this artifact is associated with.
		/// </summary>
		public Uri PatientLink
		{
			get { return _PatientLink; }
			set
			{
				// Uri equality ignores the fragment, so a link differing only after "#" counts as
				// unchanged and is not stored.
				if (_PatientLink != value)
				{
					_PatientLink = value;
					OnPropertyChanged("PatientLink");
				}
			}
		}

		/// <summary>
		/// Gets/sets the URL of the patient visit record this artifact is associated with.
		/// </summary>
		public Uri PatientVisitLink
		{
			get { return _PatientVisitLink; }
			set
			{
				if (_PatientVisitLink != value)
				{
					_PatientVisitLink = value;
					OnPropertyChanged("PatientVisitLink");
				}
			}
		}

		/// <summary>
		/// Gets/sets the URL of the order record this artifact is associated with.
		/// </summary>
		public Uri PatientOrderLink
		{
			get { return _PatientOrderLink; }
			set
			{
				if (_PatientOrderLink != value)
				{
					_PatientOrderLink = value;
					OnPropertyChanged("PatientOrderLink");
				}
			}
		}

		/// <summary>
		/// Gets the list of columns and their values for this row.
		/// </summary>
		public Dictionary<string, object> FieldValues { get; set; }
		#endregion

		#region "INotifyPropertyChanged Members"
		public event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(string propertyName)
		{
			var handler = this.PropertyChanged;
			if (handler != null)
			{
				// Raised on the thread that set the property. Bound rows expect that to be the UI
				// thread.
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
