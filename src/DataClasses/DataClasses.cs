/*
 * Plain data holders for chart points, per-country and per-day order statistics, import source
 * settings and version information. CountryStat and DailyStat announce each property change
 * through their own propertyChanged event. Several classes expose read-only display strings built
 * from the stored numbers. Dates and times are kept as integers and turned into DateTime values
 * through CodecHelper only when display text is built.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using BradaTo.DataBase;
using System.Globalization;
using System.Web;


namespace BradaTo.DataClasses
{
    public class DataClasses
    {
    }

    #region LineChartPoint

    /// <summary>
    /// One point of a line chart: X and Y coordinates plus an arbitrary Tag object. The
    /// parameterless constructor leaves both coordinates at zero.
    /// </summary>
    public class LineChartPoint
    {
        private double      _x;
        private double      _y;
        private object      _tag;

        public double X
        {
            get { return this._x; }
            set { this._x = value; }
        }

        public double Y
        {
            get { return this._y; }
            set { this._y = value; }
        }

        public object Tag
        {
            get { return this._tag; }
            set { this._tag = value; }
        }

        public LineChartPoint( )
        {
        }

        public LineChartPoint( double x, double y )
        {
            X = x;
            Y = y;
        }
    }

    #endregion

    #region CountryStat

    /// <summary>
    /// Order count and amount for one country. Each setter stores the value and then raises
    /// propertyChanged with the property's name.
    /// </summary>
    public class CountryStat
    {
        private double      _count;
        private string      _country;
        private double      _amount;

        public double Count
        {
            get { return this._count; }
            set {
                this._count = value;
                this.eventPropertyChanged( "Count" );
            }
        }

        public string Country
        {
            get { return this._country; }
            set
            {
                this._country = value;
                this.eventPropertyChanged( "Country" );
            }
        }

        public double Amount
        {
            get { return this._amount; }
            set
            {
                this._amount = value;
                this.eventPropertyChanged( "Amount" );
            }
        }

        public string CountForToolTip
        {
            // Count 3 and Amount 12.3456 give "Count: 3 / Amount: 12.35". Only Amount is rounded
            // to two decimals, and both numbers use the current culture's formatting.
            get
            {
                return "Count: " + this.Count.ToString() + " / Amount: " +
                    Math.Round( this.Amount, 2 ).ToString( );
            }
        }

        /// <summary>
        /// Raised by each property setter; eventPropertyChanged skips the call when no handler is
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler propertyChanged;

        private void eventPropertyChanged( string propertyName )
        {
            if ( propertyChanged != null )
            {
                propertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }
    }

    #endregion

    #region DailyStat

    /// <summary>
    /// Order statistics for one day, with Date and Monday stored as ints. The properties ending in
    /// ForUser build display text from the stored values.
    /// </summary>
    public class DailyStat
    {
        private int         _date;
        private int         _monday;
        private double      _count;
        private double      _amount;

        public int Date
        {
            get { return this._date; }
            set {
                this._date = value;
                this.eventPropertyChanged( "Date" );
            }
        }

        public string DateForUser
        {
            // Date is decoded to a DateTime by CodecHelper.IntToDate and formatted back to text by
            // CodecHelper.DateToString.
            get
            {
                return CodecHelper.DateToString( CodecHelper.IntToDate( this._date ) );
            }
        }

        public string CountForUser
        {
            get
            {
                return "Orders: " + this.Count.ToString( );
            }
        }

        public string AmountForUser
        {
            // The amount is neither rounded nor padded, so 12.5 shows as "$12.5" and 12.3456 as
            // "$12.3456" under a culture with a dot separator.
            get
            {
                return "$" + this.Amount.ToString();
            }
        }

        public int Monday
        {
            get { return this._monday; }
            set
            {
                this._monday = value;
                this.eventPropertyChanged( "Monday" );
            }
        }

        public double Count
        {
            get { return this._count; }
            set
            {
                this._count = value;
                this.eventPropertyChanged( "Count" );
            }
        }

        public double Amount
        {
            get { return this._amount; }
            set
            {
                this._amount = value;
                this.eventPropertyChanged( "Amount" );
            }
        }

        public event PropertyChangedEventHandler propertyChanged;

        private void eventPropertyChanged( string propertyName )
        {
            if ( propertyChanged != null )
            {
                propertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }
    }

    #endregion

    #region ImportSource

    /// <summary>
    /// Settings for one import source of a product: whether data comes from the web or from a file,
    /// the vendor and product ids and password or a file path, and the last update as an integer
    /// date and time.
    /// </summary>
    public class ImportSource
    {
        private int         _id;
        private int         _forProductId;
        private string      _sourceProvider;
        private int         _sourceType;
        private string      _vendorId;
        private string      _productId;
        private string      _password;
        private string      _filePath;
        private int         _lastUpdateDate;
        private int         _lastUpdateTime;

        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public int ForProductId
        {
            get { return this._forProductId; }
            set { this._forProductId = value; }
        }

        public string Provider
        {
            get { return this._sourceProvider; }
            set { this._sourceProvider = value; }
        }

        public int Type
        {
            get { return this._sourceType; }
            set { this._sourceType = value; }
        }

        /// <summary>
        /// IsWeb and IsFile are two views of _sourceType, and setting either one to false selects
        /// the other kind. If Type holds any other value, both read false.
        /// </summary>
        public bool IsWeb
        {
            get { return this._sourceType == (int)CodecHelper.Constants.SourceType.Web; }
            set { this._sourceType = ( value ? (int)CodecHelper.Constants.SourceType.Web : (int)CodecHelper.Constants.SourceType.File ); }
        }

        public bool IsFile
        {
            get { return this._sourceType == (int)CodecHelper.Constants.SourceType.File; }
            set { this._sourceType = ( value ? (int)CodecHelper.Constants.SourceType.File : (int)CodecHelper.Constants.SourceType.Web ); }
        }

        public string VendorId
        {
            get { return this._vendorId; }
            set { this._vendorId = value; }
        }

        public string ProductId
        {
            get { return this._productId; }
            set { this._productId = value; }
        }

        public string Password
        {
            get { return this._password; }
            set { this._password = value; }
        }

        public string FilePath
        {
            get { return this._filePath; }
            set { this._filePath = value; }
        }

        public int UpdateDate
        {
            get { return this._lastUpdateDate; }
            set { this._lastUpdateDate = value; }
        }

        public int UpdateTime
        {
            get { return this._lastUpdateTime; }
            set { this._lastUpdateTime = value; }
        }

        public string TypeForUser
        {
            get
            {
                // Values outside the two known source types show as "Unknown" rather than failing.
                switch ( this.Type )
                {
                    case (int)CodecHelper.Constants.SourceType.Web :
                        return "Web";
                    case (int)CodecHelper.Constants.SourceType.File :
                        return "File";
                    default :
                        return "Unknown";
                }
            }
        }

        public string UpdateDateForUser
        {
            get
            {
                // A zero date or a zero time counts as never updated and shows "-". Otherwise the
                // current culture's short date and short time are joined with a space.
                if ( this.UpdateTime == 0 || this.UpdateDate == 0 )
                    return "-";

                string formatted;
                DateTime convertedDate = CodecHelper.IntToDate( this.UpdateDate );
                formatted = convertedDate.ToString( CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern ) + " " +
                    CodecHelper.IntToTime( this.UpdateTime ).ToString( CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern );
                return formatted;
            }
        }

        public ImportSource( )
        {
            // New sources start as web sources, so IsWeb is true until changed.
            this._sourceType = (int)CodecHelper.Constants.SourceType.Web;
        }
    }

    #endregion

    #region VersionInfo

    /// <summary>
    /// Holds a status flag and a version string as public fields.
    /// </summary>
    public class VersionInfo
    {
        public bool     status;
        public string   version;
    }

    #endregion
}
