/*
 * Lists roads for selection and preselects the copy in that list whose Note equals the given
 * road's Note.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MeltaRio.Models;

namespace MeltaRio.ViewModels
{
    class RoadSelectViewModel : ViewModelBase
	{
		public Road selectedRoad_ = null;
		private ObservableCollection<Road> roads_ = new ObservableCollection<Road>();

		public RoadSelectViewModel(List<Road> roads, Road selectedRoad)
		{
			foreach( Road road in roads )
			{
				Roads.Add( road );
			}

			if( selectedRoad != null )
			{
				foreach( Road road in roads_ )
				{
					// Matching uses Note, so the first road with the same Note wins; with none or
					// a null argument the selection stays null. Setting the field skips the change
					// notification.
					if( road.Note == selectedRoad.Note )
					{
						selectedRoad_ = road;
						break;
					}
				}
			}
		}

		public ObservableCollection<Road> Roads
		{
			get
			{
				return this.roads_;
			}
			set
			{
				this.roads_ = value;
				this.NotifyPropertyChanged( "Roads" );
			}
		}

		public Road SelectedRoad
		{
			get
			{
				return this.selectedRoad_;
			}
			set
			{
				this.selectedRoad_ = value;
				this.NotifyPropertyChanged( "SelectedRoad" );
			}
		}
	}
}
