namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// creates a class to hold the file summary info
    /// </summary>
    public class FileSummaryInfo
    {
        /// <summary>
        /// All counts default to 0 and are plain setters, so nothing here keeps them consistent
        /// with each other or non-negative.
        /// </summary>
        int _branchCount;
        /// <summary>
        /// holds branch count info
        /// </summary>
        public int BranchCount { get { return _branchCount; } set { _branchCount = value; } }
        int _ActiveCount;
        /// <summary>
        /// holds user count info
        /// </summary>
        public int ActiveUserCount { get { return _ActiveCount; } set { _ActiveCount = value; } }
        /// <summary>
        /// Kept apart from the active count, so a total user count is the sum of the two.
        /// </summary>
        int _NonActiveCount;
        /// <summary>
        /// holds deactivated user count info
        /// </summary>
        public int NonActiveUserCount { get { return _NonActiveCount; } set { _NonActiveCount = value; } }
        int _EReturnCount;
        /// <summary>
        /// holds filed eReturn count
        /// </summary>
        public int EReturnFiledCount { get { return _EReturnCount; } set { _EReturnCount = value; } }

    }
}
