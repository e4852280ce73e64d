-- Billing data of the deposit charge applets: the schema, then the seed.
-- BillingDatabase runs this file on a database that has no tables yet.
-- Keys of 1 or lower mean "none" to the applets, so every real row starts at 2.
-- Dates are text: yyyy-MM-dd, and yyyy-MM-dd HH:mm:ss for a date with its time. Amounts are NUMERIC;
-- usages and rates are DOUBLE, not REAL, because Mono.Data.Sqlite reads a REAL column as a 4-byte float.

CREATE TABLE Employee (
	EmployeeID INTEGER PRIMARY KEY,
	FullName TEXT NOT NULL
);

CREATE TABLE RateCode (
	RateCodeKey INTEGER PRIMARY KEY,
	RateCode TEXT NOT NULL
);

-- TypeIndicator: 1 = deposit (LineItemSetupTypeIndicator.Deposit), 0 = any other line item.
-- A value-based setup names the rate code whose rate table turns a value into the amount.
CREATE TABLE LineItemSetup (
	LineItemSetupKey INTEGER PRIMARY KEY,
	Code TEXT NOT NULL,
	TypeIndicator INTEGER NOT NULL,
	IsValueBased INTEGER NOT NULL,
	PrintText TEXT NOT NULL,
	RateCodeKey INTEGER REFERENCES RateCode (RateCodeKey)
);

-- The table of a rate code from its effective date on; 0 for a minimum or maximum means none.
CREATE TABLE RateTableSetup (
	RateTableSetupKey INTEGER PRIMARY KEY,
	RateCodeKey INTEGER NOT NULL REFERENCES RateCode (RateCodeKey),
	EffectiveDate TEXT NOT NULL,
	MinimumCharge NUMERIC NOT NULL,
	MaximumCharge NUMERIC NOT NULL
);

-- RateType: 1 = SingleStepRecurringFees (a fixed charge: the rate of step 1), 2 = SteppedUsage.
CREATE TABLE RateTableDetail (
	RateTableDetailKey INTEGER PRIMARY KEY,
	RateTableSetupKey INTEGER NOT NULL REFERENCES RateTableSetup (RateTableSetupKey),
	RateType INTEGER NOT NULL,
	MinimumCharge NUMERIC NOT NULL,
	MaximumCharge NUMERIC NOT NULL
);

-- Steps 1 to 10 of a detail. A step ends at its upper limit; the last step takes all usage past it.
CREATE TABLE RateTableStep (
	RateTableDetailKey INTEGER NOT NULL REFERENCES RateTableDetail (RateTableDetailKey),
	Step INTEGER NOT NULL,
	UpperLimit DOUBLE NOT NULL,
	Rate DOUBLE NOT NULL,
	PRIMARY KEY (RateTableDetailKey, Step)
);

CREATE TABLE DepositCharge (
	DepositChargeKey INTEGER PRIMARY KEY,
	AccountKey INTEGER NOT NULL,
	LineItemSetupKey INTEGER NOT NULL REFERENCES LineItemSetup (LineItemSetupKey),
	Value DOUBLE NOT NULL,
	Amount NUMERIC NOT NULL,
	ChargedDateTime TEXT NOT NULL,
	ChargedByEmployeeID INTEGER NOT NULL,
	Comments TEXT NOT NULL,
	IsFullyPaid INTEGER NOT NULL
);

-- BillKey 0: not yet billed.
CREATE TABLE LineItem (
	LineItemKey INTEGER PRIMARY KEY,
	LineItemSetupKey INTEGER NOT NULL REFERENCES LineItemSetup (LineItemSetupKey),
	PrintText TEXT NOT NULL,
	BillKey INTEGER NOT NULL
);

CREATE TABLE DepositTransaction (
	DepositTransactionKey INTEGER PRIMARY KEY,
	DepositChargeKey INTEGER NOT NULL REFERENCES DepositCharge (DepositChargeKey),
	LineItemKey INTEGER NOT NULL REFERENCES LineItem (LineItemKey)
);

-- What was done to the total of a rate table: the setup's minimum or maximum (formula and proration are not
-- used by deposits).
CREATE TABLE CalculationTable (
	CalculationTableKey INTEGER PRIMARY KEY,
	RateTableSetupKey INTEGER NOT NULL REFERENCES RateTableSetup (RateTableSetupKey),
	FormulaUsed INTEGER NOT NULL,
	FormulaLast INTEGER NOT NULL,
	FormulaName TEXT NOT NULL,
	FormulaInput NUMERIC NOT NULL,
	FormulaOutput NUMERIC NOT NULL,
	Prorated INTEGER NOT NULL,
	UsageDays INTEGER NOT NULL,
	CycleDays INTEGER NOT NULL,
	MaximumUsed INTEGER NOT NULL,
	MaximumCharge NUMERIC NOT NULL,
	MinimumUsed INTEGER NOT NULL,
	MinimumCharge NUMERIC NOT NULL
);

-- One calculation detail of a line item: the charge of one rate table detail.
CREATE TABLE LineItemRate (
	LineItemRateKey INTEGER PRIMARY KEY,
	LineItemKey INTEGER NOT NULL REFERENCES LineItem (LineItemKey),
	RateTableDetailKey INTEGER NOT NULL REFERENCES RateTableDetail (RateTableDetailKey),
	CalculationTableKey INTEGER NOT NULL REFERENCES CalculationTable (CalculationTableKey),
	FullAmount NUMERIC NOT NULL,
	RatePerUnit NUMERIC NOT NULL,
	MinimumCharge NUMERIC NOT NULL,
	MaximumCharge NUMERIC NOT NULL,
	NumberUsageDays INTEGER NOT NULL,
	StandardCycleDays INTEGER NOT NULL
);

-- The usage and charge of each step of a line item rate; steps with neither are not stored.
CREATE TABLE LineItemRateStep (
	LineItemRateKey INTEGER NOT NULL REFERENCES LineItemRate (LineItemRateKey),
	Step INTEGER NOT NULL,
	Usage DOUBLE NOT NULL,
	Charge NUMERIC NOT NULL,
	PRIMARY KEY (LineItemRateKey, Step)
);

-- Seed ---------------------------------------------------------------------------------------------------

INSERT INTO Employee VALUES (2, 'Dana Whitfield');
INSERT INTO Employee VALUES (3, 'Marcus Oyelaran');

INSERT INTO RateCode VALUES (2, 'RDEP1');
INSERT INTO RateCode VALUES (3, 'RDEP2');
INSERT INTO RateCode VALUES (4, 'RFIX');
INSERT INTO RateCode VALUES (5, 'RNONE');

-- DEPAMT is amount-based; DEPVAL1 and DEPVAL2 share a prefix; DEPFIX has a fixed charge beside a stepped
-- detail; RNONE of DEPNONE has no table in effect before 2099. DEPOT is not a deposit.
INSERT INTO LineItemSetup VALUES (2, 'DEPAMT', 1, 0, 'Deposit', NULL);
INSERT INTO LineItemSetup VALUES (3, 'DEPVAL1', 1, 1, 'Water service deposit', 2);
INSERT INTO LineItemSetup VALUES (4, 'DEPVAL2', 1, 1, 'Sewer service deposit', 3);
INSERT INTO LineItemSetup VALUES (5, 'DEPFIX', 1, 1, 'Meter deposit', 4);
INSERT INTO LineItemSetup VALUES (6, 'DEPNONE', 1, 1, 'Irrigation deposit', 5);
INSERT INTO LineItemSetup VALUES (7, 'DEPOT', 0, 0, 'Depot fee', NULL);

INSERT INTO RateTableSetup VALUES (2, 2, '2010-01-01', 0, 0);
INSERT INTO RateTableSetup VALUES (3, 2, '2020-01-01', 25.00, 0);
INSERT INTO RateTableSetup VALUES (4, 3, '2021-06-01', 0, 150.00);
INSERT INTO RateTableSetup VALUES (5, 4, '2019-01-01', 0, 0);
INSERT INTO RateTableSetup VALUES (6, 5, '2099-01-01', 0, 0);

INSERT INTO RateTableDetail VALUES (2, 2, 2, 0, 0);
INSERT INTO RateTableDetail VALUES (3, 3, 2, 0, 0);
INSERT INTO RateTableDetail VALUES (4, 4, 2, 5.00, 0);
INSERT INTO RateTableDetail VALUES (5, 5, 1, 0, 0);
INSERT INTO RateTableDetail VALUES (6, 5, 2, 0, 120.00);
INSERT INTO RateTableDetail VALUES (7, 6, 2, 0, 0);

INSERT INTO RateTableStep VALUES (2, 1, 0, 0.90);
INSERT INTO RateTableStep VALUES (3, 1, 100, 0.50);
INSERT INTO RateTableStep VALUES (3, 2, 500, 0.40);
INSERT INTO RateTableStep VALUES (3, 3, 1000, 0.25);
INSERT INTO RateTableStep VALUES (4, 1, 200, 0.30);
INSERT INTO RateTableStep VALUES (4, 2, 400, 0.60);
INSERT INTO RateTableStep VALUES (5, 1, 0, 35.00);
INSERT INTO RateTableStep VALUES (6, 1, 50, 1.00);
INSERT INTO RateTableStep VALUES (6, 2, 100, 2.00);
INSERT INTO RateTableStep VALUES (7, 1, 0, 1.00);

-- Charge 2: DEPVAL2, value 500 (60.00 + 180.00 = 240.00, cut to the maximum 150.00), billed on bill 7,
-- with comments. Charge 3: DEPFIX, value 30 (35.00 fixed + 30.00), not billed. Charge 4: DEPAMT, billed on
-- bill 9 and fully paid.
INSERT INTO DepositCharge VALUES (2, 1001, 4, 500, 150.00, '2024-03-05 09:30:00', 2, 'Requested at move-in; no credit history.', 0);
INSERT INTO DepositCharge VALUES (3, 1001, 5, 30, 65.00, '2024-04-10 14:00:00', 3, '', 0);
INSERT INTO DepositCharge VALUES (4, 1002, 2, 0, 150.00, '2023-11-20 11:15:00', 2, '', 1);

INSERT INTO LineItem VALUES (2, 4, 'Sewer service deposit', 7);
INSERT INTO LineItem VALUES (3, 5, 'Meter deposit', 0);
INSERT INTO LineItem VALUES (4, 2, 'Deposit', 9);

INSERT INTO DepositTransaction VALUES (2, 2, 2);
INSERT INTO DepositTransaction VALUES (3, 3, 3);
INSERT INTO DepositTransaction VALUES (4, 4, 4);

INSERT INTO CalculationTable VALUES (2, 4, 0, 0, '', 0, 0, 0, 0, 0, 1, 150.00, 0, 0);
INSERT INTO CalculationTable VALUES (3, 5, 0, 0, '', 0, 0, 0, 0, 0, 0, 0, 0, 0);

INSERT INTO LineItemRate VALUES (2, 2, 4, 2, 240.00, 0.60, 5.00, 0, 0, 0);
INSERT INTO LineItemRate VALUES (3, 3, 5, 3, 35.00, 0, 0, 0, 0, 0);
INSERT INTO LineItemRate VALUES (4, 3, 6, 3, 30.00, 1.00, 0, 120.00, 0, 0);

INSERT INTO LineItemRateStep VALUES (2, 1, 200, 60.00);
INSERT INTO LineItemRateStep VALUES (2, 2, 300, 180.00);
INSERT INTO LineItemRateStep VALUES (4, 1, 30, 30.00);
