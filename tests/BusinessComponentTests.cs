/*
 * Checks the deposit charge rules against a database built for each test. NewCharge looks up one
 * code by prefix, Calculate runs CalculateDepositCharge for account 1001, and each test then
 * compares the charge, its calculation details and the calculation table with expected text. Text
 * keeps a decimal's scale, so the expected strings check scale as well as value. The constructor
 * points the static connection string at a new file for each test, and Dispose deletes that file
 * again.
 */
#region Using
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Welririx.Common.ServerConfig;
using Welririx.Core;
using Welririx.Resources.RateTable;
using Xunit;
#endregion

namespace Welririx.Billing.Tests
{
	/// <summary>
	/// Rule tests of the business components, each on a fresh database made from BillingData.sql. The
	/// connection string is static, so the tests of this collection run one by one.
	/// </summary>
	[Collection("BillingDatabase")]
	public class BusinessComponentTests : IDisposable
	{
		#region Variables & Types.
		/// <summary>
		/// A new GUID for every instance gives each test its own database path, since xUnit makes
		/// one class instance per test.
		/// </summary>
		private readonly string m_strDatabase = Path.Combine(Path.GetTempPath(), "welririx-tests", Guid.NewGuid().ToString("N") + ".db");
		/// <summary>
		/// Every NewCharge uses this one fixed moment, so the same rate table applies on every run,
		/// and the time can be compared exactly after a save and a load.
		/// </summary>
		private static readonly DateTime m_dtCharged = new DateTime(2024, 5, 1, 10, 30, 0);
		#endregion

		/// <summary>Gives the test a database file of its own and invariant formats.</summary>
		public BusinessComponentTests()
		{
			// This has to be set before any component opens a connection; the value is shared by
			// the whole process, which is why the collection runs its tests one at a time.
			SysConfig.ConnectionString = "Data Source=" + m_strDatabase;
			// The invariant culture keeps DateTime.Parse and number formatting from depending on
			// the machine, so amounts come out as "40.00" and not "40,00".
			System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>Removes the test's database.</summary>
		public void Dispose()
		{
			File.Delete(m_strDatabase);
		}

		#region Rules
		/// <summary>
		/// The DEPVAL1 cases fit 100 units at 0.50, then 400 at 0.40, then the rest at 0.25. A
		/// value of 1200 gives 50 + 160 + 175 = 385.00. DEPVAL2 splits 300 into 200 units at 0.30
		/// and 100 at 0.60. Its unused third step is expected as "0", not "0.00", because Text
		/// prints the scale the decimal actually has.
		/// </summary>
		[Theory]
		[InlineData("DEPVAL1", 80, "40.00", "80 0 0", "40.00 0.00 0.00")]
		[InlineData("DEPVAL1", 300, "130.00", "100 200 0", "50.00 80.00 0.00")]
		[InlineData("DEPVAL1", 1200, "385.00", "100 400 700", "50.00 160.00 175.00")]
		[InlineData("DEPVAL2", 300, "120.00", "200 100 0", "60.00 60.00 0")]
		public void StepSpread(string p_strCode, double p_dblValue, string p_strAmount, string p_strUsages, string p_strCharges)
		{
			DepositCharge l_Charge = NewCharge(p_strCode);
			ICalculationDetailCollection l_Details = Calculate(l_Charge, p_dblValue);
			CalculationDetail l_Detail = l_Details.Single();
			Assert.Equal(RateTableRateType.SteppedUsage, l_Detail.RateTableDetail.RateType);
			Assert.Equal(p_strUsages, string.Join(" ", l_Detail.FirstStepUsage, l_Detail.SecondStepUsage, l_Detail.ThirdStepUsage));
			Assert.Equal(p_strCharges, string.Join(" ", Text(l_Detail.FirstStepCharge), Text(l_Detail.SecondStepCharge), Text(l_Detail.ThirdStepCharge)));
			Assert.Equal(p_strAmount, Text(l_Charge.Amount));
			Assert.Equal(p_dblValue, l_Charge.Value);
			// The detail must point at the very table object the collection offers for adding.
			Assert.Same(l_Details.CalculationTableToAdd, l_Detail.CalculationTable);
		}

		/// <summary>
		/// DEPFIX yields the fixed fee detail first and a usage detail after it, and the charge
		/// amount is their sum. A value of 200 gives 35.00 + 120.00 = 155.00, and a value of 0
		/// still costs the 35.00 fee.
		/// </summary>
		[Theory]
		[InlineData(0, "35.00 0.00", "35.00")]
		[InlineData(30, "35.00 30.00", "65.00")]
		[InlineData(200, "35.00 120.00", "155.00")]
		public void FixedChargeBesideSteps(double p_dblValue, string p_strFullAmounts, string p_strAmount)
		{
			DepositCharge l_Charge = NewCharge("DEPFIX");
			CalculationDetail[] l_Details = Calculate(l_Charge, p_dblValue).ToArray();
			Assert.Equal(RateTableRateType.SingleStepRecurringFees, l_Details[0].RateTableDetail.RateType);
			Assert.Equal(p_strFullAmounts, string.Join(" ", l_Details.Select(l_Detail => Text(l_Detail.FullAmount))));
			Assert.Equal(p_strAmount, Text(l_Charge.Amount));
		}

		/// <summary>
		/// DEPVAL1 has a 25.00 minimum: 40 units at 0.50 make 20.00, which is raised to 25.00 and
		/// recorded. DEPVAL2 at 500 runs to 240.00 in full and is capped at 150.00. A value of 10
		/// is expected at 5.00 with neither flag set and nothing recorded.
		/// </summary>
		[Theory]
		[InlineData("DEPVAL1", 40, "25.00", true, false, "25.00")]
		[InlineData("DEPVAL1", 0, "25.00", true, false, "25.00")]
		[InlineData("DEPVAL2", 500, "150.00", false, true, "150.00")]
		[InlineData("DEPVAL2", 10, "5.00", false, false, "0")]
		public void MinimumAndMaximum(string p_strCode, double p_dblValue, string p_strAmount, bool p_bMinimum, bool p_bMaximum, string p_strRecorded)
		{
			DepositCharge l_Charge = NewCharge(p_strCode);
			ICalculationTable l_Table = Calculate(l_Charge, p_dblValue).CalculationTableToAdd;
			Assert.Equal(p_strAmount, Text(l_Charge.Amount));
			Assert.Equal(p_bMinimum, l_Table.MinimumUsed);
			Assert.Equal(p_bMaximum, l_Table.MaximumUsed);
			Assert.Equal(p_strRecorded, Text(l_Table.MinimumCharge + l_Table.MaximumCharge));
			Assert.False(l_Table.FormulaUsed || l_Table.Prorated);
		}

		/// <summary>
		/// The rate table is chosen by charge date. With a later date, DEPVAL1 prices 300 at 270.00
		/// instead of 130.00. A date with no table in effect, or a code with no table, fails with
		/// the fixed code and adds neither details nor a table.
		/// </summary>
		[Theory]
		[InlineData("DEPVAL1", "2015-06-01", "270.00")]
		[InlineData("DEPVAL1", "2009-12-31", null)]
		[InlineData("DEPNONE", "2024-05-01", null)]
		public void RateTableInEffect(string p_strCode, string p_strChargeDate, string p_strAmount)
		{
			DepositCharge l_Charge = NewCharge(p_strCode);
			// This replaces the fixed time that NewCharge set, so the date in the case alone picks
			// the table.
			l_Charge.ChargedDateTime = DateTime.Parse(p_strChargeDate, CultureInfo.InvariantCulture);
			ICalculationDetailCollection l_Details = new CalculationDetailCollection();
			Result l_Result = l_Charge.CalculateDepositCharge(1001, 300, "Cubic Feet", ref l_Details);
			if (p_strAmount != null)
			{
				Assert.True(l_Result.IsSuccess);
				Assert.Equal(p_strAmount, Text(l_Charge.Amount));
			}
			else
			{
				Assert.False(l_Result.IsSuccess);
				Assert.Equal(2473999L, l_Result.Code);
				Assert.Contains("No rate table is in effect", l_Result.Description);
				Assert.Empty(l_Details);
				Assert.Null(l_Details.CalculationTableToAdd);
			}
		}

		/// <summary>
		/// An amount-based code has no rate table work: no detail is added, and the amount set
		/// beforehand stays as it was.
		/// </summary>
		[Fact]
		public void AmountBasedHasNothingToCalculate()
		{
			DepositCharge l_Charge = NewCharge("DEPAMT");
			l_Charge.Amount = 99.5m;
			Assert.Empty(Calculate(l_Charge, 0));
			Assert.Equal(99.5m, l_Charge.Amount);
		}

		/// <summary>
		/// The lookup matches a code prefix regardless of case, and an empty text matches every
		/// code. A text with no match still succeeds but sets IsNoDataFound.
		/// </summary>
		[Theory]
		[InlineData("DEPAMT", "DEPAMT")]
		[InlineData("depval", "DEPVAL1 DEPVAL2")]
		[InlineData("XYZ", "")]
		[InlineData("", "DEPAMT DEPFIX DEPNONE DEPVAL1 DEPVAL2")]
		public void CodeLookup(string p_strCode, string p_strCodes)
		{
			LineItemSetupCollection l_Setups = new LineItemSetupCollection();
			Result l_Result = l_Setups.LoadDepositTypeLineItemSetup(p_strCode);
			Assert.True(l_Result.IsSuccess);
			Assert.Equal(p_strCodes == "", l_Result.IsNoDataFound);
			Assert.Equal(p_strCodes, string.Join(" ", Enumerable.Range(0, l_Setups.Count).Select(l_iIndex => l_Setups[l_iIndex].Code)));
		}

		/// <summary>
		/// DEPVAL2 at 500 gives steps of 200 and 300, priced 60.00 and 180.00. The full amount of
		/// 240.00 is capped at the table's 150.00 maximum, and Add followed by LoadByKey must give
		/// all of this back.
		/// </summary>
		[Fact]
		public void AddThenLoadGivesBackWhatWasSaved()
		{
			DepositCharge l_Charge = NewCharge("DEPVAL2");
			l_Charge.ChargedBy.EmployeeID = 3;
			l_Charge.Comments.Text = "Tenant moved in.";
			ICalculationDetailCollection l_Details = Calculate(l_Charge, 500);
			Assert.True(l_Charge.Add(l_Details).IsSuccess);
			Assert.True(l_Charge.DepositChargeKey > 4);

			DepositCharge l_Loaded = new DepositCharge();
			l_Loaded.DepositChargeKey = l_Charge.DepositChargeKey;
			Assert.False(l_Loaded.LoadByKey().IsNoDataFound);
			Assert.Equal("1001 DEPVAL2 True 500 150.00 Marcus Oyelaran Tenant moved in. False",
				string.Join(" ", l_Loaded.Account.AccountKey, l_Loaded.LineItemSetup.Code, l_Loaded.LineItemSetup.IsValueBased,
				l_Loaded.Value, Text(l_Loaded.Amount), l_Loaded.ChargedBy.Contact.Identity.FullName, l_Loaded.Comments.Text, l_Loaded.IsFullyPaid));
			Assert.Equal(m_dtCharged, l_Loaded.ChargedDateTime);
			IDepositTransaction l_Transaction = l_Loaded.DepositTransactions.Single();
			Assert.Equal("Sewer service deposit 0", l_Transaction.LineItem.PrintText + " " + l_Transaction.LineItem.Bill.BillKey);

			LineItemRateCollection l_Rates = new LineItemRateCollection();
			Assert.False(l_Rates.LoadLineItemRatesForDepositCharge(l_Charge.DepositChargeKey).IsNoDataFound);
			CalculationDetail l_Detail = l_Rates.Single().CalculationDetail;
			Assert.Equal("200 300 60.00 180.00 240.00 0.6 5.00", string.Join(" ", l_Detail.FirstStepUsage, l_Detail.SecondStepUsage,
				Text(l_Detail.FirstStepCharge), Text(l_Detail.SecondStepCharge), Text(l_Detail.FullAmount), l_Detail.RatePerUnit.ToString(CultureInfo.InvariantCulture), Text(l_Detail.MinimumCharge)));
			Assert.Equal("4 2 0.6 RDEP2 2021-06-01", string.Join(" ", l_Detail.RateTableDetail.RateTableDetailKey, l_Detail.RateTableDetail.NumberOfSteps,
				l_Detail.RateTableDetail.RateForStep2, l_Detail.RateTableDetail.RateTableSetup.RateCode.RateCode,
				l_Detail.RateTableDetail.RateTableSetup.EffectiveDate.ToString("yyyy-MM-dd")));
			ICalculationTable l_Table = l_Detail.CalculationTable;
			// The loaded detail must refer to the table row that Add saved, matched by the key the
			// calculated table received.
			Assert.Equal(l_Details.CalculationTableToAdd.CalculationTableKey, l_Table.CalculationTableKey);
			Assert.True(l_Table.CalculationTableKey > 3 && l_Table.MaximumUsed && !l_Table.MinimumUsed);
			Assert.Equal("150.00 RDEP2", Text(l_Table.MaximumCharge) + " " + l_Table.RateTable.RateCode.RateCode);
		}
		#endregion

		#region Helpers
		/// <summary>A charge of the one deposit code that the text finds, charged at a fixed time.</summary>
		private static DepositCharge NewCharge(string p_strCode)
		{
			// The test fails unless the text finds exactly one code, so callers have to pass an
			// unambiguous code.
			LineItemSetupCollection l_Setups = new LineItemSetupCollection();
			Assert.True(l_Setups.LoadDepositTypeLineItemSetup(p_strCode).IsSuccess);
			Assert.Equal(1, l_Setups.Count);
			DepositCharge l_Charge = new DepositCharge();
			Assert.True(l_Charge.LineItemSetup.CopyFrom(l_Setups[0]).IsSuccess);
			l_Charge.ChargedDateTime = m_dtCharged;
			l_Charge.ChargedBy.EmployeeID = 2;
			return l_Charge;
		}

		/// <summary>Calculates the charge for account 1001; the calculation must succeed.</summary>
		private static ICalculationDetailCollection Calculate(DepositCharge p_Charge, double p_dblValue)
		{
			ICalculationDetailCollection l_Details = new CalculationDetailCollection();
			// If the calculation fails, the test stops with the result's description as the
			// failure message.
			Result l_Result = p_Charge.CalculateDepositCharge(1001, p_dblValue, "Cubic Feet", ref l_Details);
			Assert.True(l_Result.IsSuccess, l_Result.Description);
			return l_Details;
		}

		/// <summary>An amount as text with its decimal places.</summary>
		private static string Text(decimal p_decValue)
		{
			// decimal.ToString keeps the stored scale, so 40.00m prints "40.00" and 0m prints "0".
			return p_decValue.ToString(CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
