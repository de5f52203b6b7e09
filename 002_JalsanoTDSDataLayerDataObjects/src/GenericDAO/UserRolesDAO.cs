/*
 * Declares the storage contract for roles, the features a role holds, user-to-role links and
 * per-user licence flags. SqlUserRoles supplies the SQL Server bodies.
 */
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Abstract class for UserRolesDAO
    /// </summary>
    public abstract class UserRolesDAO
    {
        public abstract int SaveRole(int roleID, string roleName);

        public abstract List<UserRoles> LoadAllRoles();

        public abstract string GetRoleName(int roleID);

        public abstract int DeleteRole(int roleID);

        public abstract UserRoles GetAccessFeatures();

        public abstract int SaveRoleFeatures(UserRoles userRoleFeatures);

        public abstract UserRoles GetAccessFeaturesOfRole(int roleID);

        /// <summary>
        /// pageIndex and pageSize page the user list. GetAllUsersCount takes the same role, user
        /// name and user type filters without the paging arguments.
        /// </summary>
        public abstract List<UserRoles> GetAllUsers(int pageIndex, int pageSize, int roleID, string userName, int userType);

        public abstract int SaveUserRoles(UserRoles userRoles, bool assignRole);

        public abstract int GetAllUsersCount(int roleID, string userName, int userType);

        public abstract UserRoles GetLicences(int userID);
    }
}
