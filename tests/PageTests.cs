// Each event of screen UID02143A through UID02143AUI, checked on the rendered page or in the database.
using System.Text.RegularExpressions;
using System.Web;
using NUnit.Framework;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel.Tests
{
	public class PageTests : ScreenTest
	{
		const string DEMO = "ZZLiveBlock=DEMO&";

		static int Rows(string page) { return Regex.Matches(page, "ZZEventArgs=PICKUP").Count; }

		[Test]
		public void OpenShowsFormToolbarLookupAndRates()
		{
			// The ACTIVE flag row must exist before the first request so that the form renders a
			// checkbox named Txt_CDF_ACTIVE.
			Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE) VALUES ('UID02143A', 'ACTIVE', 'L')");
			string strPage = Page("ZZLiveBlock=DEMO");
			Assert.That(Field(strPage, "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo(""));
			StringAssert.Contains("type=\"checkbox\" name=\"Txt_CDF_ACTIVE\"", strPage);
			StringAssert.Contains("ZZEventArgs=ADDNEW", strPage);
			Assert.That(Field(strPage, "Txt_Quick_Field"), Is.EqualTo("ZZLOOKUP_ANY_COLUMN"));
			// With the seeded data the list shows three rows, one PICKUP link each; the add,
			// update, delete and delete-again tests below measure their changes against this
			// count.
			Assert.That(Rows(strPage), Is.EqualTo(3));
			StringAssert.Contains("Txt_CCYRTBH_UZADD_USER", strPage);
			// A request under the VIEW block renders no add-user field, while the DEMO page above
			// does.
			StringAssert.DoesNotContain("Txt_CCYRTBH_UZADD_USER", Page("ZZLiveBlock=VIEW"));
		}

		[Test]
		public void NavigationShowsTheRate()
		{
			// FIRST and LAST load the two ends of the seeded rates, EUR and USD, and the loaded
			// record also fills the derived currency name.
			Assert.That(Field(Page(DEMO + "ZZEventArgs=FIRST"), "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("EUR"));
			string strLast = Page(DEMO + "ZZEventArgs=LAST");
			Assert.That(Field(strLast, "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("USD"));
			Assert.That(Field(strLast, "Txt_VARIABLE_CCY_NAME01"), Is.EqualTo("US Dollar"));
			StringAssert.Contains("class=\"pointer\"", strLast);
			Assert.That(Field(Page(DEMO + "ZZEventArgs=NEXT&Txt_CCYRTBH_CCY_CODE=EUR"), "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("EUR"));
			StringAssert.Contains("DataBOF", Page(DEMO + "ZZEventArgs=PREV&Txt_CCYRTBH_CCY_CODE=USD"));
			// CANCEL reloads the first rate, EUR, and ignores the USD code that was posted with
			// it.
			Assert.That(Field(Page(DEMO + "ZZEventArgs=CANCEL&Txt_CCYRTBH_CCY_CODE=USD"), "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("EUR"));
		}

		[Test]
		public void LookupFindsAndFiltersTheList()
		{
			// Limiting the lookup to the code column, the text US loads USD and also filters the
			// list to that single row.
			string strPage = Page(DEMO + "ZZEventArgs=LOOKUP&Txt_Quick_Field=CCYRTBH.CCY_CODE&Txt_Quick_Lookup=US");
			Assert.That(Field(strPage, "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("USD"));
			Assert.That(Rows(strPage), Is.EqualTo(1));
			// No column is posted here, and the wildcard pattern 2026020* matches JPY through its
			// start code 20260201, the key used in the pick test below.
			strPage = Page(DEMO + "ZZEventArgs=LOOKUP&Txt_Quick_Lookup=2026020*");
			Assert.That(Field(strPage, "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("JPY"));
			Assert.That(Rows(strPage), Is.EqualTo(1));
		}

		[Test]
		public void ActiveTabBringsBackTheLookupFromThePanels()
		{
			// Only this request posts the lookup text and the stage; the ACTIVETAB request after
			// it posts neither, so the asserts show both values are kept from one request to the
			// next.
			Page(DEMO + "ZZEventArgs=LOOKUP&Txt_Quick_Lookup=JP&ZZEventStage=S1");
			string strPage = Page(DEMO + "ZZEventArgs=ACTIVETAB");
			Assert.That(Field(strPage, "Txt_Quick_Lookup"), Is.EqualTo("JP"));
			Assert.That(Field(strPage, "ZZVIEW_STAGEU_CODE"), Is.EqualTo("S1"));
			Assert.That(Rows(strPage), Is.EqualTo(1));
		}

		[Test]
		public void PickShowsTheRowOfItsKey()
		{
			// The key is each column=value pair Base64-encoded and joined with "|", in the same
			// order the list writes it.
			string strPK_DATA = ZZGeneral.Base64Encoder("CCY_CODE=JPY") + "|" + ZZGeneral.Base64Encoder("START_CODE=20260201");
			string strList = Page("ZZLiveBlock=DEMO");
			// The list holds the key URL-encoded and then HTML-encoded, because it is a link
			// parameter inside an HTML attribute.
			StringAssert.Contains(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(strPK_DATA)), strList);
			string strPage = Page(DEMO + "ZZEventArgs=PICKUP&ZZEventOpts=" + HttpUtility.UrlEncode(strPK_DATA));
			// The stored start code 20260201 comes back on the form as the date 2026-02-01.
			Assert.That(Field(strPage, "Txt_CCYRTBH_START_DATE"), Is.EqualTo("2026-02-01"));
			Assert.That(Field(strPage, "Txt_CCYRTBH_XCHG_RATE"), Is.EqualTo("0.0291"));
		}

		[Test]
		public void DefaultFillsTheNameAndStoredDefaults()
		{
			// A stored default of 1.5 for the rate column should fill the empty posted rate, and
			// MYR should bring its currency name.
			Sql("INSERT INTO ZZDEFAULT VALUES ('UID02143A', 'XCHG_RATE', '1.5')");
			string strPage = Page(DEMO + "ZZEventArgs=DEFAULT&Txt_CCYRTBH_CCY_CODE=MYR&Txt_CCYRTBH_XCHG_RATE=");
			Assert.That(Field(strPage, "Txt_VARIABLE_CCY_NAME01"), Is.EqualTo("Malaysian Ringgit"));
			Assert.That(Field(strPage, "Txt_CCYRTBH_XCHG_RATE"), Is.EqualTo("1.5"));
			// A rate that is posted is kept, so the stored default 1.5 does not overwrite the 2.
			Assert.That(Field(Page(DEMO + "ZZEventArgs=DEFAULT&Txt_CCYRTBH_XCHG_RATE=2"), "Txt_CCYRTBH_XCHG_RATE"), Is.EqualTo("2"));
		}

		[Test]
		public void AddNewSavesAndListsTheRate()
		{
			string strPage = Page(DEMO + "ZZEventArgs=ADDNEW&Txt_CCYRTBH_CCY_CODE=MYR&Txt_CCYRTBH_START_DATE=2026-04-01&Txt_CCYRTBH_XCHG_RATE=1.2345678");
			// The posted date 2026-04-01 is turned into the key 20260401, and the new rate raises
			// the list from three rows to four.
			Assert.That(Field(strPage, "Txt_CCYRTBH_START_CODE"), Is.EqualTo("20260401"));
			Assert.That(Rows(strPage), Is.EqualTo(4));
			// SQLite's || joins the rate and the add user into one string, so a single scalar
			// checks both at once.
			Assert.That(Sql("SELECT XCHG_RATE || ZADD_USER FROM CCYRTBH WHERE CCY_CODE = 'MYR' AND START_CODE = '20260401'"), Is.EqualTo("1.2345678ADMIN"));
		}

		[Test]
		public void AddNewRefusesMissingUnknownAndExistingRates()
		{
			// The three requests cover three refusals: the rate is left out, XXX is an unknown
			// currency, and USD with 2026-03-01 is a key that already exists.
			StringAssert.Contains("XCHG_RATE: DataMiss", Page(DEMO + "ZZEventArgs=ADDNEW&Txt_CCYRTBH_CCY_CODE=MYR&Txt_CCYRTBH_START_DATE=2026-04-01"));
			StringAssert.Contains("CCY_CODE: DataNotFd XXX", Page(DEMO + "ZZEventArgs=ADDNEW&Txt_CCYRTBH_CCY_CODE=XXX&Txt_CCYRTBH_START_DATE=2026-04-01&Txt_CCYRTBH_XCHG_RATE=1"));
			string strPage = Page(DEMO + "ZZEventArgs=ADDNEW&Txt_CCYRTBH_CCY_CODE=USD&Txt_CCYRTBH_START_DATE=2026-03-01&Txt_CCYRTBH_XCHG_RATE=9");
			StringAssert.Contains("CCY_CODE: DataExist USD", strPage);
			// A refused add still echoes the posted rate back on the form.
			Assert.That(Field(strPage, "Txt_CCYRTBH_XCHG_RATE"), Is.EqualTo("9"));
			// The row count and the sum of rates are joined into one string, so any row written by
			// the refused adds would change it.
			Assert.That(Sql("SELECT COUNT(*) || SUM(XCHG_RATE) FROM CCYRTBH"), Is.EqualTo("39.1891"));
		}

		[Test]
		public void UpdateChangesTheRate()
		{
			// An update finds its row by START_CODE, and START_DATE is posted alongside it.
			string strPage = Page(DEMO + "ZZEventArgs=UPDATE&Txt_CCYRTBH_CCY_CODE=USD&Txt_CCYRTBH_START_CODE=20260301&Txt_CCYRTBH_START_DATE=2026-03-01&Txt_CCYRTBH_XCHG_RATE=4.5");
			Assert.That(Field(strPage, "Txt_CCYRTBH_XCHG_RATE"), Is.EqualTo("4.5"));
			Assert.That(Sql("SELECT XCHG_RATE || ZCHG_USER FROM CCYRTBH WHERE CCY_CODE = 'USD'"), Is.EqualTo("4.5ADMIN"));
			// A key that is not stored, 20990101, is reported as DataNotFd rather than inserted.
			StringAssert.Contains("CCY_CODE: DataNotFd", Page(DEMO + "ZZEventArgs=UPDATE&Txt_CCYRTBH_CCY_CODE=USD&Txt_CCYRTBH_START_CODE=20990101&Txt_CCYRTBH_START_DATE=2099-01-01&Txt_CCYRTBH_XCHG_RATE=1"));
			// The trigger aborts every update on the table, and the next request shows that the
			// database's error text reaches the page.
			Sql("CREATE TRIGGER FROZEN BEFORE UPDATE ON CCYRTBH BEGIN SELECT RAISE(ABORT, 'rates are frozen'); END");
			StringAssert.Contains("rates are frozen", Page(DEMO + "ZZEventArgs=UPDATE&Txt_CCYRTBH_CCY_CODE=USD&Txt_CCYRTBH_START_CODE=20260301&Txt_CCYRTBH_START_DATE=2026-03-01&Txt_CCYRTBH_XCHG_RATE=5"));
		}

		[Test]
		public void DeleteRemovesTheRate()
		{
			Page(DEMO + "ZZEventArgs=DELETE&Txt_CCYRTBH_CCY_CODE=JPY&Txt_CCYRTBH_START_CODE=20260201");
			Assert.That(Sql("SELECT GROUP_CONCAT(CCY_CODE) FROM CCYRTBH"), Is.EqualTo("EUR,USD"));
			// Deleting the same key a second time finds no row and reports DataNotFd.
			StringAssert.Contains("CCY_CODE: DataNotFd", Page(DEMO + "ZZEventArgs=DELETE&Txt_CCYRTBH_CCY_CODE=JPY&Txt_CCYRTBH_START_CODE=20260201"));
		}

		[Test]
		public void UnknownEventReachesUserDefine()
		{
			// PRINT is not one of the events used above. The status posted in ZZEventStatus comes
			// back in ZZVIEW_STATUS_CODE, and the posted currency is kept.
			string strPage = Page(DEMO + "ZZEventArgs=PRINT&ZZEventStatus=PRINTED&Txt_CCYRTBH_CCY_CODE=JPY");
			Assert.That(Field(strPage, "ZZVIEW_STATUS_CODE"), Is.EqualTo("PRINTED"));
			Assert.That(Field(strPage, "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("JPY"));
		}
	}
}
