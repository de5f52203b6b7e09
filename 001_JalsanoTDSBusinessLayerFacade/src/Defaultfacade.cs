/*
 * Passes correction-default saves and default loads, filtered by branch, form and quarter,
 * unchanged to one DefaultDAO and returns its results directly; the method attributes mark them as
 * insert and select.
 */
using System.Linq;
using System.ComponentModel;
using System.Data;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class DefaultFacade
    {
        DefaultDAO _defaultDAO = DataAccess.DefaultDAO;

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public bool SaveCorrectionDefalut(Defaults defaults)
        {
            return _defaultDAO.SaveCorrectionDefalut(defaults);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataSet LoadDefaults(int branchID, int formID, int quarter)
        {
            return _defaultDAO.LoadDefaults(branchID, formID, quarter);
        }
    }
}
