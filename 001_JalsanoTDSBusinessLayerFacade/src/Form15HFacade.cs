using System;
using System.Collections.Generic;
using System.Data; 

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Facade over Form15H declarations: the basic detail records and the income detail rows that
    /// hang off each of them by DetailID.
    /// </summary>
    public class Form15HFacade
    {
        Form15HDAO _form15HDAO = DataAccess.Form15HDAO;

        /// <summary>
        /// Gets Basic details of Form15H
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
         public DataTable GetBasicDetailsForEreturn(int BranchID,int Quarter)
         {
             return _form15HDAO.GetBasicDetailsForEreturn(BranchID, Quarter);
         }

        /// <summary>
         /// Saves,Updates FormBasic detail 
        /// </summary>
        /// <param name="Basic"></param>
        /// <param name="IsUinManual"></param>
        /// <returns></returns>
         public int SaveForm15HBasicDetail(Form15HBasic Basic, int IsUinManual)
         {
             return _form15HDAO.SaveForm15HBasicDetail(Basic,IsUinManual);
         }

         /// <summary>
         /// This method Gets the count of Form15HBasic matched for the given search criteria
         /// </summary>
         /// <param name="BranchID"></param>
         /// <param name="Quarter"></param>
         /// <param name="Name"></param>
         /// <param name="PAN"></param>
         /// <param name="IncomeFrom"></param>
         /// <param name="IncomeTo"></param>
         /// <param name="DeclarationDateFrom"></param>
         /// <param name="DeclarationDateTo"></param>
         /// <param name="CustomerID"></param>
         /// <returns></returns>
         public int GetForm15HBasicCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo,string CustomerID)
         {
             return _form15HDAO.GetForm15HBasicCounts(BranchID, Quarter, Name, PAN, IncomeFrom, IncomeTo, DeclarationDateFrom, DeclarationDateTo,CustomerID);
         }

         /// <summary>
         /// This method gets Form15HBasic matched for the given search criteria in paging
         /// </summary>
         /// <param name="StartRow"></param>
         /// <param name="PageSize"></param>
         /// <param name="BranchID"></param>
         /// <param name="Quarter"></param>
         /// <param name="Name"></param>
         /// <param name="PAN"></param>
         /// <param name="IncomeFrom"></param>
         /// <param name="IncomeTo"></param>
         /// <param name="DeclarationDateFrom"></param>
         /// <param name="DeclarationDateTo"></param>
         /// <param name="CustomerID"></param>
         /// <returns></returns>
         public List<Form15HBasic> GetForm15HBasicPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo,string CustomerID)
         {
             return _form15HDAO.GetForm15HBasicPaged(StartRow, PageSize, BranchID, Quarter, Name, PAN, IncomeFrom, IncomeTo, DeclarationDateFrom, DeclarationDateTo,CustomerID);
         }


         /// <summary>
         /// This method gets Form15HBasic details for the given DetailID
         /// </summary>
         /// <param name="DetailID"></param>
         /// <param name="BranchID"></param>
         /// <returns></returns>
         public Form15HBasic GetForm15HBasicByDetailID(int DetailID, int BranchID)
         {
             return _form15HDAO.GetForm15HBasicByDetailID(DetailID, BranchID);
         }

         /// <summary>
         /// This method returns Total no of Income Dtails for the given DetailID
         /// </summary>
         /// <param name="DedailID"></param>
         /// <returns></returns>
         public int GetForm15HCheckIncomeID(int DedailID)
         {
             return _form15HDAO.GetForm15HCheckIncomeID(DedailID);
         }

         /// <summary>
         /// This method deletes Form15HBasic details for the given DetailID
         /// </summary>
         /// <param name="DedailID"></param>
         /// <returns></returns>
         public int DeleteForm15HBasic(int DedailID)
         {
             return _form15HDAO.DeleteForm15HBasic(DedailID);
         }

         /// <summary>
         /// This method returns NonEmployee List to autocomplete for the given prefixText
         /// </summary>
         /// <param name="branchID"></param>
         /// <param name="prefixText"></param>
         /// <param name="recordCount"></param>
         /// <returns></returns>
         public List<string> GetAutoCompleteNonEmployees(int branchID, string prefixText, int recordCount)
         {
             return _form15HDAO.GetAutoCompleteNonEmployees(branchID, prefixText, recordCount);
         }

         /// <summary>
         /// This method returns whether Unique Id is already present for this DeducteeID or not
         /// </summary>
         /// <param name="DeducteeID"></param>
         /// <param name="BranchID"></param>
         /// <param name="UniqueIDNumber"></param>
         /// <returns></returns>
         public int GetForm15HCheckUIN(int DeducteeID, int BranchID, string UniqueIDNumber)
         {
             return _form15HDAO.GetForm15HCheckUIN(DeducteeID, BranchID, UniqueIDNumber);
         }

         /// <summary>
         /// This method returns whether Unique Id is already present for this DetailID or not
         /// </summary>
         /// <param name="DetailID"></param>
         /// <param name="BranchID"></param>
         /// <param name="UID"></param>
         /// <returns></returns>
         public int CheckUINExist(int DetailID, int BranchID, string UID)
         {
             return _form15HDAO.CheckUINExist(DetailID, BranchID, UID);
         }


         /// <summary>
         /// Returns a single string, whereas the import facade method of the same name returns a
         /// DataTable.
         /// </summary>
         public string GetDeductorTan(int Branchid, int Quarter)
         {
             return _form15HDAO.GetDeductorTan(Branchid,Quarter);
         }

         /// <summary>
        /// Gets income details for specific quarter
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
         public DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter)
        {
            return _form15HDAO.GetIncomeDetailsForEreturn(BranchID, Quarter);
        }
               
        /// <summary>
        /// Saves,Updates Income detail
        /// </summary>
        /// <param name="Income"></param>
        /// <returns></returns>
        public int SaveForm15HIncomeDetail(Form15HIncome Income)
        {
            return _form15HDAO.SaveForm15HIncomeDetail(Income);
        }

        /// <summary>
        /// This method gets Form15HIncome details for the given IncomeID
        /// </summary>
        /// <param name="IncomeID"></param>
        /// <param name="BranchID"></param>
        /// <returns></returns>
        public Form15HIncome GetForm15HIncomeByIncomeID(int IncomeID, int BranchID)
        {
            return _form15HDAO.GetForm15HIncomeByIncomeID(IncomeID, BranchID);
        }
        
        /// <summary>
        /// Deletes IncomeDetail
        /// </summary>
        /// <param name="IncomeID"></param>
        /// <returns></returns>
        public int DeleteForm15HIncome(int IncomeID)
        {
            return _form15HDAO.DeleteForm15HIncome(IncomeID);
        }

        /// <summary>
        /// This method gets Income details for the given DetailID
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="DetailID"></param>
        /// <returns></returns>
        public List<Form15HIncome> GetIncomeDetails(int BranchID, int Quarter, int DetailID)
        {
            return _form15HDAO.GetIncomeDetails(BranchID, Quarter, DetailID);
        }

        /// <summary>
        /// This method Gets Form15HIncome details for the given search criteria in paging
        /// </summary>
        /// <param name="StartRow"></param>
        /// <param name="PageSize"></param>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="Name"></param>
        /// <param name="Pan"></param>
        /// <param name="SectionName"></param>
        /// <param name="AmountFrom"></param>
        /// <param name="AmountTo"></param>
        /// <returns></returns>
        public List<Form15HIncome> GetForm15HIncomePaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string Pan, string SectionName, double AmountFrom, double AmountTo)
        {
            return _form15HDAO.GetForm15HIncomePaged(StartRow, PageSize, BranchID, Quarter, Name, Pan, SectionName, AmountFrom, AmountTo);
        }

        /// <summary>
        /// This method gets Description detail for the given SectionName
        /// </summary>
        /// <param name="SectionName"></param>
        /// <returns></returns>
        public string GetDescriptionBasedOnSectionName(string SectionName)
        {
            return _form15HDAO.GetDescriptionBasedOnSectionName(SectionName);
        }
    }
}
