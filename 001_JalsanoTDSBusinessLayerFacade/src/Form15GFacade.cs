/*
 * Gives the Form 15G/H screens their data access through one Form15GDAO. Each method hands its
 * arguments unchanged to the DAO method of the same name and returns the result. The calls cover
 * basic declaration details and their income details, UIN and section checks, e-return data and
 * error checks, acknowledgements, and bulk e-return branch listings. Basic details are read and
 * deleted by DetailID, and income details by IncomeID, while most lookups are scoped by branch and
 * quarter. Screen data comes back as typed lists, and e-return, error and count results as
 * DataTable.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Form15G Business Logic Layer Class
    /// </summary>

    [DataObject(true)]
    public class Form15GFacade
    {
        /// <summary>
        /// Set from DataAccess.Form15GDAO at construction. It is the only dependency of this class.
        /// </summary>
        Form15GDAO _form15GDAO = DataAccess.Form15GDAO;


        /// <summary>
        /// prefixText and recordCount are forwarded as given, so any prefix matching or row limit
        /// is applied in the DAO.
        /// </summary>
        public List<string> GetAutoCompleteAllNonEmployees(int branchID, string prefixText, int recordCount)
        {
            return _form15GDAO.GetAutoCompleteAllNonEmployees(branchID, prefixText, recordCount);
        }

        public string GetDeductorTan(int BranchID, int Quarter)
        {
            return _form15GDAO.GetDeductorTan(BranchID, Quarter);
        }

        /// <summary>
        /// IsUinManual is an int flag passed alongside the BasicDetails object. The int result is
        /// whatever the DAO returns for the save.
        /// </summary>
        public int SaveBasicDetails(BasicDetails basic, int IsUinManual)
        {
            return _form15GDAO.SaveBasicDetails(basic, IsUinManual);
        }
        /// <summary>
        /// Shares its filters with GetBasicDetailsPaged, without StartRow and PageSize. Keep the
        /// two parameter lists matched so the count and the pages cover the same rows.
        /// </summary>
        public int GetBasicDetailsCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo,
                                             DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            return _form15GDAO.GetBasicDetailsCounts(BranchID, Quarter, Name, PAN, IncomeFrom, IncomeTo, DeclarationDateFrom, DeclarationDateTo, CustomerID);
        }
        public List<BasicDetails> GetBasicDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN,
                                                        double IncomeFrom, double IncomeTo,
                                                        DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            return _form15GDAO.GetBasicDetailsPaged(StartRow, PageSize, BranchID, Quarter, Name, PAN, IncomeFrom, IncomeTo,
                                                 DeclarationDateFrom, DeclarationDateTo, CustomerID);
        }

        /// <summary>
        /// Looks a record up by DetailID and BranchID together. DeleteBasicDetails, by contrast,
        /// takes DetailID alone.
        /// </summary>
        public BasicDetails GetBasicDetailsByDetailID(int DetailID, int BranchID)
        {
            return _form15GDAO.GetBasicDetailsByDetailID(DetailID, BranchID);
        }

        /// <summary>
        /// CheckUIN is keyed by DeducteeID, while CheckUINExist is keyed by DetailID. Both also
        /// take BranchID and the UID string, and both return the DAO's int.
        /// </summary>
        public int CheckUIN(int DeducteeID, int BranchID, string UID)
        {
            return _form15GDAO.CheckUIN(DeducteeID, BranchID, UID);
        }

        public int CheckUINExist(int DetailID, int BranchID, string UID)
        {
            return _form15GDAO.CheckUINExist(DetailID, BranchID, UID);
        }

        /// <summary>
        /// CheckSection and CheckIncomeID both return an int from the DAO for a DetailID.
        /// CheckIncomeID takes no BranchID.
        /// </summary>
        public int CheckSection(int DetailID, int BranchID)
        {
            return _form15GDAO.CheckSection(DetailID, BranchID);
        }

        public int CheckIncomeID(int DetailID)
        {
            return _form15GDAO.CheckIncomeID(DetailID);
        }
        /// <summary>
        /// Deletes by DetailID only, with no branch argument.
        /// </summary>
        public int DeleteBasicDetails(int DetailID)
        {
            return _form15GDAO.DeleteBasicDetails(DetailID);
        }

        public int SaveIncomeDetails(IncomeDetails Income)
        {
            return _form15GDAO.SaveIncomeDetails(Income);
        }

        public IncomeDetails GetIncomeDetailsByIncomeID(int IncomeID, int BranchID)
        {
            return _form15GDAO.GetIncomeDetailsByIncomeID(IncomeID, BranchID);
        }

        /// <summary>
        /// Deletes by IncomeID only, while GetIncomeDetailsByIncomeID also requires BranchID.
        /// </summary>
        public int DeleteIncomeDetails(int IncomeID)
        {
            return _form15GDAO.DeleteIncomeDetails(IncomeID);
        }

        public List<IncomeDetails> GetIncomeDetails(int BranchID, int Quarter, int DetailID)
        {
            return _form15GDAO.GetIncomeDetails(BranchID, Quarter, DetailID);
        }

        /// <summary>
        /// StartRow and PageSize come first, followed by the branch and quarter scope, then name,
        /// PAN, section-name and amount-range filters.
        /// </summary>
        public List<IncomeDetails> GetIncomeDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string Pan,
                                                             string SectionName, double AmountFrom, double AmountTo)
        {
            return _form15GDAO.GetIncomeDetailsPaged(StartRow, PageSize, BranchID, Quarter, Name, Pan, SectionName, AmountFrom, AmountTo);
        }

        /// <summary>
        /// The e-return pair returns a DataTable for a branch and quarter, one for basic details
        /// and one for income details.
        /// </summary>
        public DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter)
        {
            return _form15GDAO.GetBasicDetailsForEreturn(BranchID, Quarter);
        }

        public DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter)
        {
            return _form15GDAO.GetIncomeDetailsForEreturn(BranchID, Quarter);
        }

        /// <summary>
        /// Exclude is an int passed straight to the DAO together with the branch, quarter and form
        /// scope.
        /// </summary>
        public DataTable CheckError(int BranchID, int Quarter, int FormID, int Exclude)
        {
            return _form15GDAO.CheckError(BranchID, Quarter, FormID, Exclude);
        }


        public DataTable GetBasicIncomeAmtCounts(int BranchID, int Quarter, int FormID)
        {
            return _form15GDAO.GetBasicIncomeAmtCounts(BranchID, Quarter, FormID);
        }

        public DataTable GetNonEmployees(int BranchID)
        {
            return _form15GDAO.GetNonEmployees(BranchID);
        }

        /// <summary>
        /// SaveForm15GHAcknowledgement and SaveAcknowledgementDetails take the same Acknowledgement
        /// object and send it to separate DAO methods. This facade does not call one from the
        /// other.
        /// </summary>
        public int SaveForm15GHAcknowledgement(Acknowledgement ack)
        {
            return _form15GDAO.SaveForm15GHAcknowledgement(ack);
        }
        public int SaveAcknowledgementDetails(Acknowledgement ack)
        {
            return _form15GDAO.SaveAcknowledgementDetails(ack);
        }

        public DataTable GetForm15GHAcknowlegment(int BranchID, int Quarter, int FormID)
        {
            return _form15GDAO.GetForm15GHAcknowlegment(BranchID, Quarter, FormID);
        }

        public List<Acknowledgement> GetAcknowlegmentDetailF15GH(int branchID, int formID)
        {
            return _form15GDAO.GetAcknowlegmentDetailF15GH(branchID, formID);
        }

        /// <summary>
        /// pageIndex and pageSize come first. GetBulkEreturnF15GHBranchesCount takes the same
        /// FormID, Quarter and BranchID without paging.
        /// </summary>
        public DataTable GetBulkEreturnF15GHBranches(int pageIndex, int pageSize, int FormID, int Quarter, int BranchID)
        {
            return _form15GDAO.GetBulkEreturnF15GHBranches(pageIndex, pageSize, FormID, Quarter, BranchID);
        }

        public int GetBulkEreturnF15GHBranchesCount(int FormID, int Quarter, int BranchID)
        {
            return _form15GDAO.GetBulkEreturnF15GHBranchesCount(FormID, Quarter, BranchID);
        }

        /// <summary>
        /// Same parameters as GetBulkEreturnF15GHBranches, but it calls a separate DAO method.
        /// </summary>
        public DataTable GetBulkEreturnF15GHBranchesInitiate(int pageIndex, int pageSize, int FormID, int Quarter, int BranchID)
        {
            return _form15GDAO.GetBulkEreturnF15GHBranchesInitiate(pageIndex, pageSize, FormID, Quarter, BranchID);
        }

        /// <summary>
        /// The only method in this class marked with DataObjectMethod, as a non-default Select, so
        /// design-time data-source tooling can offer it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public bool IsEReturnF15GHGenerated(int branchID, int formID, int quarter)
        {
            return _form15GDAO.IsEReturnF15GHGenerated(branchID, formID, quarter);
        }

        /// <summary>
        /// Update UIDORPANofBuyer,PaymentMadeDecLarationUnderSubSectionofSection197A
        /// </summary>
        public bool UpdateUINAndPaymentmade(int Quarter, int branchID)
        {
            return _form15GDAO.UpdateUINAndPaymentmade(Quarter, branchID);
        }

        public int GetNullUinCount(int BranchID, int Quarter, int FormID)
        {
            return _form15GDAO.GetNullUinCount(BranchID, Quarter, FormID);
        }


        /// <summary>
        /// Get Count of Ack for 15G/H.
        /// </summary>
        public DataTable GetCountofAckno15GH(string ackNo, int branchID, int formID)
        {
            return _form15GDAO.GetCountofAckno15GH(ackNo, branchID, formID);
        }
    }
}
