/*
 * Supports importing Form 15G/H declarations. It passes each call unchanged to one
 * Form15GHImportDAO and returns its result directly. Lookups resolve detail IDs, section IDs, the
 * deductor TAN, existing deductees and all PANs. The three void methods act on the records
 * selected by a CreatedDate and a FormType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class Form15GHImportFacade
    {
        /// <summary>
        /// Set from DataAccess.Form15GHImportDAO at construction; every method in the class uses
        /// it.
        /// </summary>
        Form15GHImportDAO _form15GHImportDAO = DataAccess.Form15GHImportDAO;

        public DataTable GetDetailIDBasedonDeducteeID(string DeducteeID,int Quarter,int FormType)
        {
            return _form15GHImportDAO.GetDetailIDBasedonDeducteeID(DeducteeID,Quarter,FormType);
        }

        public DataTable GetSectionIDBasedonSectionName(string SectionName)
        {
            return _form15GHImportDAO.GetSectionIDBasedonSectionName(SectionName);
        }

        /// <summary>
        /// Returns the DAO's string as is; the facade does not interpret or check it.
        /// </summary>
        public string CheckUniqueIDNumber(string UniqueIDNumber,int FormType)
        {
            return _form15GHImportDAO.CheckUniqueIDNumber(UniqueIDNumber,FormType);
        }

        public int CheckBasicDetailForImport(int BranchID, int Quarter, int FormType)
        {
            return _form15GHImportDAO.CheckBasicDetailForImport(BranchID,Quarter,FormType);
        }

        /// <summary>
        /// Returns nothing, so callers get no count or flag back. The CreatedDate is passed as
        /// given, with no change to its time part.
        /// </summary>
        public void UpdateAmtToIncomeAmt(DateTime CreatedDate, int FormType)
        {
            _form15GHImportDAO.UpdateAmtToIncomeAmt(CreatedDate,FormType);
        }

        public DataTable GetDeductorTan(int Branchid, int Quarter)
        {
            return _form15GHImportDAO.GetDeductorTan(Branchid, Quarter);
        }

        public DataTable GetExistingDeductees(string branchCodes, string refNos)
        {
            return _form15GHImportDAO.GetExistingDeductees(branchCodes, refNos);
        }

        /// <summary>
        /// Both tables are handed to the DAO by reference, and the DAO's bool comes back unchanged.
        /// </summary>
        public bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable)
        {
            return _form15GHImportDAO.UpdateExistingDeductees(srcTable, destTable);
        }

        /// <summary>
        /// Takes no filter and returns the DAO's dictionary of string pairs directly.
        /// </summary>
        public Dictionary<string, string> GetAllPan()
        {
            return _form15GHImportDAO.GetAllPan();
        }
        /// <summary>
        /// Like UpdateAmtToIncomeAmt and UpdateTotalNoOfForm, it is void and uses CreatedDate with
        /// FormType. The facade does not enforce any order among the three.
        /// </summary>
        public void GenerateUinInImport(DateTime CreatedDate, int FormType)
        {
            _form15GHImportDAO.GenerateUinInImport(CreatedDate, FormType);
        }
        public void UpdateTotalNoOfForm(DateTime CreatedDate, int FormType)
        {
            _form15GHImportDAO.UpdateTotalNoOfForm(CreatedDate,FormType);
        }
    }
}
