/*
 * Passes Form 15H correction work for basic and income records straight to the correction DAO, one
 * call per method, with no checks, defaults or error handling of its own. Each method hands its
 * arguments over unchanged and returns the DAO's result as is, so null objects, zero IDs and
 * exceptions all come back from the data layer untouched. The DAO is read once from DataAccess
 * when an instance is built and kept for that instance's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class CorrectionFacadeF15H
    {
        /// <summary>
        /// Set by the field initializer at construction, so every method of one instance talks to
        /// the same DAO object.
        /// </summary>
        private CorrectionF15HDAO _correctionF15HDAO=DataAccess.CorrectionF15HDAO;
        #region Form15HBasic

        public int SaveForm15HBasicDetail(Form15HBasic Basic)
        {
            return _correctionF15HDAO.SaveForm15HBasicDetail(Basic);
        }


        public Form15HBasic GetForm15HBasicByDetailID(int DetailID, int BranchID)
        {
            return _correctionF15HDAO.GetForm15HBasicByDetailID(DetailID, BranchID);
        }


        /// <summary>
        /// StartRow and PageSize choose the page, and the remaining filters match
        /// GetForm15HBasicCounts parameter for parameter, so passing the same filter values to both
        /// keeps a page and its total count in step.
        /// </summary>
        public List<Form15HBasic> GetForm15HBasicPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo,string CustomerID)
        {
            return _correctionF15HDAO.GetForm15HBasicPaged(StartRow, PageSize, BranchID, Quarter, Name,PAN,IncomeFrom,IncomeTo, DeclarationDateFrom,DeclarationDateTo,CustomerID);
        }


        public int GetForm15HBasicCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo,string CustomerID)
        {
            return _correctionF15HDAO.GetForm15HBasicCounts(BranchID, Quarter, Name,PAN,IncomeFrom,IncomeTo, DeclarationDateFrom,DeclarationDateTo,CustomerID);
        }

        /// <summary>
        /// Action is forwarded without being read here, so what its values mean is settled entirely
        /// in the DAO.
        /// </summary>
        public int DeleteForm15HBasic(int DedailID,int Action)
        {
            return _correctionF15HDAO.DeleteForm15HBasic(DedailID,Action);
        }

        public int GetForm15HCheckIncomeID(int DedailID)
        {
            return _correctionF15HDAO.GetForm15HCheckIncomeID(DedailID);
        }

        #endregion
        #region Form15HIncome

        public int SaveForm15HIncomeDetail(Form15HIncome Income)
        {
            return _correctionF15HDAO.SaveForm15HIncomeDetail(Income);
        }


        public List<Form15HIncome> GetIncomeDetails(int BranchID,int Quarter, int DetailID, int CorrStatus)
        {
            return _correctionF15HDAO.GetIncomeDetails(BranchID,Quarter,DetailID,CorrStatus);
        }


        public int DeleteForm15HIncome(int IncomeID, int Action)
        {
            return _correctionF15HDAO.DeleteForm15HIncome(IncomeID,Action);
        }
        
        public Form15HIncome GetForm15HIncomeByIncomeID(int IncomeID, int BranchID)
        {
            return _correctionF15HDAO.GetForm15HIncomeByIncomeID(IncomeID, BranchID);
        }

        /// <summary>
        /// Both e-return reads hand back raw DataTables rather than Form15HIncome or Form15HBasic
        /// objects, so their column names are fixed by the DAO's queries.
        /// </summary>
        public DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter)
        {
            return _correctionF15HDAO.GetIncomeDetailsForEreturn(BranchID, Quarter);
        }
        public DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter)
        {
            return _correctionF15HDAO.GetBasicDetailsForEreturn(BranchID, Quarter);
        }

        public int FinalUpdate(int BranchID, int Quarter)
        {
            return _correctionF15HDAO.FinalUpdate(BranchID, Quarter);
        }
        #endregion
    }
}
