/*
 * Holds one marketing event as plain get-and-set properties, with no check on any value. The two
 * date fields are integers that CodecHelper.IntToDate turns back into dates: 20240315 / 10000 =
 * 2024, 20240315 / 100 % 100 = 3 and 20240315 % 100 = 15, giving 15 March 2024.
 */
namespace BradaTo.Classes
{
    #region MarketingEvent

    /// <summary>
    /// One marketing event of a product. The dates are yyyyMMdd integers.
    /// </summary>
    public class MarketingEvent
    {
        private int         _id;
        private bool        _isChecked;
        private int         _productId;
        /// <summary>
        /// The events table in Schema has no productName column, so this value is not one that
        /// table keeps.
        /// </summary>
        private string      _productName;
        private string      _eventName;
        private string      _eventType;
        private int         _eventDurationType;
        /// <summary>
        /// The default 0 is not a date IntToDate can build: new DateTime(0, 0, 0) throws
        /// ArgumentOutOfRangeException, so a date that was never set fails there.
        /// </summary>
        private int         _dateStartInt;
        private int         _dateFinishInt;
        /// <summary>
        /// Schema gives the events table's cost column text type, so a double written there is kept
        /// as text.
        /// </summary>
        private double      _cost;
        private string      _person;
        private string      _description;

        public int id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public bool isChecked
        {
            get { return this._isChecked; }
            set { this._isChecked = value; }
        }

        public int productId
        {
            get { return this._productId; }
            set { this._productId = value; }
        }

        public string productName
        {
            get { return this._productName; }
            set { this._productName = value; }
        }

        public string eventName
        {
            get { return this._eventName; }
            set { this._eventName = value; }
        }

        public string eventType
        {
            get { return this._eventType; }
            set { this._eventType = value; }
        }

        public int eventDurationType
        {
            get { return this._eventDurationType; }
            set { this._eventDurationType = value; }
        }

        public int dateStartInt
        {
            get { return this._dateStartInt; }
            set { this._dateStartInt = value; }
        }

        public int dateFinishInt
        {
            get { return this._dateFinishInt; }
            set { this._dateFinishInt = value; }
        }

        public double cost
        {
            get { return this._cost; }
            set { this._cost = value; }
        }

        public string person
        {
            get { return this._person; }
            set { this._person = value; }
        }

        public string description
        {
            get { return this._description; }
            set { this._description = value; }
        }
    }

    #endregion
}
