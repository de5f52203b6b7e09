-- Procedures called by SqlAssignBranchCus (002/MSSql/SqlAssignBranchCus.cs): the branches a user works
-- on in the customer tax module (ASSIGNBRANCHCUS).
-- USP_TDS_USERLIST and USP_TDS_VALIDATEUSERNAME are written by u8a in SqlAssignBranch.sql.
DELIMITER //

-- p_ISINSERT 'Y' / '1' / 'I' assigns the branch to the user, anything else takes it away.
CREATE PROCEDURE USP_CUS_SAVEASSIGNBRANCHCUS(IN p_USERNAME VARCHAR(100), IN p_BRNCHID INT,
                                             IN p_ISINSERT VARCHAR(1))
BEGIN
  DECLARE v_user INT DEFAULT NULL;
  SELECT USERID INTO v_user FROM USERS WHERE USERNAME = p_USERNAME LIMIT 1;
  IF v_user IS NOT NULL THEN
    IF UPPER(IFNULL(p_ISINSERT, '')) IN ('Y', '1', 'I', 'T') THEN
      INSERT IGNORE INTO ASSIGNBRANCHCUS (USERID, BRANCHID) VALUES (v_user, p_BRNCHID);
    ELSE
      DELETE FROM ASSIGNBRANCHCUS WHERE USERID = v_user AND BRANCHID = p_BRNCHID;
    END IF;
  END IF;
END //

-- Many assignments at once: p_USERINFO holds entries 'USERNAME,BRANCHID,FLAG' separated by ';'
-- (FLAG as p_ISINSERT above).
CREATE PROCEDURE USP_CUS_SAVEASSIGNEDBRANCHCUSDETAIL(IN p_USERINFO TEXT)
BEGIN
  DECLARE v_rest TEXT DEFAULT IFNULL(p_USERINFO, '');
  DECLARE v_item TEXT;
  WHILE v_rest <> '' DO
    SET v_item = TRIM(SUBSTRING_INDEX(v_rest, ';', 1));
    SET v_rest = IF(LOCATE(';', v_rest) > 0, SUBSTRING(v_rest, LOCATE(';', v_rest) + 1), '');
    IF v_item <> '' THEN
      CALL USP_CUS_SAVEASSIGNBRANCHCUS(TRIM(SUBSTRING_INDEX(v_item, ',', 1)),
                                       CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(v_item, ',', 2), ',', -1)) AS INT),
                                       LEFT(TRIM(SUBSTRING_INDEX(v_item, ',', -1)), 1));
    END IF;
  END WHILE;
END //

-- Active users whose name contains p_USERNAME (NULL or empty: all), one page (p_PAGEINDEX 1-based),
-- each with its assigned branches; p_RECORDCOUNT the number of users matching.
CREATE PROCEDURE USP_CUS_GETASSIGNEDBRANCHESCUSPAGEWISE(IN p_PAGEINDEX INT, IN p_PAGESIZE INT,
                                                        IN p_USERNAME VARCHAR(100), OUT p_RECORDCOUNT INT)
BEGIN
  DECLARE v_take INT DEFAULT GREATEST(IFNULL(p_PAGESIZE, 0), 0);
  DECLARE v_skip INT DEFAULT (GREATEST(IFNULL(p_PAGEINDEX, 1), 1) - 1) * GREATEST(IFNULL(p_PAGESIZE, 0), 0);
  SELECT COUNT(*) INTO p_RECORDCOUNT FROM USERS U
   WHERE U.ISDELETED = 0 AND (IFNULL(p_USERNAME, '') = '' OR U.USERNAME LIKE CONCAT('%', p_USERNAME, '%'));
  SELECT U.USERID, U.USERNAME,
         (SELECT GROUP_CONCAT(A.BRANCHID ORDER BY A.BRANCHID) FROM ASSIGNBRANCHCUS A WHERE A.USERID = U.USERID) AS BRANCHIDS,
         (SELECT GROUP_CONCAT(B.BRANCHCODE ORDER BY B.BRANCHCODE) FROM ASSIGNBRANCHCUS A
            JOIN COMPANYBRANCH B ON B.BRANCHID = A.BRANCHID WHERE A.USERID = U.USERID) AS BRANCHCODES
  FROM USERS U
  WHERE U.ISDELETED = 0 AND (IFNULL(p_USERNAME, '') = '' OR U.USERNAME LIKE CONCAT('%', p_USERNAME, '%'))
  ORDER BY U.USERNAME
  LIMIT v_skip, v_take;
END //

DELIMITER ;
