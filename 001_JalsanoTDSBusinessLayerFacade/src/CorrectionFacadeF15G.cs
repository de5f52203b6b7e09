/*
 * A thin pass-through layer over one CorrectionF15GDAO instance taken from DataAccess when the
 * facade is created. Each public method calls the DAO method of the same name with the same
 * arguments in the same order and returns its result unchanged. The void methods return nothing.
 * The class keeps no state besides that DAO reference. It does no validation, catches no
 * exceptions and enforces no order between calls, so any such rules live in the DAO or in the
 * callers.
 */
using System;
using System.Collections.Generic;

using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class CorrectionFacadeF15G
    {
        /// <summary>
        /// The initializer runs once per facade instance, so every method on a given instance uses
        /// the DAO reference read from DataAccess at construction; what that property returns is
        /// decided outside this class.
        /// </summary>
        private CorrectionF15GDAO _correctionF15GDAO = DataAccess.CorrectionF15GDAO;

        /// <summary>
        /// Both arguments are strings passed positionally, so swapping branchCodes and pan at a
        /// call site still compiles and reaches the DAO swapped.
        /// </summary>
        public DataTable GetAllDeducteeIDsCorF15GH(string branchCodes,string pan)
        {
            return _correctionF15GDAO.GetAllDeducteeIDsCorF15GH(branchCodes, pan);
        }

        /// <summary>
        /// Same signature as GetDetailIDBasedOnUIN but routed to a different DAO method; Quarter
        /// and FormType are both int, so their order is not checked by the compiler.
        /// </summary>
        public DataTable GetCorDetailIDBasedOnUIN(string UniqueIDNumber, int Quarter, int FormType)
        {
            return _correctionF15GDAO.GetCorDetailIDBasedOnUIN(UniqueIDNumber, Quarter, FormType);
        }

        public DataTable GetDeducteeIDBasedonBranchIDAndPan(int branchID, string pan, bool isDeductee)
        {
            return _correctionF15GDAO.GetDeducteeIDBasedonBranchIDAndPan(branchID, pan, isDeductee);
        }

        public DataTable GetDetailIDBasedOnUIN(string UniqueIDNumber,int Quarter,int FormType)
        {
            return _correctionF15GDAO.GetDetailIDBasedOnUIN(UniqueIDNumber, Quarter, FormType);
        }

        /// <summary>
        /// DetailID is a string here, unlike the int DetailID taken by CheckSection and
        /// CheckIncomeID, so callers holding an int must convert it first.
        /// </summary>
        public DataTable GetCorIncomeIDBasedOnDetailID(string DetailID,int Quarter,int FormType)
        {
            return _correctionF15GDAO.GetCorIncomeIDBasedOnDetailID(DetailID, Quarter, FormType);
        }
        
        public int SaveCorrectionDetails(CorrectionSummaryF15GH correctionDetails)
        {
            return _correctionF15GDAO.SaveCorrectionDetails(correctionDetails);
        }

        /// <summary>
        /// Returns the DAO's DataTable rather than an int, as GetBasicIncomeAmtCounts also does, so
        /// callers read any count from the table's rows.
        /// </summary>
        public DataTable GetCorrBasicInfoCount(int branchID, int formID, int Quarter)
        {
            return _correctionF15GDAO.GetCorrBasicInfoCount(branchID, formID, Quarter);
        }

        public DataTable GetForm15GHAcknowlegment(int BranchID, int Quarter, int FormID, int ReviseNumber)
        {
            return _correctionF15GDAO.GetForm15GHAcknowlegment(BranchID, Quarter, FormID, ReviseNumber);
        }

        /// <summary>
        /// Takes the same four arguments as CheckIsValidCorreReturn and GetForm15GHAcknowlegment
        /// but calls a separate DAO method; the int result is passed back as is.
        /// </summary>
        public int GetIsValidCorreReturn(int BranchID, int Quarter, int FormID, int ReviseNumber)
        {
            return _correctionF15GDAO.GetIsValidCorreReturn(BranchID, Quarter, FormID, ReviseNumber);
        }

        public int DeleteAllCorrDetail(int BranchID, int Quarter, int FormID)
        {
            return _correctionF15GDAO.DeleteAllCorrDetail(BranchID, Quarter, FormID);
        }

        /// <summary>
        /// Returns nothing, so the caller gets no row count or status back;
        /// DeleteDorrAcknowlegmentDetail is the same.
        /// </summary>
        public void DeleteBasicDetailBasedOnUIN(string UINString,int BranchID, int Quarter, int FormID)
        {
            _correctionF15GDAO.DeleteBasicDetailBasedOnUIN(UINString, BranchID, Quarter, FormID);
        }

        public int CheckIsValidCorreReturn(int BranchID, int Quarter, int FormID, int ReviseNumber)
        {
            return _correctionF15GDAO.CheckIsValidCorreReturn(BranchID, Quarter, FormID, ReviseNumber);
        }

        public int SaveBasicDetails(BasicDetails basic)
        {
            return _correctionF15GDAO.SaveBasicDetails(basic);
        }

        public int CheckSection(int DetailID,int BranchID)
        {
            return _correctionF15GDAO.CheckSection(DetailID, BranchID);
        }

        /// <summary>
        /// Takes the filter arguments of GetBasicDetailsPaged without its leading StartRow and
        /// PageSize, so a pager showing this count beside a page should pass identical filter
        /// values to both.
        /// </summary>
        public int GetBasicDetailsCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            return _correctionF15GDAO.GetBasicDetailsCounts(BranchID, Quarter, Name, PAN, IncomeFrom, IncomeTo, DeclarationDateFrom, DeclarationDateTo, CustomerID);
        }

        public List<BasicDetails> GetBasicDetailsPaged(int StartRow,int PageSize,int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo,string CustomerID)
        {
            return _correctionF15GDAO.GetBasicDetailsPaged(StartRow, PageSize, BranchID, Quarter, Name, PAN, IncomeFrom, IncomeTo, DeclarationDateFrom, DeclarationDateTo, CustomerID);
        }

        public BasicDetails GetBasicDetailsByDetailID(int DetailID,int BranchID)
        {
            return _correctionF15GDAO.GetBasicDetailsByDetailID(DetailID, BranchID);
        }

        /// <summary>
        /// Action is an int forwarded unchanged, as in DeleteIncomeDetails; which values are
        /// accepted is decided by the DAO.
        /// </summary>
        public int DeleteCorrBasicBetails(int DetailID,int Action)
        {
            return _correctionF15GDAO.DeleteCorrBasicBetails(DetailID, Action);
        }

        public int CheckIncomeID(int DetailID)
        {
            return _correctionF15GDAO.CheckIncomeID(DetailID);
        }

        public DataTable GetBasicIncomeAmtCounts(int BranchID, int Quarter,int FormID)
        {
            return _correctionF15GDAO.GetBasicIncomeAmtCounts(BranchID, Quarter,FormID);
        }

        public DataTable CheckError(int BranchID, int Quarter, int FormID)
        {
            return _correctionF15GDAO.CheckError(BranchID, Quarter, FormID);
        }

        public DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter)
        {
            return _correctionF15GDAO.GetIncomeDetailsForEreturn(BranchID, Quarter);
        }

        public DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter)
        {
            return _correctionF15GDAO.GetBasicDetailsForEreturn(BranchID, Quarter);
        }

        public int FinalUpdate(int BranchID, int Quarter)
        {
            return _correctionF15GDAO.FinalUpdate(BranchID, Quarter);
        }

        public List<IncomeDetails> GetIncomeDetails(int BranchID, int Quarter, int DetailID, int CorrStatus)
        {
            return _correctionF15GDAO.GetIncomeDetails(BranchID, Quarter, DetailID, CorrStatus);
        }

        public int SaveIncomeDetails(IncomeDetails income)
        {
            return _correctionF15GDAO.SaveIncomeDetails(income);
        }

        public int DeleteIncomeDetails(int IncomeID, int Action)
        {
            return _correctionF15GDAO.DeleteIncomeDetails(IncomeID, Action);
        }

        public IncomeDetails GetIncomeDetailsByIncomeID(int IncomeID, int BranchID)
        {
            return _correctionF15GDAO.GetIncomeDetailsByIncomeID(IncomeID, BranchID);
        }

        public int CheckAcknowlegmentDetail(int BranchID, int Quarter, int FormID)
        {
            return _correctionF15GDAO.CheckAcknowlegmentDetail(BranchID, Quarter, FormID);
        }

        /// <summary>
        /// Revnum is a string here while ReviseNumber elsewhere in this class is an int; AckNoRevID
        /// is also the first argument of GetAcknowlegmentDetail.
        /// </summary>
        public int SaveAcknowlegmentDetail(int AckNoRevID, int BranchID, int Quarter, int FormID, string Revnum, DateTime RevFiledDate)
        {
            return _correctionF15GDAO.SaveAcknowlegmentDetail(AckNoRevID, BranchID, Quarter, FormID, Revnum, RevFiledDate);
        }

        public List<CorrectionSummaryF15GH> GetAcknowlegmentDetail(int AckNoRevID, int BranchID, int Quarter, int FormID)
        {
            return _correctionF15GDAO.GetAcknowlegmentDetail(AckNoRevID, BranchID, Quarter, FormID);
        }

        public void DeleteDorrAcknowlegmentDetail(int BranchID, int Quarter, int FormID)
        {
            _correctionF15GDAO.DeleteDorrAcknowlegmentDetail(BranchID, Quarter, FormID);
        }
    }
}
