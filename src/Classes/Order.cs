/*
 * Carries one order as a set of independent properties, each a plain field behind a getter and
 * setter with no check or conversion. Apart from Id, ProductId and Quantity, every value is a
 * string, so amounts, fees and dates stay text, and any arithmetic or date handling falls to the
 * code that reads them. String properties that are never set stay null, and integers stay 0.
 */
namespace BradaTo.Classes
{
    #region Order

    /// <summary>
    /// One order row. Date holds the text shown to the user, Total the stored amount text.
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Id and OrderId are separate values, an integer and a string, and nothing here keeps them
        /// in step or unique.
        /// </summary>
        private int         _id;
        private int         _productId;
        private string      _orderId;
        private string      _date;
        /// <summary>
        /// Resources has a TextStatus and a TextStatusSql entry for each status name, but this
        /// property accepts any string and is tied to neither.
        /// </summary>
        private string      _status;
        private string      _referrer;
        private string      _itemId;
        private string      _item;
        /// <summary>
        /// Total is text while Quantity is an int, so nothing checks that the two agree or that
        /// Total parses as a number.
        /// </summary>
        private string      _total;
        /// <summary>
        /// Quantity may hold 0 or a negative number, because no setter rejects it.
        /// </summary>
        private int         _quantity;
        private string      _regname;
        private string      _regcode;
        private string      _reginfo;
        /// <summary>
        /// Delivered and AffiliateFees are kept as text too, so a fee of zero, an empty string and
        /// null remain three different values.
        /// </summary>
        private string      _delivered;
        private string      _affiliateFees;
        private string      _user;
        private string      _fname;
        private string      _lname;
        private string      _company;
        private string      _addr1;
        private string      _addr2;
        private string      _city;
        private string      _state;
        private string      _zip;
        /// <summary>
        /// Country takes any string, and nothing here compares it with the two-letter codes that
        /// CountryListSource lists.
        /// </summary>
        private string      _country;
        private string      _phone;
        /// <summary>
        /// Phone and Email take any text, and no format is checked.
        /// </summary>
        private string      _email;
        private string      _registrator;

        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public int ProductId
        {
            get { return this._productId; }
            set { this._productId = value; }
        }

        public string OrderId
        {
            get { return this._orderId; }
            set { this._orderId = value; }
        }

        /// <summary>
        /// Because Date is display text, ordering orders by it compares strings, not days:
        /// "03/15/2024" sorts before "12/01/2023".
        /// </summary>
        public string Date
        {
            get { return this._date; }
            set { this._date = value; }
        }

        public string Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        public string Referrer
        {
            get { return this._referrer; }
            set { this._referrer = value; }
        }

        public string ItemId
        {
            get { return this._itemId; }
            set { this._itemId = value; }
        }

        public string Item
        {
            get { return this._item; }
            set { this._item = value; }
        }

        public string Total
        {
            get { return this._total; }
            set { this._total = value; }
        }

        public int Quantity
        {
            get { return this._quantity; }
            set { this._quantity = value; }
        }

        public string Regname
        {
            get { return this._regname; }
            set { this._regname = value; }
        }

        public string Regcode
        {
            get { return this._regcode; }
            set { this._regcode = value; }
        }

        public string Reginfo
        {
            get { return this._reginfo; }
            set { this._reginfo = value; }
        }

        public string Delivered
        {
            get { return this._delivered; }
            set { this._delivered = value; }
        }

        public string AffiliateFees
        {
            get { return this._affiliateFees; }
            set { this._affiliateFees = value; }
        }

        public string User
        {
            get { return this._user; }
            set { this._user = value; }
        }

        public string Fname
        {
            get { return this._fname; }
            set { this._fname = value; }
        }

        public string Lname
        {
            get { return this._lname; }
            set { this._lname = value; }
        }

        public string Company
        {
            get { return this._company; }
            set { this._company = value; }
        }

        public string Addr1
        {
            get { return this._addr1; }
            set { this._addr1 = value; }
        }

        public string Addr2
        {
            get { return this._addr2; }
            set { this._addr2 = value; }
        }

        public string City
        {
            get { return this._city; }
            set { this._city = value; }
        }

        public string State
        {
            get { return this._state; }
            set { this._state = value; }
        }

        public string Zip
        {
            get { return this._zip; }
            set { this._zip = value; }
        }

        public string Country
        {
            get { return this._country; }
            set { this._country = value; }
        }

        public string Phone
        {
            get { return this._phone; }
            set { this._phone = value; }
        }

        public string Email
        {
            get { return this._email; }
            set { this._email = value; }
        }

        public string Registrator
        {
            get { return this._registrator; }
            set { this._registrator = value; }
        }
    }

    #endregion
}
