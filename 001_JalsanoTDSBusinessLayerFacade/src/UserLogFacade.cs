/*
 * Records and reads user log entries by passing each call to one UserLogDAO and returning its
 * result. Attributes mark CreateLog as insert and the other three methods as select for
 * design-time data-source tools.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class UserLogFacade
    {
        /// <summary>
        /// Set from DataAccess.UserLogDAO when the facade is constructed.
        /// </summary>
        UserLogDAO _userLogDAO = DataAccess.UserLogDAO;

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public bool CreateLog(UserLogDetail userLogDetail)
        {
            return _userLogDAO.CreateLog(userLogDetail);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<UserLogDetail> GetUsersLog()
        {
            return _userLogDAO.GetUsersLog();
        }

        /// <summary>
        /// Overload of GetUsersLog that forwards a LogStatus filter; the overload without
        /// parameters sends no filter.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<UserLogDetail> GetUsersLog(LogStatus logStatus)
        {
            return _userLogDAO.GetUsersLog(logStatus);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public bool IsFirstTimeLogin(int userid)
        {
            return _userLogDAO.IsFirstTimeLogin(userid);
        }
    }
}
