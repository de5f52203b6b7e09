/*
 * Exposes one static, read-only property per data-access object, so code anywhere in the program
 * reaches storage through calls such as DataAccess.CompanyDAO. Each property returns the
 * same-named or near-named member of one factory, which is built once from a provider name held in
 * a second static field. No property keeps state of its own, so what a call hands back is whatever
 * that factory member returns. The two private fields at the end must keep their current order,
 * because the factory's initializer reads the provider name.
 */
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;


namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// All state lives in the two static readonly fields. Their initializers run before the first
    /// property read at the latest. If the factory lookup throws, that first access fails with a
    /// TypeInitializationException, and the class stays unusable for the rest of the application
    /// domain.
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// Each getter below forwards to _factory with no null check or caching of its own. A null
        /// from the factory reaches the caller unchanged. Whether two reads return the same object
        /// depends only on the factory member.
        /// </summary>
        public static DeductorDAO DeductorDAO
        {
            get { return _factory.DeductorDAO; }
        }
        public static CompanyDAO CompanyDAO
        {
            get { return _factory.CompanyDAO; }
        }

        public static Form26QAADAO Form26QAADAO
        {
            get { return _factory.Form26QAADAO; }
        }

        public static CompanyBranchDAO CompanyBranchDAO
        {
            get { return _factory.CompanyBranchDAO; }
        }

        public static UserDAO UserDAO
        {
            get { return _factory.UserDAO; }
        }

        public static EmployeeDAO EmployeeDAO
        {
            get { return _factory.EmployeeDAO; }
        }

        public static NonEmployeeDAO NonEmployeeDAO
        {
            get { return _factory.NonEmployeeDAO; }
        }

        public static StateDAO StateDAO
        {
            get { return _factory.StateDAO; }
        }

        public static BankDAO BankDAO
        {
            get { return _factory.BankDAO; }
        }

        public static DeductionDAO DeductionDAO
        {
            get { return _factory.DeductionDAO; }
        }

        public static ChallanDAO ChallanDAO
        {
            get { return _factory.ChallanDAO; }
        }

        public static ChallanDeductionLinkDAO ChallanDeductionLinkDAO
        {
            get { return _factory.ChallanDeductionLinkDAO; }
        }
        public static SalaryDetailsDAO SalaryDetailsDAO
        {
            get { return _factory.SalaryDetailsDAO; }
        }

        public static EReturnDAO EReturnDAO
        {
            get { return _factory.EReturnDAO; }
        }
        public static Form16ADAO Form16ADAO
        {
            get { return _factory.Form16ADAO; }
        }
        public static AcknowledgementDAO AcknowledgementDAO
        {
            get { return _factory.AcknowledgementDAO; }
        }
        public static ImportExportDAO ImportExportDAO
        {
            get { return _factory.ImportExportDAO; }
        }
        public static MISReportDAO MISReportDAO
        {
            get { return _factory.MISReportDAO; }
        }

        public static CommonDAO CommonDAO
        {
            get { return _factory.CommonDAO; }
        }

        public static Form16DAO Form16DAO
        {
            get { return _factory.Form16DAO; }
        }

        public static UserLogDAO UserLogDAO
        {
            get { return _factory.UserLogDAO; }
        }
        public static BulkDeleteDAO BulkDeleteDAO
        {
            get { return _factory.BulkDeleteDAO; }
        }
        public static DefaultSettingsDAO DefaultSettingsDAO
        {
            get { return _factory.DefaultSettingsDAO; }
        }
        public static CorrectionDAO CorrectionDAO
        {
            get { return _factory.CorrectionDAO; }
        }
        public static FinalUpdateDAO FinalUpdateDAO
        {
            get { return _factory.FinalUpdateDAO; }
        }

        public static TextImportDAO TextImportDAO
        {
            get { return _factory.TextImportDAO; }
        }
        public static LORVIBEXImportDAO LORVIBEXImportDAO
        {
            get { return _factory.LORVIBEXImportDAO; }
        }
        public static ImportFVUDAO ImportFVUDAO
        {
            get { return _factory.ImportFVUDAO; }
        }
        public static ImportFVU24GDAO ImportFVU24GDAO
        {
            get { return _factory.ImportFVU24GDAO; }
        }
        public static TaxSectionDAO TaxSectionDAO
        {
            get { return _factory.TaxSectionDAO; }
        }
        public static CITTDSAddressDAO CITTDSAddressDAO
        {
            get { return _factory.CITTDSAddressDAO; }
        }
        public static PDFSigningDAO PDFSigningDAO
        {
            get { return _factory.PDFSigningDAO; }
        }
        public static PDFSettingsDAO PDFSettingsDAO
        {
            get { return _factory.PDFSettingsDAO; }
        }
        /// <summary>
        /// The public name here is F_003ImportDAO, while the type and the factory member are
        /// F003_ImportDAO, so callers must use the property name exactly as written.
        /// </summary>
        public static F003_ImportDAO F_003ImportDAO
        {
            get { return _factory.F003_ImportDAO;}
        }
        public static F004_ImportDAO F004_ImportDAO
        {
            get { return _factory.F004_ImportDAO; }
        }
        public static F005_ImportDAO F005_ImportDAO
        {
            get { return _factory.F005_ImportDAO; }
        }
        public static OLTASChallanDAO OLTASChallanDAO
        {
            get { return _factory.OLTASChallanDAO; }
        }
        public static ReturnStatusDAO ReturnStatusDAO
        {
            get { return _factory.ReturnStatusDAO; }
        }
        public static TdsDataDAO TdsDataDAO
        {
            get { return _factory.TdsDataDAO; }
        }
        public static DQRDAO DQRDAO
        {
            get { return _factory.DQRDAO; }
        }

        public static F006_ImportDAO F006_ImportDAO
        {
            get { return _factory.F006_ImportDAO; }
        }
        public static DataTransferDAO DataTransferDAO
        {
            get { return _factory.DataTransferDAO; }
        }

        public static DefaultDAO DefaultDAO
        {
            get { return _factory.DefaultDAO; }
        }
        /// <summary>
        /// Reads the factory member UserRoleDAO, in the singular, although the property and its
        /// type are named UserRolesDAO.
        /// </summary>
        public static UserRolesDAO UserRolesDAO
        {
            get { return _factory.UserRoleDAO; }
        }
        public static F007_ImportDAO F007_ImportDAO
        {
            get { return _factory.F007_ImportDAO;}
        }
        public static TDSRateDAO TDSRateDAO
        {
            get { return _factory.TDSRateDAO; }
        }
        public static Form24GDAO Form24GDAO
        {
            get { return _factory.Form24GDAO; }
        }

        public static EReturnF24GDAO EReturnF24GDAO
        {
            get { return _factory.EReturnF24GDAO; }
        }

        /// <summary>
        /// The property name ends in a lowercase f24G, while the type and the factory member it
        /// reads end in F24G.
        /// </summary>
        public static AcknowledgementDAOF24G AcknowledgementDAOf24G
        {
            get { return _factory.AcknowledgementDAOF24G; }
        }
        public static AuditDAO AuditDAO
        {
            get { return _factory.AuditDAO; }
        }
        /// <summary>
        /// This property and purchaseOrderDAO below start with a lowercase letter, matching the
        /// factory members they forward to, so callers must use that casing.
        /// </summary>
        public static CorrectionF24GDAO correctionF24GDAO
        {
            get { return _factory.correctionF24GDAO; }
        }
        public static PurchaseOrderDAO purchaseOrderDAO
        {
            get {return _factory.purchaseOrderDAO;}
        }
        public static TaxComputationDAO TaxComputationDAO
        {
            get { return _factory.TaxComputationDAO;}
        }
        public static CountryCodeDAO CountryCodeDAO
        {
            get { return _factory.CountryCodeDAO;}
        }
        public static EreturnHistoryDAO EreturnHistoryDAO
        {
            get { return _factory.EreturnHistoryDAO; }
        }
        public static F011_ImportDAO F011_ImportDAO
        {
            get { return _factory.F011_ImportDAO; }
        }

        public static AssignBranchDAO AssignBranchDAO
        {
            get { return _factory.AssignBranchDAO; }
        }

        public static ReversalRequestDAO ReversalRequestDAO
        {
            get { return _factory.ReversalRequestDAO; }
        }

        #region Tax Commpilance Customer DAO
        /// <summary>
        /// Members in this region forward to the factory exactly like those above; the region only
        /// groups them in the source and changes nothing at run time.
        /// </summary>
        public static CustomerDAO CustomerDAO
        {
            get { return _factory.CustomerDAO; }
        }

        public static CustomerTaxPaymentDAO CustomerTaxPaymentDAO
        {
            get { return _factory.CustomerTaxPaymentDAO; }
        }

        public static IndirectTaxDAO IndirectTaxDAO
        {
            get { return _factory.IndirectTaxDAO; }
        }

        public static DirectTaxDAO DirectTaxDAO
        {
            get { return _factory.DirectTaxDAO; }
        }
        public static AssignBranchCusDAO AssignBranchCusDAO
        {
            get { return _factory.AssignBranchCusDAO; }
        }
        public static CinUpdateDAO CinUpdateDAO
        {
            get { return _factory.CinUpdateDAO; }
        }

        /// <summary>
        /// Exposed as AccountHeadsDAO but reads the factory's AccountingHeadsDAO member, so callers
        /// use the shorter name.
        /// </summary>
        public static AccountingHeadsDAO AccountHeadsDAO
        {
            get { return _factory.AccountingHeadsDAO; }
        }
        public static Form15HDAO Form15HDAO
        {
            get { return _factory.Form15HDAO; }
        }
        public static Form15GDAO Form15GDAO
        {
            get { return _factory.Form15GDAO; }
        }
        public static Form15GHImportDAO Form15GHImportDAO
        {
            get { return _factory.Form15GHImportDAO; }
        }
        public static CorrectionF15GDAO CorrectionF15GDAO
        {
            get { return _factory.CorrectionF15GDAO; }
        }
        public static CorrectionF15HDAO CorrectionF15HDAO
        {
            get { return _factory.CorrectionF15HDAO; }
        }
        public static EmailQueueDAO EmailQueueDAO
        {
            get { return _factory.EmailQueueDAO; }
        }

        #endregion
        /// <summary>
        /// This is the standard ADO.NET invariant name of the SQL Server provider and the only
        /// input to the factory lookup below. Changing it switches every property above at once to
        /// whatever factory GetDAOFactory returns for the new name.
        /// </summary>
        private static readonly string _dataProvider =
            "System.Data.SqlClient";

        /// <summary>
        /// Static field initializers run in text order, so _dataProvider above is already set when
        /// this line runs; moving this field above it would pass null to GetDAOFactory. Because the
        /// field is readonly, the factory chosen here cannot be replaced while the application
        /// domain lives.
        /// </summary>
        private static readonly DAOFactory _factory = DAOFactories.GetDAOFactory(_dataProvider);
    }
}
