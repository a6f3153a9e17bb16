/*
 * Holds the bindable state of an address search: the search text and result text, the picked
 * location's name and address code, longitude/latitude as strings, and an AddLocation flag. It
 * also holds five GeoItem lists for the prefecture, city, street, block and house levels, and a
 * filter string for each level below prefecture. Each setter stores the value and raises
 * PropertyChanged through ViewModelBase with the property's name. This class does not fill the
 * lists, apply the filters or link one level to the next.
 */
using System.Collections.ObjectModel;
using MeltaRio.GeoService;

namespace MeltaRio.ViewModels
{
    internal class AddressSearchViewModel : ViewModelBase
    {
        private string searchString_;
        public string SearchString
        {
            get
            {
                return searchString_;
            }
            set
            {
                // There is no equality test, so assigning the same string again still notifies
                // bindings.
                searchString_ = value;
                // nameof passes the name explicitly, the same name CallerMemberName would supply
                // from inside this setter.
                NotifyPropertyChanged(nameof(SearchString));
            }
        }
        private string resultString_;
        public string ResultString
        {
            get
            {
                return resultString_;
            }
            set
            {
                resultString_ = value;
                NotifyPropertyChanged(nameof(ResultString));
            }
        }

        private string locationName_;
        public string LocationName
        {
            get
            {
                return locationName_;
            }
            set
            {
                locationName_ = value;
                NotifyPropertyChanged(nameof(LocationName));
            }
        }

        private string addressCode_;
        public string AddressCode
        {
            get
            {
                return addressCode_;
            }
            set
            {
                addressCode_ = value;
                NotifyPropertyChanged(nameof(AddressCode));
            }
        }

        /// <summary>
        /// Lon and Lat are kept as text, so this class does no parsing or range check on them.
        /// </summary>
        private string lon_;
        public string Lon
        {
            get
            {
                return lon_;
            }
            set
            {
                lon_ = value;
                NotifyPropertyChanged(nameof(Lon));
            }
        }

        private string lat_;
        public string Lat
        {
            get
            {
                return lat_;
            }
            set
            {
                lat_ = value;
                NotifyPropertyChanged(nameof(Lat));
            }
        }

        /// <summary>
        /// A plain flag; setting it does nothing in this class beyond the change notification.
        /// </summary>
        private bool addLocation_;
        public bool AddLocation
        {
            get
            {
                return addLocation_;
            }
            set
            {
                addLocation_ = value;
                NotifyPropertyChanged(nameof(AddLocation));
            }
        }

        /// <summary>
        /// Each list starts as an empty collection, so bindings see an empty list rather than null
        /// until it is replaced.
        /// </summary>
        private ObservableCollection<GeoItem> prefItems_ = new ObservableCollection<GeoItem>();

        public ObservableCollection<GeoItem> PrefItems
        {
            get
            {
                return prefItems_;
            }
            // Replacing the collection raises PropertyChanged for this property. Adding or
            // removing items instead raises the collection's own CollectionChanged, without
            // swapping the instance.
            set
            {
                prefItems_ = value;
                NotifyPropertyChanged(nameof(PrefItems));
            }
        }

        private ObservableCollection<GeoItem> cityItems_ = new ObservableCollection<GeoItem>();

        public ObservableCollection<GeoItem> CityItems
        {
            get
            {
                return cityItems_;
            }
            set
            {
                cityItems_ = value;
                NotifyPropertyChanged(nameof(CityItems));
            }
        }

        private ObservableCollection<GeoItem> streetItems_ = new ObservableCollection<GeoItem>();

        public ObservableCollection<GeoItem> StreetItems
        {
            get
            {
                return streetItems_;
            }
            set
            {
                streetItems_ = value;
                NotifyPropertyChanged(nameof(StreetItems));
            }
        }

        private ObservableCollection<GeoItem> blockItems_ = new ObservableCollection<GeoItem>();

        public ObservableCollection<GeoItem> BlockItems
        {
            get
            {
                return blockItems_;
            }
            set
            {
                blockItems_ = value;
                NotifyPropertyChanged(nameof(BlockItems));
            }
        }

        private ObservableCollection<GeoItem> houseItems_ = new ObservableCollection<GeoItem>();

        public ObservableCollection<GeoItem> HouseItems
        {
            get
            {
                return houseItems_;
            }
            set
            {
                houseItems_ = value;
                NotifyPropertyChanged(nameof(HouseItems));
            }
        }

        /// <summary>
        /// Filter strings exist for city, street, block and house; the prefecture level has none.
        /// </summary>
        private string filterCity_;
        public string FilterCity
        {
            get
            {
                return filterCity_;
            }
            set
            {
                filterCity_ = value;
                NotifyPropertyChanged(nameof(FilterCity));
            }
        }

        private string filterStreet_;
        public string FilterStreet
        {
            get
            {
                return filterStreet_;
            }
            set
            {
                filterStreet_ = value;
                NotifyPropertyChanged(nameof(FilterStreet));
            }
        }

        private string filterBlock_;
        public string FilterBlock
        {
            get
            {
                return filterBlock_;
            }
            set
            {
                filterBlock_ = value;
                NotifyPropertyChanged(nameof(FilterBlock));
            }
        }

        private string filterHouse_;
        public string FilterHouse
        {
            get
            {
                return filterHouse_;
            }
            set
            {
                filterHouse_ = value;
                NotifyPropertyChanged(nameof(FilterHouse));
            }
        }
    }
}
