/*
 * Defines the column layout for imported salary detail rows: a static array of 62 header texts and
 * an enum whose members name the same columns in the same order. The enum members take implicit
 * values counting up from 0, so each member's integer value is the index of its header in
 * ColumnNames. For example, (int)Column.OtherIncome is 21 and ColumnNames[21] is "Other Income".
 * The two lists must be edited together, because inserting, removing or reordering an entry in one
 * but not the other shifts every later pairing.
 */
using Jalsano.Framework.Utils;


namespace Jalsano.Framework
{
    /// <summary>
    /// Holds only a static array and a nested enum, with no instance members, so callers reach both
    /// through the type name.
    /// </summary>
    public class ImportSalaryDetailColumnList
    {
        /// <summary>
        /// Entries by index: 0-3 are employee and salary columns, 4-21 are 18 perquisite and salary
        /// deduction columns, and 22-39 are six Particulars/Gross Amount/Deductible Amount
        /// triplets. 40-55 are eight PAN/Name pairs for landlords and lenders, and 56-61 are the
        /// six SAF columns.
        /// </summary>
        public static string[] ColumnNames = new string[] { 
                                                //EMP
                                                "Employee Reference Number", 
                                                "Basic Salary", 
                                                "Taxable Allowance(allowance less section 10 exemptions)", 
                                                "Exempted Amount (not used in calculation)",
                                                
                                                //section 27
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

                                                "Standard Deduction(SD)", 
                                                "Entertainment allowance(ET)", 
                                                "Tax on Employment(PT)", 
                                                "Other Income",                                                 

                                                //VIA
                                                "Particulars1", "Gross Amount1", "Deductible Amount1", 
                                                "Particulars2", "Gross Amount2", "Deductible Amount2", 
                                                "Particulars3", "Gross Amount3", "Deductible Amount3", 
                                                "Particulars4", "Gross Amount4", "Deductible Amount4", 
                                                "Particulars5", "Gross Amount5", "Deductible Amount5", 
                                                "Particulars6", "Gross Amount6", "Deductible Amount6", 
                                                
                                                //HP
                                                "PAN Landlord1", 
                                                "Name Landlord1", 
                                                "PAN Landlord2", 
                                                "Name Landlord2", 
                                                "PAN Landlord3", 
                                                "Name Landlord3", 
                                                "PAN Landlord4", 
                                                "Name Landlord4", 
                                                "PAN Lender1", 
                                                "Name Lender1", 
                                                "PAN Lender2", 
                                                "Name Lender2", 
                                                "PAN Lender3", 
                                                "Name Lender3", 
                                                "PAN Lender4", 
                                                "Name Lender4",

                                                //SAF
                                                "Name of Superannuation Fund",
                                                "Contribution From",
                                                "Contribution To",
                                                "Contribution Repaid",
                                                "Average Tax Rate (%)",
	 	                                        "Tax Deducted"
                                                };
        /// <summary>
        /// Each member's value is its position in the list. The HumanReadable label on a member is
        /// not always the same text as the array entry at that index. Conveyance (12) is labelled
        /// "Conveyance" while ColumnNames[12] is "Perquisite value of conveyance/car", and the
        /// PAN/Name members carry labels such as "PANLL1" against "PAN Landlord1".
        /// </summary>
        public enum Column
        {
            /// <summary>
            /// The explicit 0 anchors the numbering, and every later member has no initializer, so
            /// it takes the previous value plus one.
            /// </summary>
            [HumanReadable("Employee Reference Number")]
            EmployeeReferenceNumber = 0,

            //Salary Details for Individual
            [HumanReadable("Basic Salary")]
            BasicSalary,
            [HumanReadable("Taxable Allowance(allowance less section 10 exemptions)")]
            TaxableAllowance,
            /// <summary>
            /// ExemptedAllowances is 3, the last of the employee and salary group, and the
            /// perquisite group starts at 4 with PerkWhereAccIsUnfurnished.
            /// </summary>
            [HumanReadable("Exempted Amount (not used in calculation)")]
            ExemptedAllowances,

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
            [HumanReadable("Value of perquisites")]
            ValueOfPerquisites,

            //Perks
            [HumanReadable("Conveyance")]
            Conveyance,
            /// <summary>
            /// Remuneration is 13. Conveyance, just above it, is 12, the index of "Perquisite value
            /// of conveyance/car" in ColumnNames.
            /// </summary>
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
            /// StandardDeduction (18), Entertainmentallowance (19) and TaxonEmployment (20) sit
            /// between the perquisite group and OtherIncome (21), matching the array order.
            /// </summary>
            [HumanReadable("Standard Deduction(SD)")]
            StandardDeduction,
            [HumanReadable("Entertainment allowance(ET)")]
            Entertainmentallowance,
            [HumanReadable("Tax on Employment(PT)")]
            TaxonEmployment,

            [HumanReadable("Other Income")]
            OtherIncome,

            //Section VI-A
            [HumanReadable("Particulars")]
            Particular1,
            /// <summary>
            /// Each VI-A triplet takes three consecutive values, so triplet k starts at 22 + 3 × (k
            /// − 1). Triplet 1 covers 22-24 and triplet 4 covers 31-33. All six Particular members
            /// share the unnumbered label "Particulars", so only the member or its value tells the
            /// triplets apart.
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

            /// <summary>
            /// Triplet 6 ends with DeductibleAmount6 at 39, the last index before the landlord and
            /// lender pairs.
            /// </summary>
            [HumanReadable("Particulars")]
            Particular6,
            [HumanReadable("Gross Amount")]
            GrossAmount6,
            [HumanReadable("Deductible Amount")]
            DeductibleAmount6,



            /// <summary>
            /// Landlord pairs run from PANLL1 = 40 to NameLL4 = 47, two values per pair, so pair k
            /// starts at 40 + 2 × (k − 1). These labels repeat the member names instead of the
            /// array texts.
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
            /// Lender pairs follow at 48 to 55, from PANLend1 = 48 to NameLend4 = 55.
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
            /// The SAF group starts with SAFName = 56 just above, so SAFFromDate is 57. The labels
            /// here are short names, while the array texts are full phrases such as "Contribution
            /// From".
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
            /// SAFTaxDeducted is 61, the last member and ColumnNames.Length − 1 for the 62 entries.
            /// A column added to one list has to be added at the same position in the other.
            /// </summary>
            [HumanReadable("SAFTaxDeducted")]
            SAFTaxDeducted
        }


    }
}
