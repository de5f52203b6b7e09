#region USING DIRECTIVES

using System.Data;
using Jalsano.TDS.BusinessObjects;



#endregion


namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Saving and loading of default values, with each database implementation supplying the
    /// methods.
    /// </summary>
    public abstract class DefaultDAO
    {

        /// <summary>
        /// Saves Corrections Default
        /// </summary>
        /// <param name="defaults"></param>
        /// <returns></returns>
        public abstract bool SaveCorrectionDefalut(Defaults defaults);

        /// <summary>
        /// Load Defaults
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public abstract DataSet LoadDefaults(int branchID, int formID, int quarter);
    }
}
