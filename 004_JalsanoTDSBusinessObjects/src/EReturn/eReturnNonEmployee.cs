/*
 * Subclass of eReturnDeductee that adds no members of its own.
 */
#region Using Directives ...
#endregion

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    public class eReturnNonEmployee : eReturnDeductee
    {

    }
}
