// Shared part of the tests: a fresh database from the SQL files, and requests through UID02143AUI as the host makes them.
using System.IO;
using System.Web;
using Mono.Data.Sqlite;
using NUnit.Framework;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace Ixlelin.UserPanel.Tests
{
	public class ScreenTest
	{
		protected string DbName;
		private StreamContext _Trans;

		[SetUp]
		public void NewDatabase()
		{
			DbName = ZZGeneral.DbName();
			// The database and its WAL and shared-memory files are deleted, so every test starts
			// from the SQL files alone.
			foreach (string strFile in new[] { DbName, DbName + "-wal", DbName + "-shm" }) File.Delete(strFile);
			string strRoot = TestContext.CurrentContext.TestDirectory + "/../../../../";
			// The framework tables are loaded before the screen's SQL, both in a single command.
			Sql(File.ReadAllText(strRoot + "stubs/framework.sql") + File.ReadAllText(strRoot + "src/UID02143A.sql"));
		}

		[TearDown]
		public void CloseModel()
		{
			// Only the StreamContext from the most recent Model call is held here, and this closes
			// it.
			if (_Trans != null) _Trans.Close();
			_Trans = null;
		}

		protected string Sql(string sql)
		{
			// Each call opens its own connection and returns the first column of the first row as
			// text; a null result becomes "".
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + DbName))
			{
				objConnection.Open();
				using (SqliteCommand objCommand = objConnection.CreateCommand())
				{
					objCommand.CommandText = sql;
					return "" + objCommand.ExecuteScalar();
				}
			}
		}

		protected string Page(string query)
		{
			StringWriter objWriter = new StringWriter();
			// The page code reads HttpContext.Current, so a context carrying the query string is
			// installed before the call and its response is captured in the StringWriter.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/UID02143A.aspx", query), new HttpResponse(objWriter));
			new UID02143AUI().ProcessRequest(HttpContext.Current);
			return objWriter.ToString();
		}

		protected static string Field(string page, string name)
		{
			int iAt = page.IndexOf("name=\"" + name + "\" value=\"");
			// 15 is the combined length of name=" and " value=", so the value starts right after
			// them and ends at the next quote. The result is null when no such field is on the
			// page.
			return iAt < 0 ? null : page.Substring(iAt + name.Length + 15, page.IndexOf('"', iAt + name.Length + 15) - iAt - name.Length - 15);
		}

		protected UID02143AM Model(string logon)
		{
			UID02143AM objModel = new UID02143AM();
			// The database context must be set before Initialize runs, and it is kept so that the
			// teardown can close it.
			objModel.Trans = _Trans = new StreamContext(DbName);
			objModel.ZZLOGON_ID = logon;
			objModel.Initialize();
			return objModel;
		}
	}
}
