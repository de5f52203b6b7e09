/*
 * Extends Users.User with role data: a nullable role id, role name, a membership flag, an
 * int-to-string map of access features and a list of Features. Features holds one feature's
 * nullable id, name and assignment flag. All members are plain properties with no logic.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    public class UserRoles : Users.User
    {
        /// <summary>
        /// Nullable, so null (no role id) is distinct from a role id of 0.
        /// </summary>
        private Int32? _roleID;

        public Int32? RoleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }

        private string _roleName;

        public string RoleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private bool _userHasRole;

        public bool UserHasRole
        {
            get { return _userHasRole; }
            set { _userHasRole = value; }
        }

        /// <summary>
        /// Null until assigned; Dictionary.Add throws on a duplicate key, while the indexer
        /// overwrites.
        /// </summary>
        private Dictionary<int, string> _accessFeatures;

        public Dictionary<int, string> AccessFeatures
        {
            get { return _accessFeatures; }
            set { _accessFeatures = value; }
        }

        /// <summary>
        /// Null until assigned; the getter returns the stored list, so callers' edits change it in
        /// place.
        /// </summary>
        private List<Features> _features;

        public List<Features> Features
        {
            get { return _features; }
            set { _features = value; }
        }

    }

    /// <summary>
    /// One feature with a nullable id, a name, and whether it is assigned; IsAssigned defaults to
    /// false.
    /// </summary>
    public class Features
    {
        private Int32? _featureID;

        public Int32? FeatureID
        {
            get { return _featureID; }
            set { _featureID = value; }
        }
        private string _featureName;

        public string FeatureName
        {
            get { return _featureName; }
            set { _featureName = value; }
        }
        private bool _isAssigned;

        public bool IsAssigned
        {
            get { return _isAssigned; }
            set { _isAssigned = value; }
        }

    }
}
