using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using BradaTo.DataBase;

namespace BradaTo.Classes
{
    /// <summary>
    /// The program's SQLite file, BradaTo.db in the BradaTo folder of the user's application data,
    /// created with its tables when absent. Every call opens its own connection. SQL that fails
    /// gives null from ExecuteQuery and is passed over by ExecuteNonQuery, so callers test the
    /// table for null.
    /// </summary>
    public class Database
    {
        private string      _connectionString;

        public Database( )
        {
            string folder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create ), "BradaTo" );
            Directory.CreateDirectory( folder );
            this._connectionString = new SQLiteConnectionStringBuilder { DataSource = Path.Combine( folder, "BradaTo.db" ) }.ToString( );
            this.ExecuteNonQuery( Schema.CreateTables );
        }

        /// <summary>
        /// The values fill the statement's '?' placeholders in order.
        /// </summary>
        public DataTable ExecuteQuery( string sql, params object[] values )
        {
            try
            {
                using ( SQLiteConnection connection = new SQLiteConnection( this._connectionString ) )
                using ( SQLiteDataAdapter adapter = new SQLiteDataAdapter( CreateCommand( connection, sql, values ) ) )
                {
                    DataTable table = new DataTable( );
                    adapter.Fill( table );
                    return table;
                }
            }
            catch ( SQLiteException )
            {
                return null;
            }
        }

        public void ExecuteNonQuery( string sql, params object[] values )
        {
            try
            {
                using ( SQLiteConnection connection = new SQLiteConnection( this._connectionString ) )
                {
                    connection.Open( );
                    CreateCommand( connection, sql, values ).ExecuteNonQuery( );
                }
            }
            catch ( SQLiteException )
            {
            }
        }

        /// <summary>
        /// The table name goes into the SQL text, so only the program's own table names are
        /// passed here. An empty table gives 0.
        /// </summary>
        public int GetMaxIdForTable( string table )
        {
            DataTable result = this.ExecuteQuery( "select max(id) from " + table + ";" );
            if ( result == null || result.Rows[0][0] == DBNull.Value )
                return 0;
            return Convert.ToInt32( result.Rows[0][0] );
        }

        private static SQLiteCommand CreateCommand( SQLiteConnection connection, string sql, object[] values )
        {
            SQLiteCommand command = new SQLiteCommand( sql, connection );
            foreach ( object value in values )
            {
                command.Parameters.Add( new SQLiteParameter { Value = value } );
            }
            return command;
        }
    }
}
