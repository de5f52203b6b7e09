/*
 * Gives callers one entry point for deductor records, deductor-type and ministry lookups, TAN
 * checks, data-audit entries and grievance records. Each method passes its arguments unchanged to
 * a DeductorDAO and returns that DAO's result with no further processing. The DAO is taken from
 * DataAccess when the facade is created, and it is the only state the class holds. The
 * DataObjectMethod attributes only tell design-time data-source tools which methods are select,
 * insert or delete operations.
 */
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using System.ComponentModel;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Marks the class as a data component, so design-time tools such as ObjectDataSource offer it
    /// for binding.
    /// </summary>
    [DataObject(true)]
    public class DeductorFacade
    {
        DataLayer.DataObjects.DeductorDAO _deductorDAO = DataLayer.DataObjects.DataAccess.DeductorDAO;

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Deductor GetDeductorDetail(int branchID, int formID, Quarter quarter)
        {
            return _deductorDAO.GetDeductorDetail(branchID, formID, quarter);           
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deductor> GetDeductorsDetail(int branchID, int quarter)
        {
            return _deductorDAO.GetDeductorsDetail(branchID, quarter);
        }

        /// <summary>
        /// IsOverWrite and the quarters string go to the DAO exactly as given; the quarters string
        /// is not parsed or checked here.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveDeductor(Deductor deductor, bool IsOverWrite, string quarters)
        {
            return _deductorDAO.SaveDeductor(deductor, IsOverWrite, quarters);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteDeductor(Deductor deductor)
        {
            return _deductorDAO.DeleteDeductor(deductor);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<DeductorType> GetDeductorType()
        {
            return _deductorDAO.GetDeductorType();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Ministry> GetMinistry()
        {
            return _deductorDAO.GetMinistry();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Ministry> GetMainMinistry()
        {
            return _deductorDAO.GetMainMinistry();
        }
        /// <summary>
        /// The two GetDeductorCount overloads differ only by the quarter argument; supplying it
        /// picks the quarter-scoped count.
        /// </summary>
        public int GetDeductorCount(int branchID, int quarter, bool isZoRoConcept)
        {
            return _deductorDAO.GetDeductorCount(branchID,quarter, isZoRoConcept);
        }

        public int GetDeductorCount(int branchID,bool isZoRoConcept)
        {
            return _deductorDAO.GetDeductorCount(branchID, isZoRoConcept);
        }

        /// <summary>
        /// The second argument's type picks the overload: a bool calls this isZoRoConcept version
        /// and an int calls the quarter version below. Because C# has no implicit int-to-bool
        /// conversion, passing 0 or 1 where a flag was meant calls the quarter overload.
        /// </summary>
        public string GetDeductorTAN(int branchID, bool isZoRoConcept)
        {
            return _deductorDAO.GetDeductorTAN(branchID, isZoRoConcept);
        }

        public string GetDeductorTAN(int branchID, int quarter)
        {
            return _deductorDAO.GetDeductorTAN(branchID, quarter);
        }

        public int GetDeductorState(int branchID)
        {
            return _deductorDAO.GetDeductorState(branchID);
        }

        public List<Deductor> GetDeductorDetails()
        {
            return _deductorDAO.GetDeductorDetails();
        }

        public string CheckDuplicateOfTAN(string TAN, int branchID)
        {
            return _deductorDAO.CheckDuplicateOfTAN(TAN, branchID);
        }

        public DataTable GetDeductorContactDetails()
        {
            return _deductorDAO.GetDeductorContactDetails();
        }

        public bool IsTANAlreadyExists(string TAN, int branchID)
        {
            return _deductorDAO.IsTANAlreadyExists(TAN, branchID);
        }

        public DataTable GetDeductorInformation(string SearchType, string SearchText)
        {
            return _deductorDAO.GetDeductorInformation(SearchType, SearchText);
        }

        public void SaveDataAudit(string type, int userID, string description, int branchID)
        {
        _deductorDAO.SaveDataAudit(type, userID, description, branchID);
        }

        /// <summary>
        /// The date range arrives as strings and is not parsed here, so this layer does not check
        /// its format.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetDataAuditDetails(string dataaudittype, string fromDate, string toDate)
        {

            return _deductorDAO.GetDataAuditDetails(dataaudittype, fromDate, toDate);
        }

        public DataTable GetDeductorTANForCSI()
        {
            return _deductorDAO.GetDeductorTANForCSI();
        }

        
        public void UpdateDeductorFY(int deductorID, int finYear)
        {
            _deductorDAO.UpdateDeductorFY(deductorID, finYear);
        }

        /// <summary>
        /// newConstring goes to the DAO along with the grievance record; this facade neither
        /// inspects nor stores it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveGrievanceAddresal(GrievanceAddressal GrievanceAddresal, string newConstring)
        {
            return _deductorDAO.SaveGrievanceAddresal(GrievanceAddresal, newConstring);
        }
    }
}
