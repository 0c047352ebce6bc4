/*
 * Holds four values of one competitor as plain properties with no checks.
 */
namespace BradaTo.Classes
{
    #region SECompetitor

    /// <summary>
    /// The competitor fields that ProductService reads from a competitors row.
    /// </summary>
    public class SECompetitor
    {
        private int         _id;
        private string      _name;
        private string      _slogan;
        /// <summary>
        /// Schema types the competitors table's mixMark column as text, while here it is an int
        /// that defaults to 0.
        /// </summary>
        private int         _mixMark;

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

        public string Slogan
        {
            get { return this._slogan; }
            set { this._slogan = value; }
        }

        public int MixMark
        {
            get { return this._mixMark; }
            set { this._mixMark = value; }
        }
    }

    #endregion
}
