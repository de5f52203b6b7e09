-- Forms 15G/15H (SqlForm15G, SqlForm15H, SqlForm15GHImport); the declaration tables are in core.sql.

-- The sections of the Act whose income a 15G/15H declaration may cover, with the description
-- USP_F15GH_GETDESCRIPTIONBASEDONSECTIONNAME gives and the id USP_F15GH_GetSectionIDBasedOnSectionName
-- gives the import.
CREATE TABLE IF NOT EXISTS FORM15GHSECTION (
  SECTIONID INT NOT NULL,
  SECTIONNAME VARCHAR(20) NOT NULL,
  DESCRIPTION VARCHAR(250) NOT NULL,
  PRIMARY KEY (SECTIONID),
  UNIQUE KEY UQ_FORM15GHSECTION (SECTIONNAME)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

INSERT INTO FORM15GHSECTION (SECTIONID, SECTIONNAME, DESCRIPTION) VALUES
(1, '192A', 'Payment of accumulated balance due to an employee'),
(2, '193', 'Interest on securities'),
(3, '194', 'Dividends'),
(4, '194A', 'Interest other than interest on securities'),
(5, '194D', 'Insurance commission'),
(6, '194DA', 'Payment in respect of life insurance policy'),
(7, '194EE', 'Payments in respect of deposits under National Savings Scheme'),
(8, '194I(a)', 'Rent on plant and machinery'),
(9, '194I(b)', 'Rent on land, building or furniture'),
(10, '194K', 'Income in respect of units');
