/*
 * Declares an abstract factory that hands out one data-access object per area of the program, each
 * typed as its abstract DAO class, so callers do not depend on the database implementation. A
 * concrete subclass overrides every property and decides which implementation each one returns and
 * whether an instance is shared or created on each call. Callers reach the DAOs only through these
 * property names, so renaming one breaks every caller. The using directive brings in the
 * GenericDAO namespace, which holds PurchaseOrderDAO.
 */
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Adding a property here forces every concrete factory to implement it before the build
    /// succeeds, so a new DAO type must be wired into each subclass at the same time.
    /// </summary>
    public abstract class DAOFactory
    {
        public abstract DeductorDAO DeductorDAO { get; }
        public abstract CompanyDAO CompanyDAO { get; }
        public abstract Form26QAADAO Form26QAADAO { get; }
        public abstract CompanyBranchDAO CompanyBranchDAO { get; }
        public abstract UserDAO UserDAO { get; }
        /// <summary>
        /// The property is named UserRoleDAO while its type is UserRolesDAO; callers use the
        /// property name.
        /// </summary>
        public abstract UserRolesDAO UserRoleDAO { get; }
        public abstract EmployeeDAO EmployeeDAO { get; }
        public abstract NonEmployeeDAO NonEmployeeDAO { get; }
        public abstract StateDAO StateDAO { get; }
        public abstract BankDAO BankDAO { get; }
        public abstract DeductionDAO DeductionDAO { get; }
        public abstract ChallanDAO ChallanDAO { get; }
        public abstract ChallanDeductionLinkDAO ChallanDeductionLinkDAO { get; }
        public abstract SalaryDetailsDAO SalaryDetailsDAO { get; }
        public abstract EReturnDAO EReturnDAO { get; }
        public abstract Form16ADAO Form16ADAO { get; }
        public abstract AcknowledgementDAO AcknowledgementDAO { get; }
        public abstract ImportExportDAO ImportExportDAO { get; }
        public abstract MISReportDAO MISReportDAO { get; }
        public abstract CommonDAO CommonDAO { get; }
        public abstract Form16DAO Form16DAO { get; }
        public abstract UserLogDAO UserLogDAO { get; }
        public abstract BulkDeleteDAO BulkDeleteDAO { get; }
        public abstract DefaultSettingsDAO DefaultSettingsDAO { get; }
        public abstract CorrectionDAO CorrectionDAO { get; }
        public abstract FinalUpdateDAO FinalUpdateDAO { get; }
        public abstract TextImportDAO TextImportDAO { get; }
        public abstract ImportFVUDAO ImportFVUDAO { get; }
        public abstract ImportFVU24GDAO ImportFVU24GDAO { get; }
        public abstract TaxSectionDAO TaxSectionDAO { get; }
        public abstract CITTDSAddressDAO CITTDSAddressDAO { get; }
        public abstract PDFSigningDAO PDFSigningDAO { get; }
        public abstract PDFSettingsDAO PDFSettingsDAO { get; }
        public abstract LORVIBEXImportDAO LORVIBEXImportDAO { get; }
        public abstract F003_ImportDAO F003_ImportDAO { get; }
        public abstract F004_ImportDAO F004_ImportDAO { get; }
        public abstract F005_ImportDAO F005_ImportDAO { get; }
        public abstract OLTASChallanDAO OLTASChallanDAO { get; }
        public abstract ReturnStatusDAO ReturnStatusDAO { get; }
        public abstract TdsDataDAO TdsDataDAO { get; }
        public abstract DQRDAO DQRDAO { get; }
        public abstract F006_ImportDAO F006_ImportDAO { get; }
        public abstract DataTransferDAO DataTransferDAO { get; }
        public abstract DefaultDAO DefaultDAO { get; }
        public abstract F007_ImportDAO F007_ImportDAO { get; }
        public abstract TDSRateDAO TDSRateDAO { get; }
        public abstract Form24GDAO Form24GDAO { get; }
        public abstract EReturnF24GDAO EReturnF24GDAO { get; }
        public abstract AcknowledgementDAOF24G AcknowledgementDAOF24G { get; }
        public abstract AuditDAO AuditDAO { get; }
        /// <summary>
        /// Unlike most properties, correctionF24GDAO and purchaseOrderDAO begin with a lower-case
        /// letter, and callers must use these exact spellings.
        /// </summary>
        public abstract CorrectionF24GDAO correctionF24GDAO { get; }
        /// <summary>
        /// SqlPurchaseOrder derives from PurchaseOrderDAO, so it is one implementation a factory
        /// can return here.
        /// </summary>
        public abstract PurchaseOrderDAO purchaseOrderDAO { get; }
        public abstract TaxComputationDAO TaxComputationDAO { get; }
        public abstract CountryCodeDAO CountryCodeDAO { get; }
        public abstract EreturnHistoryDAO EreturnHistoryDAO { get; }
        public abstract F011_ImportDAO F011_ImportDAO { get; }
        public abstract AssignBranchDAO AssignBranchDAO { get; }
        public abstract ReversalRequestDAO ReversalRequestDAO { get; }

        public abstract CustomerDAO CustomerDAO { get; }  
        /// <summary>
        /// SQLCustomerTAXPaymnetDAO derives from CustomerTaxPaymentDAO, so it is one implementation
        /// a factory can return here; callers see only the abstract methods.
        /// </summary>
        public abstract CustomerTaxPaymentDAO CustomerTaxPaymentDAO { get; }
        public abstract IndirectTaxDAO IndirectTaxDAO { get; }
        public abstract DirectTaxDAO DirectTaxDAO { get; }
        public abstract AssignBranchCusDAO AssignBranchCusDAO { get; }
        public abstract CinUpdateDAO CinUpdateDAO { get; }
        public abstract AccountingHeadsDAO AccountingHeadsDAO { get; }
        public abstract Form15HDAO Form15HDAO { get; }
        public abstract Form15GDAO Form15GDAO { get; }
        public abstract Form15GHImportDAO Form15GHImportDAO { get; }
        public abstract CorrectionF15GDAO CorrectionF15GDAO { get; }
        public abstract CorrectionF15HDAO CorrectionF15HDAO { get; }
        public abstract EmailQueueDAO EmailQueueDAO { get; }       
    }
}
