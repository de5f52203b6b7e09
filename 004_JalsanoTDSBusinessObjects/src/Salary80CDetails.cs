/*
 * Holds one ParticularID with its gross and qualifying amounts as bare get/set properties. It is
 * marked Serializable so that the Salary80CDetails lists inside ChapterVIADetails and
 * ChapterVIADetailsReferenceNO can be serialized with them.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable()]
    public class Salary80CDetails
    {
        #region Variables
        private Int32 _ParticularID;
        private double _grossAmount;
        private double _qualifyingAmount;
        #endregion

        #region Public Properties

        public Int32 ParticularID
        {
            get { return _ParticularID; }
            set { _ParticularID = value; }
        }

        public double grossAmount
        {
            get { return _grossAmount; }
            set { _grossAmount = value; }
        }
        public double qualifyingAmount
        {
            get { return _qualifyingAmount; }
            set { _qualifyingAmount = value; }
        }
        #endregion
    }
}
