-- Procedures called by SqlDirectTax (002/MSSql/SQLDirectTax.cs): direct-tax customers and their
-- payments, each with an audit trail (maker / checker), the duplicate checks and the reports.
-- STATUS is TransactionStatus (1 = ToBeApproved, 2 = Approved, 3 = Rejected, 4 = ToBeDeleted,
-- 5 = Deleted); a record's status is the one of its latest audit row (V_DTAXCUSTOMER, V_DTAXPAYMENT).
-- A checker (isChecker = 1) sees what waits for him (ToBeApproved, ToBeDeleted) on the branches
-- assigned to him in ASSIGNBRANCHCUS (all branches when none is); a maker sees his branch
-- (BRANCHID <= 0: all). Text filters match anywhere; NULL or empty means no filter; amount bounds of
-- 0 and dates left out mean no bound. pageIndex is 1-based. Report dates come as text
-- (dd/MM/yyyy or yyyy-MM-dd).
DELIMITER //

-- Text date (dd/MM/yyyy, dd-MM-yyyy or yyyy-MM-dd, a time part ignored) as a date; NULL when empty.
CREATE FUNCTION USF_CUS_ToDate(p_TEXT VARCHAR(40)) RETURNS DATE DETERMINISTIC
BEGIN
  DECLARE v VARCHAR(40) DEFAULT SUBSTRING_INDEX(TRIM(IFNULL(p_TEXT, '')), ' ', 1);
  IF v = '' THEN RETURN NULL; END IF;
  IF v REGEXP '^[0-9]{4}-' THEN RETURN STR_TO_DATE(v, '%Y-%m-%d'); END IF;
  RETURN STR_TO_DATE(REPLACE(v, '-', '/'), '%d/%m/%Y');
END //

-- 1 when a checker may act on the branch: the user has no assigned branch, or this one.
CREATE FUNCTION USF_CUS_CheckerBranch(p_USERID INT, p_BRANCHID INT) RETURNS TINYINT DETERMINISTIC READS SQL DATA
BEGIN
  RETURN NOT EXISTS (SELECT 1 FROM ASSIGNBRANCHCUS WHERE USERID = p_USERID)
      OR EXISTS (SELECT 1 FROM ASSIGNBRANCHCUS WHERE USERID = p_USERID AND BRANCHID = p_BRANCHID);
END //

-- Customers -------------------------------------------------------------------------------------

-- Inserts (p_DTAXID <= 0 or unknown) or updates a customer and selects its id.
CREATE PROCEDURE USP_CUS_SaveDTaxCustomerMaster(IN p_DTAXID INT, IN p_PAN VARCHAR(10), IN p_TAN VARCHAR(10),
                                                IN p_NAME VARCHAR(150), IN p_CITY VARCHAR(100),
                                                IN p_PINCODE VARCHAR(10), IN p_STATEID INT,
                                                IN p_ADDRESS1 VARCHAR(150), IN p_ADDRESS2 VARCHAR(150),
                                                IN p_ADDRESS3 VARCHAR(150), IN p_ADDRESS4 VARCHAR(150),
                                                IN p_CUSTOMERID VARCHAR(50), IN p_EMAILID VARCHAR(150),
                                                IN p_PHONENUMBER VARCHAR(50))
BEGIN
  IF EXISTS (SELECT 1 FROM DTAXCUSTOMER WHERE DTAXID = p_DTAXID) THEN
    UPDATE DTAXCUSTOMER SET PAN = p_PAN, TAN = p_TAN, NAME = p_NAME, CITY = p_CITY, PINCODE = p_PINCODE,
           STATEID = p_STATEID, ADDRESS1 = p_ADDRESS1, ADDRESS2 = p_ADDRESS2, ADDRESS3 = p_ADDRESS3,
           ADDRESS4 = p_ADDRESS4, CUSTOMERID = p_CUSTOMERID, EMAILID = p_EMAILID,
           PHONENUMBER = p_PHONENUMBER
     WHERE DTAXID = p_DTAXID;
    SELECT p_DTAXID AS DTAXID;
  ELSE
    INSERT INTO DTAXCUSTOMER (PAN, TAN, NAME, CITY, PINCODE, STATEID, ADDRESS1, ADDRESS2, ADDRESS3,
                              ADDRESS4, CUSTOMERID, EMAILID, PHONENUMBER)
    VALUES (p_PAN, p_TAN, p_NAME, p_CITY, p_PINCODE, p_STATEID, p_ADDRESS1, p_ADDRESS2, p_ADDRESS3,
            p_ADDRESS4, p_CUSTOMERID, p_EMAILID, p_PHONENUMBER);
    SELECT LAST_INSERT_ID() AS DTAXID;
  END IF;
END //

-- A new audit row (p_DTAXAUDITID <= 0 or unknown), or the checker's decision on a waiting one.
CREATE PROCEDURE USP_CUS_SaveDTaxCustomerAudit(IN p_DTAXAUDITID INT, IN p_DTAXID INT, IN p_STATUS INT,
                                               IN p_REMARKS TEXT, IN p_USERNAME VARCHAR(100),
                                               IN p_ISDELETED TINYINT(1), IN p_BRANCHID INT)
BEGIN
  IF EXISTS (SELECT 1 FROM DTAXCUSTOMERAUDIT WHERE DTAXAUDITID = p_DTAXAUDITID) THEN
    UPDATE DTAXCUSTOMERAUDIT SET STATUS = p_STATUS, REMARKS = p_REMARKS, USERNAME = p_USERNAME,
           ISDELETED = IFNULL(p_ISDELETED, 0), AUDITDATE = NOW()
     WHERE DTAXAUDITID = p_DTAXAUDITID;
  ELSE
    INSERT INTO DTAXCUSTOMERAUDIT (DTAXID, STATUS, REMARKS, USERNAME, ISDELETED, BRANCHID)
    VALUES (p_DTAXID, p_STATUS, p_REMARKS, p_USERNAME, IFNULL(p_ISDELETED, 0), p_BRANCHID);
  END IF;
END //

-- One page of customers (filters as described at the top; p_STATUS > 0: that status only;
-- p_showApproved = 1: approved customers only).
CREATE PROCEDURE USP_CUS_GetDTaxCustomerDetailsPaged(IN p_PAGEINDEX INT, IN p_PAGESIZE INT, IN p_BRANCHID INT,
                                                     IN p_isChecker TINYINT(1), IN p_NAME VARCHAR(150),
                                                     IN p_customerID VARCHAR(50), IN p_PAN VARCHAR(10),
                                                     IN p_TAN VARCHAR(10), IN p_STATUS INT, IN p_userID INT,
                                                     IN p_showApproved TINYINT(1))
BEGIN
  DECLARE v_take INT DEFAULT GREATEST(IFNULL(p_PAGESIZE, 0), 0);
  DECLARE v_skip INT DEFAULT (GREATEST(IFNULL(p_PAGEINDEX, 1), 1) - 1) * GREATEST(IFNULL(p_PAGESIZE, 0), 0);
  SELECT C.DTAXID, C.PAN, C.TAN, C.NAME, C.CITY, C.PINCODE, C.STATEID, C.ADDRESS1, C.ADDRESS2, C.ADDRESS3,
         C.ADDRESS4, C.CUSTOMERID, C.EMAILID, C.PHONENUMBER, C.BRANCHCODE, C.DTAXAUDITID, C.REMARKS,
         C.ISDELETED, C.USERNAME, C.BRANCHID, C.STATUS
  FROM V_DTAXCUSTOMER C
  WHERE (IFNULL(p_NAME, '') = '' OR C.NAME LIKE CONCAT('%', p_NAME, '%'))
    AND (IFNULL(p_customerID, '') = '' OR C.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'))
    AND (IFNULL(p_PAN, '') = '' OR C.PAN LIKE CONCAT('%', p_PAN, '%'))
    AND (IFNULL(p_TAN, '') = '' OR C.TAN LIKE CONCAT('%', p_TAN, '%'))
    AND (IFNULL(p_STATUS, 0) <= 0 OR C.STATUS = p_STATUS)
    AND (IFNULL(p_showApproved, 0) = 0 OR C.STATUS = 2)
    AND IF(IFNULL(p_isChecker, 0) = 1,
           C.STATUS IN (1, 4) AND USF_CUS_CheckerBranch(p_userID, C.BRANCHID),
           (IFNULL(p_BRANCHID, 0) <= 0 OR C.BRANCHID = p_BRANCHID) AND C.STATUS <> 5)
  ORDER BY C.NAME, C.DTAXID
  LIMIT v_skip, v_take;
END //

CREATE PROCEDURE USP_CUS_GetDTaxCount(IN p_BRANCHID INT, IN p_isChecker TINYINT(1), IN p_NAME VARCHAR(150),
                                      IN p_customerID VARCHAR(50), IN p_PAN VARCHAR(10), IN p_TAN VARCHAR(10),
                                      IN p_STATUS INT, IN p_userID INT, IN p_showApproved TINYINT(1))
BEGIN
  SELECT COUNT(*) AS NOOFITEMS
  FROM V_DTAXCUSTOMER C
  WHERE (IFNULL(p_NAME, '') = '' OR C.NAME LIKE CONCAT('%', p_NAME, '%'))
    AND (IFNULL(p_customerID, '') = '' OR C.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'))
    AND (IFNULL(p_PAN, '') = '' OR C.PAN LIKE CONCAT('%', p_PAN, '%'))
    AND (IFNULL(p_TAN, '') = '' OR C.TAN LIKE CONCAT('%', p_TAN, '%'))
    AND (IFNULL(p_STATUS, 0) <= 0 OR C.STATUS = p_STATUS)
    AND (IFNULL(p_showApproved, 0) = 0 OR C.STATUS = 2)
    AND IF(IFNULL(p_isChecker, 0) = 1,
           C.STATUS IN (1, 4) AND USF_CUS_CheckerBranch(p_userID, C.BRANCHID),
           (IFNULL(p_BRANCHID, 0) <= 0 OR C.BRANCHID = p_BRANCHID) AND C.STATUS <> 5);
END //

-- NOOFITEMS: the number of branches assigned to the user in this module.
CREATE PROCEDURE USP_CUS_UserIsAssigned(IN p_USERID INT)
BEGIN
  SELECT COUNT(*) AS NOOFITEMS FROM ASSIGNBRANCHCUS WHERE USERID = p_USERID;
END //

-- Customers not deleted whose customer id starts with the text, on the branch (<= 0: all).
CREATE PROCEDURE USP_CUS_GetDirectTaxCustomer(IN p_customerID VARCHAR(50), IN p_BRANCHID INT)
BEGIN
  SELECT C.CUSTOMERID, C.NAME, C.DTAXID, C.PAN, C.TAN, C.BRANCHCODE
  FROM V_DTAXCUSTOMER C
  WHERE C.CUSTOMERID LIKE CONCAT(IFNULL(p_customerID, ''), '%')
    AND (IFNULL(p_BRANCHID, 0) <= 0 OR C.BRANCHID = p_BRANCHID)
    AND C.ISDELETED = 0 AND C.STATUS <> 5
  ORDER BY C.CUSTOMERID, C.DTAXID
  LIMIT 20;
END //

-- One customer: the one of the audit row p_dTaxAuditID, else the one with the customer id on the
-- branch (<= 0: any).
CREATE PROCEDURE USP_CUS_GetCustomerDTaxMasterDetails(IN p_BRANCHID INT, IN p_customerID VARCHAR(50),
                                                      IN p_dTaxAuditID INT)
BEGIN
  SELECT C.DTAXID, C.PAN, C.TAN, C.NAME, C.CITY, C.PINCODE, C.STATEID, C.ADDRESS1, C.ADDRESS2, C.ADDRESS3,
         C.ADDRESS4, C.EMAILID, C.PHONENUMBER, C.CUSTOMERID, C.USERNAME AS LASTEDITUSER, C.BRANCHID,
         IFNULL(A.DTAXAUDITID, C.DTAXAUDITID) AS DTAXAUDITID, IFNULL(A.REMARKS, C.REMARKS) AS REMARKS,
         IFNULL(A.ISDELETED, C.ISDELETED) AS ISDELETED, IFNULL(A.STATUS, C.STATUS) AS STATUS,
         IFNULL(A.AUDITDATE, C.AUDITDATE) AS AUDITDATE
  FROM V_DTAXCUSTOMER C
  LEFT JOIN DTAXCUSTOMERAUDIT A ON A.DTAXAUDITID = p_dTaxAuditID AND A.DTAXID = C.DTAXID
  WHERE IF(IFNULL(p_dTaxAuditID, 0) > 0, A.DTAXAUDITID IS NOT NULL,
           C.CUSTOMERID = p_customerID AND (IFNULL(p_BRANCHID, 0) <= 0 OR C.BRANCHID = p_BRANCHID))
  ORDER BY C.DTAXID DESC
  LIMIT 1;
END //

-- NOOFITEMS: other customers not deleted with the same PAN and TAN.
CREATE PROCEDURE USP_CUS_GetIsDuplicatePANTAN(IN p_PAN VARCHAR(10), IN p_TAN VARCHAR(10), IN p_DTAXID INT)
BEGIN
  SELECT COUNT(*) AS NOOFITEMS FROM V_DTAXCUSTOMER C
  WHERE IFNULL(C.PAN, '') = IFNULL(p_PAN, '') AND IFNULL(C.TAN, '') = IFNULL(p_TAN, '')
    AND C.DTAXID <> IFNULL(p_DTAXID, 0) AND C.ISDELETED = 0 AND C.STATUS <> 5;
END //

-- NOOFITEMS: other customers not deleted with the same customer id.
CREATE PROCEDURE USP_CUS_GetDuplicateCustomerID(IN p_customerID VARCHAR(50), IN p_DTAXID INT)
BEGIN
  SELECT COUNT(*) AS NOOFITEMS FROM V_DTAXCUSTOMER C
  WHERE C.CUSTOMERID = p_customerID AND C.DTAXID <> IFNULL(p_DTAXID, 0) AND C.ISDELETED = 0 AND C.STATUS <> 5;
END //

-- RETVAL 1 when the audit row was already acted on: no longer waiting (ToBeApproved, ToBeDeleted) or
-- followed by a later audit row of the customer; 0 while it still waits.
CREATE PROCEDURE USP_CUS_CheckApproval(IN p_dTaxAuditID INT)
BEGIN
  SELECT (A.STATUS NOT IN (1, 4)
          OR EXISTS (SELECT 1 FROM DTAXCUSTOMERAUDIT L WHERE L.DTAXID = A.DTAXID AND L.DTAXAUDITID > A.DTAXAUDITID)) AS RETVAL
  FROM DTAXCUSTOMERAUDIT A WHERE A.DTAXAUDITID = p_dTaxAuditID;
END //

-- Customers with an audit row in the period (text dates; empty: no bound), latest state first
-- table; p_isExcel = 1 gives the columns under their headings for the spreadsheet.
CREATE PROCEDURE USP_CUS_GetDTaxMasterData(IN p_fromDate VARCHAR(40), IN p_toDate VARCHAR(40),
                                           IN p_isExcel TINYINT(1))
BEGIN
  DECLARE v_from DATE DEFAULT USF_CUS_ToDate(p_fromDate);
  DECLARE v_to DATE DEFAULT USF_CUS_ToDate(p_toDate);
  IF IFNULL(p_isExcel, 0) = 1 THEN
    SELECT C.CUSTOMERID AS `Customer ID`, C.NAME AS `Name`, C.PAN AS `PAN`, C.TAN AS `TAN`,
           C.ADDRESS1 AS `Address 1`, C.ADDRESS2 AS `Address 2`, C.ADDRESS3 AS `Address 3`,
           C.ADDRESS4 AS `Address 4`, C.CITY AS `City`, C.PINCODE AS `Pin Code`, C.EMAILID AS `E-mail`,
           C.PHONENUMBER AS `Phone`, C.BRANCHCODE AS `Branch`, C.STATUS AS `Status`
    FROM V_DTAXCUSTOMER C
    WHERE (v_from IS NULL OR DATE(C.AUDITDATE) >= v_from) AND (v_to IS NULL OR DATE(C.AUDITDATE) <= v_to)
    ORDER BY C.NAME, C.DTAXID;
  ELSE
    SELECT C.DTAXID, C.CUSTOMERID, C.NAME, C.PAN, C.TAN, C.ADDRESS1, C.ADDRESS2, C.ADDRESS3, C.ADDRESS4,
           C.CITY, C.PINCODE, C.STATEID, C.EMAILID, C.PHONENUMBER, C.BRANCHID, C.BRANCHCODE, C.STATUS,
           C.ISDELETED, C.USERNAME, C.AUDITDATE
    FROM V_DTAXCUSTOMER C
    WHERE (v_from IS NULL OR DATE(C.AUDITDATE) >= v_from) AND (v_to IS NULL OR DATE(C.AUDITDATE) <= v_to)
    ORDER BY C.NAME, C.DTAXID;
  END IF;
END //

-- Payments --------------------------------------------------------------------------------------

-- Inserts (p_DTAXPAYID <= 0 or unknown) or updates a payment and selects its id.
CREATE PROCEDURE USP_CUS_SaveDTaxPayment(IN p_DTAXPAYID INT, IN p_CHALLANTYPE INT, IN p_TAXAPPLICABLE INT,
                                         IN p_PAYMENTTYPE INT, IN p_DTAXID INT, IN p_NATOFPAY INT,
                                         IN p_INCOMETAX DECIMAL(18,2), IN p_SURCHARGE DECIMAL(18,2),
                                         IN p_EDUCESS DECIMAL(18,2), IN p_INTEREST DECIMAL(18,2),
                                         IN p_PENALTY DECIMAL(18,2), IN p_OTHERS DECIMAL(18,2),
                                         IN p_LATEFEE DECIMAL(18,2), IN p_FINACLETRANSID VARCHAR(50),
                                         IN p_TRANSDATE DATETIME, IN p_AssessmentYear VARCHAR(10))
BEGIN
  IF EXISTS (SELECT 1 FROM DTAXPAYMENT WHERE DTAXPAYID = p_DTAXPAYID) THEN
    UPDATE DTAXPAYMENT SET CHALLANTYPE = p_CHALLANTYPE, TAXAPPLICABLE = p_TAXAPPLICABLE,
           PAYMENTTYPE = p_PAYMENTTYPE, DTAXID = p_DTAXID, NATOFPAY = p_NATOFPAY,
           INCOMETAX = IFNULL(p_INCOMETAX, 0), SURCHARGE = IFNULL(p_SURCHARGE, 0),
           EDUCESS = IFNULL(p_EDUCESS, 0), INTEREST = IFNULL(p_INTEREST, 0), PENALTY = IFNULL(p_PENALTY, 0),
           OTHERS = IFNULL(p_OTHERS, 0), LATEFEE = IFNULL(p_LATEFEE, 0), FINACLETRANSID = p_FINACLETRANSID,
           TRANSDATE = p_TRANSDATE, ASSESSMENTYEAR = p_AssessmentYear
     WHERE DTAXPAYID = p_DTAXPAYID;
    SELECT p_DTAXPAYID AS DTAXPAYID;
  ELSE
    INSERT INTO DTAXPAYMENT (CHALLANTYPE, TAXAPPLICABLE, PAYMENTTYPE, DTAXID, NATOFPAY, INCOMETAX, SURCHARGE,
                             EDUCESS, INTEREST, PENALTY, OTHERS, LATEFEE, FINACLETRANSID, TRANSDATE,
                             ASSESSMENTYEAR)
    VALUES (p_CHALLANTYPE, p_TAXAPPLICABLE, p_PAYMENTTYPE, p_DTAXID, p_NATOFPAY, IFNULL(p_INCOMETAX, 0),
            IFNULL(p_SURCHARGE, 0), IFNULL(p_EDUCESS, 0), IFNULL(p_INTEREST, 0), IFNULL(p_PENALTY, 0),
            IFNULL(p_OTHERS, 0), IFNULL(p_LATEFEE, 0), p_FINACLETRANSID, p_TRANSDATE, p_AssessmentYear);
    SELECT LAST_INSERT_ID() AS DTAXPAYID;
  END IF;
END //

-- A new audit row (p_DTAXPAYAUDITID <= 0 or unknown), or the checker's decision on a waiting one;
-- selects the audit id.
CREATE PROCEDURE USP_CUS_SaveDTaxPayAudit(IN p_DTAXPAYAUDITID INT, IN p_BRANCHID INT, IN p_DTAXPAYID INT,
                                          IN p_STATUS INT, IN p_ISDELETED TINYINT(1), IN p_USERNAME VARCHAR(100),
                                          IN p_REMARKS TEXT, IN p_ISCHECKER TINYINT(1))
BEGIN
  IF EXISTS (SELECT 1 FROM DTAXPAYAUDIT WHERE DTAXPAYAUDITID = p_DTAXPAYAUDITID) THEN
    UPDATE DTAXPAYAUDIT SET STATUS = p_STATUS, ISDELETED = IFNULL(p_ISDELETED, 0), USERNAME = p_USERNAME,
           REMARKS = p_REMARKS, ISCHECKER = IFNULL(p_ISCHECKER, 0), AUDITDATE = NOW()
     WHERE DTAXPAYAUDITID = p_DTAXPAYAUDITID;
    SELECT p_DTAXPAYAUDITID AS DTAXPAYAUDITID;
  ELSE
    INSERT INTO DTAXPAYAUDIT (DTAXPAYID, BRANCHID, STATUS, ISDELETED, USERNAME, REMARKS, ISCHECKER)
    VALUES (p_DTAXPAYID, p_BRANCHID, p_STATUS, IFNULL(p_ISDELETED, 0), p_USERNAME, p_REMARKS,
            IFNULL(p_ISCHECKER, 0));
    SELECT LAST_INSERT_ID() AS DTAXPAYAUDITID;
  END IF;
END //

-- One page of payments (filters as described at the top; totals are the sum of all components).
CREATE PROCEDURE USP_CUS_GetCustomerDTaxPayDetailsPaged(IN p_pageIndex INT, IN p_pageSize INT, IN p_BRANCHID INT,
                                                        IN p_ISCHECKER TINYINT(1), IN p_NAME VARCHAR(150),
                                                        IN p_customerID VARCHAR(50), IN p_PAN VARCHAR(10),
                                                        IN p_TAN VARCHAR(10), IN p_challanType INT,
                                                        IN p_finacleTransID VARCHAR(50),
                                                        IN p_totalFrom DECIMAL(18,2), IN p_totalTo DECIMAL(18,2),
                                                        IN p_incomeTaxFrom DECIMAL(18,2), IN p_incomeTaxTo DECIMAL(18,2),
                                                        IN p_interestFrom DECIMAL(18,2), IN p_interestTo DECIMAL(18,2),
                                                        IN p_transDateFrom DATETIME, IN p_transDateTo DATETIME,
                                                        IN p_USERID INT)
BEGIN
  DECLARE v_take INT DEFAULT GREATEST(IFNULL(p_pageSize, 0), 0);
  DECLARE v_skip INT DEFAULT (GREATEST(IFNULL(p_pageIndex, 1), 1) - 1) * GREATEST(IFNULL(p_pageSize, 0), 0);
  SELECT P.DTAXPAYID, P.CHALLANTYPE, P.TAXAPPLICABLE, P.PAYMENTTYPE, P.DTAXID, P.NATOFPAY, P.INCOMETAX,
         P.SURCHARGE, P.EDUCESS, P.INTEREST, P.PENALTY, P.OTHERS, P.LATEFEE, P.CHAREFNO, P.BANKREFNO,
         P.ASSESSMENTYEAR, P.REFERENCEDOC, P.CONTENTTYPE, P.FILENAME, P.FINACLETRANSID, P.TRANSDATE,
         P.DTAXPAYAUDITID, P.BRANCHID, P.STATUS, P.ISDELETED, P.USERNAME, P.BRANCH, P.NAME, P.PAN, P.TAN,
         P.CUSTOMERID
  FROM V_DTAXPAYMENT P
  WHERE (IFNULL(p_NAME, '') = '' OR P.NAME LIKE CONCAT('%', p_NAME, '%'))
    AND (IFNULL(p_customerID, '') = '' OR P.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'))
    AND (IFNULL(p_PAN, '') = '' OR P.PAN LIKE CONCAT('%', p_PAN, '%'))
    AND (IFNULL(p_TAN, '') = '' OR P.TAN LIKE CONCAT('%', p_TAN, '%'))
    AND (IFNULL(p_challanType, 0) <= 0 OR P.CHALLANTYPE = p_challanType)
    AND (IFNULL(p_finacleTransID, '') = '' OR P.FINACLETRANSID LIKE CONCAT('%', p_finacleTransID, '%'))
    AND (IFNULL(p_totalFrom, 0) = 0 OR P.TOTAL >= p_totalFrom)
    AND (IFNULL(p_totalTo, 0) = 0 OR P.TOTAL <= p_totalTo)
    AND (IFNULL(p_incomeTaxFrom, 0) = 0 OR P.INCOMETAX >= p_incomeTaxFrom)
    AND (IFNULL(p_incomeTaxTo, 0) = 0 OR P.INCOMETAX <= p_incomeTaxTo)
    AND (IFNULL(p_interestFrom, 0) = 0 OR P.INTEREST >= p_interestFrom)
    AND (IFNULL(p_interestTo, 0) = 0 OR P.INTEREST <= p_interestTo)
    AND (p_transDateFrom IS NULL OR DATE(P.TRANSDATE) >= DATE(p_transDateFrom))
    AND (p_transDateTo IS NULL OR DATE(P.TRANSDATE) <= DATE(p_transDateTo))
    AND IF(IFNULL(p_ISCHECKER, 0) = 1,
           P.STATUS IN (1, 4) AND USF_CUS_CheckerBranch(p_USERID, P.BRANCHID),
           (IFNULL(p_BRANCHID, 0) <= 0 OR P.BRANCHID = p_BRANCHID) AND P.STATUS <> 5)
  ORDER BY P.DTAXPAYID DESC
  LIMIT v_skip, v_take;
END //

-- NOOFITEMS: the payments the paged list shows for the same filters.
CREATE PROCEDURE USP_CUS_GetNumberOfPayments(IN p_BranchID INT, IN p_isChecker TINYINT(1), IN p_NAME VARCHAR(150),
                                             IN p_customerID VARCHAR(50), IN p_PAN VARCHAR(10), IN p_TAN VARCHAR(10),
                                             IN p_challanType INT, IN p_finacleTransID VARCHAR(50),
                                             IN p_totalFrom DECIMAL(18,2), IN p_totalTo DECIMAL(18,2),
                                             IN p_incomeTaxFrom DECIMAL(18,2),
                                             IN p_incomeTaxTo DECIMAL(18,2), IN p_interestFrom DECIMAL(18,2),
                                             IN p_interestTo DECIMAL(18,2), IN p_transdateFrom DATETIME,
                                             IN p_transdateTo DATETIME, IN p_USERID INT)
BEGIN
  SELECT COUNT(*) AS NOOFITEMS
  FROM V_DTAXPAYMENT P
  WHERE (IFNULL(p_NAME, '') = '' OR P.NAME LIKE CONCAT('%', p_NAME, '%'))
    AND (IFNULL(p_customerID, '') = '' OR P.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'))
    AND (IFNULL(p_PAN, '') = '' OR P.PAN LIKE CONCAT('%', p_PAN, '%'))
    AND (IFNULL(p_TAN, '') = '' OR P.TAN LIKE CONCAT('%', p_TAN, '%'))
    AND (IFNULL(p_challanType, 0) <= 0 OR P.CHALLANTYPE = p_challanType)
    AND (IFNULL(p_finacleTransID, '') = '' OR P.FINACLETRANSID LIKE CONCAT('%', p_finacleTransID, '%'))
    AND (IFNULL(p_totalFrom, 0) = 0 OR P.TOTAL >= p_totalFrom)
    AND (IFNULL(p_totalTo, 0) = 0 OR P.TOTAL <= p_totalTo)
    AND (IFNULL(p_incomeTaxFrom, 0) = 0 OR P.INCOMETAX >= p_incomeTaxFrom)
    AND (IFNULL(p_incomeTaxTo, 0) = 0 OR P.INCOMETAX <= p_incomeTaxTo)
    AND (IFNULL(p_interestFrom, 0) = 0 OR P.INTEREST >= p_interestFrom)
    AND (IFNULL(p_interestTo, 0) = 0 OR P.INTEREST <= p_interestTo)
    AND (p_transdateFrom IS NULL OR DATE(P.TRANSDATE) >= DATE(p_transdateFrom))
    AND (p_transdateTo IS NULL OR DATE(P.TRANSDATE) <= DATE(p_transdateTo))
    AND IF(IFNULL(p_isChecker, 0) = 1,
           P.STATUS IN (1, 4) AND USF_CUS_CheckerBranch(p_USERID, P.BRANCHID),
           (IFNULL(p_BranchID, 0) <= 0 OR P.BRANCHID = p_BranchID) AND P.STATUS <> 5);
END //

-- One payment: the one of the audit row p_payAuditID, else the latest of the customer (p_custdTaxID,
-- or the customer id) on the branch (<= 0: any).
CREATE PROCEDURE USP_CUS_GetCustomerDTaxPayDetails(IN p_BRANCHID INT, IN p_customerID VARCHAR(50),
                                                   IN p_payAuditID INT, IN p_custdTaxID INT)
BEGIN
  SELECT P.DTAXPAYID, P.CHALLANTYPE, P.TAXAPPLICABLE, P.PAYMENTTYPE, P.DTAXID, P.NATOFPAY, P.INCOMETAX,
         P.SURCHARGE, P.EDUCESS, P.INTEREST, P.PENALTY, P.OTHERS, P.LATEFEE, P.CHAREFNO, P.BANKREFNO,
         P.ASSESSMENTYEAR, P.REFERENCEDOC, P.CONTENTTYPE, P.FILENAME, P.FINACLETRANSID, P.TRANSDATE,
         IFNULL(A.DTAXPAYAUDITID, P.DTAXPAYAUDITID) AS DTAXPAYAUDITID, P.BRANCHID,
         IFNULL(A.STATUS, P.STATUS) AS STATUS, IFNULL(A.ISDELETED, P.ISDELETED) AS ISDELETED,
         IFNULL(A.USERNAME, P.USERNAME) AS USERNAME, P.BRANCH, P.CUSTBRANCH, P.NAME, P.PAN, P.TAN,
         P.CUSTOMERID, P.USERNAME AS LASTEDITUSER
  FROM V_DTAXPAYMENT P
  LEFT JOIN DTAXPAYAUDIT A ON A.DTAXPAYAUDITID = p_payAuditID AND A.DTAXPAYID = P.DTAXPAYID
  WHERE IF(IFNULL(p_payAuditID, 0) > 0, A.DTAXPAYAUDITID IS NOT NULL,
           IF(IFNULL(p_custdTaxID, 0) > 0, P.DTAXID = p_custdTaxID, P.CUSTOMERID = p_customerID)
           AND (IFNULL(p_BRANCHID, 0) <= 0 OR P.BRANCHID = p_BRANCHID))
  ORDER BY P.DTAXPAYID DESC
  LIMIT 1;
END //

-- Direct-tax sections (TAXSECTION): the natures of payment.
CREATE PROCEDURE USP_CUS_GetDTaxSections()
BEGIN
  SELECT SECTIONID, SECTIONNAME, TAXNAME, DESCRIPTION, FORMID FROM TAXSECTION ORDER BY SECTIONNAME;
END //

-- Payments not deleted made in the period (text dates) on the branch (<= 0: all); p_formType > 0:
-- only natures of payment (sections) of that return form.
CREATE PROCEDURE USP_CUS_GetDTaxPayData(IN p_fromDate VARCHAR(40), IN p_toDate VARCHAR(40), IN p_BRANCHID INT,
                                        IN p_formType INT)
BEGIN
  DECLARE v_from DATE DEFAULT USF_CUS_ToDate(p_fromDate);
  DECLARE v_to DATE DEFAULT USF_CUS_ToDate(p_toDate);
  SELECT P.DTAXPAYID, P.CUSTOMERID, P.NAME, P.PAN, P.TAN, P.CHALLANTYPE, P.PAYMENTTYPE, P.NATOFPAY,
         S.SECTIONNAME, P.ASSESSMENTYEAR, P.INCOMETAX, P.SURCHARGE, P.EDUCESS, P.INTEREST, P.PENALTY,
         P.OTHERS, P.LATEFEE, P.TOTAL, P.FINACLETRANSID, P.TRANSDATE, P.CHAREFNO, P.BANKREFNO,
         P.BRANCHCODE, P.STATUS
  FROM V_DTAXPAYMENT P LEFT JOIN TAXSECTION S ON S.SECTIONID = P.NATOFPAY
  WHERE (v_from IS NULL OR DATE(P.TRANSDATE) >= v_from) AND (v_to IS NULL OR DATE(P.TRANSDATE) <= v_to)
    AND (IFNULL(p_BRANCHID, 0) <= 0 OR P.BRANCHID = p_BRANCHID)
    AND (IFNULL(p_formType, 0) <= 0 OR S.FORMID = p_formType)
    AND P.ISDELETED = 0 AND P.STATUS <> 5
  ORDER BY P.TRANSDATE, P.DTAXPAYID;
END //

-- Payments for the report and the challan file: p_dTaxPayID > 0 that payment, else the customer's
-- (p_dTaxID, or the customer id) of the challan type (<= 0: any) on the branch (<= 0: any);
-- p_dTaxPayAuditID > 0: the state of that audit row.
CREATE PROCEDURE USP_CUS_GetCustomerDTaxPayReport(IN p_BRANCHID INT, IN p_customerID VARCHAR(50),
                                                  IN p_challanType INT, IN p_dTaxPayID INT, IN p_dTaxID INT,
                                                  IN p_dTaxPayAuditID INT)
BEGIN
  SELECT P.DTAXPAYID, P.CHALLANTYPE, P.TAXAPPLICABLE, P.PAYMENTTYPE, P.DTAXID, P.NATOFPAY, S.SECTIONNAME,
         P.INCOMETAX, P.SURCHARGE, P.EDUCESS, P.INTEREST, P.PENALTY, P.OTHERS, P.LATEFEE, P.TOTAL,
         P.CHAREFNO, P.BANKREFNO, P.ASSESSMENTYEAR, P.REFERENCEDOC, P.CONTENTTYPE, P.FILENAME,
         P.FINACLETRANSID, P.TRANSDATE, IFNULL(A.DTAXPAYAUDITID, P.DTAXPAYAUDITID) AS DTAXPAYAUDITID,
         P.BRANCHID, IFNULL(A.STATUS, P.STATUS) AS STATUS, IFNULL(A.ISDELETED, P.ISDELETED) AS ISDELETED,
         IFNULL(A.USERNAME, P.USERNAME) AS USERNAME, P.BRANCH, P.CUSTBRANCH, P.NAME, P.PAN, P.TAN,
         P.CUSTOMERID, P.USERNAME AS LASTEDITUSER, C.ADDRESS1, C.ADDRESS2, C.ADDRESS3, C.ADDRESS4,
         C.CITY, C.PINCODE, C.STATEID
  FROM V_DTAXPAYMENT P
  JOIN DTAXCUSTOMER C ON C.DTAXID = P.DTAXID
  LEFT JOIN TAXSECTION S ON S.SECTIONID = P.NATOFPAY
  LEFT JOIN DTAXPAYAUDIT A ON A.DTAXPAYAUDITID = p_dTaxPayAuditID AND A.DTAXPAYID = P.DTAXPAYID
  WHERE IF(IFNULL(p_dTaxPayID, 0) > 0, P.DTAXPAYID = p_dTaxPayID,
           IF(IFNULL(p_dTaxID, 0) > 0, P.DTAXID = p_dTaxID, P.CUSTOMERID = p_customerID)
           AND (IFNULL(p_challanType, 0) <= 0 OR P.CHALLANTYPE = p_challanType)
           AND (IFNULL(p_BRANCHID, 0) <= 0 OR P.BRANCHID = p_BRANCHID))
  ORDER BY P.DTAXPAYID DESC;
END //

-- Reports ---------------------------------------------------------------------------------------

-- The audit rows, one page: p_isMaster = 1 customers' rows, else payments' rows; p_auditID > 0:
-- the rows of that customer (DTAXID) or payment (DTAXPAYID); name / customer id match anywhere;
-- p_challanType > 0 (payments): that challan type.
CREATE PROCEDURE USP_CUS_DirectTaxAudit(IN p_pageIndex INT, IN p_pageSize INT, IN p_isMaster TINYINT(1),
                                        IN p_auditID INT, IN p_Name VARCHAR(150), IN p_customerID VARCHAR(50),
                                        IN p_challanType INT)
BEGIN
  DECLARE v_take INT DEFAULT GREATEST(IFNULL(p_pageSize, 0), 0);
  DECLARE v_skip INT DEFAULT (GREATEST(IFNULL(p_pageIndex, 1), 1) - 1) * GREATEST(IFNULL(p_pageSize, 0), 0);
  IF IFNULL(p_isMaster, 0) = 1 THEN
    SELECT C.DTAXID, C.PAN, C.TAN, C.NAME, B.BRANCHNAME AS BRANCH, C.PINCODE, C.STATEID, C.CUSTOMERID,
           C.EMAILID, C.PHONENUMBER, A.DTAXAUDITID, A.AUDITDATE, A.STATUS, A.REMARKS, A.USERNAME,
           A.ISDELETED, A.BRANCHID
    FROM DTAXCUSTOMERAUDIT A
    JOIN DTAXCUSTOMER C ON C.DTAXID = A.DTAXID
    LEFT JOIN COMPANYBRANCH B ON B.BRANCHID = A.BRANCHID
    WHERE (IFNULL(p_auditID, 0) <= 0 OR A.DTAXID = p_auditID)
      AND (IFNULL(p_Name, '') = '' OR C.NAME LIKE CONCAT('%', p_Name, '%'))
      AND (IFNULL(p_customerID, '') = '' OR C.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'))
    ORDER BY A.AUDITDATE DESC, A.DTAXAUDITID DESC
    LIMIT v_skip, v_take;
  ELSE
    SELECT P.DTAXPAYID, P.CHALLANTYPE, P.TAXAPPLICABLE, P.PAYMENTTYPE, P.DTAXID, P.NATOFPAY, P.INCOMETAX,
           P.SURCHARGE, P.EDUCESS, P.INTEREST, P.PENALTY, P.OTHERS, P.LATEFEE, P.CHAREFNO, P.BANKREFNO,
           P.CONTENTTYPE, P.FINACLETRANSID, P.ASSESSMENTYEAR, A.DTAXPAYAUDITID, A.BRANCHID, A.STATUS,
           A.AUDITDATE, A.ISDELETED, A.USERNAME, A.REMARKS, C.PAN, C.TAN, C.NAME, C.CUSTOMERID,
           B.BRANCHCODE
    FROM DTAXPAYAUDIT A
    JOIN DTAXPAYMENT P ON P.DTAXPAYID = A.DTAXPAYID
    JOIN DTAXCUSTOMER C ON C.DTAXID = P.DTAXID
    LEFT JOIN COMPANYBRANCH B ON B.BRANCHID = A.BRANCHID
    WHERE (IFNULL(p_auditID, 0) <= 0 OR A.DTAXPAYID = p_auditID)
      AND (IFNULL(p_Name, '') = '' OR C.NAME LIKE CONCAT('%', p_Name, '%'))
      AND (IFNULL(p_customerID, '') = '' OR C.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'))
      AND (IFNULL(p_challanType, 0) <= 0 OR P.CHALLANTYPE = p_challanType)
    ORDER BY A.AUDITDATE DESC, A.DTAXPAYAUDITID DESC
    LIMIT v_skip, v_take;
  END IF;
END //

CREATE PROCEDURE USP_CUS_DirectTaxAuditCount(IN p_isMaster TINYINT(1), IN p_auditID INT,
                                             IN p_customerID VARCHAR(50), IN p_Name VARCHAR(150),
                                             IN p_challanType INT)
BEGIN
  IF IFNULL(p_isMaster, 0) = 1 THEN
    SELECT COUNT(*) AS NOOFITEMS
    FROM DTAXCUSTOMERAUDIT A JOIN DTAXCUSTOMER C ON C.DTAXID = A.DTAXID
    WHERE (IFNULL(p_auditID, 0) <= 0 OR A.DTAXID = p_auditID)
      AND (IFNULL(p_Name, '') = '' OR C.NAME LIKE CONCAT('%', p_Name, '%'))
      AND (IFNULL(p_customerID, '') = '' OR C.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'));
  ELSE
    SELECT COUNT(*) AS NOOFITEMS
    FROM DTAXPAYAUDIT A
    JOIN DTAXPAYMENT P ON P.DTAXPAYID = A.DTAXPAYID
    JOIN DTAXCUSTOMER C ON C.DTAXID = P.DTAXID
    WHERE (IFNULL(p_auditID, 0) <= 0 OR A.DTAXPAYID = p_auditID)
      AND (IFNULL(p_Name, '') = '' OR C.NAME LIKE CONCAT('%', p_Name, '%'))
      AND (IFNULL(p_customerID, '') = '' OR C.CUSTOMERID LIKE CONCAT('%', p_customerID, '%'))
      AND (IFNULL(p_challanType, 0) <= 0 OR P.CHALLANTYPE = p_challanType);
  END IF;
END //

-- The core-banking (Finacle) transactions of the period (text dates): p_isToBeApproved = 1 those
-- still waiting for the checker, else those approved. Table 0 the payments, table 1 the totals per
-- challan type.
CREATE PROCEDURE USP_CUS_GetDTaxDailyTransaction(IN p_fromDate VARCHAR(40), IN p_toDate VARCHAR(40),
                                                 IN p_isToBeApproved TINYINT(1))
BEGIN
  DECLARE v_from DATE DEFAULT USF_CUS_ToDate(p_fromDate);
  DECLARE v_to DATE DEFAULT USF_CUS_ToDate(p_toDate);
  SELECT P.DTAXPAYID, P.FINACLETRANSID, P.TRANSDATE, P.CUSTOMERID, P.NAME, P.PAN, P.TAN, P.CHALLANTYPE,
         P.TOTAL, P.BRANCHCODE, P.STATUS, P.USERNAME
  FROM V_DTAXPAYMENT P
  WHERE (v_from IS NULL OR DATE(P.TRANSDATE) >= v_from) AND (v_to IS NULL OR DATE(P.TRANSDATE) <= v_to)
    AND P.ISDELETED = 0
    AND IF(IFNULL(p_isToBeApproved, 0) = 1, P.STATUS = 1, P.STATUS = 2)
  ORDER BY P.TRANSDATE, P.DTAXPAYID;
  SELECT P.CHALLANTYPE, COUNT(*) AS NOOFTRANSACTIONS, SUM(P.TOTAL) AS TOTAL
  FROM V_DTAXPAYMENT P
  WHERE (v_from IS NULL OR DATE(P.TRANSDATE) >= v_from) AND (v_to IS NULL OR DATE(P.TRANSDATE) <= v_to)
    AND P.ISDELETED = 0
    AND IF(IFNULL(p_isToBeApproved, 0) = 1, P.STATUS = 1, P.STATUS = 2)
  GROUP BY P.CHALLANTYPE ORDER BY P.CHALLANTYPE;
END //

-- Per branch (p_BranchID <= 0: every branch) the payments not deleted of the period: number and total.
CREATE PROCEDURE USP_CUS_GetDTaxDailyTransactionBranchWise(IN p_fromDate DATETIME, IN p_toDate DATETIME,
                                                           IN p_BranchID INT)
BEGIN
  SELECT P.BRANCHID, P.BRANCHCODE, P.BRANCH, COUNT(*) AS NOOFTRANSACTIONS, SUM(P.TOTAL) AS TOTAL
  FROM V_DTAXPAYMENT P
  WHERE (p_fromDate IS NULL OR DATE(P.TRANSDATE) >= DATE(p_fromDate))
    AND (p_toDate IS NULL OR DATE(P.TRANSDATE) <= DATE(p_toDate))
    AND (IFNULL(p_BranchID, 0) <= 0 OR P.BRANCHID = p_BranchID)
    AND P.ISDELETED = 0 AND P.STATUS <> 5
  GROUP BY P.BRANCHID, P.BRANCHCODE, P.BRANCH
  ORDER BY P.BRANCHCODE, P.BRANCHID;
END //

-- The number of other payments holding the core-banking transaction id on the same day.
CREATE PROCEDURE USP_CUS_GETDTAXTRANSACTIONID(IN p_DTAXPAYID INT, IN p_FINACLETRANSID VARCHAR(50),
                                              IN p_TRANSDATE DATETIME)
BEGIN
  SELECT COUNT(*) FROM V_DTAXPAYMENT P
  WHERE P.FINACLETRANSID = p_FINACLETRANSID AND DATE(P.TRANSDATE) = DATE(p_TRANSDATE)
    AND P.DTAXPAYID <> IFNULL(p_DTAXPAYID, 0) AND P.ISDELETED = 0 AND P.STATUS <> 5;
END //

DELIMITER ;
