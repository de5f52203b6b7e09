-- Procedures called by SqlDataTransfer (002/MSSql/SqlDataTransfer.cs): carrying a branch's masters
-- (its employee and non-employee deductees) into another financial year's database (TDS<year>) on
-- the same server. USP_TDS_CheckDataBaseExists is called by SqlCompanyBranch too and is written
-- here only. A branch is the same branch in every year's database when its BRANCHCODE is (as
-- SqlCompanyBranch renames it across the years by code); its BRANCHID there may differ. A database
-- name is used only after information_schema shows it exists, and then only as a quoted
-- identifier; values go in as ? placeholders.
DELIMITER //

-- 1 when the database exists, else 0.
CREATE PROCEDURE USP_TDS_CheckDataBaseExists(IN p_DATABASE VARCHAR(128))
BEGIN
  SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = p_DATABASE;
END //

-- The branch's deductees of the kinds asked for (employees and/or non-employees), not deleted
-- (TRANSSTATUS 5 = Deleted).
CREATE PROCEDURE USP_TDS_GetRecordsCount(IN p_BRANCHID INT, IN p_ISEMPLOYEE TINYINT(1),
                                         IN p_ISNONEMPLOYEE TINYINT(1))
BEGIN
  SELECT COUNT(*) FROM DEDUCTEE D
  WHERE D.BRANCHID = p_BRANCHID AND IFNULL(D.TRANSSTATUS, 0) <> 5
    AND ((IFNULL(p_ISEMPLOYEE, 0) = 1 AND D.ISDEDUCTEEANEMPLOYEE = 1)
      OR (IFNULL(p_ISNONEMPLOYEE, 0) = 1 AND D.ISDEDUCTEEANEMPLOYEE = 0));
END //

CREATE PROCEDURE USP_TDS_IsRecordExist(IN p_BRANCHID INT, IN p_ISEMPLOYEE TINYINT(1),
                                       IN p_ISNONEMPLOYEE TINYINT(1))
BEGIN
  SELECT EXISTS (SELECT 1 FROM DEDUCTEE D
                 WHERE D.BRANCHID = p_BRANCHID AND IFNULL(D.TRANSSTATUS, 0) <> 5
                   AND ((IFNULL(p_ISEMPLOYEE, 0) = 1 AND D.ISDEDUCTEEANEMPLOYEE = 1)
                     OR (IFNULL(p_ISNONEMPLOYEE, 0) = 1 AND D.ISDEDUCTEEANEMPLOYEE = 0)));
END //

-- 1 when the branch (by its code) is in the other year's database and not deleted there, else 0.
CREATE PROCEDURE USP_TDS_IsBranchExist(IN p_BRANCHID INT, IN p_DATABASE VARCHAR(128))
BEGIN
  SET @dt_target = NULL;
  IF EXISTS (SELECT 1 FROM information_schema.TABLES
             WHERE TABLE_SCHEMA = p_DATABASE AND TABLE_NAME = 'COMPANYBRANCH') THEN
    SET @dt_sql = CONCAT('SELECT MIN(T.BRANCHID) INTO @dt_target FROM `', REPLACE(p_DATABASE, '`', '``'),
                          '`.COMPANYBRANCH T JOIN COMPANYBRANCH S ON S.BRANCHCODE = T.BRANCHCODE',
                          ' WHERE S.BRANCHID = ? AND T.ISDELETED = 0');
    SET @dt_branch = p_BRANCHID;
    PREPARE dt_stmt FROM @dt_sql;
    EXECUTE dt_stmt USING @dt_branch;
    DEALLOCATE PREPARE dt_stmt;
  END IF;
  SELECT IF(@dt_target IS NULL, 0, 1);
END //

-- Copies the branch's deductees of the kinds asked for, with their EMPLOYEE / NONEMPLOYEE rows,
-- into the other year's database, under that database's id of the branch. A deductee already there
-- (same branch, kind, name, PAN and reference number) is not copied again. Selects 0 when done; 1
-- when the database or the branch is not there (nothing copied).
CREATE PROCEDURE USP_TDS_TransferData(IN p_BRANCHID INT, IN p_DATABASE VARCHAR(128),
                                      IN p_ISEMPLOYEE TINYINT(1), IN p_ISNONEMPLOYEE TINYINT(1))
BEGIN
  DECLARE v_done INT DEFAULT 0;
  DECLARE v_id INT;
  DECLARE v_emp TINYINT(1);
  DECLARE v_src VARCHAR(300) DEFAULT CONCAT('`', REPLACE(DATABASE(), '`', '``'), '`');
  DECLARE v_dst VARCHAR(300) DEFAULT CONCAT('`', REPLACE(IFNULL(p_DATABASE, ''), '`', '``'), '`');
  DECLARE cur CURSOR FOR
    SELECT D.DEDUCTEEID, D.ISDEDUCTEEANEMPLOYEE FROM DEDUCTEE D
    WHERE D.BRANCHID = p_BRANCHID AND IFNULL(D.TRANSSTATUS, 0) <> 5
      AND ((IFNULL(p_ISEMPLOYEE, 0) = 1 AND D.ISDEDUCTEEANEMPLOYEE = 1)
        OR (IFNULL(p_ISNONEMPLOYEE, 0) = 1 AND D.ISDEDUCTEEANEMPLOYEE = 0))
    ORDER BY D.DEDUCTEEID;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;

  SET @dt_target = NULL;
  IF EXISTS (SELECT 1 FROM information_schema.TABLES
             WHERE TABLE_SCHEMA = p_DATABASE AND TABLE_NAME = 'COMPANYBRANCH') THEN
    SET @dt_sql = CONCAT('SELECT MIN(T.BRANCHID) INTO @dt_target FROM ', v_dst,
                          '.COMPANYBRANCH T JOIN COMPANYBRANCH S ON S.BRANCHCODE = T.BRANCHCODE',
                          ' WHERE S.BRANCHID = ? AND T.ISDELETED = 0');
    SET @dt_branch = p_BRANCHID;
    PREPARE dt_stmt FROM @dt_sql;
    EXECUTE dt_stmt USING @dt_branch;
    DEALLOCATE PREPARE dt_stmt;
  END IF;

  IF @dt_target IS NULL OR p_DATABASE = DATABASE() THEN
    SELECT 1;
  ELSE
    OPEN cur;
    copy_loop: LOOP
      FETCH cur INTO v_id, v_emp;
      IF v_done = 1 THEN LEAVE copy_loop; END IF;
      SET @dt_id = v_id;
      SET @dt_sql = CONCAT('SELECT COUNT(*) INTO @dt_there FROM ', v_dst, '.DEDUCTEE T JOIN ', v_src,
        '.DEDUCTEE S ON S.DEDUCTEEID = ? WHERE T.BRANCHID = @dt_target',
        ' AND T.ISDEDUCTEEANEMPLOYEE = S.ISDEDUCTEEANEMPLOYEE AND T.NAME = S.NAME',
        ' AND T.PAN <=> S.PAN AND T.REFERENCENO <=> S.REFERENCENO');
      PREPARE dt_stmt FROM @dt_sql;
      EXECUTE dt_stmt USING @dt_id;
      DEALLOCATE PREPARE dt_stmt;
      IF @dt_there = 0 THEN
        SET @dt_sql = CONCAT('INSERT INTO ', v_dst, '.DEDUCTEE (BRANCHID, SERIALNO, ISDEDUCTEEANEMPLOYEE,',
          ' SALUTATION, NAME, PAN, PANREFERENCE, PANSTATUS, ADDRESS1, ADDRESS2, ADDRESS3, ADDRESS4,',
          ' ADDRESS5, STATEID, PINCODE, REFERENCENO, PHONENO, MOBILENO, EMAILADDRESS, EMPTYPE, ISSB,',
          ' ISOBC, ENTRYBRANCHID, ENTRYDATE, ISEXCLUDED, TRANSSTATUS)',
          ' SELECT @dt_target, SERIALNO, ISDEDUCTEEANEMPLOYEE, SALUTATION, NAME, PAN, PANREFERENCE,',
          ' PANSTATUS, ADDRESS1, ADDRESS2, ADDRESS3, ADDRESS4, ADDRESS5, STATEID, PINCODE, REFERENCENO,',
          ' PHONENO, MOBILENO, EMAILADDRESS, EMPTYPE, ISSB, ISOBC, ENTRYBRANCHID, ENTRYDATE, ISEXCLUDED,',
          ' TRANSSTATUS FROM ', v_src, '.DEDUCTEE WHERE DEDUCTEEID = ?');
        PREPARE dt_stmt FROM @dt_sql;
        EXECUTE dt_stmt USING @dt_id;
        DEALLOCATE PREPARE dt_stmt;
        SET @dt_new = LAST_INSERT_ID();
        IF v_emp = 1 THEN
          SET @dt_sql = CONCAT('INSERT INTO ', v_dst, '.EMPLOYEE (DEDUCTEEID, BRANCHID, DESIGNATION,',
            ' EMPLOYMENTFROM, EMPLOYMENTTO, GENDER, ISSENIORCITIZEN, DATEOFBIRTH, ACCOUNTNO, PPONUMBER,',
            ' COMID) SELECT ?, @dt_target, DESIGNATION, EMPLOYMENTFROM, EMPLOYMENTTO, GENDER,',
            ' ISSENIORCITIZEN, DATEOFBIRTH, ACCOUNTNO, PPONUMBER, COMID FROM ', v_src,
            '.EMPLOYEE WHERE DEDUCTEEID = ?');
        ELSE
          SET @dt_sql = CONCAT('INSERT INTO ', v_dst, '.NONEMPLOYEE (DEDUCTEEID, BRANCHID, DEDUCTEECODE,',
            ' ISAPPLICABLE26, ISAPPLICABLE27, ISAPPLICABLE27E, ISTRANSPORTER, STATUS, ACCOUNTNUMBER,',
            ' IFSCCODE, BANKID, BANKNAME, BRANCHNAME, MAKETDSFROMFIRSTPAYMENT, STREGNO, GSTIN, CONTAXRATE,',
            ' CONLIMIT, FAX, CONTACTPERSONNAME, PERSONDESIGNATION) SELECT ?, @dt_target, DEDUCTEECODE,',
            ' ISAPPLICABLE26, ISAPPLICABLE27, ISAPPLICABLE27E, ISTRANSPORTER, STATUS, ACCOUNTNUMBER,',
            ' IFSCCODE, BANKID, BANKNAME, BRANCHNAME, MAKETDSFROMFIRSTPAYMENT, STREGNO, GSTIN, CONTAXRATE,',
            ' CONLIMIT, FAX, CONTACTPERSONNAME, PERSONDESIGNATION FROM ', v_src,
            '.NONEMPLOYEE WHERE DEDUCTEEID = ?');
        END IF;
        PREPARE dt_stmt FROM @dt_sql;
        EXECUTE dt_stmt USING @dt_new, @dt_id;
        DEALLOCATE PREPARE dt_stmt;
      END IF;
    END LOOP;
    CLOSE cur;
    SELECT 0;
  END IF;
END //

DELIMITER ;
