-- Procedures called by SqlUserLog (002/MSSql/SqlUserLog.cs): the login log (USERLOG, users.sql).
-- LOGSTATUS is BusinessObjects.LogStatus: 0 = Online (a login), 1 = Offline (a logout).
DELIMITER //

-- One log entry; selects its id.
CREATE PROCEDURE USP_TDS_CreateUserLog(IN p_USERID INT, IN p_SESSIONID VARCHAR(100), IN p_LOGDATETIME DATETIME,
                                       IN p_LOGSTATUS INT)
BEGIN
  INSERT INTO USERLOG (USERID, SESSIONID, LOGDATETIME, LOGSTATUS)
  VALUES (p_USERID, p_SESSIONID, IFNULL(p_LOGDATETIME, NOW()), IFNULL(p_LOGSTATUS, 0));
  SELECT LAST_INSERT_ID() AS LOGID;
END //

-- Without a status: every entry, newest first. With a status: the users whose latest entry has
-- that status (online or offline users), with that entry.
CREATE PROCEDURE USP_TDS_GetUserLog(IN p_LOGSTATUS INT)
BEGIN
  SELECT L.LOGID, L.USERID, U.USERNAME, B.BRANCHNAME, L.LOGDATETIME, L.LOGSTATUS, L.SESSIONID
  FROM USERLOG L
  LEFT JOIN USERS U ON U.USERID = L.USERID
  LEFT JOIN COMPANYBRANCH B ON B.BRANCHID = U.BRANCHID
  WHERE p_LOGSTATUS IS NULL
     OR (L.LOGSTATUS = p_LOGSTATUS
         AND L.LOGID = (SELECT L2.LOGID FROM USERLOG L2 WHERE L2.USERID = L.USERID
                         ORDER BY L2.LOGDATETIME DESC, L2.LOGID DESC LIMIT 1))
  ORDER BY L.LOGDATETIME DESC, L.LOGID DESC;
END //

-- 1 when the log holds no login (Online entry) of the user yet, else 0; no row for an unknown user.
CREATE PROCEDURE FirstTimeUserLogin(IN p_USERID INT)
BEGIN
  SELECT NOT EXISTS (SELECT 1 FROM USERLOG L WHERE L.USERID = U.USERID AND L.LOGSTATUS = 0) AS ISFIRSTTIME
  FROM USERS U WHERE U.USERID = p_USERID;
END //

DELIMITER ;
