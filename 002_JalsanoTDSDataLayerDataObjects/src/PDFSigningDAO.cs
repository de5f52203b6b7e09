/*
 * Maps database rows into the objects used for PDF certificate output: deductor headers,
 * acknowledgement records, Form 16A deduction rows and per-employee salary details with their
 * section breakdowns. An abstract data-access class declares the queries, and a concrete subclass
 * implements them. Protected helpers turn an open DbDataReader into lists by walking it forward
 * with Read and reading each column by name. The helpers share no state: each call consumes the
 * reader it is given and leaves disposing it to the caller. The salary mapper also expands flat
 * amount columns into child lists, keeping only positive amounts, and uses GetSection10Name to
 * turn a section number into a column name.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Subclasses supply the queries through the abstract methods, and the protected mappers below
    /// turn readers into lists, so any result set handed to a mapper must carry every column name
    /// that mapper reads.
    /// </summary>
    public abstract class PDFSigningDAO
    {
        /// <summary>
        /// Deductor rows for one branch; GetPdfDeductorsFromReader is the matching row mapper in
        /// this class.
        /// </summary>
        public abstract List<PDFDeductor> GetPdfDeductors(int branchID);

        /// <summary>
        /// Form 16A deduction query filtered by branch, form, quarter, date range, section, bank
        /// challan number, deductee and certificate number; GetPdfForm16AListFromReader is the
        /// mapper here that produces PDFDeduction rows.
        /// </summary>
        public abstract List<PDFDeduction> GetForm16APdfDeduction(int branchID, int formID, int quarter, DateTime fromDate, DateTime toDate,
                                                        int sectionID, string bankChallanNo, int deducteeID, string tdsCertNo);
        /// <summary>
        /// Takes the deductee identifier as a string, unlike the int deducteeID of the Form 16A
        /// query, so callers pass it in text form here.
        /// </summary>
        public abstract List<PDFDeduction> GetForm16PdfDeduction(int branchID, int financialYear, string DeducteeID);
        /// <summary>
        /// GetPdfSalaryDetailsFromReader is the mapper here that yields SalaryDetails with their
        /// Section 16, Section 10 and Chapter VI-A child lists.
        /// </summary>
        public abstract List<SalaryDetails> GetForm16PdfSalaryDetail(int branchID);
        /// <summary>
        /// formID is a short here, matching the short FormID that GetPdfAcknowledgementFromReader
        /// stores.
        /// </summary>
        public abstract List<Acknowledgement> GetPdfAcknowlegementDetails(int branchID, short formID);
        /// <summary>
        /// This and several following queries take comIDs as a single string rather than a list, so
        /// any grouping of several identifiers is carried inside that one value.
        /// </summary>
        public abstract List<Employee> GetAllPDFEmployeeDetails(int branchID, string comIDs);
        public abstract List<Deduction> GetAllPDFDeductions(string comIDs);
        public abstract List<Challan> GetAllPDFChallans(string comIDs);
        public abstract List<Allowance> GetPDFSalaryHeads(string comIDs);
        public abstract List<SalaryDetails> GetAllPDFSalaryDetails(int branchID, string comIDs);
        public abstract List<Allowance> GetPDFIncludeUS10Heads(string comIDs, int branchID);
        public abstract List<CVIA80C> Get80CPDFDetails(int branchID, string comIDs);
        public abstract List<TaxablePerquisite> GetPDFTaxablePerquisites(string comIDs);
        /// <summary>
        /// The only query here that takes no filter parameters at all.
        /// </summary>
        public abstract List<TaxablePerquisite> GetPDFTaxablePerquisitesData();

        /// <summary>
        /// Returns null, not an empty list, when the reader is null, so callers must check for
        /// null; a result set with no rows gives an empty list instead. Each Read advances the
        /// forward-only reader, so once this returns the reader is exhausted and cannot be mapped a
        /// second time.
        /// </summary>
        protected List<PDFDeductor> GetPdfDeductorsFromReader(System.Data.Common.DbDataReader reader)
        {
            // Starts as null so the null-reader case falls straight through to the return.
            List<PDFDeductor> pdfDeductors = null;

            if (reader != null)
            {
                pdfDeductors = new List<PDFDeductor>();
                // Read returns false once past the last row, which ends the loop; zero rows leave
                // the list empty.
                while (reader.Read())
                {
                    // One PDFDeductor per row, built from whatever row the reader is currently
                    // positioned on.
                    pdfDeductors.Add(GetPdfDedcutorFromReader(reader));
                }
            }
            // Either null (no reader) or a list with one entry per row read.
            return pdfDeductors;
        }

        /// <summary>
        /// Reads only the current row, so it must be called after a Read that returned true. Column
        /// names are fixed, and the SQL names differ from the property names in places:
        /// DEDUCTORNAME feeds Name, PERSONNAME feeds RPName and FATHERNAME feeds RPFatherName.
        /// </summary>
        private PDFDeductor GetPdfDedcutorFromReader(System.Data.Common.DbDataReader reader)
        {
            // QUARTER is converted to short and then cast to the Quarter enum; a number with no
            // matching member still casts, because C# enum casts do not check range.
            return new PDFDeductor
            {
                BranchID = Framework.Common.ConvertToInt(reader["BRANCHID"]),
                Quarter = (Framework.Quarter)(Framework.Common.ConvertToShort(reader["QUARTER"])),
                Name = Framework.Common.ConvertToString(reader["DEDUCTORNAME"]),
                Address1 = Framework.Common.ConvertToString(reader["ADDRESS1"]),
                Address2 = Framework.Common.ConvertToString(reader["ADDRESS2"]),
                Address3 = Framework.Common.ConvertToString(reader["ADDRESS3"]),
                Address4 = Framework.Common.ConvertToString(reader["ADDRESS4"]),
                Address5 = Framework.Common.ConvertToString(reader["ADDRESS5"]),
                StateName = Framework.Common.ConvertToString(reader["STATENAME"]),
                PinCode = Framework.Common.ConvertToString(reader["PINCODE"]),
                FinancialYear = Framework.Common.ConvertToInt(reader["FINANCIALYEAR"]),    
                TAN = Framework.Common.ConvertToString(reader["TAN"]),
                PAN = Framework.Common.ConvertToString(reader["PAN"]),
                RPName = Framework.Common.ConvertToString(reader["PERSONNAME"]),
                Designation = Framework.Common.ConvertToString(reader["DESIGNATION"]),
                RPFatherName = Framework.Common.ConvertToString(reader["FATHERNAME"]),
                EmailAddress = Framework.Common.ConvertToString(reader["EMAILADDRESS"]),
                MobileNo = Framework.Common.ConvertToString(reader["MOBILENO"]),
            };
        }

        /// <summary>
        /// Same contract as GetPdfDeductorsFromReader: a null reader gives null, and a result set
        /// with no rows gives an empty list.
        /// </summary>
        protected List<Acknowledgement> GetPdfAcknowledgementsFromReader(System.Data.Common.DbDataReader reader)
        {
            List<Acknowledgement> pdfAcknowledgement = null;

            // The null check is what separates the null return from the empty-list return.
            if (reader != null)
            {
                pdfAcknowledgement = new List<Acknowledgement>();
                while (reader.Read())
                {
                    // Each entry comes from the row the preceding Read moved to.
                    pdfAcknowledgement.Add(GetPdfAcknowledgementFromReader(reader));
                }
            }
            // Null only when no reader was given.
            return pdfAcknowledgement;
        }

        /// <summary>
        /// Reads only the current row; the reader must already be positioned by Read.
        /// </summary>
        private Acknowledgement GetPdfAcknowledgementFromReader(System.Data.Common.DbDataReader reader)
        {
            // ORGNUM and FILEDDATE land in RRNO and RRDate. FORMID and QUARTER are both kept as
            // plain short values, whereas the deductor mapper casts QUARTER to Quarter.
            return new Acknowledgement
            {
                AckID = Framework.Common.ConvertToInt(reader["ACKID"]),
                BranchID = Framework.Common.ConvertToInt(reader["BRANCHID"]),
                FormID = Framework.Common.ConvertToShort(reader["FORMID"]),
                QuarterID = Framework.Common.ConvertToShort(reader["QUARTER"]),
                RRNO = Framework.Common.ConvertToString(reader["ORGNUM"]),
                RRDate = Framework.Common.ConvertToDateTime(reader["FILEDDATE"]),
                ReceiptNo = Framework.Common.ConvertToString(reader["RECEIPTNO"]),
            };
        }

        /// <summary>
        /// Unlike the other list mappers, this one has no null check: the reader must not be null,
        /// because the first Read call dereferences it. A result set with no rows still returns an
        /// empty list, never null.
        /// </summary>
        protected List<PDFDeduction> GetPdfForm16AListFromReader(System.Data.Common.DbDataReader reader)
        {
            List<PDFDeduction> pdfForm16AList = new List<PDFDeduction>();
            // Declared outside the loop but replaced by a new object on every row, so each list
            // entry is a distinct PDFDeduction.
            PDFDeduction pdfForm16A = null;
            while (reader.Read())
            {
                // A fresh instance per row is required; reusing one would fill the list with
                // references to a single object holding only the last row's values.
                pdfForm16A = new PDFDeduction();
                pdfForm16A.DeducteeID = Framework.Common.ConvertToInt(reader["DEDUCTEEID"]);
                pdfForm16A.DeductionID = Framework.Common.ConvertToInt(reader["DEDUCTIONID"]);
                pdfForm16A.BranchID = Framework.Common.ConvertToInt(reader["BRANCHID"]);
                // QUARTER goes through ConvertToInt here, where the deductor mapper uses
                // ConvertToShort, before the same cast to Quarter.
                pdfForm16A.Quarter = (Framework.Quarter)Framework.Common.ConvertToInt(reader["QUARTER"]);
                // SALUTATION, and MODEOFPAYMENT below, are cast to enums the same way; an
                // unmatched number keeps its raw value inside the enum.
                pdfForm16A.Salutation = (Framework.Salutation)(Framework.Common.ConvertToShort(reader["SALUTATION"]));
                pdfForm16A.DeducteeName = Framework.Common.ConvertToString(reader["NAME"]);
                pdfForm16A.DeducteeDesignation = Framework.Common.ConvertToString(reader["DESIGNATION"]);
                pdfForm16A.Address1 = Framework.Common.ConvertToString(reader["ADDRESS1"]);
                pdfForm16A.Address2 = Framework.Common.ConvertToString(reader["ADDRESS2"]);
                pdfForm16A.Address3 = Framework.Common.ConvertToString(reader["ADDRESS3"]);
                pdfForm16A.Address4 = Framework.Common.ConvertToString(reader["ADDRESS4"]);
                pdfForm16A.Address5 = Framework.Common.ConvertToString(reader["ADDRESS5"]);
                pdfForm16A.StateName = Framework.Common.ConvertToString(reader["STATENAME"]);
                pdfForm16A.PinCode = Framework.Common.ConvertToString(reader["PINCODE"]);
                pdfForm16A.PAN = Framework.Common.ConvertToString(reader["PAN"]);
                pdfForm16A.ReferenceNo = Framework.Common.ConvertToString(reader["REFERENCENO"]);
                pdfForm16A.SectionName = Framework.Common.ConvertToString(reader["SECTIONNAME"]);
                pdfForm16A.ModeOfPayment = (Framework.ModeOfPayment)(Framework.Common.ConvertToInt(reader["MODEOFPAYMENT"]));

                // Money columns such as PAYMENTMADE and TOTALDEDUCTED are held as double, as in
                // the salary mapper.
                pdfForm16A.PaymentMade = Framework.Common.ConvertToDouble(reader["PAYMENTMADE"]);

                pdfForm16A.PaymentDate = Framework.Common.ConvertToDateTime(reader["PAYMENTDATE"]);
                // TOTALDEDUCTED, not a column named after the property, fills TaxDeducted.
                pdfForm16A.TaxDeducted = Framework.Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
                pdfForm16A.TaxDeductedDate = Framework.Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);

                // BSRCODE is the only source of BSRCodeOrReceiptNo in this mapper.
                pdfForm16A.BSRCodeOrReceiptNo = Framework.Common.ConvertToString(reader["BSRCODE"]);
                pdfForm16A.ChallanNumber = Framework.Common.ConvertToString(reader["CHALLANNUMBER"]);
                pdfForm16A.ChallanPaidDate = Framework.Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]);
                // PRINTCERTIFICATENO is carried as text with no conversion beyond ConvertToString.
                pdfForm16A.PrintCertificateNo = Framework.Common.ConvertToString(reader["PRINTCERTIFICATENO"]);

                // EMPLOYMENTFROM and EMPLOYMENTTO fill FromDate and ToDate, so the period on each
                // row comes from those employment columns.
                pdfForm16A.FromDate = Framework.Common.ConvertToDateTime(reader["EMPLOYMENTFROM"]);
                pdfForm16A.ToDate = Framework.Common.ConvertToDateTime(reader["EMPLOYMENTTO"]);
                // ChallanID is looked up in mixed case, unlike the upper-case names around it;
                // whether the case must match the query's column exactly depends on how the
                // provider's reader resolves names.
                pdfForm16A.ChallanID = Framework.Common.ConvertToInt(reader["ChallanID"]);

                // Added only after every field is set, so each entry is complete.
                pdfForm16AList.Add(pdfForm16A);
            }

            return pdfForm16AList;
        }

        /// <summary>
        /// Builds one SalaryDetails per row: first the flat amounts, then three child lists
        /// expanded from dedicated columns. A null reader and a result set with no rows both return
        /// an empty list, never null, unlike GetPdfDeductorsFromReader, which returns null for a
        /// null reader.
        /// </summary>
        protected List<SalaryDetails> GetPdfSalaryDetailsFromReader(System.Data.Common.DbDataReader reader)
        {
            // A scratch value reused for each optional amount column below; it is reassigned
            // before every test, so no value carries from one column to the next.
            double amount = 0;    
            List<SalaryDetails> pdfSalaryDetails = new List<SalaryDetails>();
            // Replaced by a new object on every row.
            SalaryDetails pdfSalaryDetail = null;

            if (reader != null)
            {
                while (reader.Read())
                {
                    // A new object per row keeps entries independent.
                    pdfSalaryDetail = new SalaryDetails();

                    // SalaryDetailID is read first because the Section 16 entries built below copy
                    // it.
                    pdfSalaryDetail.SalaryDetailID = Framework.Common.ConvertToInt(reader["SALARYDETAILID"]);
                    pdfSalaryDetail.BranchID = Framework.Common.ConvertToInt(reader["BRANCHID"]);
                    pdfSalaryDetail.DeducteeID = Framework.Common.ConvertToInt(reader["DEDUCTEEID"]);
                    pdfSalaryDetail.COMID = Framework.Common.ConvertToInt(reader["COMID"]);
                    pdfSalaryDetail.BasicSalary = Framework.Common.ConvertToDouble(reader["BASICSALARY"]);
                    pdfSalaryDetail.TaxableAllowance = Framework.Common.ConvertToDouble(reader["TAXABLEALLOWANCE"]);
                    // PERKACCUNFURNISHED is converted to int while the neighbouring perquisite
                    // values use double, so this one value is held as a whole number.
                    pdfSalaryDetail.PerkWhereAccIsUnfurnished = Framework.Common.ConvertToInt(reader["PERKACCUNFURNISHED"]);
                    pdfSalaryDetail.PerkFurnishedValue = Framework.Common.ConvertToDouble(reader["PERKFURNISHEDVALUE"]);
                    pdfSalaryDetail.CostOfFurniture = Framework.Common.ConvertToDouble(reader["COSTOFFURNITURE"]);
                    pdfSalaryDetail.FurnitureRentals = Framework.Common.ConvertToDouble(reader["FURNITURERENTALS"]);
                    pdfSalaryDetail.PerquisiteValueOfFurniture = Framework.Common.ConvertToDouble(reader["PERQVALUEOFFURNITURE"]);
                    pdfSalaryDetail.PerkFurnishedTotal = Framework.Common.ConvertToDouble(reader["PERKFURNISHEDTOTAL"]);
                    pdfSalaryDetail.RentPaidByEmployee = Framework.Common.ConvertToDouble(reader["RENTPAIDBYEMP"]);
                    pdfSalaryDetail.ValueOfPerquisites = Framework.Common.ConvertToDouble(reader["VALUEOFPERQUISITES"]);
                    pdfSalaryDetail.Conveyance = Framework.Common.ConvertToDouble(reader["CONVEYANCE"]);
                    pdfSalaryDetail.Remuneration = Framework.Common.ConvertToDouble(reader["REMUNERATION"]);
                    pdfSalaryDetail.TaxableLTC = Framework.Common.ConvertToDouble(reader["TAXABLELTC"]);
                    pdfSalaryDetail.OtherBenefits = Framework.Common.ConvertToDouble(reader["OTHERBENEFITS"]);
                    pdfSalaryDetail.PFInExcessOf12Perc = Framework.Common.ConvertToDouble(reader["PFINEXCESSOF12PERC"]);
                    pdfSalaryDetail.ExcessInterestCredited = Framework.Common.ConvertToDouble(reader["EXCESSINTERESTCREDITED"]);
                    pdfSalaryDetail.TotalValueOfPerquisite = Framework.Common.ConvertToDouble(reader["TOTALPERQUISITE"]);
                    pdfSalaryDetail.TaxablePerquisites = Framework.Common.ConvertToDouble(reader["TAXABLEPERQUISITES"]);
                    pdfSalaryDetail.ExemptedAllowances = Framework.Common.ConvertToDouble(reader["EXEMPTEDALLOWANCES"]);
                    pdfSalaryDetail.GrossSalary = Framework.Common.ConvertToDouble(reader["GROSSSALARY"]);
                    pdfSalaryDetail.DeductionUnderSection16 = Framework.Common.ConvertToDouble(reader["DEDUCTIONUS16"]);
                    pdfSalaryDetail.IncomeFromSalaries = Framework.Common.ConvertToDouble(reader["INCOMEFROMSALARIES"]);
                    // The only boolean column in the row.
                    pdfSalaryDetail.IsOtherIncomeDetailsOpted = Framework.Common.ConvertToBoolean(reader["ISOTHERINCOMEDETAILSOPTED"]);
                    pdfSalaryDetail.SalaryFromPrevEmployment = Framework.Common.ConvertToDouble(reader["SALARYFROMPREVEMP"]);
                    pdfSalaryDetail.IncomeFromHouseProperty = Framework.Common.ConvertToDouble(reader["INCOMEFROMHOUSEPROPERTY"]);
                    pdfSalaryDetail.IncomeFromBusiness = Framework.Common.ConvertToDouble(reader["INCOMEFROMBUSINESS"]);
                    pdfSalaryDetail.CapitalGains = Framework.Common.ConvertToDouble(reader["CAPITALGAINS"]);
                    pdfSalaryDetail.IncomeFormOtherSources = Framework.Common.ConvertToDouble(reader["INCOMEFROMOTHERSOURCES"]);
                    pdfSalaryDetail.OtherIncome = Framework.Common.ConvertToDouble(reader["OTHERINCOME"]);
                    pdfSalaryDetail.GrossTotalIncome = Framework.Common.ConvertToDouble(reader["GROSSTOTALINCOME"]);
                    pdfSalaryDetail.TotalDedUnderChapter6A = Framework.Common.ConvertToDouble(reader["TOTALDEDUNDERCHAPTERVIA"]);
                    pdfSalaryDetail.TotalTaxableIncome = Framework.Common.ConvertToDouble(reader["TOTALTAXABLEINCOME"]);
                    pdfSalaryDetail.TaxOnTotalIncome = Framework.Common.ConvertToDouble(reader["TAXONTOTALINCOME"]);
                    pdfSalaryDetail.Surcharge = Framework.Common.ConvertToDouble(reader["SURCHARGE"]);
                    pdfSalaryDetail.EducationCess = Framework.Common.ConvertToDouble(reader["EDUCATIONCESS"]);
                    pdfSalaryDetail.TotalITPayable = Framework.Common.ConvertToDouble(reader["TOTALINCOMETAXPAYABLE"]);
                    pdfSalaryDetail.ReliefUnderSection89 = Framework.Common.ConvertToDouble(reader["RELIEFUS89"]);
                    pdfSalaryDetail.NetTaxPayable = Framework.Common.ConvertToDouble(reader["NETTAXPAYABLE"]);
                    pdfSalaryDetail.IncomeTaxDeducted = Framework.Common.ConvertToDouble(reader["TDSITDEDUCTED"]);
                    pdfSalaryDetail.SurchargeDeducted = Framework.Common.ConvertToDouble(reader["TDSSURCHARGEDEDUCTED"]);
                    pdfSalaryDetail.EducationCessDeducted = Framework.Common.ConvertToDouble(reader["EDUCESSDEDUCTED"]);
                    pdfSalaryDetail.PrevEmpIncomeTax = Framework.Common.ConvertToDouble(reader["PREVEMPINCOMETAX"]);
                    pdfSalaryDetail.PrevEmpSurcharge = Framework.Common.ConvertToDouble(reader["PREVEMPSURCHARGE"]);
                    pdfSalaryDetail.PrevEmpCess = Framework.Common.ConvertToDouble(reader["PREVEMPCESS"]);
                    pdfSalaryDetail.ManualIncomeTax = Framework.Common.ConvertToDouble(reader["MANUALINCOMETAX"]);
                    pdfSalaryDetail.ManualSurcharge = Framework.Common.ConvertToDouble(reader["MANUALSURCHARGE"]);
                    pdfSalaryDetail.ManualCess = Framework.Common.ConvertToDouble(reader["MANUALCESS"]);
                    pdfSalaryDetail.TotalTDS = Framework.Common.ConvertToDouble(reader["TOTALTDS"]);
                    pdfSalaryDetail.TaxPayable = Framework.Common.ConvertToDouble(reader["TAXPAYABLE"]);
                    // CREDITUS87A is the last flat column; everything below is split into child
                    // lists.
                    pdfSalaryDetail.CreditUS87A = Framework.Common.ConvertToDouble(reader["CREDITUS87A"]);

                    // A new list is created for every row, so a row with no positive Section 16
                    // columns yields an empty list rather than null.
                    pdfSalaryDetail.Section16Details = new List<Section16Details>();
                    amount = 0;
                    // Each of SD, ET and PT adds an entry only when its amount is above zero; zero
                    // and negative values are dropped. Example: SD = 50000, ET = 0, PT = 2500
                    // gives two entries, the standard deduction with 50000 and professional tax
                    // with 2500.
                    amount = Framework.Common.ConvertToDouble(reader["SD"]);
                    if (amount > 0)
                    {
						Section16Details s16D = new Section16Details();
                        // Section 16 entries carry the parent SalaryDetailID and a section number
                        // from ITSection, not the column name.
                        s16D.SalaryDetailID = pdfSalaryDetail.SalaryDetailID;
                        s16D.SalarySectionID = (int)Framework.ITSection.StandardDeductionSection16;
                        s16D.Amount = amount;
                        pdfSalaryDetail.Section16Details.Add(s16D);
                    }
                    
                    amount = 0;
                    // ET feeds the entertainment allowance section.
                    amount = Framework.Common.ConvertToDouble(reader["ET"]);
                    if (amount > 0)
                    {
                        Section16Details s16D = new Section16Details();
                        s16D.SalaryDetailID = pdfSalaryDetail.SalaryDetailID;
                        s16D.SalarySectionID = (int)Framework.ITSection.EntertainmentAllowance;
                        s16D.Amount = amount;
                        pdfSalaryDetail.Section16Details.Add(s16D);
                    }

                    amount = 0;
                    // PT feeds the professional tax section; entries are appended in SD, ET, PT
                    // order.
                    amount = Framework.Common.ConvertToDouble(reader["PT"]);
                    if (amount > 0)
                    {
                        Section16Details s16D = new Section16Details();
                        s16D.SalaryDetailID = pdfSalaryDetail.SalaryDetailID;
                        s16D.SalarySectionID = (int)Framework.ITSection.ProfessionalTax;
                        s16D.Amount = amount;
                        pdfSalaryDetail.Section16Details.Add(s16D);
                    }

                    // Also a new list per row; only positive exemption columns become entries.
                    pdfSalaryDetail.Section10Details = new List<Section10Details>();
                    // Walks section numbers 26 to 47 inclusive, 22 numbers, and GetSection10Name
                    // has 22 branches, one per Section 10 column. The loop relies on each number
                    // here matching one of those branches, so adding an exemption column means
                    // changing both these bounds and those branches.
                    for (int sectionID = 26; sectionID <= 47; sectionID++)
                    {
                        string sectionName = GetSection10Name(sectionID);
                        // The column name is derived from the section number. amount is
                        // overwritten on every pass, so no separate reset is needed inside the
                        // loop.
                        amount = Framework.Common.ConvertToDouble(reader[sectionName]);
                        if (amount > 0)
                        {
                            Section10Details s10D = new Section10Details();
                            // The loop number itself becomes the section ID; these entries get
                            // only the section and the amount.
                            s10D.SalarySectionID = sectionID;
                            s10D.Amount = amount;
                            pdfSalaryDetail.Section10Details.Add(s10D);
                        }
                    }

                    // Chapter VI-A entries follow one pattern: the GROSSAMOUNT column decides
                    // whether an entry exists, and only then are the QUALIFYINGAMOUNT and
                    // DEDUCTIBLEAMOUNT columns with the same suffix read.
                    pdfSalaryDetail.ChapterVIADetails = new List<ChapterVIADetails>();
                    
                    amount = 0;
                    // A row with GROSSAMOUNT80C = 0 gets no 80C entry even if its qualifying or
                    // deductible column is non-zero, because those are read only inside the if.
                    // Example: gross 180000, qualifying 150000 and deductible 150000 give one
                    // entry holding all three values.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80C"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        // The section is set from an ITSection member, not parsed from the column
                        // suffix.
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.InvestmentLifeInsuranceSection80C;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80C"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80C"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    // Each block pairs one column suffix with one ITSection member; adding a
                    // section means writing a new block with both.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80CCC"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.PensionFundSection80CC;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80CCC"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80CCC"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80CCD"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        // This 80CCD block is separate from the 80CCD1, 80CCD2 and 80CCD1B blocks
                        // further down, which read their own columns and add their own entries.
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.DepositUnitAssociationSection80CCD;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80CCD"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80CCD"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80D"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        // 80D, 80DD and 80DDB are three distinct column groups, each with its own
                        // ITSection member.
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.MedicalInsurance80D;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80D"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80D"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80DD"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.DependentDisabledSection80DD;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80DD"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80DD"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80DDB"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.MedicalTreatmentSection80DDB;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80DDB"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80DDB"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    // Each block tests only its own gross column, so any mix of sections can
                    // appear for one employee.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80E"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.EducationLoanInterestSection80E;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80E"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80E"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80EE"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.HousingLoanInterest80EE;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80EE"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80EE"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80G"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.DonationSection80G;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80G"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80G"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    // Entries are appended in the fixed order of these blocks, so list position
                    // follows code order, not the order of columns in the result set.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80GG"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.RentedAccommodationSection80GG;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80GG"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80GG"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80QQB"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.AmountAssignedSection80QQB;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80QQB"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80QQB"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80RRB"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.RoyaltyPaymentSection80RRB;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80RRB"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80RRB"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    // The gross column of every block is read on every row, so the query must
                    // return all of them even when they are zero.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80U"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.PhysicallyDisabledSection80U;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80U"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80U"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    // 80CCF, 80GGA, 80GGC, 80TTA, 80TTB and 80CCG follow the same gross-gated
                    // pattern.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80CCF"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.SubscriptionToCertainSection80CCF;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80CCF"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80CCF"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80GGA"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.NotSectorSpecificSection80GGA;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80GGA"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80GGA"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80GGC"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.CashContributionPoliticalParty80GGC;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80GGC"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80GGC"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    // A negative gross amount is treated like zero and adds no entry.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80TTA"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.SavingBankDepositTO10K80TTA;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80TTA"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80TTA"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80TTB"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.SeniorCitizenDeposit80TTB;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80TTB"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80TTB"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80CCG"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.InvestmentInAlternativeIncomeSection80CCG;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80CCG"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80CCG"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    // 80CCD1, 80CCD2 and 80CCD1B each get their own entry, in addition to any
                    // 80CCD entry above.
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80CCD1"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.EmployeePFSection80CCD1;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80CCD1"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80CCD1"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80CCD2"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.EmployerPFSection80CCD2;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80CCD2"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80CCD2"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    amount = 0;
                    amount = Framework.Common.ConvertToDouble(reader["GROSSAMOUNT80CCD1B"]);
                    if (amount > 0)
                    {
                        Jalsano.TDS.BusinessObjects.ChapterVIADetails cVIADetails = new ChapterVIADetails();
                        cVIADetails.SalarySectionID = (int)Framework.ITSection.ContriNPSSection80CCD1B;
                        cVIADetails.GrossAmount = amount;
                        cVIADetails.QualifyingAmount = Framework.Common.ConvertToDouble(reader["QUALIFYINGAMOUNT80CCD1B"]);
                        cVIADetails.DeductibleAmount = Framework.Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT80CCD1B"]);
                        pdfSalaryDetail.ChapterVIADetails.Add(cVIADetails);
                    }

                    // The row is added only after all three child lists are filled, so every list
                    // entry is complete.
                    pdfSalaryDetails.Add(pdfSalaryDetail);
                }
            }
            // Empty, never null, when there was no reader or no rows.
            return pdfSalaryDetails;
        }

        /// <summary>
        /// Maps a Section 10 section number to the result-set column holding its gross amount, for
        /// the loop in GetPdfSalaryDetailsFromReader. The comparisons use ITSection values, so
        /// renumbering those members changes which column each loop pass reads; a number that
        /// matches no branch returns string.Empty.
        /// </summary>
        protected string GetSection10Name(int sectionNo)
        {
            // The default result when no branch matches.
            string fieldName = string.Empty;
            // Compares against each enum value in turn; the first matching branch decides the
            // name.
            if (sectionNo == (int)Framework.ITSection.ExemptionU10_5) //u/s - 10(5)
            {
                fieldName = "GROSSAMOUNT10_5";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_6) //u/s - 10(6)
            {
                fieldName = "GROSSAMOUNT10_6";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_7) //u/s - 10(7)
            {
                fieldName = "GROSSAMOUNT10_7";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_10) //u/s - 10(10)
            {
                fieldName = "GROSSAMOUNT10_10";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_10A) //u/s - 10(10A)
            {
                fieldName = "GROSSAMOUNT10_10A";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_10AA) //u/s - 10(10AA)
            {
                fieldName = "GROSSAMOUNT10_10AA";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_10B_i) //u/s - 10(10B)(i)
            {
                // Sub-clauses such as (10B)(i) become column suffixes like 10_10B_i, with an
                // underscore before each level.
                fieldName = "GROSSAMOUNT10_10B_i";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_10B_ii) //u/s - 10(10B)(ii)
            {
                fieldName = "GROSSAMOUNT10_10B_ii";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_10C) //u/s - 10(10C)
            {
                fieldName = "GROSSAMOUNT10_10C";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_10CC) //u/s - 10(10CC)
            {
                fieldName = "GROSSAMOUNT10_10CC";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_11) //U/S 10(11)
            {
                fieldName = "GROSSAMOUNT10_11";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_12) //U/S 10(12)
            {
                fieldName = "GROSSAMOUNT10_12";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_13) //u/s - 10(13)
            {
                fieldName = "GROSSAMOUNT10_13";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_13A) //u/s - 10(13A)
            {
                fieldName = "GROSSAMOUNT10_13A";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_14_i) //u/s - 10(14)(i)
            {
                // The (14)(i) and (14)(ii) sub-clauses get separate columns.
                fieldName = "GROSSAMOUNT10_14_i";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_14_ii) //u/s - 10(14)(ii)
            {
                fieldName = "GROSSAMOUNT10_14_ii";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_16) //u/s - 10(16)
            {
                fieldName = "GROSSAMOUNT10_16";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_17) //u/s - 10(17)
            {
                fieldName = "GROSSAMOUNT10_17";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_17A) //u/s - 10(17A)
            {
                fieldName = "GROSSAMOUNT10_17A";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10_18) //u/s - 10(18)
            {
                fieldName = "GROSSAMOUNT10_18";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionDMDP) //DMDP
            {
                // DMDP has no 10_ prefix in its column name.
                fieldName = "GROSSAMOUNTDMDP";
            }
            else if (sectionNo == (int)Framework.ITSection.ExemptionU10AllOtherTaxableU10)
            {
                fieldName = "GROSSAMOUNT10OTHERS";
            }

            // The single exit point, returning either the chosen name or the empty default.
            return fieldName;
        }
    }
}
