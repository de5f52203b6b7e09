/*
 * Defines the fixed column layout of a salary-detail table with 215 columns. The groups, in order,
 * are: employee identity and address, salary figures, twenty three-part Section 10 rows, income
 * totals, twenty-four three-part deduction rows, the tax computation, a perquisite breakdown,
 * landlord and lender identities, and six SAF fields. The layout is kept twice, once as the
 * ColumnNames header array and once as the Column enum, and the two match position by position.
 * Any column added, removed or moved must change both lists at the same place, or every later
 * index shifts and headers no longer match their enum members.
 */
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    /// <summary>
    /// Has no instance members: the header array is static and the enum is a nested type, so
    /// callers reach both through the class name without creating an instance.
    /// </summary>
    public class SalaryDetailColumnList
    {
        /// <summary>
        /// Holds the header text of each column in table order, 215 entries, one per Column member.
        /// Index i holds the header for the member whose value is i, so
        /// ColumnNames[(int)Column.Email] is "Email" at index 17. The numbered suffixes keep rows
        /// apart within a group. The Section 10 and deduction groups reuse the same "Particulars1"
        /// to "Particulars20" texts, so a search by text such as Array.IndexOf finds index 21 and
        /// never reaches index 94.
        /// </summary>
        public static string[] ColumnNames = new string[] {
            "Employee Serial No.", "Title", "Employee Name", "Employee PAN", "Designation of Employee", "Gender", "Senior Citizen / Very Senior Citizen", "Employment From Date", "Employment To Date", "Flat/Door/Block No.", "Name of Building", "Street/Road Name", "Area", "City", "State", "Pincode", "Phone", "Email", "Basic Salary", "Taxable Allowance(allowance less section 10 exemptions)", "Taxable Perquisites (Total 21 = 179+180+181+182+183+184+185+186)", "Particulars1", "Amount1", "Remarks1", "Particulars2", "Amount2", "Remarks2", "Particulars3", "Amount3", "Remarks3", "Particulars4", "Amount4", "Remarks4", "Particulars5", "Amount5", "Remarks5", "Particulars6", "Amount6", "Remarks6", "Particulars7", "Amount7", "Remarks7", "Particulars8", "Amount8", "Remarks8", "Particulars9", "Amount9", "Remarks9", "Particulars10", "Amount10", "Remarks10", "Particulars11", "Amount11", "Remarks11", "Particulars12", "Amount12", "Remarks12", "Particulars13", "Amount13", "Remarks13", "Particulars14", "Amount14", "Remarks14", "Particulars15", "Amount15", "Remarks15", "Particulars16", "Amount16", "Remarks16", "Particulars17", "Amount17", "Remarks17", "Particulars18", "Amount18", "Remarks18", "Particulars19", "Amount19", "Remarks19", "Particulars20", "Amount20", "Remarks20", "Gross Salary", "Standard Deduction(SD)", "Entertainment allowance(ET)", "Tax on Employment(PT)", "Deduction U/S 16 (Total 86=83+84+85)", "Income from Salaries Total(87=82-86)", "Salary from Previous Employment", "Income from House Property", "Income from Business/Profession", "Capital Gains", "Income from Other Sources", "Other Income", "Gross Total Income", "Particulars1", "Gross Amount1", "Deductible Amount1", "Particulars2", "Gross Amount2", "Deductible Amount2", "Particulars3", "Gross Amount3", "Deductible Amount3", "Particulars4", "Gross Amount4", "Deductible Amount4", "Particulars5", "Gross Amount5", "Deductible Amount5", "Particulars6", "Gross Amount6", "Deductible Amount6", "Particulars7", "Gross Amount7", "Deductible Amount7", "Particulars8", "Gross Amount8", "Deductible Amount8", "Particulars9", "Gross Amount9", "Deductible Amount9", "Particulars10", "Gross Amount10", "Deductible Amount10", "Particulars11", "Gross Amount11", "Deductible Amount11", "Particulars12", "Gross Amount12", "Deductible Amount12", "Particulars13", "Gross Amount13", "Deductible Amount13", "Particulars14", "Gross Amount14", "Deductible Amount14", "Particulars15", "Gross Amount15", "Deductible Amount15", "Particulars16", "Gross Amount16", "Deductible Amount16", "Particulars17", "Gross Amount17", "Deductible Amount17", "Particulars18", "Gross Amount18", "Deductible Amount18", "Particulars19", "Gross Amount19", "Deductible Amount19", "Particulars20", "Gross Amount20", "Deductible Amount20", "Particulars21", "Gross Amount21", "Deductible Amount21", "Particulars22", "Gross Amount22", "Deductible Amount22", "Particulars23", "Gross Amount23", "Deductible Amount23", "Particulars24", "Gross Amount24", "Deductible Amount24", "Total Deductions Under Chapter VI(A)", "Total Taxable Income", "Income Tax on Total Income", "Surcharge", "Education Cess", "Total Income Tax Payable", "Relief U/S 89 ", "Previous Employment Income Tax", "Previous Employment Cess", "TDS made without Deduction details IncomeTax", "TDS made without Deduction details Cess", "Net Income Tax payable", "Tax Payable/Refundable", "Perk - Where accommodation is unfurnished", "Perk - Furnished - Value as if accomodation is unfurnished", "Cost of Furniture", "Furniture Rentals", "Perquisite value of furniture", "Perk-Furnished-Total", "Rent paid by employee", "Value of perquisites", "Perquisite value of conveyance/car", "Remuneration paid on behalf of employee", "Taxable LTC", "Others Benefits", "PF in excess of 12%", "Excess Interest Credited", "PAN Landlord1", "Name Landlord1", "PAN Landlord2", "Name Landlord2", "PAN Landlord3", "Name Landlord3", "PAN Landlord4", "Name Landlord4", "PAN Lender1", "Name Lender1", "PAN Lender2", "Name Lender2", "PAN Lender3", "Name Lender3", "PAN Lender4", "Name Lender4", "SAFName", "SAFFromDate", "SAFToDate", "AmtRePaid", "SAFTaxRate", "SAFTaxDeducted" };

        /// <summary>
        /// Members have no explicit values, so the language numbers them 0 to 214 in declaration
        /// order, matching the indexes of ColumnNames. The HumanReadable label on each member is
        /// shorter than the array header in places and repeats across numbered slots (every Section
        /// 10 row is labelled "Particulars", "Amount", "Remarks"). A label alone therefore cannot
        /// identify a column; the member name or its ColumnNames entry does.
        /// </summary>
        public enum Column
        {
            /// <summary>
            /// Value 0, the first column; it lines up with ColumnNames[0], "Employee Serial No.".
            /// </summary>
            [HumanReadable("Employee Serial No.")]
            EmployeeSerialNo,
            [HumanReadable("Title")]
            Title,
            [HumanReadable("Employee Name")]
            EmployeeName,
            [HumanReadable("Employee PAN")]
            EmployeePAN,
            [HumanReadable("Designation of Employee")]
            Designation,
            [HumanReadable("Gender")]
            Gender,
            [HumanReadable("Senior Citizen / Very Senior Citizen")]
            SeniorCitizen,
            [HumanReadable("Employment From Date")]
            EmploymentFromDate,
            [HumanReadable("Employment To Date")]
            EmploymentToDate,
            [HumanReadable("Flat/Door/Block No.")]
            FlatDoorBlockNo,
            [HumanReadable("Name of Building")]
            NameOfBuilding,
            [HumanReadable("Street/Road Name")]
            StreetRoadNo,
            [HumanReadable("Area")]
            Area,
            [HumanReadable("City")]
            City,
            [HumanReadable("State")]
            State,
            [HumanReadable("Pincode")]
            PinCode,
            [HumanReadable("Phone")]
            PhoneNumber,
            [HumanReadable("Email")]
            Email,
            [HumanReadable("Basic Salary")]
            BasicSalary,
            [HumanReadable("Taxable Allowance(allowance less section 10 exemptions)")]
            TaxableAllowance,
            /// <summary>
            /// Value 20, the last of the 21 identity, address and salary columns, so the Section 10
            /// block that follows starts at 21.
            /// </summary>
            [HumanReadable("Taxable Perquisites (Total 21 = 179+180+181+182+183+184+185+186)")]
            TaxablePerquisites,

            /// <summary>
            /// Section 10 block: twenty rows of Particular, Amount, Remarks, values 21 to 80 (21 +
            /// 3 × 20 = 81 is the next free value). Row n starts at 21 + 3 × (n − 1): row 2 gives
            /// 24, whose header is "Particulars2". Row 20 gives Section10Particular20 at 78 and
            /// Section10Remarks20 at 80.
            /// </summary>
            [HumanReadable("Particulars")]
            Section10Particular1,
            [HumanReadable("Amount")]
            Section10Amount1,
            [HumanReadable("Remarks")]
            Section10Remarks1,
            [HumanReadable("Particulars")]
            Section10Particular2,
            [HumanReadable("Amount")]
            Section10Amount2,
            [HumanReadable("Remarks")]
            Section10Remarks2,
            [HumanReadable("Particulars")]
            Section10Particular3,
            [HumanReadable("Amount")]
            Section10Amount3,
            [HumanReadable("Remarks")]
            Section10Remarks3,
            [HumanReadable("Particulars")]
            Section10Particular4,
            [HumanReadable("Amount")]
            Section10Amount4,
            [HumanReadable("Remarks")]
            Section10Remarks4,
            [HumanReadable("Particulars")]
            Section10Particular5,
            [HumanReadable("Amount")]
            Section10Amount5,
            [HumanReadable("Remarks")]
            Section10Remarks5,
            [HumanReadable("Particulars")]
            Section10Particular6,
            [HumanReadable("Amount")]
            Section10Amount6,
            [HumanReadable("Remarks")]
            Section10Remarks6,
            [HumanReadable("Particulars")]
            Section10Particular7,
            [HumanReadable("Amount")]
            Section10Amount7,
            [HumanReadable("Remarks")]
            Section10Remarks7,
            [HumanReadable("Particulars")]
            Section10Particular8,
            [HumanReadable("Amount")]
            Section10Amount8,
            [HumanReadable("Remarks")]
            Section10Remarks8,
            [HumanReadable("Particulars")]
            Section10Particular9,
            [HumanReadable("Amount")]
            Section10Amount9,
            [HumanReadable("Remarks")]
            Section10Remarks9,
            [HumanReadable("Particulars")]
            Section10Particular10,
            [HumanReadable("Amount")]
            Section10Amount10,
            [HumanReadable("Remarks")]
            Section10Remarks10,
            [HumanReadable("Particulars")]
            Section10Particular11,
            [HumanReadable("Amount")]
            Section10Amount11,
            [HumanReadable("Remarks")]
            Section10Remarks11,
            [HumanReadable("Particulars")]
            Section10Particular12,
            [HumanReadable("Amount")]
            Section10Amount12,
            [HumanReadable("Remarks")]
            Section10Remarks12,
            [HumanReadable("Particulars")]
            Section10Particular13,
            [HumanReadable("Amount")]
            Section10Amount13,
            [HumanReadable("Remarks")]
            Section10Remarks13,
            [HumanReadable("Particulars")]
            Section10Particular14,
            [HumanReadable("Amount")]
            Section10Amount14,
            [HumanReadable("Remarks")]
            Section10Remarks14,
            [HumanReadable("Particulars")]
            Section10Particular15,
            [HumanReadable("Amount")]
            Section10Amount15,
            [HumanReadable("Remarks")]
            Section10Remarks15,
            [HumanReadable("Particulars")]
            Section10Particular16,
            [HumanReadable("Amount")]
            Section10Amount16,
            [HumanReadable("Remarks")]
            Section10Remarks16,
            [HumanReadable("Particulars")]
            Section10Particular17,
            [HumanReadable("Amount")]
            Section10Amount17,
            [HumanReadable("Remarks")]
            Section10Remarks17,
            [HumanReadable("Particulars")]
            Section10Particular18,
            [HumanReadable("Amount")]
            Section10Amount18,
            [HumanReadable("Remarks")]
            Section10Remarks18,
            [HumanReadable("Particulars")]
            Section10Particular19,
            [HumanReadable("Amount")]
            Section10Amount19,
            [HumanReadable("Remarks")]
            Section10Remarks19,
            [HumanReadable("Particulars")]
            Section10Particular20,
            [HumanReadable("Amount")]
            Section10Amount20,
            [HumanReadable("Remarks")]
            Section10Remarks20,
            
            /// <summary>
            /// Value 81, first member after the sixty Section 10 columns. It opens the income
            /// totals block, which runs from 81 to GrossTotalIncome at 93.
            /// </summary>
            [HumanReadable("Gross Salary")]
            GrossSalary,
            [HumanReadable("Standard Deduction(SD)")]
            StandardDeduction,
            [HumanReadable("Entertainment allowance(ET)")]
            Entertainmentallowance,
            [HumanReadable("Tax on Employment(PT)")]
            TaxonEmployment,
            /// <summary>
            /// The numbers in this header count columns from 1. StandardDeduction,
            /// Entertainmentallowance and TaxonEmployment have values 82, 83 and 84, so they are
            /// columns 83, 84 and 85. This member, at 85, is column 86.
            /// </summary>
            [HumanReadable("Deduction U/S 16 (Total 86=83+84+85)")]
            DeductionUnderSection16,
            /// <summary>
            /// Also counts from 1: this member has value 86, column 87. GrossSalary at 81 is column
            /// 82 and DeductionUnderSection16 at 85 is column 86, which gives "87=82-86".
            /// </summary>
            [HumanReadable("Income from Salaries Total(87=82-86)")]
            IncomeFromSalaries,
            [HumanReadable("Salary from Previous Employment")]
            SalaryFromPrevEmployment,
            [HumanReadable("Income from House Property")]
            IncomeFromHouseProperty,
            [HumanReadable("Income from Business/Profession")]
            IncomeFromBusiness,
            [HumanReadable("Capital Gains")]
            CapitalGains,
            [HumanReadable("Income from Other Sources")]
            IncomeFormOtherSources,
            [HumanReadable("Other Income")]
            OtherIncome,
            [HumanReadable("Gross Total Income")]
            GrossTotalIncome,

            /// <summary>
            /// Deduction block: twenty-four rows of Particular, Gross Amount and Deductible Amount,
            /// 72 members with values 94 to 165. Row n starts at 94 + 3 × (n − 1): row 24 gives
            /// Particular24 at 163, and DeductibleAmount24 is at 165. For rows 1 to 20 the
            /// "ParticularsN" header text is the same as in the Section 10 block.
            /// </summary>
            [HumanReadable("Particulars")]
            Particular1,
            [HumanReadable("Gross Amount")]
            GrossAmount1,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount1,
            [HumanReadable("Particulars")]
            Particular2,
            [HumanReadable("Gross Amount")]
            GrossAmount2,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount2,
            [HumanReadable("Particulars")]
            Particular3,
            [HumanReadable("Gross Amount")]
            GrossAmount3,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount3,
            [HumanReadable("Particulars")]
            Particular4,
            [HumanReadable("Gross Amount")]
            GrossAmount4,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount4,
            [HumanReadable("Particulars")]
            Particular5,
            [HumanReadable("Gross Amount")]
            GrossAmount5,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount5,
            [HumanReadable("Particulars")]
            Particular6,
            [HumanReadable("Gross Amount")]
            GrossAmount6,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount6,
            [HumanReadable("Particulars")]
            Particular7,
            [HumanReadable("Gross Amount")]
            GrossAmount7,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount7,
            [HumanReadable("Particulars")]
            Particular8,
            [HumanReadable("Gross Amount")]
            GrossAmount8,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount8,
            [HumanReadable("Particulars")]
            Particular9,
            [HumanReadable("Gross Amount")]
            GrossAmount9,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount9,
            [HumanReadable("Particulars")]
            Particular10,
            [HumanReadable("Gross Amount")]
            GrossAmount10,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount10,
            [HumanReadable("Particulars")]
            Particular11,
            [HumanReadable("Gross Amount")]
            GrossAmount11,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount11,
            [HumanReadable("Particulars")]
            Particular12,
            [HumanReadable("Gross Amount")]
            GrossAmount12,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount12,
            [HumanReadable("Particulars")]
            Particular13,
            [HumanReadable("Gross Amount")]
            GrossAmount13,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount13,
            [HumanReadable("Particulars")]
            Particular14,
            [HumanReadable("Gross Amount")]
            GrossAmount14,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount14,
            [HumanReadable("Particulars")]
            Particular15,
            [HumanReadable("Gross Amount")]
            GrossAmount15,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount15,
            [HumanReadable("Particulars")]
            Particular16,
            [HumanReadable("Gross Amount")]
            GrossAmount16,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount16,
            [HumanReadable("Particulars")]
            Particular17,
            [HumanReadable("Gross Amount")]
            GrossAmount17,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount17,
            [HumanReadable("Particulars")]
            Particular18,
            [HumanReadable("Gross Amount")]
            GrossAmount18,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount18,
            [HumanReadable("Particulars")]
            Particular19,
            [HumanReadable("Gross Amount")]
            GrossAmount19,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount19,
            [HumanReadable("Particulars")]
            Particular20,
            [HumanReadable("Gross Amount")]
            GrossAmount20,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount20,
            [HumanReadable("Particulars")]
            Particular21,
            [HumanReadable("Gross Amount")]
            GrossAmount21,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount21,
            [HumanReadable("Particulars")]
            Particular22,
            [HumanReadable("Gross Amount")]
            GrossAmount22,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount22,
            [HumanReadable("Particulars")]
            Particular23,
            [HumanReadable("Gross Amount")]
            GrossAmount23,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount23,
            [HumanReadable("Particulars")]
            Particular24,
            [HumanReadable("Gross Amount")]
            GrossAmount24,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount24,

            /// <summary>
            /// Value 166, directly after the deduction block. It opens the tax computation group,
            /// which runs to TaxPayable at 178.
            /// </summary>
            [HumanReadable("Total Deductions Under Chapter VI(A)")]
            TotalDedUnderChapter6A,
            [HumanReadable("Total Taxable Income")]
            TotalTaxableIncome,
            [HumanReadable("Income Tax On Total Income")]
            TaxOnTotalIncome,
            [HumanReadable("Surcharge")]
            Surcharge,
            [HumanReadable("Education Cess")]
            EducationCess,
            [HumanReadable("Total Income Tax Payable")]
            TotalITPayable,
            [HumanReadable("Relief U/S 89")]
            ReliefUnderSection89,

            /// <summary>
            /// PrevEmpIncomeTax (173) and PrevEmpCess (174) carry the same labels as
            /// ManualIncomeTax (175) and ManualCess (176). Only the member names, or the
            /// ColumnNames texts "Previous Employment …" and "TDS made without Deduction details
            /// …", tell the two pairs apart.
            /// </summary>
            [HumanReadable("Income Tax")]
            PrevEmpIncomeTax,
            [HumanReadable("Cess")]
            PrevEmpCess,
            [HumanReadable("Income Tax")]
            ManualIncomeTax,
            [HumanReadable("Cess")]
            ManualCess,

            /// <summary>
            /// NetTaxPayable is 177 and TaxPayable is 178, the last two values of the tax
            /// computation group.
            /// </summary>
            [HumanReadable("Net Income Tax payable")]
            NetTaxPayable,
            [HumanReadable("Tax Payable/Refundable")]
            TaxPayable,
            /// <summary>
            /// Perquisite breakdown: fourteen members, from PerkWhereAccIsUnfurnished at 179 to
            /// ExcessInterestCredited at 192, in the same order as their ColumnNames headers.
            /// </summary>
            [HumanReadable("Perk - Where accommodation is unfurnished")]
            PerkWhereAccIsUnfurnished,
            [HumanReadable("Perk - Furnished - Value as if accomodation is unfurnished")]
            PerkFurnishedValue,
            [HumanReadable("Cost of Furniture")]
            CostOfFurniture,
            [HumanReadable("Furniture Rentals")]
            FurnitureRentals,
            [HumanReadable("Perquisite value of furniture")]
            PerquisiteValueOfFurniture,
            [HumanReadable("Perk-Furnished-Total")]
            PerkFurnishedTotal,
            [HumanReadable("Rent paid by employee")]
            RentPaidByEmployee,
            [HumanReadable("Value of perquisites")]
            ValueOfPerquisites,
            /// <summary>
            /// Value 187. The label is just "Conveyance", while the header at index 187 is
            /// "Perquisite value of conveyance/car".
            /// </summary>
            [HumanReadable("Conveyance")]
            Conveyance,
            [HumanReadable("Remuneration paid on behalf of employee")]
            Remuneration,
            [HumanReadable("Taxable LTC")]
            TaxableLTC,
            [HumanReadable("Others Benefits")]
            OtherBenefits,
            [HumanReadable("PF in excess of 12%")]
            PFInExcessOf12Perc,
            [HumanReadable("Excess Interest Credited")]
            ExcessInterestCredited,
            /// <summary>
            /// Landlord block: four PAN-then-name pairs at 193 to 200. Slot k has its PAN at 193 +
            /// 2 × (k − 1) and its name one after, so slot 3 gives PANLL3 at 197 and NameLL3 at
            /// 198. Labels repeat the member names, while ColumnNames holds the spelled-out "PAN
            /// Landlord1" form.
            /// </summary>
            [HumanReadable("PANLL1")]
            PANLL1,
            [HumanReadable("NameLL1")]
            NameLL1,
            [HumanReadable("PANLL2")]
            PANLL2,
            [HumanReadable("NameLL2")]
            NameLL2,
            [HumanReadable("PANLL3")]
            PANLL3,
            [HumanReadable("NameLL3")]
            NameLL3,
            [HumanReadable("PANLL4")]
            PANLL4,
            [HumanReadable("NameLL4")]
            NameLL4,
            /// <summary>
            /// Lender block: four PAN-then-name pairs at 201 to 208, laid out like the landlord
            /// block. Slot 4 gives PANLend4 at 207 and NameLend4 at 208.
            /// </summary>
            [HumanReadable("PANLend1")]
            PANLend1,
            [HumanReadable("NameLend1")]
            NameLend1,
            [HumanReadable("PANLend2")]
            PANLend2,
            [HumanReadable("NameLend2")]
            NameLend2,
            [HumanReadable("PANLend3")]
            PANLend3,
            [HumanReadable("NameLend3")]
            NameLend3,
            [HumanReadable("PANLend4")]
            PANLend4,
            [HumanReadable("NameLend4")]
            NameLend4,
            /// <summary>
            /// The final group: six SAF columns, values 209 to 214. Their labels and ColumnNames
            /// headers are the same texts as the member names.
            /// </summary>
            [HumanReadable("SAFName")]
            SAFName,
            [HumanReadable("SAFFromDate")]
            SAFFromDate,
            [HumanReadable("SAFToDate")]
            SAFToDate,
            [HumanReadable("AmtRePaid")]
            AmtRePaid,
            [HumanReadable("SAFTaxRate")]
            SAFTaxRate,
            /// <summary>
            /// Value 214, the last member. ColumnNames has 215 entries, one more than this value,
            /// and that equals the member count. A new member added after this one gets 215 and
            /// needs its header appended at the end of ColumnNames. Inserting a member anywhere
            /// else shifts every later value by one.
            /// </summary>
            [HumanReadable("SAFTaxDeducted")]
            SAFTaxDeducted
        }
    }
}
