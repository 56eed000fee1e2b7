// The rules that the jobs rest on: rights, security codes, order, lookup match, ends of the list and search.
using System.Collections.Generic;
using NUnit.Framework;
using Ixlelin.Framework;

namespace Ixlelin.UserPanel.Tests
{
	public class RuleTests : ScreenTest
	{
		/// <summary>
		/// Calls Retrieves as ADMIN with code as the event and ccy as the current record. The
		/// lookup column and text are set only when a column is given.
		/// </summary>
		UID02143AE Retrieve(string code, string ccy, string column = "", string data = "")
		{
			XEventArgs objEventArgs = new XEventArgs();
			objEventArgs.UDEF_CODE = code;
			if (column != "")
			{
				objEventArgs.Data["LOOKUP_COLUMN_NAME"] = column;
				objEventArgs.Data["LOOKUP_DATA"] = data;
			}
			UID02143AE objEntity = new UID02143AE();
			objEntity.CCY_CODE = ccy;
			return Model("ADMIN").Retrieves(objEventArgs, objEntity);
		}

		/// <summary>
		/// Sets up a search with Top as the row limit, T1 and V1 as the column and text, and V2
		/// fixed at X, then returns the rows of the result grid.
		/// </summary>
		List<Dictionary<string, object>> Search(int top, string column, string data)
		{
			XEventArgs objEventArgs = new XEventArgs();
			objEventArgs.Top = top;
			objEventArgs.Data["T1"] = column;
			objEventArgs.Data["V1"] = data;
			objEventArgs.Data["V2"] = "X";
			return Model("ADMIN").Search(objEventArgs, new UID02143AE()).Wxf.Rows;
		}

		[Test]
		public void LogonWithoutTheRightIsRefusedAndNothingIsWritten()
		{
			// Under the VIEW block the add, update and delete requests are each refused with their
			// own right code, but navigation still works.
			StringAssert.Contains("NotAddnewRight", Page("ZZLiveBlock=VIEW&ZZEventArgs=ADDNEW&Txt_CCYRTBH_CCY_CODE=MYR&Txt_CCYRTBH_START_DATE=2026-04-01&Txt_CCYRTBH_XCHG_RATE=1"));
			StringAssert.Contains("NotUpdateRight", Page("ZZLiveBlock=VIEW&ZZEventArgs=UPDATE&Txt_CCYRTBH_CCY_CODE=USD&Txt_CCYRTBH_START_CODE=20260301&Txt_CCYRTBH_START_DATE=2026-03-01&Txt_CCYRTBH_XCHG_RATE=9"));
			StringAssert.Contains("NotDeleteRight", Page("ZZLiveBlock=VIEW&ZZEventArgs=DELETE&Txt_CCYRTBH_CCY_CODE=USD&Txt_CCYRTBH_START_CODE=20260301"));
			Assert.That(Field(Page("ZZLiveBlock=VIEW&ZZEventArgs=FIRST"), "Txt_CCYRTBH_CCY_CODE"), Is.EqualTo("EUR"));
			// The NOBODY block is refused outright, so its page has no list links.
			string strNobody = Page("ZZLiveBlock=NOBODY&ZZEventArgs=FIRST");
			StringAssert.Contains("NotAccessRight", strNobody);
			StringAssert.DoesNotContain("ZZEventArgs=PICKUP", strNobody);
			Assert.That(Sql("SELECT COUNT(*) || SUM(XCHG_RATE) FROM CCYRTBH"), Is.EqualTo("39.1891"));
		}

		[Test]
		public void SecurityCodesAreStampedAndRestrictWhatIsSeen()
		{
			// Gives ADMIN the security code HQ with right 70 on the rate table; after this, writes
			// are stamped with it.
			Sql("INSERT INTO ZZDATA_AUTH (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('ADMIN', 'CCYRTBH', 'HQ', 70)");
			StringAssert.Contains("\"Txt_CCYRTBH_USECURITY_CODE1\">HQ<", Page("ZZLiveBlock=DEMO&ZZEventArgs=ADDNEW&Txt_CCYRTBH_CCY_CODE=MYR&Txt_CCYRTBH_START_DATE=2026-04-01&Txt_CCYRTBH_XCHG_RATE=1"));
			Assert.That(Sql("SELECT ZADD_USER || ZSECURITY_CODE1 || ZSECURITY_RIGHT FROM CCYRTBH WHERE CCY_CODE = 'MYR'"), Is.EqualTo("ADMINHQ70"));
			// Only the new MYR row carries HQ, so FIRST loads it, and the seeded rates can no
			// longer be updated or found by lookup.
			Assert.That(Retrieve("FIRST", "").CCY_CODE, Is.EqualTo("MYR"));
			StringAssert.Contains("CCY_CODE: DataNotFd", Page("ZZLiveBlock=DEMO&ZZEventArgs=UPDATE&Txt_CCYRTBH_CCY_CODE=USD&Txt_CCYRTBH_START_CODE=20260301&Txt_CCYRTBH_START_DATE=2026-03-01&Txt_CCYRTBH_XCHG_RATE=9"));
			Assert.That(Retrieve("LOOKUP", "", "CCY_CODE", "EUR").DATA_STATUS_CODE, Is.EqualTo("Unproven"));
		}

		[Test]
		public void OrderSettingReversesFirstAndLast()
		{
			// Setting ZZOrderByAsc to NO reverses the sort, so FIRST gives USD and LAST gives EUR.
			Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
			Assert.That(Retrieve("FIRST", "").CCY_CODE, Is.EqualTo("USD"));
			Assert.That(Retrieve("LAST", "").CCY_CODE, Is.EqualTo("EUR"));
		}

		[Test]
		public void LookupMatchesWildcardsAndAnyOfTheColumns()
		{
			// ? stands for one character (?PY finds JPY) and * for any run of characters (*D finds
			// USD).
			Assert.That(Retrieve("LOOKUP", "", "CCY_CODE", "?PY").CCY_CODE, Is.EqualTo("JPY"));
			Assert.That(Retrieve("LOOKUP", "", "CCY_CODE", "*D").CCY_CODE, Is.EqualTo("USD"));
			// A column value that starts with ";" lists several columns, and 2026030 matches USD
			// through its start code 20260301. D alone, on the code column, matches nothing.
			Assert.That(Retrieve("LOOKUP", "", ";CCYRTBH.CCY_CODE;CCYRTBH.START_CODE", "2026030").CCY_CODE, Is.EqualTo("USD"));
			Assert.That(Retrieve("LOOKUP", "", "CCY_CODE", "D").DATA_STATUS_CODE, Is.EqualTo("Unproven"));
		}

		[Test]
		public void EndsOfTheListAreReported()
		{
			// NEXT from USD, the last rate, reports DataEOF in its first exception, while NEXT
			// from EUR moves on to JPY.
			Assert.That(Retrieve("NEXT", "USD").Exceptions[0].Logistic, Is.EqualTo("DataEOF"));
			Assert.That(Retrieve("NEXT", "EUR").CCY_CODE, Is.EqualTo("JPY"));
			Sql("DELETE FROM CCYRTBH");
			// Once the table is empty, LAST reports DataBlank, yet CANCEL still returns a record
			// with status Verified.
			Assert.That(Retrieve("LAST", "").Exceptions[0].Logistic, Is.EqualTo("DataBlank"));
			Assert.That(Retrieve("CANCEL", "").DATA_STATUS_CODE, Is.EqualTo("Verified"));
		}

		[Test]
		public void VerifyAndDefaultListsCheckEachRate()
		{
			UID02143AE objRate = new UID02143AE();
			// The padded, unknown code draws the two missing-field errors first and then
			// DataNotFd, in exactly that order.
			objRate.CCY_CODE = " XXX ";
			List<UID02143AE> objRates = Model("ADMIN").Verify(new List<UID02143AE> { objRate });
			Assert.That(objRates[0].Exceptions.ConvertAll(e => e.Name + e.Logistic), Is.EqualTo(new[] { "START_DATEDataMiss", "XCHG_RATEDataMiss", "CCY_CODEDataNotFd" }));
			objRate = new UID02143AE();
			objRate.CCY_CODE = "JPY";
			Assert.That(Model("ADMIN").Default(new List<UID02143AE> { objRate })[0].CCY_NAME01, Is.EqualTo("Japanese Yen"));
		}

		[Test]
		public void SearchAndTheListGiveMatchingRatesWithTheirKeys()
		{
			UID02143AE objEUR = new UID02143AE();
			objEUR.CCY_CODE = "EUR";
			objEUR.START_CODE = "20260101";
			// E* leaves only EUR, and the row's PK_DATA must equal the key built from an entity
			// that holds the same code and start code.
			List<Dictionary<string, object>> objRows = Search(5, "CCYRTBH.CCY_CODE", "E*");
			Assert.That(objRows.Count, Is.EqualTo(1));
			Assert.That(objRows[0]["CCY_NAME01"] + " " + objRows[0]["PK_DATA"], Is.EqualTo("Euro " + objEUR.PK_DATA));
			Assert.That(Search(5, ";CCYRTBH.CCY_CODE;CCYRTBH.START_CODE", "20260201")[0]["CCY_CODE"], Is.EqualTo("JPY"));
			// Search returns one row more than Top: 2 for Top 1 here, and 16 for Top 15 after the
			// insert.
			Assert.That(Search(1, "", "").Count, Is.EqualTo(2));
			// Adds 20 MYR rows with start codes 20250001 to 20250020, so the search and the list
			// have more rows than their limits.
			Sql("WITH RECURSIVE N(I) AS (SELECT 1 UNION ALL SELECT I + 1 FROM N WHERE I < 20) INSERT INTO CCYRTBH (CCY_CODE, START_CODE) SELECT 'MYR', 20250000 + I FROM N");
			Assert.That(Search(15, "", "").Count, Is.EqualTo(16));
			// The list page shows 15 of the 23 rows.
			Assert.That(System.Text.RegularExpressions.Regex.Matches(Page("ZZLiveBlock=DEMO"), "ZZEventArgs=PICKUP").Count, Is.EqualTo(15));
		}
	}
}
