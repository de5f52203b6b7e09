-- Procedures called by SqlEreturnHistory (002/MSSql/SqlEreturnHistory.cs): the statements filed for
-- a branch (regular and correction), the request-active flags of their receipts, the queue id and
-- the TAN of a quarter. Receipts are ACKNOWLEDGEMENT / REVACKNOWLEDGEMENT rows (core.sql).
DELIMITER //

-- Branches for the history page's autocomplete: those the user may see (all for a super admin,
-- else the user's own branch, the branches under it and the branches assigned to the user) whose
-- code or name starts with the text; at most @RECORDCOUNT.
CREATE PROCEDURE USP_TDS_GetCompanyBranchesDetailForEreturnHistory(IN p_USERID INT, IN p_PREFIXTEXT VARCHAR(150),
                                                                   IN p_RECORDCOUNT INT)
BEGIN
  DECLARE v_take INT DEFAULT IF(IFNULL(p_RECORDCOUNT, 0) > 0, p_RECORDCOUNT, 2147483647);
  SELECT B.BRANCHID, CONCAT(B.BRANCHCODE, ' - ', B.BRANCHNAME) AS BRANCHNAME
  FROM COMPANYBRANCH B
  JOIN USERS U ON U.USERID = p_USERID
  WHERE B.ISDELETED = 0
    AND (U.ISSUPERADMIN = 1 OR B.BRANCHID = U.BRANCHID OR B.PARENTBRANCHID = U.BRANCHID
         OR EXISTS (SELECT 1 FROM USERBRANCH UB WHERE UB.USERID = U.USERID AND UB.BRANCHID = B.BRANCHID))
    AND (B.BRANCHCODE LIKE CONCAT(IFNULL(p_PREFIXTEXT, ''), '%') OR B.BRANCHNAME LIKE CONCAT(IFNULL(p_PREFIXTEXT, ''), '%'))
  ORDER BY B.BRANCHCODE
  LIMIT v_take;
END //

-- The receipts of the regular statements of a branch, form and quarter, newest first, with the
-- statement's generation date and totals.
CREATE PROCEDURE USP_TDS_GetEreturnHistory(IN p_BRANCHID INT, IN p_FORMID INT, IN p_QUARTER INT)
BEGIN
  SELECT A.ACKID, A.BRANCHID, B.BRANCHCODE, B.BRANCHNAME, A.FORMID, A.QUARTER, A.RECEIPTNO, A.ORGNUM,
         A.ORGFILEDDATE, A.ERETURNGENDATE, A.ISREQACTIVE, A.ISVALID, A.ISNILLRETURN, A.ISUPLOADED, A.PRN,
         A.QUEUEID, R.ERETURNID, R.DEDCOUNT, R.DEDTDSAMOUNT, R.CHACOUNT, R.CHAAMOUNT
  FROM ACKNOWLEDGEMENT A
  JOIN COMPANYBRANCH B ON B.BRANCHID = A.BRANCHID
  LEFT JOIN ERETURN R ON R.BRANCHID = A.BRANCHID AND R.FORMID = A.FORMID AND R.QUARTER = A.QUARTER
  WHERE A.BRANCHID = p_BRANCHID AND A.FORMID = p_FORMID AND A.QUARTER = p_QUARTER
  ORDER BY A.ACKID DESC;
END //

-- The correction statements (revised receipts) filed against those receipts, newest first.
CREATE PROCEDURE USP_TDS_GetCorrEreturnHistory(IN p_BRANCHID INT, IN p_FORMID INT, IN p_QUARTER INT)
BEGIN
  SELECT V.ACKNOREVID, A.ACKID, A.BRANCHID, A.FORMID, A.QUARTER, A.RECEIPTNO, A.ORGFILEDDATE,
         V.REVNUM, V.REVFILEDDATE, A.ISREQACTIVE
  FROM REVACKNOWLEDGEMENT V
  JOIN ACKNOWLEDGEMENT A ON A.ACKID = V.ACKID
  WHERE A.BRANCHID = p_BRANCHID AND A.FORMID = p_FORMID AND A.QUARTER = p_QUARTER
  ORDER BY V.REVFILEDDATE DESC, V.ACKNOREVID DESC;
END //

-- Clears the request-active flag of the receipts in the caller's reach: every branch for a super
-- admin, the branch and the branches under it for a branch admin, else the branch alone.
CREATE PROCEDURE USP_TDS_ResetAllIsReqActive(IN p_PARENTBRANCHID INT, IN p_ISSUPERADMIN INT, IN p_ISBRANCHADMIN INT)
BEGIN
  UPDATE ACKNOWLEDGEMENT A JOIN COMPANYBRANCH B ON B.BRANCHID = A.BRANCHID
  SET A.ISREQACTIVE = 0
  WHERE A.ISREQACTIVE = 1
    AND (IFNULL(p_ISSUPERADMIN, 0) = 1 OR B.BRANCHID = p_PARENTBRANCHID
         OR (IFNULL(p_ISBRANCHADMIN, 0) = 1 AND B.PARENTBRANCHID = p_PARENTBRANCHID));
END //

CREATE PROCEDURE USP_TDS_ResetIsReqActive(IN p_ACKID INT)
BEGIN
  UPDATE ACKNOWLEDGEMENT SET ISREQACTIVE = 0 WHERE ACKID = p_ACKID;
END //

CREATE PROCEDURE USP_TDS_GetQueueId(IN p_ACKID INT)
BEGIN
  SELECT QUEUEID FROM ACKNOWLEDGEMENT WHERE ACKID = p_ACKID;
END //

-- The TAN of the branch's deductor in the quarter (the first deductor row when there are several):
-- the same as USP_TDS_GETDEDUCTORTANbasedonQuarter (SqlDeductor.sql).
CREATE PROCEDURE USP_TDS_GetDeductorTanForQuarter(IN p_BRANCHID INT, IN p_QUARTER INT)
BEGIN
  CALL USP_TDS_GETDEDUCTORTANbasedonQuarter(p_BRANCHID, p_QUARTER);
END //

DELIMITER ;
