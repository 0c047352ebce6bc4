using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BradaTo.Classes
{
    /// <summary>
    /// The countries that orders name, one a line as "code:name:", built from .NET's own region
    /// data: the two-letter code and the English name.
    /// </summary>
    public static class CountryListSource
    {
        public static string CountryLookup
        {
            get
            {
                List<string> codes = new List<string>( );
                StringBuilder lines = new StringBuilder( );
                foreach ( CultureInfo culture in CultureInfo.GetCultures( CultureTypes.SpecificCultures ) )
                {
                    RegionInfo region = new RegionInfo( culture.Name );
                    if ( codes.Contains( region.TwoLetterISORegionName ) )
                        continue;
                    codes.Add( region.TwoLetterISORegionName );
                    lines.Append( region.TwoLetterISORegionName + ":" + region.EnglishName + ":\n" );
                }
                return lines.ToString( );
            }
        }
    }
}
