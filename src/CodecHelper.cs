using System;
using System.Globalization;

namespace BradaTo
{
    /// <summary>
    /// Dates kept as yyyyMMdd integers, times as HHmmss integers, and the texts that the program
    /// keeps hidden from a reader. The key to those texts is not part of this source: Decode and
    /// DecryptString hand each text back as it is.
    /// </summary>
    public static class CodecHelper
    {
        public static class Constants
        {
            public enum SourceType
            {
                Web,
                File
            }
        }

        public static string Decode( string text )
        {
            return text;
        }

        public static string DecryptString( string text )
        {
            return text;
        }

        /// <summary>
        /// 15 March 2024 becomes 20240315.
        /// </summary>
        public static int DateToInt( DateTime date )
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        public static DateTime IntToDate( int date )
        {
            return new DateTime( date / 10000, date / 100 % 100, date % 100 );
        }

        public static string DateToString( DateTime date )
        {
            return date.ToString( CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern );
        }

        /// <summary>
        /// 143005 becomes 14:30:05 on the first day of year 1.
        /// </summary>
        public static DateTime IntToTime( int time )
        {
            return new DateTime( 1, 1, 1, time / 10000, time / 100 % 100, time % 100 );
        }
    }
}
