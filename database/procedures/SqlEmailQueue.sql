-- Procedures called by SqlEmailQueue (002/MSSql/SqlEmailQueue.cs): the queue of certificate links
-- to e-mail or text to deductees. Sending is done elsewhere; a row stays queued (STATUS NULL) until
-- USP_TDS_SaveEmailStatus records what the sender reported.
DELIMITER //

-- The rows still queued, oldest first.
CREATE PROCEDURE USP_TDS_GetEmailQueueRecords()
BEGIN
  SELECT Q.RECORDID, Q.BRANCHID, Q.FORMID, Q.QUARTER, Q.DEDUCTEEPAN,
         IFNULL(Q.EMAILURL, '') AS EMAILURL, IFNULL(Q.SMSURL, '') AS SMSURL
  FROM EMAILQUEUE Q WHERE Q.STATUS IS NULL ORDER BY Q.RECORDID;
END //

CREATE PROCEDURE USP_TDS_SaveEmailStatus(IN p_RECORDID INT, IN p_STATUS VARCHAR(100))
BEGIN
  UPDATE EMAILQUEUE SET STATUS = p_STATUS, STATUSDATE = NOW() WHERE RECORDID = p_RECORDID;
END //

-- p_SMSURL is left out when there is no SMS link.
CREATE PROCEDURE USP_TDS_SaveURLsToQueue(IN p_BRANCHID INT, IN p_FORMID INT, IN p_QUARTER INT,
                                         IN p_DEDUCTEEPAN VARCHAR(20), IN p_EMAILURL VARCHAR(1000),
                                         IN p_SMSURL VARCHAR(1000))
BEGIN
  INSERT INTO EMAILQUEUE (BRANCHID, FORMID, QUARTER, DEDUCTEEPAN, EMAILURL, SMSURL)
  VALUES (p_BRANCHID, p_FORMID, p_QUARTER, p_DEDUCTEEPAN, p_EMAILURL, NULLIF(p_SMSURL, ''));
END //

-- How many rows of the branch, form and quarter are still queued.
CREATE PROCEDURE USP_TDS_GetEmailQueueStatus(IN p_BRANCHID INT, IN p_FORMID INT, IN p_QUARTER INT)
BEGIN
  SELECT COUNT(*) FROM EMAILQUEUE
  WHERE BRANCHID = p_BRANCHID AND FORMID = p_FORMID AND QUARTER = p_QUARTER AND STATUS IS NULL;
END //

DELIMITER ;
