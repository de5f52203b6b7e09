/*
 * Holds one tax section entry as plain get/set properties with no checks or logic: a numeric ID,
 * tax and section names, a FormType value, and a long and a short description.
 */
#region Using Directives ...
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
#endregion

namespace Jalsano.TDS.BusinessObjects
{
    public class TaxSections
    {
        #region Private Variables
        /// <summary>
        /// Reads 0 until assigned; nothing here makes SectionId unique across instances.
        /// </summary>
        private int m_sectionId;
        private string m_taxName;
        private string m_sectionName;
        /// <summary>
        /// Holds the FormType default until set, since the field is never initialised here.
        /// </summary>
        private FormType m_formType;
        private string m_description;
        private string m_shortDesc;
        #endregion

        #region Public Properties
        public int SectionId
        {
            get { return m_sectionId; }
            set { m_sectionId = value; }
        }
        public string TaxName
        {
            get { return m_taxName; }
            set { m_taxName = value; }
        }
        public string SectionName
        {
            get { return m_sectionName; }
            set { m_sectionName = value; }
        }
        public FormType FormType
        {
            get { return m_formType; }
            set { m_formType = value; }
        }
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public string ShortDesc
        {
            get { return m_shortDesc; }
            set { m_shortDesc = value; }
        }
        #endregion
    }//end of Class
}//end of NameSpace
