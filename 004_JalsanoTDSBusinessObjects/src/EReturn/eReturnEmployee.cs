/*
 * Derives from eReturnDeductee, adding nothing beyond an empty constructor.
 */
namespace Jalsano.TDS.BusinessObjects.EReturn
{
    public class eReturnEmployee : eReturnDeductee
    {
        #region Constructor
        public eReturnEmployee()
        {

        }
        #endregion
    }
}
