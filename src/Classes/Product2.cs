using System.Collections.ObjectModel;
using BradaTo.DataClasses;

namespace BradaTo.Classes
{
    #region Product2

    /// <summary>
    /// One product with its events, competitors and import sources. An Id of -1 stands for all
    /// products together.
    /// </summary>
    public class Product2
    {
        private int         _id;
        private string      _name;
        private bool        _isUpToDate;
        private ObservableCollection<MarketingEvent>    _productEvents = new ObservableCollection<MarketingEvent>( );
        private ObservableCollection<SECompetitor>      _competitors = new ObservableCollection<SECompetitor>( );
        private ObservableCollection<ImportSource>      _importSources = new ObservableCollection<ImportSource>( );

        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// False once the product's sources changed and its statistics need to be rebuilt.
        /// </summary>
        public bool IsUpToDate
        {
            get { return this._isUpToDate; }
            set { this._isUpToDate = value; }
        }

        public ObservableCollection<MarketingEvent> productEvents
        {
            get { return this._productEvents; }
        }

        public ObservableCollection<SECompetitor> Competitors
        {
            get { return this._competitors; }
        }

        public ObservableCollection<ImportSource> ImportSources
        {
            get { return this._importSources; }
        }
    }

    #endregion

    #region ProductCollection

    public class ProductCollection : ObservableCollection<Product2>
    {
    }

    #endregion
}
