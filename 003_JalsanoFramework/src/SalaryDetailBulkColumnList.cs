/*
 * Defines the column layout for bulk salary detail rows: a static array of 162 header texts and an
 * enum naming the same columns in the same order. The columns run from employee identity and
 * address through salary, a 20-row section 10 block, income totals, a six-row VI-A block, tax
 * figures, perquisites, landlord and lender pairs, and SAF columns. The enum starts at an explicit
 * 0 and counts up by one, so each member's value is the index of its header. For example,
 * (int)Column.GrossSalary is 82 and ColumnNames[82] is "Gross Salary". The two lists have to
 * change together, because a shift in one breaks every pairing after it.
 */
using System.Linq;
using Jalsano.Framework.Utils;
namespace Jalsano.Framework
{
    /// <summary>
    /// Many enum member names are shared with ImportSalaryDetailColumnList, but their values are
    /// not. BasicSalary is 1 there and 19 here, and PerkWhereAccIsUnfurnished is 4 there and 126
    /// here. A member of one enum therefore cannot be turned into the other by its integer value.
    /// </summary>
    public class SalaryDetailBulkColumnList
    {
        /// <summary>
        /// Layout by index: 0-18 identity, employment dates and address; 19-21 salary and
        /// perquisite totals; 22-81 twenty Particulars/Amount/Remarks triplets; 82-94 salary and
        /// income totals; 95-112 six Particulars/Gross Amount/Deductible Amount triplets; 113-125
        /// deduction and tax totals; 126-139 perquisite details; 140-155 landlord and lender
        /// PAN/Name pairs; 156-161 SAF columns. The texts "Particulars1" to "Particulars6" occur in
        /// both triplet blocks, for example at 22 and at 95. A lookup by text such as Array.IndexOf
        /// therefore returns the earlier position.
        /// </summary>
        public static string[] ColumnNames = new string[] { 
                                                //EMP
                                                "Branch Code", 
                                                "Employee Serial No.", 
                                                "Title", 
                                                "Employee Name", 
                                                "Employee PAN",
                                                "Designation of Employee", 
                                                "Gender", 
                                                "Senior Citizen / Very Senior Citizen", 
                                                "Employment From Date", 
                                                "Employment To Date", 
                                                "Flat/Door/Block No.", 
                                                "Name of Building", 
                                                "Street/Road Name", 
                                                "Area", 
                                                "City", 
                                                "State", 
                                                "Pincode", 
                                                "Phone", 
                                                "Email", 
                                                "Basic Salary", 
                                                "Taxable Allowance(allowance less section 10 exemptions)", 
                                                "Taxable Perquisites (Total 22 = 126+127+128+129+130+131+132+133)", 

                                                "Particulars1", "Amount1", "Remarks1", 
                                                "Particulars2", "Amount2", "Remarks2", 
                                                "Particulars3", "Amount3", "Remarks3", 
                                                "Particulars4", "Amount4", "Remarks4", 
                                                "Particulars5", "Amount5", "Remarks5", 
                                                "Particulars6", "Amount6", "Remarks6", 
                                                "Particulars7", "Amount7", "Remarks7", 
                                                "Particulars8", "Amount8", "Remarks8", 
                                                "Particulars9", "Amount9", "Remarks9", 
                                                "Particulars10", "Amount10", "Remarks10",
                                                "Particulars11", "Amount11", "Remarks11", 
                                                "Particulars12", "Amount12", "Remarks12", 
                                                "Particulars13", "Amount13", "Remarks13", 
                                                "Particulars14", "Amount14", "Remarks14", 
                                                "Particulars15", "Amount15", "Remarks15", 
                                                "Particulars16", "Amount16", "Remarks16", 
                                                "Particulars17", "Amount17", "Remarks17", 
                                                "Particulars18", "Amount18", "Remarks18", 
                                                "Particulars19", "Amount19", "Remarks19", 
                                                "Particulars20", "Amount20", "Remarks20",


                                                "Gross Salary", 
                                                "Standard Deduction(SD)", 
                                                "Entertainment allowance(ET)", 
                                                "Tax on Employment(PT)", 
                                                "Deduction U/S 16 (Total 87=84+85+86)", 
                                                "Income from Salaries Total(88=83-87)", 
                                                "Salary from Previous Employment", 
                                                "Income from House Property", 
                                                "Income from Business/Profession", 
                                                "Capital Gains", 
                                                "Income from Other Sources", 
                                                "Other Income", 
                                                "Gross Total Income", 
                                                "Particulars1", "Gross Amount1", "Deductible Amount1", 
                                                "Particulars2", "Gross Amount2", "Deductible Amount2", 
                                                "Particulars3", "Gross Amount3", "Deductible Amount3", 
                                                "Particulars4", "Gross Amount4", "Deductible Amount4", 
                                                "Particulars5", "Gross Amount5", "Deductible Amount5", 
                                                "Particulars6", "Gross Amount6", "Deductible Amount6", 
                                                "Total Deductions Under Chapter VI(A)", 
                                                "Total Taxable Income", 
                                                "Income Tax on Total Income", 
                                                "Surcharge", 
                                                "Education Cess", 
                                                "Total Income Tax Payable", 
                                                "Relief U/S 89 ", 
                                                "Previous Employment Income Tax", 
                                                "Previous Employment Cess", 
                                                "TDS made without Deduction details IncomeTax", 
                                                "TDS made without Deduction details Cess", 
                                                "Net Income Tax payable", 
                                                "Tax Payable/Refundable", 
                                                "Perk - Where accommodation is unfurnished", 
                                                "Perk - Furnished - Value as if accomodation is unfurnished", 
                                                "Cost of Furniture", 
                                                "Furniture Rentals", 
                                                "Perquisite value of furniture", 
                                                "Perk-Furnished-Total", 
                                                "Rent paid by employee", 
                                                "Value of perquisites", 
                                                "Perquisite value of conveyance/car", 
                                                "Remuneration paid on behalf of employee", 
                                                "Taxable LTC", 
                                                "Others Benefits", 
                                                "PF in excess of 12%", 
                                                "Excess Interest Credited", 

                                                "PAN Landlord1", "Name Landlord1", 
                                                "PAN Landlord2", "Name Landlord2", 
                                                "PAN Landlord3", "Name Landlord3", 
                                                "PAN Landlord4", "Name Landlord4", 
                                                "PAN Lender1", "Name Lender1", 
                                                "PAN Lender2", "Name Lender2", 
                                                "PAN Lender3", "Name Lender3", 
                                                "PAN Lender4", "Name Lender4",

                                                //SAF
                                                "SAFName", 
                                                "SAFFromDate", 
                                                "SAFToDate", 
                                                "AmtRePaid",  
                                                "SAFTaxRate",  
                                                "SAFTaxDeducted" 
                                                
                                                };
        /// <summary>
        /// Values run from 0 to 161 with no gaps, one per array entry. Several members carry the
        /// same label. PrevEmpIncomeTax (120) and ManualIncomeTax (122) are both "Income Tax",
        /// while their array headers are "Previous Employment Income Tax" and "TDS made without
        /// Deduction details IncomeTax".
        /// </summary>
        public enum Column
        {   
            //EMP
            //Default Fields
            [HumanReadable("Branch Code")]
            BranchCode = 0,

            [HumanReadable("Employee Serial No.")]
            EmployeeSerialNo,

            [HumanReadable("Title")]
            Title,

            [HumanReadable("Employee Name")]
            EmployeeName,

            /// <summary>
            /// EmployeePAN is 4. The designation, gender, employment date and address members that
            /// follow take 5 to 18 in array order, ending at Email.
            /// </summary>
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

            /// <summary>
            /// BasicSalary is 19 here against 1 in the import enum, so code that handles both
            /// layouts has to index each array with its own enum.
            /// </summary>
            [HumanReadable("Basic Salary")]
            BasicSalary,

            [HumanReadable("Taxable Allowance(allowance less section 10 exemptions)")]
            TaxableAllowance,

            /// <summary>
            /// TaxablePerquisites (21) closes the salary group. The numbers inside its label are
            /// literal characters of the text, and nothing here recomputes them when columns move.
            /// </summary>
            [HumanReadable("Taxable Perquisites (Total 22 = 126+127+128+129+130+131+132+133)")]
            TaxablePerquisites,

            //Section 10
            [HumanReadable("Particulars")]
            Section10Particular1,
            /// <summary>
            /// Each section 10 triplet takes three consecutive values, so triplet k starts at 22 +
            /// 3 × (k − 1); triplet 1 is 22-24, with Section10Amount1 at 23. The labels
            /// "Particulars", "Amount" and "Remarks" repeat unnumbered in all twenty triplets,
            /// while the array texts carry the number.
            /// </summary>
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

            /// <summary>
            /// Triplet 10 starts here at 22 + 3 × 9 = 49, so Section10Amount10 is 50 and
            /// Section10Remarks10 is 51.
            /// </summary>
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
            /// <summary>
            /// Section10Remarks20 is 81, the last of the 60 triplet values from 22 to 81, and
            /// GrossSalary follows at 82.
            /// </summary>
            [HumanReadable("Remarks")]
            Section10Remarks20,

            [HumanReadable("Gross Salary")]
            GrossSalary,
            /// <summary>
            /// StandardDeduction is 83 here and 18 in the import enum. Entertainmentallowance and
            /// TaxonEmployment follow at 84 and 85, then DeductionUnderSection16 at 86 and
            /// IncomeFromSalaries at 87.
            /// </summary>
            [HumanReadable("Standard Deduction(SD)")]
            StandardDeduction,
            [HumanReadable("Entertainment allowance(ET)")]
            Entertainmentallowance,
            [HumanReadable("Tax on Employment(PT)")]
            TaxonEmployment,
            [HumanReadable("Deduction U/S 16 (Total 87=84+85+86)")]
            DeductionUnderSection16,
            [HumanReadable("Income from Salaries Total(88=83-87)")]
            IncomeFromSalaries,
            /// <summary>
            /// SalaryFromPrevEmployment (88) through GrossTotalIncome (94) are the remaining income
            /// columns before the VI-A block.
            /// </summary>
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

            //Section VI-A
            [HumanReadable("Particulars")]
            Particular1,
            /// <summary>
            /// The VI-A triplets begin at 95 with Particular1, so triplet k starts at 95 + 3 × (k −
            /// 1); GrossAmount1 is 96 and triplet 6 covers 110-112. Their array texts match those
            /// at 22-39 in the import layout but sit at other indices here.
            /// </summary>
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
            /// <summary>
            /// DeductibleAmount6 is 112, and the tax totals start right after it at 113.
            /// </summary>
            [HumanReadable("Deductible Amount")]
            DeductibleAmount6,

            /// <summary>
            /// TotalDedUnderChapter6A (113) through TaxPayable (125) are thirteen total and tax
            /// columns. The label of TaxOnTotalIncome (115) has "On" where its array text has "on",
            /// so the two differ in letter case.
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
            /// <summary>
            /// ReliefUnderSection89 is 119. Its array entry "Relief U/S 89 " ends in a space that
            /// this label lacks, so the two strings are not equal under exact comparison.
            /// </summary>
            [HumanReadable("Relief U/S 89")]
            ReliefUnderSection89,

            /// <summary>
            /// PrevEmpIncomeTax (120) and PrevEmpCess (121) carry the short labels "Income Tax" and
            /// "Cess", while the array texts at those indices begin with "Previous Employment".
            /// </summary>
            [HumanReadable("Income Tax")]
            PrevEmpIncomeTax,
            [HumanReadable("Cess")]
            PrevEmpCess,
            /// <summary>
            /// ManualIncomeTax (122) and ManualCess (123) carry the same labels as the two members
            /// above, so only the member or its value tells them apart. The array texts at 122 and
            /// 123 are the "TDS made without Deduction details" entries.
            /// </summary>
            [HumanReadable("Income Tax")]
            ManualIncomeTax,
            [HumanReadable("Cess")]
            ManualCess,

            [HumanReadable("Net Income Tax payable")]
            NetTaxPayable,
            /// <summary>
            /// TaxPayable is 125, the last of the tax totals, and the perquisite group starts right
            /// after at PerkWhereAccIsUnfurnished = 126.
            /// </summary>
            [HumanReadable("Tax Payable/Refundable")]
            TaxPayable,

            //Section 27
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
            /// <summary>
            /// ValueOfPerquisites is 133. Conveyance, directly below, is 134, and its label
            /// "Conveyance" differs from the array text "Perquisite value of conveyance/car" at
            /// that index.
            /// </summary>
            [HumanReadable("Value of perquisites")]
            ValueOfPerquisites,

            //Perks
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
            /// <summary>
            /// ExcessInterestCredited is 139, ending the perquisite group of 14 columns that began
            /// at 126.
            /// </summary>
            [HumanReadable("Excess Interest Credited")]
            ExcessInterestCredited,

            /// <summary>
            /// Landlord pairs run from PANLL1 = 140 to NameLL4 = 147, so pair k starts at 140 + 2 ×
            /// (k − 1). The labels are the member names, not the array texts such as "PAN
            /// Landlord1".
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
            /// Lender pairs follow from PANLend1 = 148 to NameLend4 = 155, two values per pair.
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


            //SAF
            [HumanReadable("SAFName")]
            SAFName,
            /// <summary>
            /// The SAF group starts with SAFName at 156 just above. Unlike the import layout, the
            /// array texts here are the same as these labels.
            /// </summary>
            [HumanReadable("SAFFromDate")]
            SAFFromDate,
            [HumanReadable("SAFToDate")]
            SAFToDate,
            [HumanReadable("AmtRePaid")]
            AmtRePaid,
            [HumanReadable("SAFTaxRate")]
            SAFTaxRate,
            /// <summary>
            /// SAFTaxDeducted is 161, the last member and ColumnNames.Length − 1 for the 162
            /// entries. Any new column needs the same position in both lists.
            /// </summary>
            [HumanReadable("SAFTaxDeducted")]
            SAFTaxDeducted
        }

    }
}
