/*
 * Wraps a CompanyBranch_For_Traces list; it is null until assigned, and the setter keeps the list
 * reference it is given.
 */
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects.Company
{
    public class Company_Traces_List
    {
        private List<CompanyBranch_For_Traces> m_Traces_List;
        public List<CompanyBranch_For_Traces> Traces_List
        {
            get { return m_Traces_List; }
            set { m_Traces_List = value; }
        }
    }
}
