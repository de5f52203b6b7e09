/*
 * Lists states through a StateDAO read from DataAccess; GetStates is marked as a Select method for
 * data-source binding and returns the list unchanged.
 */
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using System.ComponentModel;
using Jalsano.TDS.DataLayer.DataObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class StateFacade
    {
        private StateDAO _stateDAO = DataAccess.StateDAO;

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<State> GetStates()
        {
            return _stateDAO.GetStates();
        }
    }
}
