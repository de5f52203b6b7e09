-- Procedures called by SqlAssignBranch (002/MSSql/SqlAssignBranch.cs): the further branches
-- assigned to a user (USERBRANCH). USP_TDS_USERLIST and USP_TDS_VALIDATEUSERNAME are called by
-- SqlAssignBranchCus too.
-- @ISINSERT: 'Y', 'I', '1' or 'T' assigns the branch; any other value removes the assignment.
DELIMITER //

CREATE PROCEDURE USP_TDS_SAVEASSIGNBRANCH(IN p_USERNAME VARCHAR(100), IN p_BRNCHID INT, IN p_ISINSERT VARCHAR(1))
BEGIN
  DECLARE v_user INT DEFAULT NULL;
  SELECT USERID INTO v_user FROM USERS WHERE USERNAME = p_USERNAME;
  IF v_user IS NOT NULL THEN
    IF UPPER(IFNULL(p_ISINSERT, '')) IN ('Y', 'I', '1', 'T') THEN
      INSERT IGNORE INTO USERBRANCH (USERID, BRANCHID) VALUES (v_user, p_BRNCHID);
    ELSE
      DELETE FROM USERBRANCH WHERE USERID = v_user AND BRANCHID = p_BRNCHID;
    END IF;
  END IF;
END //

-- The ids of the branches assigned to the user, in the column USERNAME that the reader takes.
-- SqlAssignBranchCus calls it too, with the same parameter, for the customer module's assignments
-- (ASSIGNBRANCHCUS), so it lists the branches of both tables, each once; the saves, pages and access
-- checks of each module stay on its own table.
CREATE PROCEDURE USP_TDS_USERLIST(IN p_USRNAME VARCHAR(100))
BEGIN
  SELECT CAST(A.BRANCHID AS CHAR) AS USERNAME
  FROM (SELECT BRANCHID, USERID FROM USERBRANCH UNION SELECT BRANCHID, USERID FROM ASSIGNBRANCHCUS) A
  JOIN USERS U ON U.USERID = A.USERID
  WHERE U.USERNAME = p_USRNAME
  ORDER BY A.BRANCHID;
END //

-- Users (name matches anywhere; NULL or empty: all) with their own branch and the ids of the
-- branches assigned to them. p_PAGEINDEX is the 1-based page; p_RECORDCOUNT the number of users
-- matching.
CREATE PROCEDURE USP_TDS_GETASSIGNEDBRANCHESPAGEWISE(IN p_PAGEINDEX INT, IN p_PAGESIZE INT, IN p_USERNAME VARCHAR(100),
                                                    OUT p_RECORDCOUNT INT)
BEGIN
  DECLARE v_take INT DEFAULT GREATEST(IFNULL(p_PAGESIZE, 0), 0);
  DECLARE v_skip INT DEFAULT GREATEST(IFNULL(p_PAGEINDEX, 1) - 1, 0) * GREATEST(IFNULL(p_PAGESIZE, 0), 0);
  SELECT COUNT(*) INTO p_RECORDCOUNT FROM USERS U
   WHERE IFNULL(p_USERNAME, '') = '' OR U.USERNAME LIKE CONCAT('%', p_USERNAME, '%');
  SELECT U.USERID, U.USERNAME, U.BRANCHID, B.BRANCHNAME, B.BRANCHCODE,
         IFNULL((SELECT GROUP_CONCAT(UB.BRANCHID ORDER BY UB.BRANCHID SEPARATOR ',')
                   FROM USERBRANCH UB WHERE UB.USERID = U.USERID), '') AS ASSIGNEDBRANCHIDS
  FROM USERS U LEFT JOIN COMPANYBRANCH B ON B.BRANCHID = U.BRANCHID
  WHERE IFNULL(p_USERNAME, '') = '' OR U.USERNAME LIKE CONCAT('%', p_USERNAME, '%')
  ORDER BY U.USERNAME, U.USERID
  LIMIT v_skip, v_take;
END //

-- Many assignments in one string: entries separated by ';', each "USERNAME,BRANCHID,ISINSERT" as
-- USP_TDS_SAVEASSIGNBRANCH takes them (e.g. "asha,12,Y;asha,14,N").
CREATE PROCEDURE USP_TDS_SAVEASSIGNEDBRANCHDETAIL(IN p_USERINFO TEXT)
BEGIN
  DECLARE v_rest TEXT DEFAULT IFNULL(p_USERINFO, '');
  DECLARE v_entry TEXT;
  WHILE v_rest <> '' DO
    SET v_entry = TRIM(SUBSTRING_INDEX(v_rest, ';', 1));
    SET v_rest = IF(LOCATE(';', v_rest) > 0, SUBSTRING(v_rest, LOCATE(';', v_rest) + 1), '');
    IF v_entry <> '' THEN
      CALL USP_TDS_SAVEASSIGNBRANCH(TRIM(SUBSTRING_INDEX(v_entry, ',', 1)),
                                    CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(v_entry, ',', 2), ',', -1)) AS INTEGER),
                                    TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(v_entry, ',', 3), ',', -1)));
    END IF;
  END WHILE;
END //

-- 1 when a user of that name exists, 0 when not.
CREATE PROCEDURE USP_TDS_VALIDATEUSERNAME(IN p_USERNAME VARCHAR(100))
BEGIN
  SELECT COUNT(*) AS USERCOUNT FROM USERS WHERE USERNAME = p_USERNAME;
END //

DELIMITER ;
