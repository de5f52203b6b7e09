/*
 * Forwards role, role-feature, user-role and licence operations to one UserRolesDAO reference
 * taken from DataAccess, returning its results as they are. The facade adds no checks or error
 * handling, and unlike the other facades it has no DataObject attributes.
 */
using System;
using System.Collections.Generic;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class UserRolesFacade
    {
        /// <summary>
        /// Created per facade instance and never reassigned.
        /// </summary>
        UserRolesDAO _userRoleDAO = DataAccess.UserRolesDAO;

        public int SaveRole(int roleID, string roleName)
        {
            return _userRoleDAO.SaveRole(roleID, roleName);
        }

        public List<UserRoles> LoadAllRoles()
        {
            return _userRoleDAO.LoadAllRoles();
        }

        public string GetRoleName(int roleID)
        {
            return _userRoleDAO.GetRoleName(roleID);
        }

        public int DeleteRole(int roleID)
        {
            return _userRoleDAO.DeleteRole(roleID);
        }

        public UserRoles GetAccessFeatures()
        {
            return _userRoleDAO.GetAccessFeatures();
        }

        public int SaveRoleFeatures(UserRoles userRoleFeatures)
        {
            return _userRoleDAO.SaveRoleFeatures(userRoleFeatures);
        }

        public UserRoles GetAccessFeaturesOfRole(int roleID)
        {
            return _userRoleDAO.GetAccessFeaturesOfRole(roleID);
        }

        public List<UserRoles> GetAllUsers(int pageIndex, int pageSize, int roleID, string userName, int userType)
        {
            // Paging and filter values go to the DAO as given. GetAllUsersCount takes the same
            // filters, apart from paging, so a pager can show the total.
            return _userRoleDAO.GetAllUsers(pageIndex, pageSize, roleID, userName, userType);
        }

        public int SaveUserRoles(UserRoles userRoles, bool assignRole)
        {
            // assignRole is passed straight to the DAO; its effect is decided there.
            return _userRoleDAO.SaveUserRoles(userRoles, assignRole);
        }

        public int GetAllUsersCount(int roleID, string userName, int userType)
        {
            return _userRoleDAO.GetAllUsersCount(roleID, userName, userType);
        }

        public UserRoles GetLicences(Int32 userID)
        {
            return _userRoleDAO.GetLicences(userID);
        }
    }
}
