/*
 * Groups a branch code with two further string values, TRACESACNAME and TRACESACPWD, as plain
 * get/set properties; all three are null until set and none is checked.
 */
namespace Jalsano.TDS.BusinessObjects.Company
{
    public class CompanyBranch_For_Traces
    {
        private string m_BranchCode;
        public string BranchCode 
        {
            get { return m_BranchCode; }
            set { m_BranchCode = value; }
        }

        private string m_TRACESACNAME;
        public string TRACESACNAME 
        {
            get { return m_TRACESACNAME; }
            set { m_TRACESACNAME = value; }
        }

        private string m_TRACESACPWD;
        public string TRACESACPWD 
        {
            get { return m_TRACESACPWD; }
            set { m_TRACESACPWD = value; }
        }
        
    }
}
