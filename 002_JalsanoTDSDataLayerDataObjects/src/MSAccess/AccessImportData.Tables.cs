/*
 * Reads records from an Access database over OleDb for import. GetTable maps a logical table name
 * to a fixed SELECT against the Access tables and returns what GetData yields for that query.
 * GetDeductorFromDataRow turns a row shaped like the "Deductor" query into a deductor with its
 * responsible person, stamping it with the class's branchId. Comma-separated serial numbers given
 * to GetTable are rebuilt by ToIntegerList before being pasted into IN clauses, so only integer
 * text reaches the SQL. GetDeductorState opens its own connection from _connectionString and reads
 * one value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        /// <summary>
        /// Expects a row carrying every column named in the "Deductor" query of GetTable; a missing
        /// column makes the DataRow indexer throw before any object is returned.
        /// </summary>
        private AccessDeductor GetDeductorFromDataRow(DataRow row)
        {
            AccessDeductor deductor = new AccessDeductor();
            AccessResponsiblePerson respPerson = new AccessResponsiblePerson();
            // The ID is not read from the row, since the Deductor query selects no key column for
            // it.
            deductor.DeductorID = -1;
            deductor.BranchID = branchId;
            deductor.DeductorName = Convert.ToString(row["NAMEOFDEDUCTOR"]);
            deductor.Address1 = Convert.ToString(row["EMPADDRESS1"]);
            deductor.Address2 = Convert.ToString(row["EMPADDRESS2"]);
            deductor.Address3 = Convert.ToString(row["EMPADDRESS3"]);
            deductor.Address4 = Convert.ToString(row["EMPADDRESS4"]);
            deductor.Address5 = Convert.ToString(row["EMPADDRESS5"]);
            deductor.StateID = Common.ConvertToInt(row["EMPSTATE"]);
            // Only the exact text "Y" gives true; "y", DBNull (which Convert.ToString turns into
            // "") or any other text gives false. The same rule holds for the other "Y" flags
            // below.
            deductor.AddressChange = (Convert.ToString(row["ADDCHANGE"]) == "Y") ? true : false;
            deductor.TAN = Convert.ToString(row["TANOFDEDUCTOR"]);
            deductor.PAN = Convert.ToString(row["PANOFTAN"]);
            deductor.PinCode = Convert.ToString(row["EMPPIN"]);
            deductor.EmailAddress = Convert.ToString(row["EMPEMAIL"]);
            deductor.STDCode = Convert.ToString(row["EMPSTDCODE"]);
            // Keeps only the first four characters as the year, so "2010-11" becomes 2010. Text
            // shorter than four characters, including a DBNull turned into "", throws
            // ArgumentOutOfRangeException, and non-digit text throws FormatException.
            deductor.FinancialYear = Convert.ToInt32(Convert.ToString(row["FINANCIALYEAR"]).Substring(0, 4));
            deductor.PhoneNumber = Convert.ToString(row["EMPTELEPHONE"]);
            deductor.IsResident = Common.ConvertToBoolean(row["RESIDENTYN"]);
            deductor.IsTDSExisting = (Convert.ToString(row["TDSEXISTING"]) == "Y") ? true : false;
            deductor.FaxNumber = Convert.ToString(row["EMPFAX"]);
            deductor.ReturnType = Common.ConvertToInt(row["ERETURN"]);
            deductor.IsAOApproved = (Convert.ToString(row["AOAPPROVAL"]) == "Y") ? true : false;
            deductor.AOApprovalNumber = Convert.ToString(row["AOAPPROVALNUM"]);
            // Shares the RESPERSONDESIGN column with the responsible person's Designation set
            // further down.
            deductor.AODesignation = Convert.ToString(row["RESPERSONDESIGN"]);
            deductor.StatusID = GetDeductorStatus(Convert.ToString(row["STATUS"]));
            deductor.DeductorTypeID = GetDeductorTypeID(Convert.ToString(row["DEDTRTYPE"]));
            deductor.GovtAddStateID = Common.ConvertToInt(row["GOVTSTATECODE"]);
            deductor.GovtAddPAOCode = Convert.ToString(row["PAOCODE"]);
            deductor.GovtAddPAORegnNo = Convert.ToString(row["PAOREGNO"]);
            deductor.GovtAddDDOCode = Convert.ToString(row["DDOCODE"]);
            deductor.GovtAddDDORegnNo = Convert.ToString(row["DDOREGNO"]);
            deductor.GovtAddMinistry = Common.ConvertToInt(row["MINISTRYCODE"]);
            deductor.GovtAddOtherName = Convert.ToString(row["MINISTRYOTHER"]);

            // Built from the same FORM24BHR row as the deductor, so each deductor gets exactly one
            // responsible person.
            respPerson.PersonID = -1;
            respPerson.PersonName = Convert.ToString(row["RESPERSONNAME"]);
            respPerson.Designation = Convert.ToString(row["RESPERSONDESIGN"]);
            // Stored as text: "1" when the male flag converts to true, "0" for everything else.
            respPerson.Gender = Common.ConvertToBoolean(row["RESPERSONMALE"]) == true ? "1" : "0";
            respPerson.Address1 = Convert.ToString(row["RESPERSONADD1"]);
            respPerson.Address2 = Convert.ToString(row["RESPERSONADD2"]);
            respPerson.Address3 = Convert.ToString(row["RESPERSONADD3"]);
            respPerson.Address4 = Convert.ToString(row["RESPERSONADD4"]);
            respPerson.Address5 = Convert.ToString(row["RESPERSONADD5"]);
            respPerson.StateID = Common.ConvertToInt(row["RESPERSONSTATE"]);
            respPerson.PinCode = Convert.ToString(row["RESPERSONPIN"]);
            respPerson.EmailAddress = Convert.ToString(row["RESPERSONEMAIL"]);
            respPerson.STDCode = Convert.ToString(row["RESPERSONSTDCODE"]);
            respPerson.PhoneNumber = Convert.ToString(row["RESPERSONTELEPHONE"]);
            // The Deductor query selects no mobile column, so this is always empty.
            respPerson.MobileNumber = string.Empty;
            respPerson.AddressChange = (Convert.ToString(row["RESPERSONADDCNG"]) == "Y") ? true : false;
            respPerson.FaxNumber = Convert.ToString(row["RESPERSONFAX"]);
            respPerson.FatherName = Convert.ToString(row["RESPERSONFATHER"]);
            deductor.ResponsiblePersons = respPerson;

            return deductor;
        }
        /// <summary>
        /// ExecuteScalar returns the first column of the first row only. A DBNull value gives 0,
        /// and an empty table also gives 0 because ExecuteScalar then returns null and
        /// Convert.ToInt32(null) is 0.
        /// </summary>
        int GetDeductorState()
        {
            int strState;
            // The using block disposes the connection even if the query throws, which the explicit
            // Close would miss.
            using (OleDbConnection myConnection = new OleDbConnection(_connectionString))
            {
                OleDbCommand cmdSelect = new OleDbCommand();
                cmdSelect.Connection = myConnection;
                myConnection.Open();
                cmdSelect.CommandText = "SELECT EMPSTATE FROM FORM24BHR";

                OleDbDataAdapter daSelect = new OleDbDataAdapter();
                daSelect.SelectCommand = cmdSelect;

                object stateValue = cmdSelect.ExecuteScalar();
                strState = Convert.IsDBNull(stateValue) ? 0 : Convert.ToInt32(stateValue);

                myConnection.Close();
            }
            return strState;

        }

        /// <summary>
        /// empSlNo is read only by "RevAckDetail", and serialNos only by the PartPayment,
        /// Section16Details and ChapterVIADetails cases. A name matching no case leaves the query
        /// as "" when it reaches GetData.
        /// </summary>
        public DataTable GetTable(string tableName, int empSlNo, string serialNos)
        {
            DataTable table = new DataTable();
            string sqlSelect = "";
            // Cleaned once up front, whatever the case, so every IN clause below receives the
            // integer-only list.
            string safeSerialNos = ToIntegerList(serialNos);
            switch (tableName)
            {
                case "FinYear":
                    sqlSelect = "SELECT FINANCIALYEAR FROM FORM24BHR";
                    break;
                case "Deductor":
                    sqlSelect = "SELECT NAMEOFDEDUCTOR,EMPADDRESS1,EMPADDRESS2,EMPADDRESS3,EMPADDRESS4,EMPADDRESS5,EMPSTATE,ADDCHANGE,TANOFDEDUCTOR,PANOFTAN,EMPPIN,EMPEMAIL,EMPSTDCODE,EMPTELEPHONE,RESIDENTYN,TDSEXISTING,EMPFAX,ERETURN,QUARTER,FINANCIALYEAR,RESPERSONNAME,RESPERSONDESIGN,RESPERSONADD1,RESPERSONADD2,RESPERSONADD3,RESPERSONADD4,RESPERSONADD5,RESPERSONSTATE,RESPERSONPIN,RESPERSONEMAIL,RESPERSONSTDCODE,RESPERSONTELEPHONE,RESPERSONFATHER,RESPERSONMALE,RESPERSONADDCNG,RESPERSONFAX,AOAPPROVAL,AOAPPROVALNUM,STATUS,DEDTRTYPE,GOVTSTATECODE,PAOCODE,PAOREGNO,DDOCODE,DDOREGNO,MINISTRYCODE,MINISTRYOTHER,QUARTER,TANREGNO FROM FORM24BHR";
                    break;
                case "State":
                    sqlSelect = "SELECT EMPSTATE FROM FORM24BHR";
                    break;
                case "Bank":
                    sqlSelect = "SELECT BANKID,BANKNAME,BRANCHNAME,BRANCHCODE FROM BRANCHCODE";
                    break;
                case "Employee":
                    sqlSelect = "SELECT EMPSERIALNO,EMPNAME,TITLE,EMPDESIGNATION,EMPLOYMENTFROM,EMPLOYMENTTO,MALE,SENIOR,EMPPAN,EMPPANREF,EMPADD1,EMPADD2,EMPADD3,EMPADD4,EMPADD5,EMPSTATE,EMPPIN,EMPREF,EMPPHONE,EMPEMAIL FROM EMPMASTER";
                    break;
                case "NonEmployee":
                    sqlSelect = "SELECT DEDUCTEEID,DEDUCTEECODE,DEDUCTEENAME,DEDUCTEEPAN,DEDUCTEEPANREF,DEDUCTEEADD1,DEDUCTEEADD2,DEDUCTEEADD3,DEDUCTEEADD4,DEDUCTEEADD5,DEDUCTEESTATE,DEDUCTEEPIN,DEDUCTEEREF,DEDUCTEEPHONE,DEDUCTEEEMAIL,FORMFLAG,TITLE,TRANSPORTERYN FROM DEDUCTEEMASTER";
                    break;
                case "Form24Deduction":
                    // IIF(ISNULL(...)) turns a null reason into an empty string under the alias
                    // NONDEDREASON. Brackets make Access read QUARTER, FORMNO, MODE and SECTION as
                    // column names. Rows come ordered by quarter.
                    sqlSelect = "SELECT [QUARTER],[FORMNO],DEDUCTEERECNO,EMPSERIALNO,[MODE],LASTEMPPAN,LASTEMPPANREF,INCOMETAX,SURCHARGE,CESS,TAXDEDUCTED,AMTOFPAYMENT,AMTPAIDDATE,TAXDEDUCTEDDATE,ITRATE,SURCHARGERATE,CESSRATE,PARTPAY,IIF(ISNULL(NONDEDUCTREASON),'',NONDEDUCTREASON) AS NONDEDREASON,[SECTION],FREELYEDIT,BOOKENTRY,GROSSINGUP,UTN,PANVALIDBYITD FROM FORM24DDR ORDER BY [QUARTER]";
                    break;
                case "PartPayment24":
                    // The deductee record numbers come only from the cleaned list, never from the
                    // raw serialNos text.
                    sqlSelect = "SELECT DEDUCTEERECNO,AMOUNT,PARTPAYRECNUM,INCOMETAX,SURCHARGE,CESS,QUARTER FROM FORM16A24 WHERE DEDUCTEERECNO IN( " + safeSerialNos + ")";
                    break;
                case "Form26Deduction":
                    sqlSelect = "SELECT [QUARTER],[FORMNO],DEDUCTEEID,DEDUCTEERECNO,[MODE],LASTDEDPAN,LASTDEDPANREF,INCOMETAX,SURCHARGE,CESS,TAXDEDUCTED,AMTOFPAYMENT,AMTPAIDDATE,TAXDEDUCTEDDATE,ITRATE,SURCHARGERATE,CESSRATE,TAXRATE,PARTPAY,IIF(ISNULL(NONDEDUCTREASON),'',NONDEDUCTREASON) AS NONDEDREASON,[SECTION],FREELYEDIT,BOOKENTRY,GROSSINGUP,UTN,PANVALIDBYITD FROM FORM26DDR ORDER BY [QUARTER]";
                    break;
                case "PartPayment26":
                    sqlSelect = "SELECT DEDUCTEERECNO,AMOUNT,PARTPAYRECNUM,INCOMETAX,SURCHARGE,CESS,QUARTER FROM FORM16A26 WHERE DEDUCTEERECNO IN( " + safeSerialNos + ")";
                    break;
                case "Form27Deduction":
                    sqlSelect = "SELECT [QUARTER],[FORMNO],DEDUCTEEID,DEDUCTEERECNO,[MODE],LASTDEDPAN,LASTDEDPANREF,INCOMETAX,SURCHARGE,CESS,TAXDEDUCTED,AMTOFPAYMENT,AMTPAIDDATE,TAXDEDUCTEDDATE,ITRATE,SURCHARGERATE,CESSRATE,TAXRATE,PARTPAY,IIF(ISNULL(NONDEDUCTREASON),'',NONDEDUCTREASON) AS NONDEDREASON,[SECTION],FREELYEDIT,BOOKENTRY,GROSSINGUP,UTN,PANVALIDBYITD FROM FORM27DDR ORDER BY [QUARTER]";
                    break;
                case "PartPayment27":
                    sqlSelect = "SELECT DEDUCTEERECNO,AMOUNT,PARTPAYRECNUM,INCOMETAX,SURCHARGE,CESS,QUARTER FROM FORM16A27 WHERE DEDUCTEERECNO IN( " + safeSerialNos + ")";
                    break;
                case "Form24Challan":
                    // The LEFT JOIN keeps challans whose BANKBRCODE matches no BRANCHCODE row;
                    // their BANKID is then null.
                    sqlSelect = "SELECT C.CHALLANDRN,C.[QUARTER],C.NILCHALLAN,C.BANKBRCODE,C.BANKCHANUM,C.LASTBANKCHANUM,C.TVNUM,C.LASTTVNUM,C.CHAVCHDATE,C.LASTCHAVCHDATE,C.[SECTION],C.INCOMETAX,C.SURCHARGE,C.EDUCESS,C.INTEREST,C.PENALTY,C.OTHERS,C.AMTDEDUCTED,C.CHEQUENO,C.CHEQUEDATE,C.DRAWNBANK,C.COMPANY,C.TRN,B.BANKID FROM FORM24CDR C LEFT JOIN BRANCHCODE B ON C.BANKBRCODE = B.BRANCHCODE";
                    break;
                case "Form26Challan":
                    sqlSelect = "SELECT C.CHALLANDRN,C.[QUARTER],C.NILCHALLAN,C.BANKBRCODE,C.BANKCHANUM,C.LASTBANKCHANUM,C.TVNUM,C.LASTTVNUM,C.CHAVCHDATE,C.LASTCHAVCHDATE,C.[SECTION],C.INCOMETAX,C.SURCHARGE,C.EDUCESS,C.INTEREST,C.PENALTY,C.OTHERS,C.AMTDEDUCTED,C.CHEQUENO,C.CHEQUEDATE,C.DRAWNBANK,C.COMPANY,C.TRN,B.BANKID FROM FORM26CDR C LEFT JOIN BRANCHCODE B ON C.BANKBRCODE=B.BRANCHCODE";
                    break;
                case "Form27Challan":
                    sqlSelect = "SELECT C.CHALLANDRN,C.[QUARTER],C.NILCHALLAN,C.BANKBRCODE,C.BANKCHANUM,C.LASTBANKCHANUM,C.TVNUM,C.LASTTVNUM,C.CHAVCHDATE,C.LASTCHAVCHDATE,C.[SECTION],C.INCOMETAX,C.SURCHARGE,C.EDUCESS,C.INTEREST,C.PENALTY,C.OTHERS,C.AMTDEDUCTED,C.CHEQUENO,C.CHEQUEDATE,C.DRAWNBANK,C.COMPANY,C.TRN,B.BANKID FROM FORM27CDR C LEFT JOIN BRANCHCODE B ON C.BANKBRCODE=B.BRANCHCODE";
                    break;
                case "Salary":
                    // The LEFT JOIN keeps every FORM24SDR salary row; the PROFTDSMADE columns come
                    // back null for employees without a matching serial number.
                    sqlSelect = "SELECT FORM24SDR.EMPSERIALNO,FORM24SDR.TOTAMTSALARY,FORM24SDR.TOTAMTHOUSERENT,FORM24SDR.VALUEOFPERQUISITIES,FORM24SDR.TOTAL331332333,FORM24SDR.TOTALDEDUCTION,FORM24SDR.INCOMECHARGEABLE,FORM24SDR.OTHERINCOME,FORM24SDR.GROSSTOTALINCOME,FORM24SDR.TOTAMTDEDUCTIBLE,FORM24SDR.TOTTAXABLEINCOME,FORM24SDR.INCOMETAXONINCOME,FORM24SDR.SURCHARGE,FORM24SDR.EDUCESS,FORM24SDR.TOTINCOMETAX,FORM24SDR.ITRELIEF89,FORM24SDR.NETTAXPAYABLE,FORM24SDR.TDSINCOMETAX,FORM24SDR.TDSSURCHARGE,FORM24SDR.TDSEDUCESS,FORM24SDR.TOTALINCOMETDS,FORM24SDR.TAXPAYABLE,FORM24SDR.ACCVALUE,FORM24SDR.ACCVALUEASIF,FORM24SDR.COSTOFFURNITURE,FORM24SDR.FURRENT,FORM24SDR.FURNITUREPERQVALUE,FORM24SDR.TOTAL239241,FORM24SDR.RENT,FORM24SDR.PERQUISITEVALUE,FORM24SDR.CONVEYANCE,FORM24SDR.REMUNERATION,FORM24SDR.CONCESSIONALPASS,FORM24SDR.OTHERBENEFIT,FORM24SDR.RECOGNISEDPF,FORM24SDR.INTERESTCREDITED,FORM24SDR.TOTAL244250,FORM24SDR.PSAL,FORM24SDR.INCHOUSE,FORM24SDR.INCBUS,FORM24SDR.INCCAP,FORM24SDR.INCOTH,PROFTDSMADE.INCTAXP,PROFTDSMADE.SURCHP,PROFTDSMADE.CESSP,PROFTDSMADE.INCTAXM,PROFTDSMADE.SURCHM,PROFTDSMADE.CESSM FROM FORM24SDR LEFT JOIN PROFTDSMADE ON FORM24SDR.EMPSERIALNO=PROFTDSMADE.EMPSERIALNO";
                    break;
                case "Section16Details":
                    // Like ChapterVIADetails, restricted to the employee serial numbers left after
                    // cleaning.
                    sqlSelect = "SELECT EMPSERIALNO,SECID,TOTAMT,REMARKS FROM FORM24S16 WHERE EMPSERIALNO IN( " + safeSerialNos + ")";
                    break;
                case "ChapterVIADetails":
                    sqlSelect = "SELECT EMPSERIALNO,[SECTION],GRSAMT,QAMT,TOTAMT,REMARKS FROM FORM24C6A WHERE EMPSERIALNO IN( " + safeSerialNos + ")";
                    break;
                case "AckDetail":
                    sqlSelect = "SELECT UNIQUEID,FORMNUM,QUARTER,ORGRRRNUM,ORGFILEDDATE FROM ACKNUMORG";
                    break;
                case "RevAckDetail":
                    // empSlNo is an int, so the concatenation can only add digits and possibly a
                    // minus sign.
                    sqlSelect = "SELECT REVRRRNUM,REVFILEDDATE FROM ACKNUMREV WHERE UNIQUEID=" + empSlNo;
                    break;
                case "ChallanLinkForm24":
                    // Reads the same FORM16A24 table as "PartPayment24" but unfiltered, returning
                    // every challan link row; the Form26 and Form27 variants work alike.
                    sqlSelect = "SELECT CHALLANDRN,PARTPAYRECNUM,DEDUCTEERECNO,QUARTER,QUARTERC FROM FORM16A24";
                    break;
                case "ChallanLinkForm26":
                    sqlSelect = "SELECT CHALLANDRN,PARTPAYRECNUM,DEDUCTEERECNO,QUARTER,QUARTERC FROM FORM16A26";
                    break;
                case "ChallanLinkForm27":
                    sqlSelect = "SELECT CHALLANDRN,PARTPAYRECNUM,DEDUCTEERECNO,QUARTER,QUARTERC FROM FORM16A27";
                    break;
            }

            // Whatever GetData returns for the query is passed straight back to the caller.
            table = GetData(sqlSelect);
            return table;
        }

        /// <summary>
        /// Splits on commas, trims each piece and keeps only pieces int.TryParse accepts, rewriting
        /// each from the parsed number: " 7, 012,abc,-3" becomes "7,12,-3". Pieces beyond int range
        /// fail to parse and are dropped, duplicates are kept, and null or "" is returned
        /// unchanged.
        /// </summary>
        private static string ToIntegerList(string values)
        {
            if (string.IsNullOrEmpty(values))
                return values;

            List<string> numbers = new List<string>();
            foreach (string value in values.Split(','))
            {
                int number;
                if (int.TryParse(value.Trim(), out number))
                    numbers.Add(number.ToString());
            }
            return string.Join(",", numbers.ToArray());
        }
    }
}
