-- Tables only the Form 16 / Form 16A area uses (SqlForm16, SqlForm16A). The certificate numbers
-- themselves are in CERTIFICATENO and FORM16CERTIFICATENO (tables/deduction.sql).

-- USP_TDS_GetTinDeducteesCount / USP_TDS_GetForm16TinDetails / USP_TDS_DeleteForm16TinDetails
-- (SqlForm16): the list of a branch's Form 16 certificates for the TIN (Part A) file, one row per
-- employee, numbered CERTCOUNT 1.. in the order the file takes them. It is built from the branch's
-- Form 24 deductions and salary details when first asked for and stays as it is (so that paging and
-- the L2/L3/L4 look-ups by CERTCOUNT agree) until DeleteForm16TinDetails drops it.
CREATE TABLE IF NOT EXISTS FORM16TINDETAIL (
  FORM16TINID INT NOT NULL AUTO_INCREMENT,
  BRANCHID INT NOT NULL,
  CERTCOUNT INT NOT NULL,
  DEDUCTEEID INT NOT NULL,
  ISPENSIONER TINYINT(1) NOT NULL DEFAULT 0,
  CREATEDON DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (FORM16TINID),
  UNIQUE KEY UQ_FORM16TINDETAIL (BRANCHID, CERTCOUNT),
  KEY IX_FORM16TINDETAIL_DEDUCTEE (DEDUCTEEID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- USP_TDS_UpdateFileDownloadStatus / USP_TDS_GetFileDownloadStatus (SqlForm16A): a request to
-- download a branch's certificate file (form, quarter) and where the file went. ISREQACTIVE 1 = the
-- request is pending; FILETYPE NULL = a request made without a file type (it answers for any type).
CREATE TABLE IF NOT EXISTS DOWNLOADFILEDETAIL (
  FDID INT NOT NULL AUTO_INCREMENT,
  BRANCHID INT NOT NULL,
  FORMID SMALLINT NOT NULL,
  QUARTER SMALLINT NOT NULL,
  FILETYPE INT NULL,
  ISREQACTIVE INT NOT NULL DEFAULT 0,
  FILEPATH VARCHAR(500) NULL,
  REQUESTDATE DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  UPDATEDON DATETIME NULL,
  PRIMARY KEY (FDID),
  KEY IX_DOWNLOADFILEDETAIL_BRANCH (BRANCHID, FORMID, QUARTER)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
