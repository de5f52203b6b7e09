#region USING DIRECTIVES

using System.Data.Common;
using System.Data;



#endregion


namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Import operations for F011 deductees, with a database-specific implementation supplying each
    /// method.
    /// </summary>
    public abstract class F011_ImportDAO
    {
        #region Public Methods

        /// <summary>
        /// Get Maximum Employee PAN Reference
        /// </summary>
        public abstract DataTable GetEmployeeMaxPanReference();


        #endregion


        /// <summary>
        /// This function queries the database for all information where name and pan are null in F011 Deductee master.
        /// </summary>
         public abstract DataTable GetExistingDeducteesF011(string branchCodes, string refrenceNos);

        /// <summary>
        /// This function updates the all fields mentioned for existing deductees
        /// </summary>
         public abstract bool UpdateExistingDeducteesF011(DataTable srcTable, DataTable destTable,bool isKB);

        /// <summary>
        /// This function updates the all fields mentioned for existing employees, leaving Pan and Pan reference unchanged
        /// </summary>
         public abstract bool UpdateExistingEmployeesNoPanUpdate(DataTable srcTable, DataTable destTable);
        
        /// <summary>
        /// This function queries the database for fetching number of deductions performed
        /// </summary>
        public abstract DataTable GetDeductionCount(string branchCodes, int month);

        /// <summary>
        /// This function queries the database for all information where reference number field in F011 Deductee master.
        /// </summary>
         public abstract DataTable GetEmployeeIDBasedOnReference(string branchCodes, bool isEmployee);

        /// <summary>
        /// Based on reference number and branch code, it fetches the detecteeid
        /// </summary>
        /// <param name="branchCodes"> Branch code</param>
        /// <param name="referenceNo"> Reference No</param>
        /// <param name="isEmployee">IS Employee or IS NRI</param>
        public abstract DataTable GetEmployeeIDBasedOnReferenceAndBranch(string branchCodes,string referenceNo, bool isEmployee);

        #region TXT
        /// <summary>
        /// This function queries the database for all information where reference number field in F011 Deductee master.
        /// </summary>
         public abstract DataTable GetEmployeeIDBasedOnReferenceNo(string branchCodes, string referenceNos, bool isEmployee);

        /// <summary>
        /// This function queries the database for all last etered Deduction serial No in F011 Deductee Summary.
        /// </summary>
         public abstract DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter);

        /// <summary>
        /// This function queries the database for all information where name and pan are null in F011 Deductee master based on name and pan.
        /// </summary>
        public abstract DataTable GetExistingDeducteesF011BasedOnNamePan(string branchCodes, string Names, string Pans);
     
        /// <summary>
        /// This function gets the URN Details from database
        /// </summary>
        public abstract DataTable GetURNDetails();
        #endregion

        /// <summary>
        /// This function queries the database F013 tables existing records for importing F011 deductions.
        /// </summary>
        public abstract int CheckExistingRecords(string branchCodes, int month);
    }
}
