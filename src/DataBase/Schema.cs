/*
 * Holds the single SQL text that Database's constructor runs, so every new Database applies it
 * again.
 */
namespace BradaTo.DataBase
{
    /// <summary>
    /// The tables that the program's plain SQL names, each created when absent. Ids are
    /// integers so that max(id) counts numerically; every other column keeps text.
    /// </summary>
    public static class Schema
    {
        /// <summary>
        /// Every statement uses create table if not exists, so running it again leaves existing
        /// tables and their rows untouched, and a changed column list here does not alter a table
        /// already on disk. No column is a key or unique, so duplicate ids are stored as given. The
        /// license table has no id column at all, so GetMaxIdForTable on it fails inside
        /// ExecuteQuery and gives 0.
        /// </summary>
        public const string CreateTables =
            "create table if not exists products (id integer, name text);" +
            "create table if not exists events (id integer, isChecked text, productId text, eventName text, eventType text, " +
                "eventDurationType text, dateStart text, dateFinish text, cost text, person text, description text);" +
            "create table if not exists competitors (id integer, productId text, l59bb40a8ec256af8512a27eb24e6373a text, " +
                "productUrl text, productLogo text, productSlogan text, productComments text, companyName text, companyUrl text, " +
                "companyLogo text, companySlogan text, companyComments text, swot1 text, swot2 text, swot3 text, swot4 text, " +
                "editionsAndPrices text, productLanguages text, productSiteLanguages text, productbuyMethods text, " +
                "productPlatforms text, productPADFileUrl text, productCurrentVersion text, productLostAdmits text, " +
                "productMix1 text, productMix2 text, productMix3 text, productMix4 text, productMix5 text, productMix6 text, " +
                "productMix7 text, keywords text, categoryName text, rssLink text, twitterLink text, facebookLink text, " +
                "productFileSize text, mixMark text);" +
            "create table if not exists importSources (id integer, forProductId text, provider text, type text, vendorId text, " +
                "productId text, filePath text, password text, updateDate text, updateTime text);" +
            "create table if not exists license (regName text, licenseKey text, accountHash text);";
    }
}
