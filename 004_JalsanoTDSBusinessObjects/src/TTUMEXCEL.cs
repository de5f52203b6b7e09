/*
 * Holds one transfer row as six strings: from DP and GL, amount, to DP and GL, and a description.
 * Unlike TTUM it has no rendering method, so column order and formatting are left to callers.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class TTUMEXCEL
    {
        private string iFromDP;
        private string iFromGL;
        /// <summary>
        /// Amount is text, so no numeric parsing or check happens here.
        /// </summary>
        private string iAmount;
        private string iTODP;
        private string iTOGL;
        private string iTxnDescription;

        public string FromDP
        {
            get { return this.iFromDP; }
            set { this.iFromDP = value; }
        }
        public string FromGL
        {
            get { return this.iFromGL; }
            set { this.iFromGL = value; }
        }
        public string Amount
        {
            get { return this.iAmount; }
            set { this.iAmount = value; }
        }
        public string TODP
        {
            get { return this.iTODP; }
            set { this.iTODP = value; }
        }
        public string TOGL
        {
            get { return this.iTOGL; }
            set { this.iTOGL = value; }
        }
        public string TxnDescription
        {
            get { return this.iTxnDescription; }
            set { this.iTxnDescription = value; }
        }
    }
}
