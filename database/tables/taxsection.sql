-- Tax sections. SECTIONID as the code numbers them (MS Access import: 192 = 2 ... 194LA = 22);
-- SECTIONNAME is the section of the Act, SHORTDESC its code in the return file, FORMID the
-- return form (FormType: 1 = Form24, 2 = Form26, 3 = Form27).
CREATE TABLE TAXSECTION (
  SECTIONID   INT NOT NULL PRIMARY KEY,
  SECTIONNAME VARCHAR(10) NOT NULL,
  TAXNAME     VARCHAR(100) NOT NULL,
  DESCRIPTION VARCHAR(250) NOT NULL,
  SHORTDESC   VARCHAR(10) NOT NULL,
  FORMID      SMALLINT NOT NULL
);

INSERT INTO TAXSECTION (SECTIONID, SECTIONNAME, TAXNAME, DESCRIPTION, SHORTDESC, FORMID) VALUES
(2, '192', 'Salary', 'Payment of salary', '92B', 1),
(3, '193', 'Interest on securities', 'Interest on securities', '193', 2),
(4, '194', 'Dividends', 'Dividends', '194', 2),
(5, '194A', 'Interest other than interest on securities', 'Interest other than interest on securities', '94A', 2),
(6, '194B', 'Winnings from lottery or crossword puzzle', 'Winnings from lottery or crossword puzzle', '94B', 2),
(7, '194BB', 'Winnings from horse race', 'Winnings from horse race', '4BB', 2),
(8, '194C', 'Payments to contractors', 'Payments to contractors and sub-contractors', '94C', 2),
(9, '194D', 'Insurance commission', 'Insurance commission', '94D', 2),
(10, '194E', 'Payments to non-resident sportsmen', 'Payments to non-resident sportsmen or sports associations', '94E', 3),
(11, '194EE', 'Payments out of NSS deposits', 'Payments in respect of deposits under National Savings Scheme', '4EE', 2),
(12, '194F', 'Repurchase of units', 'Payments on account of repurchase of units by Mutual Fund or UTI', '94F', 2),
(13, '194G', 'Commission on lottery tickets', 'Commission, prize etc. on sale of lottery tickets', '94G', 2),
(14, '194H', 'Commission or brokerage', 'Commission or brokerage', '94H', 2),
(15, '194I', 'Rent', 'Rent', '94I', 2),
(16, '194J', 'Fees for professional or technical services', 'Fees for professional or technical services', '94J', 2),
(17, '195', 'Other sums payable to a non-resident', 'Other sums payable to a non-resident', '195', 3),
(18, '196A', 'Income from units of non-residents', 'Income in respect of units of non-residents', '96A', 3),
(19, '196B', 'Income from units of an offshore fund', 'Payments in respect of units to an offshore fund', '96B', 3),
(20, '196C', 'Income from foreign currency bonds', 'Income from foreign currency bonds or GDR of an Indian company', '96C', 3),
(21, '196D', 'Income of foreign institutional investors', 'Income of foreign institutional investors from securities', '96D', 3),
(22, '194LA', 'Compensation on acquisition of property', 'Payment of compensation on acquisition of certain immovable property', '4LA', 2),
(23, '194N', 'Cash withdrawal', 'Payment of certain amounts in cash', '94N', 2);
