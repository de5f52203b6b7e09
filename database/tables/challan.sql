-- Tables only the challan area uses (SqlChallan, SqlOLTASChallan).

-- USP_TDS_SaveLockedDetails / USP_TDS_LockUnlock / USP_TDS_GetLockedDedDeatils: a branch's
-- deductions of one form and quarter locked (LOCKED 1) for bulk challan creation.
CREATE TABLE IF NOT EXISTS DEDUCTIONLOCK (
  BRANCHID INT NOT NULL,
  FORMID SMALLINT NOT NULL,
  QUARTER SMALLINT NOT NULL,
  LOCKED TINYINT(1) NOT NULL DEFAULT 0,
  LOCKEDON DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (BRANCHID, FORMID, QUARTER)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
