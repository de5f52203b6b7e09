/*
 * Lays out the pensioner salary-detail sheet as 126 ordered columns, numbered 0 to 125. In order
 * they are identity and address, salary items, six Particulars/Gross/Deductible groups, tax and
 * credit figures, tax already deducted, perquisites, and twenty Section 10
 * Particulars/Amount/Remarks groups. The Column enum and the ColumnNames array share this order:
 * (int)Column.BasicSalary is 19, and ColumnNames[19] is "Basic Salary". HumanReadable texts repeat
 * across the repeated groups, while ColumnNames appends the group number. Inserting, removing or
 * reordering a member shifts every later index, and the array must follow.
 */
using Jalsano.Framework.Utils;
using System.Data.OleDb;

namespace Jalsano.Framework
{
    /// <summary>
    /// Has no instance state. ColumnNames is a public static field that is not readonly, so any
    /// reassignment or element edit is shared by every reader.
    /// </summary>
    public class SalaryDetailColumnListPensioner
    {
        /// <summary>
        /// No member sets an explicit value, so each value is its position, counting from
        /// EmployeeNo at 0. The trailing index comments match this up to ExcessInterestCredited at
        /// 64. StandardDeduction has no index comment and is 65.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Employee No.")]
            EmployeeNo,         //0
            [HumanReadable("PPO Number")]
            PPONumber,           //1
            [HumanReadable("Account Number")]
            AccountNumber,           //2
            [HumanReadable("Employee Name")]
            EmployeeName,         //3
            [HumanReadable("Employee PAN")]
            EmployeePAN,          //4
            [HumanReadable("Designation of Employee")]
            Designation,          //5
            [HumanReadable("Gender")]
            Gender,                 //6
            [HumanReadable("Senior Citizen / Very Senior Citizen")]
            SeniorCitizen,         //7
            [HumanReadable("Employment From Date")]
            EmploymentFromDate,       //8
            [HumanReadable("Employment To Date")]
            EmploymentToDate,           //9
            [HumanReadable("Flat/Door/Block No.")]
            FlatDoorBlockNo,            //10
            [HumanReadable("Name of Building")]
            NameOfBuilding,             //11
            [HumanReadable("Street/Road Name")]
            StreetRoadNo,               //12
            [HumanReadable("Area")]
            Area,                       //13
            [HumanReadable("City")]
            City,                       // 14
            [HumanReadable("State")]
            State,                      //15
            [HumanReadable("Pincode")]
            PinCode,                    //16
            [HumanReadable("Phone")]
            PhoneNumber,                //17
            [HumanReadable("Email")]
            Email,                //18

            /// <summary>
            /// Columns 19 to 23 hold the salary and income amounts that come before the income
            /// groups. Particular1 starts right after OtherIncome, at 24.
            /// </summary>
            [HumanReadable("Basic Salary")]
            BasicSalary,                //19     
            /// <summary>
            /// Both the header text and the array entry state that this amount is the allowance
            /// less section 10 exemptions.
            /// </summary>
            [HumanReadable("Taxable Allowance(allowance less section 10 exemptions)")]
            TaxableAllowance,           //20  (Allowance minus Section 10 exemptions)
            [HumanReadable("Entertainment allowance(ET)")]
            Entertainmentallowance,           // 21 

            [HumanReadable("Tax on Employment(PT)")]
            TaxonEmployment,            //22       
            [HumanReadable("Other Income")]
            OtherIncome,                // 23 until Income Generation Factors 
            /// <summary>
            /// Six groups of three members follow, each made of Particulars, Gross Amount and
            /// Deductible Amount. Group k starts at 24 + 3(k - 1), so group 4 spans 33 to 35, and
            /// group 6 ends at 41, just before TaxOnTotalIncome at 42.
            /// </summary>
            [HumanReadable("Particulars")]
            Particular1,            //IC 1    24         
            [HumanReadable("Gross Amount")]
            GrossAmount1,           //IC 1    25
            [HumanReadable("Deductible Amount")]
            DeductibleAmount1,      //IC 1    26
            /// <summary>
            /// The attribute texts are the same in every group, so they alone cannot tell
            /// GrossAmount2 (28) from GrossAmount5 (37). ColumnNames[28] reads "Gross Amount2"
            /// instead.
            /// </summary>
            [HumanReadable("Particulars")]
            Particular2,        //IC 2       27    
            [HumanReadable("Gross Amount")]
            GrossAmount2,        //IC 2      28
            [HumanReadable("Deductible Amount")]
            DeductibleAmount2,   //IC 2      29
            [HumanReadable("Particulars")]
            Particular3,       //IC 3        30
            [HumanReadable("Gross Amount")]
            GrossAmount3,       //IC 3      31
            [HumanReadable("Deductible Amount")]
            DeductibleAmount3,   //IC 3       32
            [HumanReadable("Particulars")]
            Particular4,          //IC 4      33   
            [HumanReadable("Gross Amount")]
            GrossAmount4,       //IC 4        34
            [HumanReadable("Deductible Amount")]
            DeductibleAmount4,    //IC 4      35
            [HumanReadable("Particulars")]
            Particular5,        //IC 5        36
            [HumanReadable("Gross Amount")]
            GrossAmount5,         //IC 5      37
            [HumanReadable("Deductible Amount")]
            DeductibleAmount5,      //IC 5      38  
            [HumanReadable("Particulars")]
            Particular6,         //IC 6     39   
            [HumanReadable("Gross Amount")]
            GrossAmount6,         //IC 6      40
            [HumanReadable("Deductible Amount")]
            DeductibleAmount6,     //IC 6     41

            /// <summary>
            /// Columns 42 to 46 hold five tax figures, from tax on total income through relief
            /// under section 89.
            /// </summary>
            [HumanReadable("Income Tax On Total Income")]
            TaxOnTotalIncome,       // 42  until Tax on Income and credit
            [HumanReadable("Income Tax Credit u/s 87A")]
            Creditus87A,       // 43  
            [HumanReadable("Surcharge")]
            Surcharge,              // 44  
            [HumanReadable("Education Cess")]
            EducationCess,          // 45  until Tax on Enter. Allow
            [HumanReadable("Relief U/S 89")]
            ReliefUnderSection89,           // 46 

            /// <summary>
            /// PrevEmpIncomeTax and ManualIncomeTax both carry the attribute "Income Tax", and
            /// PrevEmpCess and ManualCess both carry "Cess". ColumnNames separates them as
            /// "Previous Employment Income Tax" (47), "Previous Employment Cess" (48), and two "TDS
            /// made without Deduction details" entries (49 and 50).
            /// </summary>
            [HumanReadable("Income Tax")]
            PrevEmpIncomeTax,            //47  (o4) till tax deducted
            [HumanReadable("Cess")]
            PrevEmpCess,       // 48
            [HumanReadable("Income Tax")]
            ManualIncomeTax,            //49  (o4) till tax deducted
            [HumanReadable("Cess")]
            ManualCess,       // 50
            /// <summary>
            /// The perquisite columns run from 51 to 58. The accommodation and furniture figures
            /// come first, then the rent paid by the employee and the overall value of perquisites.
            /// </summary>
            [HumanReadable("Perk - Where accommodation is unfurnished")]
            PerkWhereAccIsUnfurnished,  // 51 column starts for perk
            [HumanReadable("Perk - Furnished - Value as if accomodation is unfurnished")]
            PerkFurnishedValue,          // 52  (o12)
            [HumanReadable("Cost of Furniture")]
            CostOfFurniture,            // 53  (o13)
            [HumanReadable("Furniture Rentals")]
            FurnitureRentals,           //54  (o14)
            [HumanReadable("Perquisite value of furniture")]
            PerquisiteValueOfFurniture, //55   (o15)
            [HumanReadable("Perk-Furnished-Total")]
            PerkFurnishedTotal,                   //56
            [HumanReadable("Rent paid by employee")]
            RentPaidByEmployee,         //57
            [HumanReadable("Value of perquisites")]
            ValueOfPerquisites,         //58   till perk salary components
            /// <summary>
            /// ColumnNames[59] reads "Perquisite value of conveyance/car", not this attribute's
            /// "Conveyance". The two sources therefore give different header text for this column.
            /// </summary>
            [HumanReadable("Conveyance")]
            Conveyance,  // 59
            [HumanReadable("Remuneration paid on behalf of employee")]
            Remuneration,        //60
            [HumanReadable("Taxable LTC")]
            TaxableLTC,                 //61
            [HumanReadable("Others Benefits")]
            OtherBenefits,              //62

            [HumanReadable("PF in excess of 12%")]
            PFInExcessOf12Perc,         //63
            [HumanReadable("Excess Interest Credited")]
            ExcessInterestCredited,        //64  
            /// <summary>
            /// StandardDeduction is 65, the last single column. Every member after it belongs to a
            /// Section 10 group.
            /// </summary>
            [HumanReadable("Standard Deduction(SD)")]
            StandardDeduction,

            /// <summary>
            /// Twenty groups of Particulars, Amount and Remarks follow. Group k starts at 66 + 3(k
            /// - 1), so group 3 spans 72 to 74 and group 20 spans 123 to 125.
            /// </summary>
            [HumanReadable("Particulars")]
            Section10Particular1,            //66
            [HumanReadable("Amount")]
            Section10Amount1,       // 67 
            [HumanReadable("Remarks")]
            Section10Remarks1,            //68

            /// <summary>
            /// As with the income groups, the attribute texts repeat for all twenty groups.
            /// ColumnNames numbers them instead: index 69 is "Particulars2" and index 70 is
            /// "Amount2".
            /// </summary>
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
            /// <summary>
            /// Section10Remarks20 is 125, the highest value. Valid indexes into ColumnNames are
            /// therefore 0 to 125, and the array holds 126 entries.
            /// </summary>
            [HumanReadable("Remarks")]
            Section10Remarks20, 
        };

        /// <summary>
        /// Entries follow the enum's order, entry for entry. Adding or removing an entry here
        /// without the same change to Column moves every later header onto a different member.
        /// </summary>
        public static string[] ColumnNames = { "Employee No.", "PPO Number",  "Account Number", 
	                                               "Employee Name", "Employee PAN", 
	                                               "Designation of Employee", "Gender", 
	                                               "Senior Citizen / Very Senior Citizen", "Employment From Date", 
	                                               "Employment To Date", "Flat/Door/Block No.", "Name of Building", 
	                                               "Street/Road Name", "Area", "City","State","Pincode","Phone","Email",
                                                   "Basic Salary", "Taxable Allowance(allowance less section 10 exemptions)", "Entertainment allowance(ET)",
                                                   "Tax on Employment(PT)", "Other Income",
                                                   "Particulars1","Gross Amount1","Deductible Amount1", 
                                                   "Particulars2", "Gross Amount2","Deductible Amount2", "Particulars3",
                                                   "Gross Amount3","Deductible Amount3","Particulars4","Gross Amount4",
                                                   "Deductible Amount4","Particulars5","Gross Amount5","Deductible Amount5",
                                                   "Particulars6","Gross Amount6","Deductible Amount6",
                                                   "Income Tax on Total Income", 
                                                   "Income Tax Credit u/s 87A", "Surcharge",
                                                   "Education Cess","Relief U/S 89 ",
                                                   "Previous Employment Income Tax", "Previous Employment Cess",
                                                   "TDS made without Deduction details IncomeTax", "TDS made without Deduction details Cess",  

                                      

                                               "Perk - Where accommodation is unfurnished",
                                               "Perk - Furnished - Value as if accomodation is unfurnished", 
                                               "Cost of Furniture",
                                               "Furniture Rentals", "Perquisite value of furniture",
                                               "Perk-Furnished-Total",
	                                               "Rent paid by employee", "Value of perquisites",
                                                   "Perquisite value of conveyance/car",
                                                   "Remuneration paid on behalf of employee",
                                               "Taxable LTC", 
                                                   "Others Benefits","PF in excess of 12%",
                                                   "Excess Interest Credited",
                                                   "Standard Deduction(SD)",

                                                    "Particulars1","Amount1","Remarks1","Particulars2",
                                                    "Amount2", "Remarks2", "Particulars3",
		                                            "Amount3", "Remarks3", "Particulars4",
		                                            "Amount4", "Remarks4", "Particulars5",
		                                            "Amount5", "Remarks5","Particulars6",
		                                            "Amount6", "Remarks6","Particulars7",
		                                            "Amount7",  "Remarks7","Particulars8",
		                                            "Amount8", "Remarks8","Particulars9",
		                                            "Amount9",  "Remarks9","Particulars10",
		                                            "Amount10",  "Remarks10","Particulars11",
		                                          "Amount11",  "Remarks11","Particulars12",
		                                            "Amount12",  "Remarks12","Particulars13",
		                                            "Amount13",  "Remarks13","Particulars14",
		                                            "Amount14",  "Remarks14","Particulars15",
		                                            "Amount15", "Remarks15","Particulars16",
		                                            "Amount16",  "Remarks16","Particulars17",
		                                      "Amount17",   "Remarks17", "Particulars18",
		                                            "Amount18",  "Remarks18","Particulars19",
		                                            "Amount19", "Remarks19","Particulars20",
                                                    "Amount20",  "Remarks20"}; 

    }
}
