/*
 * Gives callers one class for reading, saving, updating and exporting correction data, and passes
 * every call to a single CorrectionDAO reference. Each public method hands its argument values to
 * the DAO member it calls and returns that member's result, if any, as is. The reference is read
 * from DataAccess.CorrectionDAO when an instance is built, and it is the only state the class
 * holds, so all methods share it. Many reads are keyed by branch, form and quarter, and many paged
 * list methods have a matching count method that takes the same filters without the paging values.
 * No method checks input, opens a transaction or catches exceptions, so any rule or failure comes
 * from the DAO and reaches the caller directly.
 */
using System;
using System.Data;
using System.ComponentModel;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// This is one of the major classes of the BLL. Includes sa many other methods as necessary to conduct business transactions.
    /// </summary>
    public class CorrectionFacade
    {
        /// <summary>
        /// Set once, when the facade is constructed, to whatever DataAccess.CorrectionDAO returns
        /// at that moment. Nothing reassigns it, so a later change to that property does not reach
        /// an existing facade instance, and every method below uses this same reference.
        /// </summary>
        private CorrectionDAO _correctionDAO = DataAccess.CorrectionDAO;

        #region Correction.aspx.cs

        /// <summary>
        /// All four arguments, including the isDelete flag, are passed straight through, and the
        /// DAO's boolean comes back unchanged. The facade checks none of the objects, so a null
        /// header, acknowledgement or details object reaches the DAO as null.
        /// </summary>
        public bool SaveFVUFile(eReturnBatchHeader batchHeader,
                                   Acknowledgement acknowledgement,
                                    CorrectionDetails correctionDetails,
                                    bool isDelete)
        { 
            return _correctionDAO.SaveFVUFile(batchHeader, acknowledgement, correctionDetails, isDelete);
        }

        /// <summary>
        /// Whatever Correction object the DAO produces for this branch, form and quarter is
        /// returned without inspection, so any null it yields must be handled by the caller.
        /// </summary>
        public Correction GetCorrectionDetail(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrectionDetail(branchID, formID, quarter);
        }

        /// <summary>
        /// Returns nothing, so the caller gets no count or success flag, and a failed delete shows
        /// up only as an exception raised inside the DAO.
        /// </summary>
        public void DeleteCorrectionRecords(int branchID, int formID, int quarter)
        {
            _correctionDAO.DeleteCorrectionRecords(branchID, formID, quarter);
        }
       
        /// <summary>
        /// Takes only the batch header and the isDelete flag, unlike SaveFVUFile, which also
        /// carries the acknowledgement and correction details objects.
        /// </summary>
        public bool SaveFVUDeductor(eReturnBatchHeader batchHeader, bool isDelete)
        {
            return _correctionDAO.SaveFVUDeductor(batchHeader, isDelete);
        }
     
        /// <summary>
        /// Returns the DAO's list as is. The facade neither sorts nor filters it, so any order the
        /// caller sees is the order the DAO built.
        /// </summary>
        public List<Deduction> GetDeductionSerialNo(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetDeductionSerialNo(branchID, formID, quarter);
        }

       
        /// <summary>
        /// allPan is passed as one string and is not split, trimmed or checked here, so its format
        /// is whatever the DAO expects.
        /// </summary>
        public System.Data.DataTable GetCorrDeductee(int branchID, int formID, int quarter, bool IsNonEmployee, string allPan)
        {
            return _correctionDAO.GetCorrDeductee(branchID, formID, quarter, IsNonEmployee, allPan);
        }


        /// <summary>
        /// IsNonEmployee, IsTrue and isOBC are all bools that sit next to each other. Passing them
        /// in the wrong order still compiles and quietly changes what the DAO is asked for, so keep
        /// the order used in this signature.
        /// </summary>
        public System.Data.DataTable GetCorrNonemployee(int branchID, int formID, int quarter,
                                                                bool IsNonEmployee, bool IsTrue, string allPan, bool isOBC)
        {
            return _correctionDAO.GetCorrNonemployee(branchID, formID, quarter, IsNonEmployee, IsTrue, allPan, isOBC);
        }


        /// <summary>
        /// Overloaded with the GetDeductionDetail that takes an int deductionSlNo. The fourth
        /// argument's type picks the overload: a string, or even a null literal, selects this list
        /// version, and an int selects the single eReturnDeductee version.
        /// </summary>
        public List<Deduction> GetDeductionDetail(int branchID, int formID, int quarter, string allPan)
        {
            return _correctionDAO.GetDeductionDetail(branchID, formID, quarter, allPan);
        }


        /// <summary>
        /// Same argument shape as the list overload of GetDeductionDetail, but it calls a separate
        /// DAO member, so the two can return different sets for the same branch, form, quarter and
        /// allPan.
        /// </summary>
        public List<Deduction> GetRemainingDeductionDetail(int branchID, int formID, int quarter, string allPan)
        {
            return _correctionDAO.GetRemainingDeductionDetail(branchID, formID, quarter, allPan);
        }


        /// <summary>
        /// Forwards the two adjacent bool flags in the order IsNonemployee then IsTrue. Callers
        /// must keep that order, because swapped bools still compile.
        /// </summary>
        public System.Data.DataTable GetCorrDeducteeDetail(int branchID, int formID, int quarter,
                                                                bool IsNonemployee, bool IsTrue, string allPan)
        {
            return _correctionDAO.GetCorrDeducteeDetail(branchID, formID, quarter, IsNonemployee, IsTrue, allPan);
        }
      
        /// <summary>
        /// eReturnIDs is passed through as a single string. Any splitting or parsing of it happens
        /// in the DAO, not here.
        /// </summary>
        public List<Challan> GetCorrChallansDetail(int branchID, int formID, int quarter, string eReturnIDs)
        {
            return _correctionDAO.GetCorrChallansDetail(branchID, formID, quarter, eReturnIDs);
        }


        /// <summary>
        /// Returns only integer serial numbers, not full records. The IsNonEmployee flag is
        /// forwarded unchanged to choose the set.
        /// </summary>
        public List<int> GetCorrNonemployeeSNo(int branchID, int formID, int quarter, bool IsNonEmployee)
        {
            return _correctionDAO.GetCorrNonemployeeSNo(branchID, formID, quarter, IsNonEmployee);
        }

       
        /// <summary>
        /// Returns an untyped DataTable, while GetChallansDetail below returns typed Challan
        /// objects for the same branch, form and quarter. Callers binding grids and callers needing
        /// objects use different methods.
        /// </summary>
        public System.Data.DataTable GetCorrChallans(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrChallans(branchID, formID, quarter);
        }


        /// <summary>
        /// Typed list version of the challan read for one branch, form and quarter. Its result
        /// comes straight from the DAO.
        /// </summary>
        public List<Challan> GetChallansDetail(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetChallansDetail(branchID, formID, quarter);
        }

        /// <summary> 
        /// Get Correction challan serial no 
        /// </summary> 
        /// <param name="branchID"></param> 
        /// <param name="formID"></param> 
        /// <param name="quarter"></param> 
        /// <returns></returns> 

        public int GetCorrChallanSNo(int branchID, int formID, int quarter)
        {
            // Returns the DAO's integer unchanged. The facade adds nothing, such as an increment,
            // to the serial number it gets back.
            return _correctionDAO.GetCorrChallanSNo(branchID, formID, quarter);
        }


        /// <summary>
        /// Deduction counterpart of GetCorrChallanSNo. It has the same three-key input, and the
        /// integer comes straight from the DAO.
        /// </summary>
        public int GetCorrDeductionSNo(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrDeductionSNo(branchID, formID, quarter);
        }

     
        /// <summary>
        /// The caller supplies currentDate; the facade never reads the clock itself, so tests or
        /// batch runs can pass any date they need.
        /// </summary>
        public void UpdateCorrDeductionDetail(int branchID, int formID, int quarter, DateTime currentDate)
        {
            _correctionDAO.UpdateCorrDeductionDetail(branchID, formID, quarter, currentDate);
        }


        /// <summary>
        /// Both objects go to the DAO together in one call, and the boolean comes back unchanged.
        /// The facade does no partial update of its own.
        /// </summary>
        public bool UpdateAcknowledgementDetails(Acknowledgement acknowledgement, CorrectionDetails correctionDetails)
        {
            return _correctionDAO.UpdateAcknowledgementDetails(acknowledgement, correctionDetails);
        }

        
        /// <summary>
        /// Passes the caller's own two DataTable objects, not copies made here, so any change the
        /// DAO makes to either table's rows is visible to the caller afterwards.
        /// </summary>
        public bool UpdateCorrDeducteeDetail(System.Data.DataTable sourceTable, System.Data.DataTable destTable)
        {
            return _correctionDAO.UpdateCorrDeducteeDetail(sourceTable, destTable);
        }

     
        /// <summary>
        /// Returns a list of batch headers rather than one, even though it is keyed by a single
        /// branch, form and quarter. How many entries come back is decided by the DAO.
        /// </summary>
        public List<eReturnBatchHeader> GetCorrDeductorDetails(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrDeductorDetails(branchID, formID, quarter);
        }

     
        /// <summary>
        /// The integer result is whatever the DAO returns for this save. The facade does not turn
        /// it into a success flag.
        /// </summary>
        public int SaveCorrDeductorDetail(eReturnBatchHeader deductorCorrectionDetail)
        {
            return _correctionDAO.SaveCorrDeductorDetail(deductorCorrectionDetail);
        }

       
        /// <summary>
        /// Reverses deductor-level changes for one branch, form and quarter through the DAO and
        /// returns its boolean as is.
        /// </summary>
        public bool UndoCorrDeductorChanges(int branchID, int formID, int quarter)
        {
            return _correctionDAO.UndoCorrDeductorChanges(branchID, formID, quarter);
        }

       
        /// <summary>
        /// The TAN string is not checked for length or format here, and the DAO's integer result is
        /// returned unchanged.
        /// </summary>
        public int UpdateTAN(int branchID, int formID, int quarter, string tan)
        {
            return _correctionDAO.UpdateTAN(branchID, formID, quarter, tan);
        }


        /// <summary>
        /// A plain integer count from the DAO. Callers can compare it with zero to see whether any
        /// deductor changes exist.
        /// </summary>
        public int GetDeductorChangesCount(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetDeductorChangesCount(branchID, formID, quarter);
        }

        
        /// <summary>
        /// formID and quarter are short here, although most methods in this class take int. A
        /// caller holding ints must cast, for example GetC1YBatchHeader(branchID, (short)formID,
        /// (short)quarter, year), because C# has no implicit int-to-short conversion.
        /// </summary>
        public eReturnBatchHeader GetC1YBatchHeader(int branchID, short formID, short quarter, int financialYear)
        {
            return _correctionDAO.GetC1YBatchHeader(branchID, formID, quarter, financialYear);
        }

     
        /// <summary>
        /// Keyed by branch and qurater only, with no form, so the same category code is returned
        /// for every form of that branch and quarter.
        /// </summary>
        public string GetCategoryCode(int branchID, int qurater)
        {
            return _correctionDAO.GetCategoryCode(branchID, qurater);
        }

      
        /// <summary>
        /// Returns the DAO's boolean status for the deductor correction as is.
        /// </summary>
        public bool GetCorrDeductorStatus(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrDeductorStatus(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Returns the TAN string the DAO holds for this branch, form and quarter. There is no null
        /// or empty check on the way back.
        /// </summary>
        public string GetCorrDeductorTAN(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrDeductorTAN(branchID, formID, quarter);
        }

        
        /// <summary>
        /// The whole Employee object goes to the DAO, and its integer result is returned unchanged.
        /// </summary>
        public int SaveCorrEmployeeDetail(Employee corrEmpDetail)
        {
            return _correctionDAO.SaveCorrEmployeeDetail(corrEmpDetail);
        }

      
        /// <summary>
        /// deducteeSlNo picks one employee within the branch, form and quarter, and the DAO's
        /// object is returned without a null check.
        /// </summary>
        public Employee GetCorrEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            return _correctionDAO.GetCorrEmployeeDetail(branchID, formID, quarter, deducteeSlNo);
        }

      
        /// <summary>
        /// Count partner of the paged GetCorrEmployees. It takes the same branch, form and quarter
        /// without startRow and pageSize, so a grid can work out its page count from this total.
        /// </summary>
        public int GetCorrEmployeesCount(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrEmployeesCount(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Overloaded with the autocomplete GetCorrEmployees that returns strings. The fourth
        /// argument's type decides: int formID here, string prefixText there. Paging values are
        /// forwarded untouched, and their meaning is set by the DAO.
        /// </summary>
        public List<Employee> GetCorrEmployees(int startRow, int pageSize, int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrEmployees(startRow, pageSize, branchID, formID, quarter);
        }


        /// <summary>
        /// Removes one employee correction row chosen by deducteeSlNo and returns the DAO's
        /// boolean.
        /// </summary>
        public bool DeleteCorrEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            return _correctionDAO.DeleteCorrEmployeeDetail(branchID, formID, quarter, deducteeSlNo);
        }

      
        /// <summary>
        /// checkDulpicatePan is forwarded unchanged, so whether a duplicate PAN check runs depends
        /// only on the caller's flag and on the DAO.
        /// </summary>
        public int UpdateEmployeePAN(Employee employee, int financialYear, bool checkDulpicatePan)
        {
            return _correctionDAO.UpdateEmployeePAN(employee, financialYear, checkDulpicatePan);
        }

       
        /// <summary>
        /// Non-employee counterpart of SaveCorrEmployeeDetail. The object goes to the DAO and its
        /// integer comes back.
        /// </summary>
        public int SaveCorrNonEmployeeDetail(NonEmployee corrNonEmpDetail)
        {
            return _correctionDAO.SaveCorrNonEmployeeDetail(corrNonEmpDetail);
        }

       
        /// <summary>
        /// The facade's name spells Employee in full, but it calls the DAO member
        /// GetCorrNonEmployeDetail. Searching the DAO for the facade's own name will not find the
        /// target.
        /// </summary>
        public NonEmployee GetCorrNonEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            return _correctionDAO.GetCorrNonEmployeDetail(branchID, formID, quarter, deducteeSlNo);
        }

        
        /// <summary>
        /// Paged overload of GetCorrNonEmployees. It is told apart from the string autocomplete
        /// overload only by the type of its fourth argument.
        /// </summary>
        public List<NonEmployee> GetCorrNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrNonEmployees(startRow, pageSize, branchID, formID, quarter);
        }

        
        /// <summary>
        /// Total for the paged GetCorrNonEmployees, using the same branch, form and quarter without
        /// paging values.
        /// </summary>
        public int GetCorrNonEmployeesCount(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrNonEmployeesCount(branchID, formID, quarter);
        }

        
        /// <summary>
        /// Deletes one non-employee correction row chosen by deducteeSlNo and returns the DAO's
        /// boolean.
        /// </summary>
        public bool DeleteCorrNonEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            return _correctionDAO.DeleteCorrNonEmployeeDetail(branchID, formID, quarter, deducteeSlNo);
        }

       
        /// <summary>
        /// The third flag here is named hasDuplicatePan, while the employee version names it
        /// checkDulpicatePan. Both are plain bools forwarded unchanged.
        /// </summary>
        public int UpdateNonEmployeePAN(NonEmployee nonEmployee, int financialYear, bool hasDuplicatePan)
        {
            return _correctionDAO.UpdateNonEmployeePAN(nonEmployee, financialYear, hasDuplicatePan);
        }

        /// <summary>
        /// Returns the updated serial numbers as one string, not a list. Callers that need
        /// individual numbers must split it themselves.
        /// </summary>
        public string GetUpdatedNonEmployeeSlNos(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetUpdatedNonEmployeeSlNos(branchID,formID, quarter);
        }

        /// <summary>
        /// Employee counterpart of GetUpdatedNonEmployeeSlNos. It is also a single string, and
        /// unlike GetUpdatedCorrEmployeeSlnoList it returns no List&lt;int&gt;.
        /// </summary>
        public string GetUpdatedEmployeeSlNos(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetUpdatedEmployeeSlNos(branchID,formID, quarter);
        }

        //RemoveDeducteePANUpdate
        public bool RemoveDeducteePANUpdate(int branchID, int formID, int quarter, int deducteeSlNo, int correctionStatus)
        {
            // correctionStatus is forwarded as an int with no range check, so any value the caller
            // passes reaches the DAO.
            return _correctionDAO.RemoveDeducteePANUpdate(branchID, formID, quarter, deducteeSlNo, correctionStatus);
        }

        //GetExcludedNonEmployeeDetail
        public NonEmployee GetExcludedNonEmployeeDetail(int branchID, int deducteeSlNo)
        {
            // Keyed only by branch and deducteeSlNo, with no form or quarter, so the serial number
            // alone has to pick the record within a branch.
            return _correctionDAO.GetExcludedNonEmployeeDetail(branchID, deducteeSlNo);
        }

        /// <summary>
        /// DataObjectMethodAttribute from System.ComponentModel marks this method as a Select
        /// method for design-time data-source tools. It is the only method in the class that
        /// carries it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetMaxPanReferenceForCB(int branchID, bool isEmployee)
        {
            return _correctionDAO.GetMaxPanReferenceForCB(branchID, isEmployee);
        }

        /// <summary>
        /// Paged list filtered by name. The name string is forwarded untouched, so any partial or
        /// case-insensitive matching is done by the DAO.
        /// </summary>
        public List<NonEmployee> GetExistingNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string name)
        {
            return _correctionDAO.GetExistingNonEmployees(startRow, pageSize, branchID, formID, quarter, name);
        }

        /// <summary>
        /// Count partner of GetExistingNonEmployees. It must receive the same name filter, or the
        /// page count will not match the pages returned.
        /// </summary>
        public int GetExistingNonEmployeesCount(int branchID, int formID, int quarter, string name)
        {
            return _correctionDAO.GetExistingNonEmployeesCount(branchID, formID, quarter, name);
        }

        /// <summary>
        /// panUpdateItems is one string passed as is and is not parsed here. The same string must
        /// go to GetUpdatedNonEmployeesCount for paging totals to agree.
        /// </summary>
        public List<NonEmployee> GetUpdatedNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string panUpdateItems)
        {
            return _correctionDAO.GetUpdatedNonEmployees(startRow, pageSize, branchID, formID, quarter, panUpdateItems);
        }

        /// <summary>
        /// Total for GetUpdatedNonEmployees with the same panUpdateItems filter and no paging
        /// values.
        /// </summary>
        public int GetUpdatedNonEmployeesCount(int branchID, int formID, int quarter, string panUpdateItems)
        {
            return _correctionDAO.GetUpdatedNonEmployeesCount(branchID,formID, quarter, panUpdateItems);
        }
               
        /// <summary>
        /// Employee version of GetExistingNonEmployees, with the same paging and name arguments in
        /// the same order.
        /// </summary>
        public List<Employee> GetExistingEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string name)
        {
            return _correctionDAO.GetExistingEmployees(startRow, pageSize, branchID, formID, quarter, name);
        }
               
        /// <summary>
        /// Count partner of GetExistingEmployees. Pass the same name string to keep totals and
        /// pages consistent.
        /// </summary>
        public int GetExistingEmployeesCount(int branchID, int formID, int quarter, string name)
        {
            return _correctionDAO.GetExistingEmployeesCount(branchID, formID, quarter, name);
        }
      
        /// <summary>
        /// Employee version of GetUpdatedNonEmployees. panUpdateItems is forwarded without parsing.
        /// </summary>
        public List<Employee> GetUpdatedEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string panUpdateItems)
        {
            return _correctionDAO.GetUpdatedEmployees(startRow, pageSize, branchID, formID, quarter, panUpdateItems);
        }
               
        /// <summary>
        /// Total for GetUpdatedEmployees using the same panUpdateItems string.
        /// </summary>
        public int GetUpdatedEmployeesCount(int branchID, int formID, int quarter, string panUpdateItems)
        {
            return _correctionDAO.GetUpdatedEmployeesCount(branchID,formID, quarter, panUpdateItems);
        }
               
        /// <summary>
        /// Nine arguments, forwarded positionally. showExcludedDedDetails and challanSerialNo come
        /// last and must match the values given to GetExistingDedsCount so the grid's page count
        /// fits its rows.
        /// </summary>
        public List<eReturnDeductee> GetExistingDeductions(int startRow,
                                                                int pageSize,
                                                                int branchID,
                                                                int formID,
                                                                int quarter,
                                                                int sectionID,
                                                                string name,
                                                                bool showExcludedDedDetails, int challanSerialNo)
        {
            // Forwards every argument in the order it was declared, so changing the signature
            // means changing this call in step.
            return _correctionDAO.GetExistingDeductions(startRow, 
                                                                pageSize, 
                                                                branchID, 
                                                                formID,
                                                                quarter, 
                                                                sectionID, 
                                                                name, 
                                                                showExcludedDedDetails, challanSerialNo);
        }

        /// <summary>
        /// Same filters as GetExistingDeductions without startRow and pageSize, so it gives the
        /// total row count behind those pages.
        /// </summary>
        public int GetExistingDedsCount(int branchID,
                                        int formID,
                                        int quarter,
                                        int sectionID,
                                        string name,
                                        bool showExcludedDedDetails, int challanSerialNo)
        {
            return _correctionDAO.GetExistingDedsCount(branchID,
                                                            formID,
                                                            quarter,
                                                            sectionID,
                                                            name,
                                                            showExcludedDedDetails, challanSerialNo);
        }

        /// <summary>
        /// Twenty-two positional arguments. Several neighbours share a type, such as the amount
        /// pairs, the date pairs and the item strings, so swapping two compiles without warning.
        /// pan is an int while sectionID is a string, the reverse of what the names might suggest.
        /// </summary>
        public List<eReturnDeductee> GetUpdatedDeductionDetails(int startRow, int pageSize, int branchID, int formID, 
                                                                int quarter, string updateItems, string deleteItems, 
                                                                string excludedItems, string unlinkedDedItems, int serialNo,
                                                                string name, int pan, string sectionID, double amtFrom, 
                                                                double amtTo, DateTime paidDateFrom, DateTime paidDateTo, 
                                                                double taxAmtFrom, double taxAmtTo, DateTime taxDateFrom, 
                                                                DateTime taxDateTo, int nonDedReason)
        {
            // Passes every filter to the DAO in declaration order. GetUpdatedDedsCount must
            // receive the same filter values for paging totals to line up.
            return _correctionDAO.GetUpdatedDeductionDetails(startRow, pageSize, branchID,formID, quarter, updateItems, deleteItems, 
                                                                                excludedItems, unlinkedDedItems, serialNo, name, pan,
                                                                                sectionID, amtFrom, amtTo, paidDateFrom, paidDateTo, taxAmtFrom, 
                                                                                taxAmtTo, taxDateFrom, taxDateTo, nonDedReason);
        }

        
        /// <summary>
        /// Bulk-update list that takes only the update and delete item strings, without the filter
        /// set that GetUpdatedDeductionDetails accepts.
        /// </summary>
        public List<eReturnDeductee> GetUpdatedDeductionDetailsBulkUpdate(int startRow, int pageSize, int branchID, int formID, int quarter, string updateItems, string deleteItems)
        {
            return _correctionDAO.GetUpdatedDeductionDetailsBulkUpdate(startRow, pageSize, branchID,formID, quarter,updateItems, deleteItems);
        }

        
        /// <summary>
        /// Total for GetUpdatedDeductionDetailsBulkUpdate, using the same two item strings without
        /// paging values.
        /// </summary>
        public int GetUpdatedDeductionDetailsBulkUpdateCount(int branchID, int formID, int quarter, string updateItems, string deleteItems)
        {
            return _correctionDAO.GetUpdatedDeductionDetailsBulkUpdateCount(branchID, formID, quarter, updateItems, deleteItems);
        }

       
        /// <summary>
        /// Takes only deleteItems as its filter. No matching count method exists in this class, so
        /// a caller cannot get a paging total for it through the facade.
        /// </summary>
        public List<eReturnDeductee> GetUpdatedDeductionDetailsBulkDelete(int startRow, int pageSize, int branchID, int formID,
                                                                    int quarter, string deleteItems)
        {
            return _correctionDAO.GetUpdatedDeductionDetailsBulkDelete(startRow, pageSize, branchID, formID, 
                                                                                 quarter, deleteItems);
        }

       
        /// <summary>
        /// Returns the updated deduction serial numbers as one string. GetUpdatedDeductionSlNosList
        /// returns the same kind of data as List&lt;int&gt;.
        /// </summary>
        public string GetUpdatedDeductionSlNos(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetUpdatedDeductionSlNos(branchID, formID, quarter);
        }
     
        /// <summary>
        /// Returns full eReturnDeductee objects even though the name says serial numbers. The list
        /// is the DAO's, unchanged.
        /// </summary>
        public List<eReturnDeductee> GetUpdatedPanDeducteeSlNos(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetUpdatedPanDeducteeSlNos(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Same shape as GetUpdatedPanDeducteeSlNos but calls a separate DAO member, so the two
        /// lists can differ for one branch, form and quarter.
        /// </summary>
        public List<eReturnDeductee> GetUpdatedC3DeducteeSlNos(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetUpdatedC3DeducteeSlNos(branchID, formID, quarter);
        }

        
        /// <summary>
        /// int overload of GetDeductionDetail. An int fourth argument lands here and returns one
        /// eReturnDeductee, while a string or null lands on the list overload above.
        /// </summary>
        public eReturnDeductee GetDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo)
        {
            return _correctionDAO.GetDeductionDetail(branchID, formID, quarter, deductionSlNo);
        }

      
        /// <summary>
        /// sectionID narrows the challans returned. It is forwarded as an int with no check.
        /// </summary>
        public List<eReturnChallan> GetChallanSlNos(int branchID, int formID, int quarter, int sectionID)
        {
            return _correctionDAO.GetChallanSlNos(branchID, formID, quarter, sectionID);
        }


        /// <summary>
        /// Saves one eReturnDeductee through the DAO and returns its integer unchanged.
        /// </summary>
        public int SaveCorrDeductionDetail(eReturnDeductee deductionDetail)
        {
            return _correctionDAO.SaveCorrDeductionDetail(deductionDetail);
        }

       
        /// <summary>
        /// Autocomplete overload: prefixText and count go to the DAO untouched, so how many
        /// suggestions come back and how prefixes match is decided there.
        /// </summary>
        public List<string> GetCorrNonEmployees(int branchID, int formID, int quarter, string prefixText, int count)
        {
            return _correctionDAO.GetCorrNonEmployees(branchID, formID, quarter, prefixText, count);
        }

        
        /// <summary>
        /// Employee autocomplete, told apart from the paged GetCorrEmployees only by its string
        /// fourth argument.
        /// </summary>
        public List<string> GetCorrEmployees(int branchID, int formID, int quarter, string prefixText, int count)
        {
            return _correctionDAO.GetCorrEmployees(branchID, formID, quarter, prefixText, count);
        }

       
        /// <summary>
        /// Count partner of GetUpdatedDeductionDetails. It takes the same twenty filters in the
        /// same order minus startRow and pageSize, and every one must match for page counts to be
        /// right.
        /// </summary>
        public int GetUpdatedDedsCount(int branchID, int formID, int quarter, string updateItems, string deleteItems, 
                                                    string excludedItems, string unlikeddedItems, int serialNo, string name,
                                                    int pan, string sectionID, double amtFrom, double amtTo, 
                                                    DateTime paidDateFrom, DateTime paidDateTo, double taxAmtFrom, 
                                                    double taxAmtTo, DateTime taxDateFrom, DateTime taxDateTo, int nonDedReason)
        {
            // Forwards the filters in declaration order. Any reordering in the signature must be
            // repeated here.
            return _correctionDAO.GetUpdatedDedsCount(branchID, formID, quarter, updateItems, deleteItems, excludedItems, unlikeddedItems, serialNo, 
                                                                        name, pan, sectionID, amtFrom, amtTo, paidDateFrom, 
                                                                        paidDateTo, taxAmtFrom, taxAmtTo, taxDateFrom, taxDateTo, nonDedReason);
        }

        
        /// <summary>
        /// Takes both deduction and challan serial numbers plus an int correctionStatus, all
        /// forwarded unchanged, and returns the DAO's integer.
        /// </summary>
        public int RemoveCorrDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo, int challanSlNo, int correctionStatus)
        {
            return _correctionDAO.RemoveCorrDeductionDetail(branchID, formID, quarter, deductionSlNo, challanSlNo, correctionStatus);
        }

        #region 24CBulkTab

        /// <summary>
        /// Uses short formID and quarter plus financialYear, so int callers must cast the first
        /// two.
        /// </summary>
        public List<eReturnDeductee> GetC3DedcuctionDetails(int branchID, short formID, short quarter, int financialYear)
        {
            return _correctionDAO.GetC3DedcuctionDetails(branchID, formID, quarter, financialYear);
        }


        /// <summary>
        /// The facade name is spelled Dedcuction, but it calls the DAO member
        /// GetC5DeductionDetails, so the names differ by that spelling.
        /// </summary>
        public List<eReturnDeductee> GetC5DedcuctionDetails(int branchID, short formID, short quarter, int financialYear)
        {
            return _correctionDAO.GetC5DeductionDetails(branchID, formID, quarter, financialYear);
        }

        /// <summary>
        /// Same short-typed keys and financialYear as the other bulk deduction reads in this group.
        /// </summary>
        public List<eReturnDeductee> GetC9DedcuctionDetails(int branchID, short formID, short quarter, int financialYear)
        {
            return _correctionDAO.GetC9DedcuctionDetails(branchID, formID, quarter, financialYear);
        }
        #endregion

      
        /// <summary>
        /// Its first paging argument is named pageIndex, not startRow as in the other paged lists.
        /// The facade forwards it untouched, so its meaning is set by the DAO.
        /// </summary>
        public List<Deduction> ShowExcludedDeductionDetails(int pageIndex,
                                                                int pageSize,
                                                                int branchID,
                                                                int formID,
                                                                int quarter,
                                                                int sectionID,
                                                                string name)
        {
            return _correctionDAO.ShowExcludedDeductionDetails(pageIndex, 
                                                                pageSize, 
                                                                branchID, 
                                                                formID,
                                                                quarter, 
                                                                sectionID, 
                                                                name);
        }

        /// <summary>
        /// Not paged: it returns every unlinked deduction the DAO finds for the branch, form and
        /// quarter in one list.
        /// </summary>
        public List<Deduction> ShowUnlinkedDeductionDetails(int branchID,
                                                                int formID,
                                                                int quarter)
        {
            return _correctionDAO.ShowUnlinkedDeductionDetails(branchID, 
                                                                formID, quarter);
        }

        
        /// <summary>
        /// Count partner of ShowExcludedDeductionDetails. It takes the same sectionID and name
        /// filters without the paging values.
        /// </summary>
        public int GetExcludedDeductionDetailsCount(int branchID,
                                                                int formID,
                                                                int quarter,
                                                                int sectionID,
                                                                string name)
        {
            return _correctionDAO.GetExcludedDeductionDetailsCount(branchID, 
                                                                        formID, 
                                                                        quarter, 
                                                                        sectionID, 
                                                                        name);
        }

        /// <summary>
        /// Returns one eReturnDeductee chosen by deductionSlNo, with no null check on the way back.
        /// </summary>
        public eReturnDeductee GetUnlinkedDeductions(int branchID, int formID, int quarter, int deductionSlNo)
        {
            return _correctionDAO.GetUnlinkedDeductions(branchID, formID, quarter, deductionSlNo);
        }

        
        /// <summary>
        /// Excluded-side counterpart of GetUnlinkedDeductions, with the same four keys and a single
        /// object result.
        /// </summary>
        public eReturnDeductee GetExcludedDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo)
        {
            return _correctionDAO.GetExcludedDeductionDetail(branchID, formID, quarter, deductionSlNo);
        }

        
        /// <summary>
        /// updateItems is one string passed as is. The list of challans for export comes straight
        /// from the DAO.
        /// </summary>
        public List<Challan> GetBulkCorrChallanExportDetails(int branchID, int formID, int quarter, string updateItems)
        {
            return _correctionDAO.GetBulkCorrChallanExportDetails(branchID, formID, quarter, updateItems);
        }


        /// <summary>
        /// Unlike most creation calls here, it takes a finYear as well as branch, form and quarter.
        /// The DAO's boolean is returned as is.
        /// </summary>
        public bool CreateAllExistingRecords(int branchID, int formID, int quarter, int finYear)
        {
            return _correctionDAO.CreateAllExistingRecords(branchID, formID, quarter, finYear);
        }


        /// <summary>
        /// Paged DataTable read that uses startIndex and pageSize. No count partner exists in this
        /// class.
        /// </summary>
        public System.Data.DataTable GetAllExistingDeductionsinCorr(int startIndex, int pageSize, int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetAllExistingDeductionsinCorr(startIndex, pageSize, branchID, formID, quarter);
        }

        
        /// <summary>
        /// deductionSNo is a string, not an int, so several serial numbers can be passed in one
        /// value. The facade does not split it.
        /// </summary>
        public bool CreateExcludeDeductions(int branchID, int formID, int quarter, string deductionSNo)
        {
            return _correctionDAO.CreateExcludeDeductions(branchID, formID, quarter, deductionSNo);
        }

       
        /// <summary>
        /// SerialNo_From is forwarded as an int with no bounds check. Its meaning as a start point
        /// is handled by the DAO.
        /// </summary>
        public System.Data.DataTable GetExistingDedSerNos(int branchID, int formID, int quarter, int sectionID, string name, int SerialNo_From)
        {
            return _correctionDAO.GetExistingDedSerNos(branchID, formID, quarter, sectionID, name, SerialNo_From);
        }

        
        /// <summary>
        /// Takes two eReturn IDs, one for the deduction and one for the challan, and returns the
        /// DAO's branch code string unchanged.
        /// </summary>
        public string GetRTBranchCodeForCorrection(int branchID, int formID, int quarter, int dedeReturnID, int chaeReturnID)
        {
            return _correctionDAO.GetRTBranchCodeForCorrection(branchID, formID, quarter, dedeReturnID, chaeReturnID);
        }

       
        /// <summary>
        /// List&lt;int&gt; form of the updated employee serials, in contrast to
        /// GetUpdatedEmployeeSlNos, which returns a single string.
        /// </summary>
        public List<int> GetUpdatedCorrEmployeeSlnoList(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetUpdatedCorrEmployeeSlnoList(branchID, formID, quarter);
        }

        #region challan_functions

       
        /// <summary>
        /// showAll is the last argument and is forwarded unchanged. It must match the value given
        /// to GetCorrChallanDetailsCount so totals fit pages.
        /// </summary>
        public List<eReturnChallan> GetCorrChallanDetails(int startRow,
                                                                int pageSize,
                                                                int branchID,
                                                                int formID,
                                                                int quarter,
                                                                int sectionID,
                                                                int bankID,
                                                                bool showAll)
        {
            return _correctionDAO.GetCorrChallanDetails(startRow, 
                                                                pageSize, 
                                                                branchID, 
                                                                formID,
                                                                quarter, 
                                                                sectionID, 
                                                                bankID, showAll);
        }

        /// <summary>
        /// Same sectionID, bankID and showAll filters as GetCorrChallanDetails, without paging
        /// values.
        /// </summary>
        public int GetCorrChallanDetailsCount(int branchID, int formID, 
                                                                int quarter, int sectionID, int bankID, bool showAll)
        {
            return _correctionDAO.GetCorrChallanDetailsCount(branchID, formID,
                                                                        quarter, sectionID, 
                                                                        bankID, showAll);
        }

        /// <summary>
        /// selectedItems is one string passed untouched. Use the same value with
        /// GetUpdatedChallanDetailsCount.
        /// </summary>
        public List<eReturnChallan> GetUpdatedChallanDetails(int startRow, 
                                                                               int pageSize, 
                                                                               int branchID,
                                                                               int formID,
                                                                               int quarter,
                                                                               string selectedItems)
        {
            return _correctionDAO.GetUpdatedChallanDetails(startRow, pageSize, 
                                                                        branchID, formID,
                                                                        quarter, selectedItems);
        }

        /// <summary>
        /// Total for GetUpdatedChallanDetails using the same selectedItems string.
        /// </summary>
        public int GetUpdatedChallanDetailsCount(int branchID, int formID,
                                                                        int quarter, string selectedItems)
        {
            return _correctionDAO.GetUpdatedChallanDetailsCount(branchID, formID,
                                                                        quarter, selectedItems);
        }

        /// <summary>
        /// Returns one eReturnChallan chosen by challanSerialNo, with no null check.
        /// </summary>
        public eReturnChallan GetUpdatedChallanDetail(int branchID, int formID, 
                                                                         int quarter, int challanSerialNo)
        {
            return _correctionDAO.GetUpdatedChallanDetail(branchID,
                                                                    formID, quarter, challanSerialNo);
        }

        /// <summary>
        /// Saves one eReturnChallan and returns the DAO's integer result unchanged.
        /// </summary>
        public int SaveChallanDetail(eReturnChallan challan)
        {
            return _correctionDAO.SaveChallanDetail(challan);
        }

        /// <summary>
        /// formID and quarter are short here, so int callers must cast. The serial numbers come
        /// back as one string.
        /// </summary>
        public string GetUpdatedChallanSerialNo(int branchID, short formID,
                                                                    short quarter)
        {
            return _correctionDAO.GetUpdatedChallanSerialNo(branchID, formID, 
                                                                    quarter);
        }

        /// <summary>
        /// correctionStatus is short in this method, while RemoveCorrDeductionDetail takes it as
        /// int. Passing an int variable here needs an explicit cast.
        /// </summary>
        public int RemoveChallanDetail(int branchID, short formID,
                                    short quarter, int challanSerilaNo, 
                                    short correctionStatus)
        {
            return _correctionDAO.RemoveChallanDetail(branchID, formID, quarter,
                                                        challanSerilaNo, correctionStatus);
        }

      
        /// <summary>
        /// Short-typed keys plus financialYear, like the other C-prefixed challan reads that
        /// follow.
        /// </summary>
        public List<eReturnChallan> GetC2ChallanDetails(int branchID, 
                                                                        short formID, short quarter, int financialYear)
        {
            return _correctionDAO.GetC2ChallanDetails(branchID, 
                                                            formID, quarter, financialYear);
        }


        /// <summary>
        /// Same argument shape as GetC2ChallanDetails, but it calls a separate DAO member.
        /// </summary>
        public List<eReturnChallan> GetC3ChallanDetails(int branchID, short formID, 
                                                                             short quarter, int financialYear)
        {
            return _correctionDAO.GetC3ChallanDetails(branchID, formID, quarter,
                                                                     financialYear);
        }

        /// <summary>
        /// Same argument shape as the other C-prefixed challan reads, calling the DAO's C5 member.
        /// </summary>
        public List<eReturnChallan> GetC5ChallanDetails(int branchID, short formID, 
                                                                         short quarter, int financialYear)
        {
            return _correctionDAO.GetC5ChallanDetails(branchID, formID, 
                                                                     quarter,financialYear);
        }

        /// <summary>
        /// Same argument shape again, calling the DAO's C9 member.
        /// </summary>
        public List<eReturnChallan> GetC9ChallanDetails(int branchID, short formID, 
                                                                         short quarter, int financialYear)
        {
            return _correctionDAO.GetC9ChallanDetails(branchID, formID, 
                                                                     quarter,financialYear);
        }

        /// <summary>
        /// Returns a DataTable filtered by sectionID. The result comes straight from the DAO.
        /// </summary>
        public System.Data.DataTable GetChallanDetail(int branchID, int formID,
                                                                 int quarter, int sectionID)
        {
            return _correctionDAO.GetChallanDetail(branchID, formID, quarter,
                                                                sectionID);
        }
        #endregion


        /// <summary>
        /// Returns the DAO's boolean unchanged for one branch, form and quarter.
        /// </summary>
        public bool IsNilReturn(int branchID, int formID, int quarter)
        {
            return _correctionDAO.IsNilReturn(branchID, formID, quarter);
        }

        #region --For Correction All Challans --
       
        /// <summary>
        /// Paged DataTable of challans using startIndex and pageSize. No count partner exists in
        /// this class.
        /// </summary>
        public System.Data.DataTable GetAllExistingChallansinCorr(int startIndex, 
                                                                            int pageSize, int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetAllExistingChallansinCorr(startIndex, 
                                                                        pageSize, branchID, formID, quarter);
        }


        /// <summary>
        /// Challan counterpart of CreateAllExistingRecords. It takes no financial year, only
        /// branch, form and quarter.
        /// </summary>
        public bool CreateAllExistingChallanRecords(int branchID, int formID, int quarter)
        {
            return _correctionDAO.CreateAllExistingChallanRecords(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Autocomplete-style read: sectionID, prefixText and count are forwarded untouched, and
        /// the serial numbers come back as strings.
        /// </summary>
        public System.Collections.Generic.List<string> GetCorrChallanSerialNo(int branchID, int formID, 
                                                        int quarter, int sectionID, string prefixText, int count)
        {
            return _correctionDAO.GetCorrChallanSerialNo(branchID, formID, 
                                                                    quarter, sectionID, 
                                                                    prefixText, count);
        }
        #endregion

       
        /// <summary>
        /// The pan string is compared inside the DAO. The facade does no trimming or case change,
        /// so callers must pass it in the form the DAO expects.
        /// </summary>
        public bool IsPanAlreadyUpdated(int branchID, int formID,
                                                                int quarter, int deducteeSNo,
                                                                string pan)
        {
            return _correctionDAO.IsPanAlreadyUpdated(branchID, formID,
                                                                        quarter, deducteeSNo,
                                                                        pan);
        }

        #region 24G link buttons details

       
        /// <summary>
        /// Paged by startIndex and pageSize and filtered by sectionID. GetDisplayLinkedChallanCount
        /// gives its total.
        /// </summary>
        public List<eReturnChallan> GetCorrDisplayLinkedChallanDetails(
                                                        int startIndex, int pageSize,
                                                        int branchID, int formID,
                                                        int quarter, int sectionID)
        {
            return _correctionDAO.GetCorrDisplayLinkedChallanDetails(startIndex, pageSize,
                                                                        branchID, formID,
                                                                        quarter, sectionID);
        }

       
        /// <summary>
        /// ChallaneReturnID picks one challan, and the DAO's object comes back without a null
        /// check.
        /// </summary>
        public eReturnChallan GetCorrDisplayLinkedChallanDetail(int branchID, int formID,
                                                                            int quarter, int ChallaneReturnID)
        {
            return _correctionDAO.GetCorrDisplayLinkedChallanDetail(branchID, formID,
                                                                                quarter, ChallaneReturnID);
        }

       
        /// <summary>
        /// Paged deductions linked to one challan, chosen by challanEReturnID.
        /// GetDisplayLinkedDeductionCount gives the matching total.
        /// </summary>
        public List<eReturnDeductee> GetCorrDeductionDetail(
                                                        int startIndex, int pageSize,
                                                        int branchID, int formID,
                                                        int quarter, int challanEReturnID)
        {
            return _correctionDAO.GetCorrDeductionDetail(startIndex, pageSize,
                                                                        branchID, formID,
                                                                        quarter, challanEReturnID);
        }

        
        /// <summary>
        /// Total for GetCorrDisplayLinkedChallanDetails, with the same sectionID filter and no
        /// paging values.
        /// </summary>
        public int GetDisplayLinkedChallanCount(int branchID, int formID,
                                                                    int quarter, int sectionID)
        {
            return _correctionDAO.GetDisplayLinkedChallanCount(branchID, formID, quarter,
                                                                            sectionID);
        }

       
        /// <summary>
        /// Total for GetCorrDeductionDetail, using the same challanEReturnID.
        /// </summary>
        public int GetDisplayLinkedDeductionCount(int branchID, int formID,
                                                                    int quarter, int challanEReturnID)
        {
            return _correctionDAO.GetDisplayLinkedDeductionCount(branchID, formID, quarter,
                                                                            challanEReturnID);
        }
        #endregion


        /// <summary>
        /// Keyed by branch only, with no form or quarter. prefixText and count go to the DAO
        /// unchanged.
        /// </summary>
        public System.Collections.Generic.List<string> GetCorrEmployeeAutocompleteForSalary
                                                      (int branchID, string prefixText, int count)
        {
            return _correctionDAO.GetCorrEmployeeAutocompleteForSalary(branchID, 
                                                                             prefixText, count);
        }


        /// <summary>
        /// The first argument is named satrtRow but is forwarded in the usual startRow position.
        /// finYear and showAll go through as given.
        /// </summary>
        public List<eReturnSalaryDetail> GetCorrSalaryDetails(int satrtRow, int pageSize, 
                                                                            int branchID, string name, int finYear,
                                                                            bool showAll)
        {
            return _correctionDAO.GetCorrSalaryDetails(satrtRow, pageSize, 
                                                                    branchID, name, finYear, showAll);
        }

        /// <summary>
        /// Filters by branch, name and showAll only. It takes no financial year, unlike
        /// GetCorrSalaryDetails, so the total is not narrowed by year.
        /// </summary>
        public int GetCorrSalaryDetailsCount(int branchID, string name, bool showAll)
        {
            return _correctionDAO.GetCorrSalaryDetailsCount(branchID, name, showAll);
        }

        /// <summary>
        /// updateItems, deleteItems, name and pan are all strings in that order. Swapping two
        /// compiles, so keep the order when calling.
        /// </summary>
        public List<eReturnSalaryDetail> GetUpdatedCorrSalaryDetails(int startRow, 
                                                                            int pageSize, 
                                                                            int branchID, 
                                                                            string updateItems, 
                                                                            string deleteItems,
                                                                            string name,
                                                                            string pan)
        {
            return _correctionDAO.GetUpdatedCorrSalaryDetails(startRow, pageSize, 
                                                                            branchID, updateItems, 
                                                                            deleteItems, name, pan);
        }


        /// <summary>
        /// Total for GetUpdatedCorrSalaryDetails, using the same four strings without paging
        /// values.
        /// </summary>
        public int GetUpdatedCorrSalaryDetailsCount(int branchID,string updateItems, string deleteItems, string name, string pan)
        {
            return _correctionDAO.GetUpdatedCorrSalaryDetailsCount(branchID,
                                                                        updateItems, deleteItems, name, pan);
        }

        /// <summary>
        /// Keyed by branch and employeeSerialNo only, and returns one salary record without a null
        /// check.
        /// </summary>
        public eReturnSalaryDetail GetUpdatedCorrSalaryDetail(int branchID, int employeeSerialNo)
        {
            return _correctionDAO.GetUpdatedCorrSalaryDetail(branchID, 
                                                                employeeSerialNo);
        }


        /// <summary>
        /// Keyed by branch only. The updated salary serial numbers come back as one string.
        /// </summary>
        public string GetUpdatedSalarySerialNo(int branchID)
        {
            return _correctionDAO.GetUpdatedSalarySerialNo(branchID);
        }

        /// <summary>
        /// Saves one eReturnSalaryDetail and returns the DAO's boolean as is.
        /// </summary>
        public bool SaveCorrSalaryDetail(eReturnSalaryDetail salaryDetail)
        {
            return _correctionDAO.SaveCorrSalaryDetail(salaryDetail);
        }


        /// <summary>
        /// correctionStatus is short here. int callers must cast before calling.
        /// </summary>
        public bool RemoveSalaryCorrUpdatedDetail(int branchID, int employeeSerialNo,
                                                                    short correctionStatus)
        {
            return _correctionDAO.RemoveSalaryCorrUpdatedDetail(branchID,
                                                                    employeeSerialNo, correctionStatus);
        }
             

       #region For 24 C Export to BackUp and Import from BackUp

        
        /// <summary>
        /// Branch and financialYear only, with no form or quarter, and it returns salary records
        /// for export.
        /// </summary>
        public List<eReturnSalaryDetail> GetC4SalaryDetails(int branchID, int financialYear)
        {
            return _correctionDAO.GetC4SalaryDetails(branchID, financialYear);
        }


        /// <summary>
        /// Same branch and year keys as GetC4SalaryDetails, calling a separate DAO member.
        /// </summary>
        public List<eReturnSalaryDetail> GetC5SalaryDetails(int branchID, int financialYear)
        {
            return _correctionDAO.GetC5SalaryDetails(branchID, financialYear);
        }

        
        /// <summary>
        /// Keyed by branch and finYear, and returns the DAO's boolean unchanged.
        /// </summary>
        public bool CreateAllSalaryDetail(int branchID,int finYear)
        {
            return _correctionDAO.CreateAllSalaryDetail(branchID, finYear);
        }

        #endregion


       
        /// <summary>
        /// Returns one CorrectionSummary, while the other statement reads below return lists.
        /// </summary>
        public CorrectionSummary GetC1YStatement(int branchID, short formID, short quarter)
        {
            return _correctionDAO.GetC1YStatement(branchID, formID, quarter);
        }


        /// <summary>
        /// Short-typed keys. It returns a list of summaries straight from the DAO.
        /// </summary>
        public List<CorrectionSummary> GetC2Statement(int branchID, short formID, short quarter)
        {
            return _correctionDAO.GetC2Statement(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Same shape as GetC2Statement, calling the DAO's C3 member.
        /// </summary>
        public List<CorrectionSummary> GetC3Statement(int branchID, short formID, short quarter)
        {
            return _correctionDAO.GetC3Statement(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Same shape as GetC2Statement, calling the DAO's C9 member.
        /// </summary>
        public List<CorrectionSummary> GetC9Statement(int branchID, short formID, short quarter)
        {
            return _correctionDAO.GetC9Statement(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Keyed by branch only, with no form or quarter, unlike the other statement reads.
        /// </summary>
        public List<CorrectionSummary> GetC4Statement(int branchID)
        {
            return _correctionDAO.GetC4Statement(branchID);
        }

       
        /// <summary>
        /// Same short-typed keys as the other list statement reads, calling the DAO's C5 member.
        /// </summary>
        public List<CorrectionSummary> GetC5Statement(int branchID, short formID, short quarter)
        {
            return _correctionDAO.GetC5Statement(branchID, formID, quarter);
        }

       
        /// <summary>
        /// correctionType is a string passed untouched, and the DAO's integer percentage is
        /// returned as is. The facade does not clamp it to 0 to 100.
        /// </summary>
        public int GetCorrDeductionValidPanPercentage(int branchID, short formID, short quarter, string correctionType,
                                                                    int financialYear)
        {
            return _correctionDAO.GetCorrDeductionValidPanPercentage(branchID, formID, 
                                                                    quarter, correctionType,financialYear);
        }
      

        /// <summary>
        /// Returns the DAO's boolean unchanged for one branch, form and quarter.
        /// </summary>
        public bool CheckForCorrectionStatements(int branchID, int formID, int quarter)
        {
            return _correctionDAO.CheckForCorrectionStatements(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Short formID and quarter plus financialYear. The acknowledgement object comes back
        /// without a null check.
        /// </summary>
        public Acknowledgement GetAcknowledgementNoForCorr(int branchID, short formID, short quarter, int financialYear)
        {
            return _correctionDAO.GetAcknowledgementNoForCorr(branchID, formID, quarter,financialYear);
        }

       
        /// <summary>
        /// Saves one Acknowledgement and returns the DAO's boolean.
        /// </summary>
        public bool SaveAcknowlegement(Acknowledgement acknowledgement)
        {
            return _correctionDAO.SaveAcknowlegement(acknowledgement);
        }

      
        /// <summary>
        /// reviseNumber and financialYear select one AcknowledgementDetails. Both ints are
        /// forwarded unchecked.
        /// </summary>
        public AcknowledgementDetails GetAcknowledgementReviseNumber(int branchID, short formID,
                                                                                short quarter, int reviseNumber, int financialYear)
        {
            return _correctionDAO.GetAcknowledgementReviseNumber(branchID, formID, quarter,
                                                                reviseNumber, financialYear);
        }

        
        /// <summary>
        /// int-typed keys here, unlike GetAcknowledgementReviseNumber's shorts. It returns every
        /// revision entry the DAO finds.
        /// </summary>
        public List<AcknowledgementDetails> GetReviseAcknowlegementNumber(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetReviseAcknowlegementNumber(branchID, formID, quarter);
        }

        
        /// <summary>
        /// Short-typed keys. It returns the CorrectionDetails object as the DAO gives it.
        /// </summary>
        public CorrectionDetails GetCorrectionDetails(int branchID, short formID, short quarter)
        {
            return _correctionDAO.GetCorrectionDetails(branchID, formID, quarter);
        }

      
        /// <summary>
        /// Returns the DAO's integer for the insert unchanged. Compare UpdateCorrectionDetails,
        /// which returns a bool.
        /// </summary>
        public int SaveCorrectionDetails(CorrectionDetails correctionDetails)
        {
            return _correctionDAO.SaveCorrectionDetails(correctionDetails);
        }

        
        /// <summary>
        /// Update counterpart of SaveCorrectionDetails, returning the DAO's boolean.
        /// </summary>
        public bool UpdateCorrectionDetails(CorrectionDetails correctionDetails)
        {
            return _correctionDAO.UpdateCorrectionDetails(correctionDetails);
        }

       
        /// <summary>
        /// Returns nothing, so only an exception signals failure. Short-typed keys require casts
        /// from int callers.
        /// </summary>
        public void ClearAndStartAgain(int branchID, short formID, short quarter)
        {
            _correctionDAO.ClearAndStartAgain(branchID, formID, quarter);
        }
     
        /// <summary>
        /// Returns the tax sections the DAO lists for this branch, form and quarter.
        /// </summary>
        public List<TaxSections> GetCorrTaxSections(int branchID, short formID, short quarter)
        {
            return _correctionDAO.GetCorrTaxSections(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Returns the DAO's integer unchanged. The facade adds no interpretation of what the
        /// number means.
        /// </summary>
        public int CheckChallanAmount(int branchID, int formID, int quarter)
        {
            return _correctionDAO.CheckChallanAmount(branchID, formID, quarter);
        }

      
        /// <summary>
        /// Returns the DAO's boolean for the record update as is.
        /// </summary>
        public bool UpdateCorrectionRecords(int branchID, int formID, int quarter)
        {
            return _correctionDAO.UpdateCorrectionRecords(branchID, formID, quarter);
        }

        #region 27A
        
        /// <summary>
        /// Form 27A details come back as an untyped DataTable straight from the DAO.
        /// </summary>
        public System.Data.DataTable GetForm27ADetails(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetForm27ADetails(branchID, formID, quarter);
        }
        #endregion

        #region funcs coming into picture after correction update

       
        /// <summary>
        /// Saves one Form27A object and returns the DAO's integer unchanged.
        /// </summary>
        public int UpdateForm27ADetail(Form27A form27ADetail)
        {
            return _correctionDAO.UpdateForm27ADetail(form27ADetail);
        }
   
        /// <summary>
        /// Void call, so the caller learns of failure only by exception. It takes the usual three
        /// keys.
        /// </summary>
        public void UpddbSequenceDeductionEreturnId(int branchID, int formID, int quarter)
        {
            _correctionDAO.UpddbSequenceDeductionEreturnId(branchID, formID, quarter);
        }
   
        /// <summary>
        /// Void like UpddbSequenceDeductionEreturnId. Nothing is returned to show how many rows
        /// changed.
        /// </summary>
        public void UpddbRemovingJunkChallans(int branchID, int formID, int quarter)
        {
            _correctionDAO.UpddbRemovingJunkChallans(branchID, formID, quarter);
        }

       
        /// <summary>
        /// deductorName is forwarded without trimming or a length check, and no result comes back.
        /// </summary>
        public void SetCorrDeductorName(int branchID, int formID, int quarter, string deductorName)
        {
            _correctionDAO.SetCorrDeductorName(branchID, formID, quarter, deductorName);
        }

      
        /// <summary>
        /// List&lt;int&gt; form of the updated deduction serials. GetUpdatedDeductionSlNos returns
        /// the same kind of data as one string.
        /// </summary>
        public List<int> GetUpdatedDeductionSlNosList(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetUpdatedDeductionSlNosList(branchID, formID, quarter);
        }

       
        /// <summary>
        /// Void, with the usual three keys. Any resequencing happens entirely in the DAO.
        /// </summary>
        public void SerialNumberResequencingInMaster(int branchID, int formID, int quarter)
        {
            _correctionDAO.SerialNumberResequencingInMaster(branchID, formID, quarter);
        }

        
        /// <summary>
        /// Keyed by branch and defaultPANList only, with no form or quarter, and it returns
        /// nothing.
        /// </summary>
        public void CorrUpdateTOTALTDS(int branchID, string defaultPANList)
        {
            _correctionDAO.CorrUpdateTOTALTDS(branchID, defaultPANList);
        }



      
        /// <summary>
        /// updateItems and an int correctionStatus are forwarded unchanged, and the export object
        /// comes back as the DAO built it.
        /// </summary>
        public ImportExportForm26 ExportForm26(int branchID, int formID, int quarter, 
                                                                string updateItems, int correctionStatus)
        {
            return _correctionDAO.ExportForm26(branchID, formID, quarter, 
                                                                updateItems, correctionStatus);
        }
        #endregion

        #region Correction of 24Q and 26Q

       
        /// <summary>
        /// The signature takes quarter before formID, but the call below passes them as formID,
        /// quarter. Callers must follow this method's own order, not the DAO's.
        /// </summary>
        public List<DeductionForm24> GetBulkCorrExportDetails24_Correction(
                                        int branchID,
                                        int quarter,
                                        int formID,
                                        string updateItems,
                                        int correctionStatus)
        {
            // Arguments are sent in the order branchID, formID, quarter, which differs from the
            // declared order above.
            return _correctionDAO.GetBulkCorrExportDetails24_Correction(branchID,
                                                                            formID,
                                                                            quarter,
                                                                            updateItems,
                                                                            correctionStatus);
        }

        
        /// <summary>
        /// Like the 24 version, it declares quarter before formID but forwards formID first.
        /// </summary>
        public List<DeductionForm27> GetBulkCorrExportDetails27_Correction(
                                                            int branchID,
                                                            int quarter,
                                                            int formID,
                                                            string updateItems,
                                                            int correctionStatus)
        {
            // Sends branchID, formID, quarter to the DAO, so the declared quarter-then-formID
            // order is not carried into this call.
            return _correctionDAO.GetBulkCorrExportDetails27_Correction(branchID,
                                                                            formID,
                                                                            quarter,
                                                                            updateItems,
                                                                            correctionStatus);
        }

      
        /// <summary>
        /// Declared order is branchID, formID, quarter and is forwarded in that same order, unlike
        /// the bulk export list methods.
        /// </summary>
        public ImportExportForm24 ExportForm24_Correction(int branchID, int formID,
                                                                int quarter, string updateItems,
                                                                int correctionStatus)
        {
            return _correctionDAO.ExportForm24_Correction(branchID, formID,
                                                            quarter, updateItems,correctionStatus);
        }

       
        /// <summary>
        /// Same argument order and types as ExportForm24_Correction, calling the DAO's Form 27
        /// member.
        /// </summary>
        public ImportExportForm27 ExportForm27_Correction(int branchID, int formID,
                                                                int quarter, string updateItems,
                                                                int correctionStatus)
        {
            return _correctionDAO.ExportForm27_Correction(branchID, formID,
                                                                quarter, updateItems, correctionStatus);
        }
        #endregion


        /// <summary>
        /// blnUpdate, startRow and lastRow are forwarded as given. This read bounds its rows with a
        /// last row rather than a page size.
        /// </summary>
        public System.Data.DataTable GetCorrDeductionsDetailsForGrid
                (int branchID, int formID, int quarter, bool blnUpdate, int startRow, int lastRow)
        {
            return _correctionDAO.GetCorrDeductionsDetailsForGrid(branchID, formID,
                                                quarter, blnUpdate, startRow, lastRow);
        }

       
        /// <summary>
        /// Returns a DataTable for lookups, with the usual three keys.
        /// </summary>
        public System.Data.DataTable GetCorrChallanDetailsForLookUp(int branchID,
                                                                        int formID, int quarter)
        {
            return _correctionDAO.GetCorrChallanDetailsForLookUp(branchID,
                                                                    formID, quarter);
        }

        
        /// <summary>
        /// IsNonEmployee and AllEmployee are adjacent bools. Swapping them compiles, so keep this
        /// order. The PAN string goes through unsplit.
        /// </summary>
        public System.Data.DataTable GetCorrDeductee_For_Deduction
                                (int branchID,int formID,int quarter,bool IsNonEmployee,bool AllEmployee,
                                                                string pancommaseperated)
        {
            return _correctionDAO.GetCorrDeductee_For_Deduction(branchID,
                                formID, quarter, IsNonEmployee, AllEmployee, pancommaseperated);
        }

       
        /// <summary>
        /// correctionStatus and a single serial-number string are forwarded unchanged, and a
        /// DataTable comes back.
        /// </summary>
        public System.Data.DataTable GetDeductioneReturnID(int branchID, int formID, int quarter,
                                                                int correctionStatus, string deductionserialnoseperated)
        {
            return _correctionDAO.GetDeductioneReturnID(branchID,
                                formID, quarter, correctionStatus, deductionserialnoseperated);
        }

       
        /// <summary>
        /// Same argument shape as GetDeductioneReturnID, including the parameter name
        /// deductionserialnoseperated, but it calls the DAO's challan member.
        /// </summary>
        public System.Data.DataTable GetChallaneReturnID(int branchID, int formID, int quarter, 
                                                            int correctionStatus, string deductionserialnoseperated)
        {
            return _correctionDAO.GetChallaneReturnID(branchID,
                                formID, quarter, correctionStatus, deductionserialnoseperated);
        }

      
        /// <summary>
        /// Takes only a country name, with no branch key, and returns the DAO's integer as is.
        /// </summary>
        public int Get_Country_Code(string Country_Name)
        {
            return _correctionDAO.Get_Country_Code(Country_Name);
        }

      
        /// <summary>
        /// Parameters use the branchId, formId spelling but map to the usual three keys, and a
        /// DataTable comes back.
        /// </summary>
        public System.Data.DataTable GetCorrDedFor15G15HCertNo(int branchId, int formId, int quarter)
        {
            return _correctionDAO.GetCorrDedFor15G15HCertNo(branchId, formId, quarter);
        }

        
        /// <summary>
        /// DataTable form of the non-employee autocomplete. prefixText and count are forwarded
        /// untouched.
        /// </summary>
        public System.Data.DataTable GetCorrNonEmployees_Simple(int branchID, int formID,
                                                                int quarter, string prefixText, int count)
        {
            return _correctionDAO.GetCorrNonEmployees_Simple(branchID, formID,
                                                                quarter, prefixText, count);
        }

      
        /// <summary>
        /// Declares quarter before formID but forwards formID first, like the other bulk export
        /// list methods with this shape.
        /// </summary>
        public List<DeductionForm26> GetBulkCorrExportDetails(int branchID,
                                                                        int quarter,
                                                                        int formID, string updateItems,
                                                                        int correctionStatus)
        {
            // Sends branchID, formID, quarter, then updateItems and correctionStatus, in that
            // order.
            return _correctionDAO.GetBulkCorrExportDetails(branchID, formID, quarter,
                                                                    updateItems, correctionStatus);
        }

       
        /// <summary>
        /// Declared in the order branchID, formID, quarter and forwarded the same way. It takes no
        /// correctionStatus.
        /// </summary>
        public List<DeductionForm24> GetBulkForm24CorrExportDetails(int branchID, int formID,
                                                                      int quarter, string updateItems)
        {
            return _correctionDAO.GetBulkForm24CorrExportDetails(branchID, formID,
                                                                        quarter, updateItems);
        }

        
        /// <summary>
        /// Export object built by the DAO from updateItems. It has no correctionStatus argument,
        /// unlike ExportForm24_Correction.
        /// </summary>
        public ImportExportForm24 ExportForm24(int branchID, int formID, int quarter, 
                                                                    string updateItems)
        {
            return _correctionDAO.ExportForm24(branchID, formID, quarter, updateItems);
        }

      
        /// <summary>
        /// The caller's import object and the shouldLink flag go to the DAO as is, and its boolean
        /// comes back unchanged.
        /// </summary>
        public bool CorrImportExcel(ImportExportForm26 importExcelList, bool shouldLink)
        {
            return _correctionDAO.CorrImportExcel(importExcelList, shouldLink);
        }


        /// <summary>
        /// Keyed by branch and an updateItems string only, and returns a DataTable.
        /// </summary>
        public System.Data.DataTable GetSalaryCorrBulkExport(int branchId, string updateItems)
        {
            return _correctionDAO.GetSalaryCorrBulkExport(branchId, updateItems);
        }


        /// <summary>
        /// existingSerialNos is one string, so several serials can be passed at once. The facade
        /// does not split it.
        /// </summary>
        public bool DeleteExistingCorrsalaryDetail(int branchID, string existingSerialNos)
        {
            return _correctionDAO.DeleteExistingCorrsalaryDetail(branchID, existingSerialNos);
        }

        
        /// <summary>
        /// Two string filters, ExistingSlNo and DeducteIds, are forwarded unchanged and in this
        /// order.
        /// </summary>
        public System.Data.DataTable GetcorrSalaryDetail
                    (int branchID, string ExistingSlNo, string DeducteIds)
        {
            return _correctionDAO.GetcorrSalaryDetail(branchID, ExistingSlNo,
                                                                            DeducteIds);
        }

     
        /// <summary>
        /// Keyed by branch only. It returns the DAO's integer without adjusting it.
        /// </summary>
        public int GetMaxCorrDeducteeSlno(int branchID)
        {
            return _correctionDAO.GetMaxCorrDeducteeSlno(branchID);
        }

        /// <summary>
        /// Same argument shape as GetCorrDeducteeDetail but calls a separate DAO member. The two
        /// adjacent bools must keep their order.
        /// </summary>
        public System.Data.DataTable GetNewCorrDeducteeDetail(int branchID, int formID,
                                                                 int quarter, bool IsNonemployee,
                                                                 bool IsTrue, string allPan)
        {
            return _correctionDAO.GetNewCorrDeducteeDetail(branchID, formID, quarter, IsNonemployee, IsTrue, allPan);
        }


        /// <summary>
        /// SerialNo_From is forwarded as an int with no bounds check, and a DataTable comes back.
        /// </summary>
        public System.Data.DataTable GetExistingCorrEmpDedSerNos(int branchID, int formID,
                                                                 int quarter, int SerialNo_From)
        {
            return _correctionDAO.GetExistingCorrEmpDedSerNos(branchID, formID, quarter, SerialNo_From);
        }


        /// <summary>
        /// Returns the DAO's challan list for one branch, form and quarter with no further
        /// filtering.
        /// </summary>
        public List<eReturnChallan> GetCorrChallanSlNos(int branchID, int formID, int quarter)
        {
            return _correctionDAO.GetCorrChallanSlNos(branchID, formID, quarter);
        }
        #endregion
    }
}
