/*
 * Drives the Add Deposit Charge window and the Deposit Charge Info Viewer end to end over HTTP.
 * Each test makes a Browser with its own cookie jar, starts an applet as an employee with a key,
 * and then posts events the way the page script does: handler, source, arguments and input values.
 * Browser takes the window id from the last page's form action and reads inputs from the last
 * HTML, so each Post acts on the window shown last. All tests share one server and database, so
 * rows that one test saves are still there for the tests that follow.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>
	/// Jobs 1 to 6 of the Add Deposit Charge window, over HTTP as the browser posts them.
	/// </summary>
	[Collection("Server")]
	public class AddDepositChargeJobTests
	{
		private const string m_InvalidCode = "The deposit charge code is not valid.";
		private readonly ServerFixture m_Server;

		public AddDepositChargeJobTests(ServerFixture p_Server)
		{
			m_Server = p_Server;
		}

		private Browser Open()
		{
			Browser l_Browser = new Browser(m_Server);
			// Employee 2 opens the window for account key 2, the key that InitView needs.
			l_Browser.Start(2, "Billing.AddDepositChargeApplet", "&key=2");
			return l_Browser;
		}

		private static string TypeCode(Browser p_Browser, string p_strCode)
		{
			// The box's own id and value are posted with the text-change event, so the applet
			// reads the typed code from the posted field.
			return p_Browser.Post("OnDepositChargeTextChange", "ebDepositCharge", "", "ebDepositCharge", p_strCode);
		}

		[Fact]
		public void OpenShowsTheCodeBoxChargedByTheEmployeeAndToday()
		{
			Browser l_Browser = Open();
			Assert.Equal("", l_Browser.Value("ebDepositCharge"));
			Assert.Equal("2", l_Browser.Value("ebChargeBy"));
			Assert.Equal(DateTime.Now.ToString("d", new CultureInfo("en-US")), l_Browser.Value("ebChargeDate"));
			Assert.Contains("ebComments", l_Browser.Html);
		}

		[Fact]
		public void OpenWithoutTheRightOrWithoutAKeyOpensNoWindow()
		{
			Browser l_Browser = new Browser(m_Server);
			// Employee 3 is refused, a start with no key fails in InitView, and Start puts
			// "Welririx." in front of the applet name.
			Assert.Contains("No window was opened.", l_Browser.Start(3, "Billing.AddDepositChargeApplet", "&key=2"));
			Assert.Contains("Unable to get Account Key in InitView.", l_Browser.Start(2, "Billing.AddDepositChargeApplet", ""));
			Assert.Contains("No applet named Welririx.No.Such.", l_Browser.Start(2, "No.Such", "&key=1"));
		}

		[Fact]
		public void TypedCodeRendersTheCalculationSectionOfItsKind()
		{
			Browser l_Browser = Open();
			// Lower-case text still finds DEPAMT, and the box is rewritten with the stored code.
			// An amount-based code renders only the amount box; a value-based code adds the value
			// box and the Calculate button.
			string l_strHtml = TypeCode(l_Browser, "depamt");
			Assert.Contains("id=\"ebAmount\"", l_strHtml);
			Assert.DoesNotContain("ebValue", l_strHtml);
			Assert.DoesNotContain("btnCalculate", l_strHtml);
			Assert.Equal("DEPAMT", l_Browser.Value("ebDepositCharge"));
			l_strHtml = TypeCode(l_Browser, "DEPVAL1");
			Assert.Contains("id=\"ebValue\"", l_strHtml);
			Assert.Contains("id=\"ebAmount\"", l_strHtml);
			Assert.Contains("btnCalculate", l_strHtml);
		}

		[Fact]
		public void TypedCodeThatMatchesNoneSeveralOrHasNoTableSaysSo()
		{
			Browser l_Browser = Open();
			// ZZZ matches no code, DEPVAL is a prefix of two codes, and DEPNONE has no rate table,
			// so its page also has no Calculate button.
			Assert.Contains("wxValidation(\"ebDepositCharge\",\"" + m_InvalidCode, TypeCode(l_Browser, "ZZZ"));
			Assert.Contains("More than one deposit charge code starts with this text.", TypeCode(l_Browser, "DEPVAL"));
			string l_strHtml = TypeCode(l_Browser, "DEPNONE");
			Assert.Contains("No rate table is in effect for rate code RNONE", l_strHtml);
			Assert.DoesNotContain("btnCalculate", l_strHtml);
		}

		[Fact]
		public void PopupListsTheCodesAndTheChosenOneFillsTheWindow()
		{
			Browser l_Browser = Open();
			// Saved first because fetching the popup moves Browser.Window to the popup, and the
			// parent has to be reloaded by this id afterwards.
			string l_strParent = l_Browser.Window;
			string l_strHtml = l_Browser.Post("OnClickDepositChargePopup", "ebDepositCharge", "", "ebDepositCharge", "DEPVAL");
			// The first quoted argument of the window.open script is the popup's path, which is
			// fetched the way the browser would open it.
			l_strHtml = l_Browser.Get(Regex.Match(l_strHtml, "window.open\\(\"([^\"]+)\"").Groups[1].Value);
			Assert.Contains("DEPVAL1", l_strHtml);
			Assert.Contains("DEPVAL2", l_strHtml);
			Assert.DoesNotContain("DEPAMT", l_strHtml);
			// Row index 1 of the two listed codes is DEPVAL2, and the response closes the popup.
			Assert.Contains("window.close()", l_Browser.Post("OnSelectLineItem", "dgLineItems", "", "dgLineItems", "1"));
			l_strHtml = l_Browser.Get("/Applet.ashx?w=" + l_strParent);
			Assert.Equal("DEPVAL2", l_Browser.Value("ebDepositCharge"));
			Assert.Contains("btnCalculate", l_strHtml);
			Assert.Contains("wxFocus(\"ebChargeBy\")", l_strHtml);
		}

		[Fact]
		public void CalculateTurnsEachValueIntoTheRateTableAmount()
		{
			Browser l_Browser = Open();
			TypeCode(l_Browser, "DEPVAL2");
			// DEPVAL2 prices 200 units at 0.30 and the rest at 0.60. So 300 gives 60.00 + 60.00 =
			// 120.00, and 50 gives 15.00, which replaces the 120.00 posted back.
			l_Browser.Post("OnClickCalculate", "btnCalculate", "", "ebDepositCharge", "DEPVAL2", "ebValue", "300", "ebAmount", "");
			Assert.Equal("120.00", l_Browser.Value("ebAmount"));
			l_Browser.Post("OnClickCalculate", "btnCalculate", "", "ebDepositCharge", "DEPVAL2", "ebValue", "50", "ebAmount", "120.00");
			Assert.Equal("15.00", l_Browser.Value("ebAmount"));
		}

		[Fact]
		public void ClearEmptiesEveryControl()
		{
			Browser l_Browser = Open();
			TypeCode(l_Browser, "DEPVAL2");
			// Every box is posted filled, so the check shows that Clear empties them rather than
			// that they were never set.
			l_Browser.Post("OnClickClear", "btnClear", "", "ebDepositCharge", "DEPVAL2", "ebChargeBy", "2", "ebChargeDate", "12/14/2026",
				"ebValue", "50", "ebAmount", "15.00", "ebComments", "x");
			foreach (string l_strID in new string[] { "ebDepositCharge", "ebChargeBy", "ebChargeDate", "ebValue", "ebAmount", "ebComments" })
			{
				Assert.Equal("", l_Browser.Value(l_strID));
			}
		}

		[Fact]
		public void DoneSavesTheChargeAndTheViewerShowsIt()
		{
			Browser l_Browser = Open();
			TypeCode(l_Browser, "DEPVAL2");
			// The comment holds markup, so the viewer must show it HTML-encoded. The viewer is
			// then opened on key 5, the key this save is expected to get in the shared database.
			l_Browser.Post("OnClickCalculate", "btnCalculate", "", "ebDepositCharge", "DEPVAL2", "ebValue", "300");
			Assert.Contains("window.close()", l_Browser.Post("OnClickDone", "btnDone", "", "ebDepositCharge", "DEPVAL2", "ebChargeBy", "3",
				"ebChargeDate", "12/1/2026", "ebValue", "300", "ebAmount", "120.00", "ebComments", "<b>new</b> meter"));
			l_Browser.Start(2, "Billing.DepositChargeInfoViewerApplet", "&key=5");
			Assert.Contains("Deposit Charge:</B>&nbsp;DEPVAL2", l_Browser.Html);
			string l_strHtml = l_Browser.Post("OnClickSummaryTab", "tabDepositCharge", "5");
			Assert.Contains("Principal Charges $120.00", l_strHtml);
			Assert.Contains("Charged By Marcus Oyelaran", l_strHtml);
			Assert.Contains("&lt;b&gt;new&lt;/b&gt; meter", l_strHtml);
			Assert.Contains("Units&nbsp;300", l_Browser.Post("OnClickRateTableTab", "tabDepositCharge", "5"));
		}

		[Fact]
		public void DoneRefusesAnEmptyRequiredBoxNoCodeAndNoAmount()
		{
			Browser l_Browser = Open();
			Assert.Contains("wxValidation(\"ebDepositCharge\",\"Deposit Charge is required.\")",
				l_Browser.Post("OnClickDone", "btnDone", "", "ebDepositCharge", ""));
			TypeCode(l_Browser, "ZZZ");
			Assert.Contains(m_InvalidCode, l_Browser.Post("OnClickDone", "btnDone", "", "ebDepositCharge", "ZZZ"));
			TypeCode(l_Browser, "DEPAMT");
			Assert.Contains("wxValidation(\"ebAmount\",\"Enter an amount greater than zero",
				l_Browser.Post("OnClickDone", "btnDone", "", "ebDepositCharge", "DEPAMT", "ebAmount", "0"));
		}
	}

	/// <summary>
	/// Jobs 7 to 13 of the Deposit Charge Info Viewer, over HTTP.
	/// </summary>
	[Collection("Server")]
	public class DepositChargeInfoViewerJobTests
	{
		private readonly ServerFixture m_Server;

		public DepositChargeInfoViewerJobTests(ServerFixture p_Server)
		{
			m_Server = p_Server;
		}

		private Browser Open(int p_iKey)
		{
			Browser l_Browser = new Browser(m_Server);
			// The list 2,3,4 is what Previous and Next move through, and the given key is the
			// record shown first.
			l_Browser.Start(2, "Billing.DepositChargeInfoViewerApplet", "&key=" + p_iKey + "&keys=2,3,4");
			return l_Browser;
		}

		[Fact]
		public void OpenShowsTheBillLinkOrUnBilledTheCodeThePrintTextAndTheTabs()
		{
			string l_strHtml = Open(2).Html;
			// The bill number is a link that posts OnClickBillNo; its quotes show as &quot;
			// because the call sits inside an HTML attribute.
			Assert.Contains("OnClickBillNo&quot;,&quot;lblBillNoValue&quot;,&quot;&quot;);return false;\">7</a>", l_strHtml);
			Assert.Contains("Deposit Charge:</B>&nbsp;DEPVAL2", l_strHtml);
			Assert.Contains("Print Text:</B>&nbsp;Sewer service deposit", l_strHtml);
			Assert.Contains(">Rate Table</a>", l_strHtml);
			l_strHtml = Open(3).Html;
			Assert.Contains(">UnBilled</span>", l_strHtml);
			Assert.DoesNotContain("OnClickBillNo", l_strHtml);
		}

		[Fact]
		public void OpenWithoutTheRightOrWithAnUnknownKey()
		{
			Browser l_Browser = new Browser(m_Server);
			Assert.Contains("No window was opened.", l_Browser.Start(3, "Billing.DepositChargeInfoViewerApplet", "&key=2"));
			// An unknown key still renders the viewer, only with no charge fields and the bill
			// shown as UnBilled.
			string l_strHtml = Open(999).Html;
			Assert.Contains(">UnBilled</span>", l_strHtml);
			Assert.DoesNotContain("Deposit Charge:", l_strHtml);
		}

		[Fact]
		public void PreviousAndNextMoveThroughTheKeys()
		{
			// From key 3, Next shows key 4, and a second Next stays there because Navigate ignores
			// steps past either end. Previous then walks back to keys 3 and 2.
			Browser l_Browser = Open(3);
			Assert.Contains("&nbsp;DEPAMT", l_Browser.Post("InfoNextButtonClicked", "btnNext"));
			Assert.Contains("&nbsp;DEPAMT", l_Browser.Post("InfoNextButtonClicked", "btnNext"));
			Assert.Contains("&nbsp;DEPFIX", l_Browser.Post("InfoPreviousButtonClicked", "btnPrevious"));
			Assert.Contains("&nbsp;DEPVAL2", l_Browser.Post("InfoPreviousButtonClicked", "btnPrevious"));
		}

		[Fact]
		public void SummaryTabShowsStatusPrincipalValueChargedByDateAndComments()
		{
			string l_strHtml = Open(2).Post("OnClickSummaryTab", "tabDepositCharge", "2");
			Assert.Contains("&nbsp;&nbsp;Unpaid", l_strHtml);
			Assert.Contains("Principal Charges $150.00", l_strHtml);
			Assert.Contains("Value 500", l_strHtml);
			Assert.Contains("Charged By Dana Whitfield", l_strHtml);
			Assert.Contains("Charge Date 3/5/2024", l_strHtml);
			Assert.Contains("Requested at move-in", l_strHtml);
			l_strHtml = Open(4).Post("OnClickSummaryTab", "tabDepositCharge", "4");
			Assert.Contains("Fully paid", l_strHtml);
			// Charge 4 is expected to have no value line at all in its summary.
			Assert.DoesNotContain("Value ", l_strHtml);
		}

		[Fact]
		public void CalculationTabShowsTheAmountAndTheCaptionOfItsKind()
		{
			Browser l_Browser = Open(2);
			l_Browser.Post("OnClickCalculationTab", "tabDepositCharge", "2");
			Assert.Equal(" Rate Table Details", l_Browser.Value("ebAmountCaption"));
			// The amount is parsed as a decimal, so 150, 150.0 and 150.00 all pass.
			Assert.Equal(150m, decimal.Parse(l_Browser.Value("ebAmount"), CultureInfo.InvariantCulture));
			l_Browser = Open(4);
			l_Browser.Post("OnClickCalculationTab", "tabDepositCharge", "4");
			Assert.Equal(" ( Amount or Rate Table Details )", l_Browser.Value("ebAmountCaption"));
		}

		[Fact]
		public void RateTableTabShowsTheGridTheDetailsAndTheCalculationTable()
		{
			string l_strHtml = Open(2).Post("OnClickRateTableTab", "tabDepositCharge", "2");
			Assert.Contains(">RDEP2</a></td><td>06/01</td>", l_strHtml);
			Assert.Contains("DETAIL", l_strHtml);
			Assert.Contains("Units&nbsp;500", l_strHtml);
			Assert.Contains("Step 2", l_strHtml);
			Assert.Contains("Total Charges", l_strHtml);
			Assert.Contains("Maximum charge of 150.00 applied", l_strHtml);
			// Charge 3 shows the 35 fixed charge, and no minimum, maximum, proration or formula
			// applied.
			l_strHtml = Open(3).Post("OnClickRateTableTab", "tabDepositCharge", "3");
			Assert.Contains("Fixed Charge&nbsp;&nbsp;&nbsp;35", l_strHtml);
			Assert.Contains("No minimum, maximum, proration or formula applied", l_strHtml);
		}

		[Fact]
		public void BillLinkOpensTheBillViewerForTheChargesBill()
		{
			Assert.Contains("for bill key 7.", Open(2).Post("OnClickBillNo", "lblBillNoValue"));
		}

		[Fact]
		public void RateCodeOpensTheRateTableDetailOfTheRow()
		{
			Browser l_Browser = Open(2);
			l_Browser.Post("OnClickRateTableTab", "tabDepositCharge", "2");
			// Row 0 exists only because the Rate Table tab was posted first and filled the grid.
			Assert.Contains("for rate table setup key 4.", l_Browser.Post("OnClickRateCode", "dgRateInformation", "", "dgRateInformation", "0"));
		}
	}
}
