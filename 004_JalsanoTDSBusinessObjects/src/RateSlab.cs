using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Holds the rate slab info
    /// </summary>
    [Serializable]
    public class RateSlab
    {
        /// <summary>
        /// Year, category and serial number together pick out one slab row; nothing here enforces
        /// that they are unique.
        /// </summary>
        int _finyear;
        /// <summary>
        /// Holds the FINYEAR
        /// </summary>
        public int FINYEAR { get { return _finyear; } set { _finyear = value; } }

        int _catid;
        /// <summary>
        /// Holds the CATID
        /// </summary>
        public int CATID { get { return _catid; } set { _catid = value; } }

        int _dslnum;
        /// <summary>
        /// Holds the DSLNUM
        /// </summary>
        public int DSLNUM { get { return _dslnum; } set { _dslnum = value; } }


        /// <summary>
        /// The lower and upper bounds of the slab are decimal; whether each bound is inclusive is
        /// not fixed here.
        /// </summary>
        decimal _bfrom;
        /// <summary>
        /// Holds the BFROM
        /// </summary>
        public decimal BFROM { get { return _bfrom; } set { _bfrom = value; } }

        decimal _bto;
        /// <summary>
        /// Holds the BTO
        /// </summary>
        public decimal BTO { get { return _bto; } set { _bto = value; } }

        /// <summary>
        /// Held as decimal with no scale rule, so a rate given in percent and one given as a
        /// fraction would look alike.
        /// </summary>
        decimal _rate;
        /// <summary>
        /// Holds the RATE
        /// </summary>
        public decimal RATE { get { return _rate; } set { _rate = value; } }
    }
}
