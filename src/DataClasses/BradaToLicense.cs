using System.Data;
using System.Text;
using System.Web;
using BradaTo.Classes;

namespace BradaTo.DataClasses
{
    #region BradaToLicense

    /// <summary>
    /// The licence kept in the program's database: the registered name, the licence key and the
    /// account hash that the licence server handed back. A field is null while no licence is
    /// stored.
    /// </summary>
    public class BradaToLicense
    {
        public string   regName;
        public string   licenseKey;
        public string   accountHash;

        /// <summary>
        /// Loads the stored licence.
        /// </summary>
        public BradaToLicense( )
        {
            DataTable table = new Database( ).ExecuteQuery( "select regName, licenseKey, accountHash from license;" );
            if ( table != null && 0 < table.Rows.Count )
            {
                this.regName = table.Rows[0][0] as string;
                this.licenseKey = table.Rows[0][1] as string;
                this.accountHash = table.Rows[0][2] as string;
            }
        }

        /// <summary>
        /// Stores the licence in place of any stored before.
        /// </summary>
        public BradaToLicense( string regName, string licenseKey, string accountHash )
        {
            Database db = new Database( );
            db.ExecuteNonQuery( "delete from license;" );
            db.ExecuteNonQuery( "insert into license (regName, licenseKey, accountHash) values (?, ?, ?);", regName, licenseKey, accountHash );
            this.regName = regName;
            this.licenseKey = licenseKey;
            this.accountHash = accountHash;
        }

        /// <summary>
        /// True only when all three fields are stored and not empty.
        /// </summary>
        public bool Active
        {
            get
            {
                return !string.IsNullOrEmpty( this.regName ) && !string.IsNullOrEmpty( this.licenseKey ) &&
                    !string.IsNullOrEmpty( this.accountHash );
            }
        }

        /// <summary>
        /// URL encoding, as the licence server's requests and answers use it.
        /// </summary>
        public static string EncodeText( string text, Encoding encoding )
        {
            return HttpUtility.UrlEncode( text, encoding );
        }

        public static string DecodeText( string text, Encoding encoding )
        {
            return HttpUtility.UrlDecode( text, encoding );
        }
    }

    #endregion

    #region BradaToSettings

    /// <summary>
    /// The settings that the licence dialog may be handed.
    /// </summary>
    public class BradaToSettings
    {
    }

    #endregion
}
