-- Procedures called by SqlAccountingHeads (002/MSSql/SqlAccountingHeads.cs): accounting heads, the
-- payment codes (tax, interest, penalty) of an indirect-tax payment type. PAYMENTTYPE <= 0: all types.
-- A head is in use when an indirect-tax payment of its type names one of its codes.
DELIMITER //

-- Inserts (p_PAYCODEID <= 0 or unknown) or updates a head and selects its id.
CREATE PROCEDURE USP_CUS_SaveAccountingHeads(IN p_PAYCODEID INT, IN p_PAYMENTTYPE INT,
                                             IN p_PAYMENTNAME VARCHAR(150), IN p_TAXCODE VARCHAR(20),
                                             IN p_INTERESTCODE VARCHAR(20), IN p_PENALTYCODE VARCHAR(20))
BEGIN
  IF EXISTS (SELECT 1 FROM ACCOUNTINGHEADS WHERE PAYCODEID = p_PAYCODEID) THEN
    UPDATE ACCOUNTINGHEADS SET PAYMENTTYPE = p_PAYMENTTYPE, PAYMENTNAME = p_PAYMENTNAME,
           TAXCODE = p_TAXCODE, IPCODE = p_INTERESTCODE, PCODE = p_PENALTYCODE
     WHERE PAYCODEID = p_PAYCODEID;
    SELECT p_PAYCODEID AS PAYCODEID;
  ELSE
    INSERT INTO ACCOUNTINGHEADS (PAYMENTTYPE, PAYMENTNAME, TAXCODE, IPCODE, PCODE)
    VALUES (p_PAYMENTTYPE, p_PAYMENTNAME, p_TAXCODE, p_INTERESTCODE, p_PENALTYCODE);
    SELECT LAST_INSERT_ID() AS PAYCODEID;
  END IF;
END //

CREATE PROCEDURE USP_CUS_GetAccountingHeadsCounts(IN p_PAYMENTTYPE INT)
BEGIN
  SELECT COUNT(*) FROM ACCOUNTINGHEADS
  WHERE IFNULL(p_PAYMENTTYPE, 0) <= 0 OR PAYMENTTYPE = p_PAYMENTTYPE;
END //

-- One page: p_STARTROW rows skipped (0-based), at most p_PAGESIZE rows.
CREATE PROCEDURE USP_CUS_GetAccountingHeadsPaged(IN p_STARTROW INT, IN p_PAGESIZE INT,
                                                 IN p_PAYMENTTYPE INT)
BEGIN
  DECLARE v_skip INT DEFAULT GREATEST(IFNULL(p_STARTROW, 0), 0);
  DECLARE v_take INT DEFAULT GREATEST(IFNULL(p_PAGESIZE, 0), 0);
  SELECT PAYCODEID, PAYMENTTYPE, PAYMENTNAME, TAXCODE, IPCODE, PCODE
  FROM ACCOUNTINGHEADS
  WHERE IFNULL(p_PAYMENTTYPE, 0) <= 0 OR PAYMENTTYPE = p_PAYMENTTYPE
  ORDER BY PAYMENTTYPE, PAYMENTNAME, PAYCODEID
  LIMIT v_skip, v_take;
END //

CREATE PROCEDURE USP_CUS_GetAccountingHeadsByPayCode(IN p_PAYCODEID INT)
BEGIN
  SELECT PAYCODEID, PAYMENTTYPE, PAYMENTNAME, TAXCODE, IPCODE, PCODE
  FROM ACCOUNTINGHEADS WHERE PAYCODEID = p_PAYCODEID;
END //

-- Deletes a head no indirect-tax payment of its type uses (by its tax, interest or penalty code);
-- selects the number of heads deleted (0: missing or in use).
CREATE PROCEDURE USP_CUS_DeleteAccountingheads(IN p_PAYCODEID INT, IN p_PAYMENTTYPE INT,
                                               IN p_TAXCODE VARCHAR(20), IN p_INTERESTCODE VARCHAR(20),
                                               IN p_PENALTYCODE VARCHAR(20))
BEGIN
  DELETE FROM ACCOUNTINGHEADS
   WHERE PAYCODEID = p_PAYCODEID
     AND NOT EXISTS (SELECT 1 FROM ITAXPAYMENT P
                      WHERE P.PAYMENTTYPE = p_PAYMENTTYPE
                        AND (P.ACCCODE1 IN (p_TAXCODE, p_INTERESTCODE, p_PENALTYCODE)
                          OR P.ACCCODE2 IN (p_TAXCODE, p_INTERESTCODE, p_PENALTYCODE)
                          OR P.ACCCODE3 IN (p_TAXCODE, p_INTERESTCODE, p_PENALTYCODE)
                          OR P.ACCCODE4 IN (p_TAXCODE, p_INTERESTCODE, p_PENALTYCODE)
                          OR P.ACCCODE5 IN (p_TAXCODE, p_INTERESTCODE, p_PENALTYCODE)
                          OR P.ACCCODE6 IN (p_TAXCODE, p_INTERESTCODE, p_PENALTYCODE)));
  SELECT ROW_COUNT() AS DELETED;
END //

-- The number of other heads of the payment type holding one of the codes (p_CODES: one code or a
-- comma-separated list) as tax, interest or penalty code.
CREATE PROCEDURE USP_CUS_CheckDuplicatePaymentCode(IN p_PAYCODEID INT, IN p_PAYMENTTYPE INT,
                                                   IN p_CODES VARCHAR(200))
BEGIN
  DECLARE v_codes VARCHAR(200) DEFAULT REPLACE(IFNULL(p_CODES, ''), ' ', '');
  SELECT COUNT(*) FROM ACCOUNTINGHEADS
  WHERE PAYMENTTYPE = p_PAYMENTTYPE AND PAYCODEID <> IFNULL(p_PAYCODEID, 0)
    AND ((IFNULL(TAXCODE, '') <> '' AND FIND_IN_SET(TAXCODE, v_codes) > 0)
      OR (IFNULL(IPCODE, '') <> '' AND FIND_IN_SET(IPCODE, v_codes) > 0)
      OR (IFNULL(PCODE, '') <> '' AND FIND_IN_SET(PCODE, v_codes) > 0));
END //

DELIMITER ;
