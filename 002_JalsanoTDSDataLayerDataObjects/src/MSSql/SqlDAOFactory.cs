/*
 * Supplies the SQL Server implementation of every data-access object that the abstract DAOFactory
 * declares. Each override is a read-only property whose getter builds a fresh Sql-, SQL- or
 * SQLF-prefixed object and returns it typed as the matching abstract DAO, so callers working
 * through a DAOFactory reference never see the concrete class. No fields are kept, so the factory
 * carries no state between calls and no call order is required. Adding a new DAO means adding the
 * abstract member to DAOFactory and a matching override here, or this class stops compiling.
 */
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Because the class holds no fields, any two instances behave identically, and reading one
    /// property never affects what another property returns.
    /// </summary>
    public class SqlDAOFactory : DAOFactory
    {
        #region Overrides of DAOFactory

        /// <summary>
        /// Each read of a property runs the getter again, so reading DeductorDAO twice yields two
        /// separate SqlDeductor objects; a caller that needs one object across several calls must
        /// keep its own reference.
        /// </summary>
        public override DeductorDAO DeductorDAO
        {
            get { return new SqlDeductor(); }
        }

        public override CompanyDAO CompanyDAO
        {
            get { return new SqlCompany(); }
        }

        public override Form26QAADAO Form26QAADAO
        {
            get { return new SqlForm26QAA(); }
        }

        public override CompanyBranchDAO CompanyBranchDAO
        {
            get { return new SqlCompanyBranch(); }
        }

        public override UserDAO UserDAO
        {
            get { return new SqlUser(); }
        }

        public override EmployeeDAO EmployeeDAO
        {
            get { return new SqlEmployee(); }
        }

        public override NonEmployeeDAO NonEmployeeDAO
        {
            get { return new SqlNonEmployee(); }
        }

        public override StateDAO StateDAO
        {
            get { return new SqlState(); }
        }

        public override BankDAO BankDAO
        {
            get { return new SqlBank(); }
        }

        /// <summary>
        /// The concrete type uses the upper-case SQL prefix while the declared type is
        /// DeductionDAO, so callers only ever reference DeductionDAO and the prefix does not reach
        /// them.
        /// </summary>
        public override DeductionDAO DeductionDAO
        {
            get { return new SQLDeduction(); }
        }
        
        public override ChallanDAO ChallanDAO
        {
            get { return new SqlChallan(); }
        }

        public override ChallanDeductionLinkDAO ChallanDeductionLinkDAO
        {
            get { return new SqlChallanDeductionLink(); }
        }

        public override SalaryDetailsDAO SalaryDetailsDAO
        {
            get { return new SqlSalaryDetails(); }
        }

        public override EReturnDAO EReturnDAO
        {
            get { return new SqlEReturn(); }
        }

        public override Form16ADAO Form16ADAO
        {
            get { return new SqlForm16A(); }
        }

        public override AcknowledgementDAO AcknowledgementDAO
        {
            get { return new SqlAcknowledgement(); }
        }

        /// <summary>
        /// Import/export, MIS reporting and common lookups each get their own object per access,
        /// like the entity DAOs above, so no connection or cache is shared between them by this
        /// factory.
        /// </summary>
        public override ImportExportDAO ImportExportDAO
        {
            get { return new SqlImportExport(); }
        }

        public override MISReportDAO MISReportDAO
        {
            get { return new SqlMISReport(); }
        }

        public override CommonDAO CommonDAO
        {
            get { return new SqlCommon(); }
        }

        public override Form16DAO Form16DAO
        {
            get { return new SqlForm16(); }
        }

        public override UserLogDAO UserLogDAO
        {
            get { return new SqlUserLog(); }
        }

        public override BulkDeleteDAO BulkDeleteDAO
        {
            get { return new SqlBulkDelete(); }
        }

        public override DefaultSettingsDAO DefaultSettingsDAO
        {
            get { return new SqlDefaultSettings(); }
        }

        public override CorrectionDAO CorrectionDAO
        {
            get { return new SqlCorrection(); }
        }
       
        public override FinalUpdateDAO FinalUpdateDAO
        {
            get { return new SqlFinalUpdate(); }
        }

        public override TextImportDAO TextImportDAO
        {
            get { return new SqlTextImport(); }
        }

        /// <summary>
        /// The general FVU import and the 24G FVU import below are separate overrides with separate
        /// concrete classes, so a change to one handler does not reach the other.
        /// </summary>
        public override ImportFVUDAO ImportFVUDAO
        {
            get { return new SqlImporFVU(); }
        }

        public override ImportFVU24GDAO ImportFVU24GDAO
        {
            get { return new SqlImportFVU24G(); }
        }

        public override TaxSectionDAO TaxSectionDAO
        {
            get { return new SqlTaxSection(); }
        }

        public override CITTDSAddressDAO CITTDSAddressDAO
        {
            get { return new SqlCITTDSAddress(); }
        }

        public override PDFSigningDAO PDFSigningDAO
        {
            get { return new SqlPDFSigning(); }
        }

        public override PDFSettingsDAO PDFSettingsDAO
        {
            get { return new SqlPDFSettings(); }
        }

        /// <summary>
        /// Every F-numbered import handler in this class is a separate override; the LORVIBEX one
        /// is the only one here whose concrete class name shares no stem with its property.
        /// </summary>
        public override LORVIBEXImportDAO LORVIBEXImportDAO
        {
            // The LORVIBEX and F003, F004, F005, F007 and F011 import handlers use the SQL prefix,
            // while F006 uses Sql. Keep each class name exactly as written here.
            get { return new SQLNICBImport(); }
        }

        public override F003_ImportDAO F003_ImportDAO
        {
            get { return new SQLF003_Import(); }
        }

        public override F004_ImportDAO F004_ImportDAO
        {
            get { return new SQLF004_Import(); }
        }

        public override F005_ImportDAO F005_ImportDAO
        {
            get { return new SQLF005_Import(); }
        }

        public override OLTASChallanDAO OLTASChallanDAO
        {
            get { return new SqlOLTASChallan(); }
        }
        /// <summary>
        /// The return-status, TDS-data and DQR objects follow the same pattern: one new object per
        /// property read, handed back through the abstract type.
        /// </summary>
        public override ReturnStatusDAO ReturnStatusDAO
        {
            get { return new SqlReturnStatus(); }
        }

        public override TdsDataDAO TdsDataDAO
        {
            get { return new SqlTdsData(); }
        }

        public override DQRDAO DQRDAO
        {
            get { return new SqlDQR(); }
        }

        public override F006_ImportDAO F006_ImportDAO
        {
            get { return new SqlF006_Import(); }
        }

        public override DataTransferDAO DataTransferDAO
        {
            get { return new SqlDataTransfer(); }
        }

        public override DefaultDAO DefaultDAO
        {
            get { return new SqlDefault(); }
        }

        /// <summary>
        /// The property is named UserRoleDAO while its type is UserRolesDAO; an override must use
        /// the base member's exact name, so the property cannot be renamed here without also
        /// changing DAOFactory.
        /// </summary>
        public override UserRolesDAO UserRoleDAO
        {
            get { return new SqlUserRoles(); }
        }

        public override F007_ImportDAO F007_ImportDAO
        {
            get { return new SQLF007_Import(); }
        }

        public override TDSRateDAO TDSRateDAO
        {
            get { return new SqlTDSRate(); }
        }

        public override Form24GDAO Form24GDAO
        {
            get { return new SqlForm24G(); }
        }

        /// <summary>
        /// The 24G e-return, acknowledgement and correction objects each have their own override
        /// instead of sharing the general EReturnDAO, AcknowledgementDAO and CorrectionDAO objects.
        /// </summary>
        public override EReturnF24GDAO EReturnF24GDAO
        {
            get { return new SqlEretunF24G(); }
        }

        public override AcknowledgementDAOF24G AcknowledgementDAOF24G
        {
            get { return new SqlAcknowledgementF24G(); }
        }
        public override AuditDAO AuditDAO
        {
            get { return new SqlAudit(); }
        }

        /// <summary>
        /// This property name starts with a lower-case letter, as does purchaseOrderDAO below; C#
        /// matches override names case-sensitively, so the spelling must match DAOFactory exactly.
        /// </summary>
        public override CorrectionF24GDAO correctionF24GDAO
        {
            get { return new SqlCorrectionF24G(); }
        }

        public override PurchaseOrderDAO purchaseOrderDAO
        {
            get { return new SqlPurchaseOrder(); }
        }

        public override TaxComputationDAO TaxComputationDAO
        {
            get { return new SqlTaxComputation(); }
        }

        public override CountryCodeDAO CountryCodeDAO
        {
            get { return new SqlCountryCode(); }
        }

        public override EreturnHistoryDAO EreturnHistoryDAO
        {
            get { return new SqlEreturnHistory(); }
        }

        public override F011_ImportDAO F011_ImportDAO
        {
            get { return new SQLF011_Import(); }
        }

        public override AssignBranchDAO AssignBranchDAO
        {
            get { return new SqlAssignBranch(); }
        }

        public override ReversalRequestDAO ReversalRequestDAO
        {
            get { return new SqlReversalRequest(); }
        }

        /// <summary>
        /// Customer data, customer tax payments and the direct and indirect tax objects are
        /// separate overrides, so each caller gets an object limited to its own area.
        /// </summary>
        public override CustomerDAO CustomerDAO
        {
            get { return new SqlCustomer(); }
        }

        public override CustomerTaxPaymentDAO CustomerTaxPaymentDAO
        {
            get { return new SqlCustomerTaxPayment(); }
        }

        public override IndirectTaxDAO IndirectTaxDAO
        {
            get { return new SqlIndirectTax(); }
        }

        public override DirectTaxDAO DirectTaxDAO
        {
            get { return new SqlDirectTax(); }
        }

        /// <summary>
        /// AssignBranchCusDAO is a separate override from AssignBranchDAO above, and each returns
        /// its own concrete class.
        /// </summary>
        public override AssignBranchCusDAO AssignBranchCusDAO
        {
            get { return new SqlAssignBranchCus(); }
        }

        public override CinUpdateDAO CinUpdateDAO
        {
            get { return new SqlCinUpdate(); }
        }

        public override AccountingHeadsDAO AccountingHeadsDAO
        {
            get { return new SqlAccountingHeads(); }
        }

        public override Form15HDAO Form15HDAO
        {
            get { return new SqlForm15H(); }
        }

        public override Form15GDAO Form15GDAO
        {
            get { return new SqlForm15G(); }
        }
        /// <summary>
        /// Form 15G and Form 15H share one import override, while their corrections use two
        /// separate overrides just below.
        /// </summary>
        public override Form15GHImportDAO Form15GHImportDAO
        {
            get { return new SqlForm15GHImport(); }
        }

        public override CorrectionF15GDAO CorrectionF15GDAO
        {
            get { return new SqlCorrectionF15G(); }
        }

        public override CorrectionF15HDAO CorrectionF15HDAO
        {
            get { return new SqlCorrectionF15H(); }
        }

        /// <summary>
        /// The email-queue object is created per read like every other property here, so queue
        /// handling done through it is not tied to any other DAO returned by this factory.
        /// </summary>
        public override EmailQueueDAO EmailQueueDAO
        {
            get { return new SqlEmailQueue(); }
        }
     
        #endregion
       
    }
}
