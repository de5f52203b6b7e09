-- Procedures called by SqlCompany (002/MSSql/SqlCompany.cs): the company record (one row, COMPANY)
-- and the branches' Traces portal accounts (COMPANYBRANCH.TRACESACNAME / TRACESACPWD).
-- USP_TDS_GetCompanyBranchByID (the head branch, CompanyDAO.GetCompanyFromReader): SqlCompanyBranch.sql.
DELIMITER //

CREATE PROCEDURE USP_TDS_GetCompany()
BEGIN
  SELECT C.COMPANYID, C.COMPANYNAME, IFNULL(C.HEADBRANCHID, 0) AS HEADBRANCHID
  FROM COMPANY C ORDER BY C.COMPANYID LIMIT 1;
END //

-- Saves the one company record (inserts it when there is none); the caller reads the rows affected.
CREATE PROCEDURE USP_TDS_SaveCompany(IN p_COMPANYNAME VARCHAR(150), IN p_HEADBRANCHID INT)
BEGIN
  IF EXISTS (SELECT 1 FROM COMPANY) THEN
    UPDATE COMPANY SET COMPANYNAME = p_COMPANYNAME, HEADBRANCHID = p_HEADBRANCHID
     WHERE COMPANYID = (SELECT MIN(COMPANYID) FROM (SELECT COMPANYID FROM COMPANY) C);
  ELSE
    INSERT INTO COMPANY (COMPANYNAME, HEADBRANCHID) VALUES (p_COMPANYNAME, p_HEADBRANCHID);
  END IF;
END //

-- Branches none of whose users has ever logged in (branches without users included).
CREATE PROCEDURE USP_TDS_BRANCHESNOTLOGGEDIN()
BEGIN
  SELECT B.BRANCHID, B.BRANCHCODE, B.BRANCHNAME FROM COMPANYBRANCH B
  WHERE NOT EXISTS (SELECT 1 FROM USERS U WHERE U.BRANCHID = B.BRANCHID AND U.LASTLOGINTIME IS NOT NULL)
  ORDER BY B.BRANCHCODE;
END //

-- Every branch with its Traces account; SqlCompany.SaveTracesDetailsInCompany fills this table and
-- sends its changed rows back through USP_TDS_SaveTracesDetailsInCompany.
CREATE PROCEDURE USP_TDS_GETCOMPANYBRANCHESFORTRACES()
BEGIN
  SELECT B.BRANCHID, B.BRANCHCODE, B.BRANCHNAME, B.TRACESACNAME, B.TRACESACPWD
  FROM COMPANYBRANCH B ORDER BY B.BRANCHCODE;
END //

-- The Traces account of the branch with this code; the data adapter reads the rows affected
-- (1 per branch, 0 for an unknown code, which rolls the whole save back).
CREATE PROCEDURE USP_TDS_SaveTracesDetailsInCompany(IN p_BRANCHCODE VARCHAR(50), IN p_TRACESACNAME VARCHAR(100),
                                                    IN p_TRACESACPWD VARCHAR(100))
BEGIN
  UPDATE COMPANYBRANCH SET TRACESACNAME = p_TRACESACNAME, TRACESACPWD = p_TRACESACPWD
   WHERE BRANCHCODE = TRIM(p_BRANCHCODE);
END //

DELIMITER ;
