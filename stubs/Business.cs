// Stand-in for the maker's Ixlelin.Framework.Business: the host's action, rights, settings, defaults, captions and queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
	// The class the host calls: OnInit, Process (one handler per ZZEventArgs), Render
	public class BaseAction : IHttpHandler
	{
		public StreamContext Trans;
		public string DbName = "";
		public string ZZEventArgs = "";
		public string ZZVIEW_STATUS_CODE = "";

		public bool IsReusable { get { return false; } }

		public void ProcessRequest(HttpContext objHttpContext)
		{
			OnInit(objHttpContext);
			Process();
			HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
			Render(objTextWriter);
			objTextWriter.Flush();
		}

		public virtual void Process()
		{
			switch (ZZEventArgs)
			{
				case "": break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				case "DEFAULT": OnDefault(); break;
				case "FIRST": case "LAST": case "NEXT": case "PREV": case "CANCEL": case "LOOKUP": case "PICKUP": case "ACTIVETAB":
					OnRetrieve(ZZEventArgs); break;
				default: OnUserDef(ZZEventArgs, ZZGeneral.XRequest("ZZEventOpts")); break;
			}
		}

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnDefault() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }
	}

	public class BLogic
	{
		public StreamContext Trans;
		public string ZZLiveBlock = "";
		public string ZZLOGON_ID = "";
	}

	public class ZZHDKeyLib : BLogic { }

	// The default stored for (UID_CODE, column) when the value is empty
	public class ZZDefault : BLogic
	{
		public string UID_CODE = "";

		private string Stored(string column)
		{
			return Trans.Value("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, column);
		}

		public string getDefault(string column, string value) { return value == "" ? Stored(column) : value; }
		public DateTime getDefault(string column, DateTime value) { return value == DateTime.MinValue ? new XConvert().ToDateTime(Stored(column)) : value; }
		public decimal getDefault(string column, decimal value) { return value == 0 ? new XConvert().ToDecimal(Stored(column)) : value; }
	}

	public class ZZSetting : BLogic
	{
		public bool getBoolean(string code, string value)
		{
			string strValue = Trans.Value("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", code);
			return (strValue == "" ? value : strValue) == "YES";
		}
	}

	public class ZZDocsPermission : BLogic
	{
		public bool AccessRight(string UID_CODE, string LOGON_ID, string RIGHT_CODE)
		{
			return Trans.Value("SELECT COUNT(*) FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", UID_CODE, LOGON_ID, RIGHT_CODE) != "0";
		}
	}

	// Security codes of the logon on TABLE_NAME; a logon with no row there is not restricted
	public class ZZDataPermission : BLogic
	{
		public string TABLE_NAME = "";
		public VContexts ACCESS_AUTH = new VContexts();

		private VContexts Auth()
		{
			return Trans.Select("SELECT * FROM ZZDATA_AUTH WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME).FirstOrDefault() ?? new VContexts();
		}

		public void DataAccessRight() { ACCESS_AUTH = Auth(); }

		public void AccessCondition(Condition objCondition)
		{
			VContexts objAuth = Auth();
			for (int i = 1; i <= 6; i++)
			{
				if (objAuth["SECURITY_CODE" + i] != "") objCondition.Equals("ZSECURITY_CODE" + i, objAuth["SECURITY_CODE" + i]);
			}
		}

		public void UpdateCondition(Condition objCondition) { AccessCondition(objCondition); }
		public void DeleteCondition(Condition objCondition) { AccessCondition(objCondition); }
	}

	public class ZZCaptions
	{
		private VContexts _Captions = new VContexts();
		public string DbName = "";

		public void LoadCaption()
		{
			foreach (VContexts objRow in StreamContext.Query(DbName, "SELECT * FROM ZZCAPTION"))
			{
				_Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
			}
		}

		public string Caption(string UID_CODE, string label)
		{
			string strCaption = _Captions[UID_CODE + "." + label];
			return strCaption == "" ? label : strCaption;
		}

		public string Caption(string label) { return Caption("", label); }
	}

	// Custom fields stored for the UID
	public class ZZCDF : BLogic
	{
		public string UID_CODE = "";
		public List<VContexts> ZZCDFS = new List<VContexts>();

		public void Process() { ZZCDFS = Trans.Select("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE); }
	}

	// XDepend and XOption only hold what the screen sets
	public class XDepend : BLogic
	{
		public string UID_CODE = "";
		public List<VContexts> Depends = new List<VContexts>();

		public void Process() { }
	}

	public class XOption : BLogic
	{
		public string UID_CODE = "";
	}

	public class ZZCOLUMN : BLogic
	{
		public bool PK_COLUMN_BIT = false;

		public void getDefault(string TABLE_NAME, string COLUMN_NAME) { PK_COLUMN_BIT = Trans.Keys(TABLE_NAME).Contains(COLUMN_NAME); }
	}

	public class ZZSQLStatement : BLogic
	{
		public string UID_CODE = "";
		public int Restrict = 0;
		public ZZQLite oZZQLite;

		public void Process(string USQL_CODE)
		{
			oZZQLite = new ZZQLite(Trans.Value("SELECT SQL_TEXT FROM ZZQUERY WHERE USQL_CODE = @p0", USQL_CODE));
			oZZQLite.Restrict = Restrict;
		}
	}

	// A stored SELECT (TABLE.COLUMN [AS NAME], ... FROM ... [ORDER BY ...]) with where clauses added
	public class ZZQLite
	{
		private string _SELECT;
		public int Restrict = 0;
		public string SQLStatement = "";
		public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
		public List<Condition> Wheres = new List<Condition>();

		public ZZQLite(string SELECT)
		{
			_SELECT = SELECT;
			foreach (string strColumn in SELECT.Substring(6, SELECT.IndexOf(" FROM ") - 6).Split(','))
			{
				string[] strParts = strColumn.Split(new char[] { ' ', '.' }, StringSplitOptions.RemoveEmptyEntries);
				AttributeMappings.Add(new AttributeMapping { TableName = strParts[0], ColumnName = strParts[1], Name = strParts[strParts.Length - 1] });
			}
		}

		// Any of the ;-separated columns may match the data
		public static Condition XWhereClause(string columns, string data)
		{
			Condition objCondition = new Condition();
			foreach (string strColumn in columns.Split(';'))
			{
				objCondition.NewCondition().Expression(strColumn, data);
			}
			return objCondition;
		}

		public void AddXWhereClause(string option, string columns, string data) { Wheres.Add(XWhereClause(columns, data)); }

		public void Make()
		{
			List<string> strWheres = Wheres.Select(c => c.Sql()).Where(s => s != "").ToList();
			int iOrder = _SELECT.IndexOf(" ORDER BY ");
			SQLStatement = iOrder < 0 ? _SELECT : _SELECT.Substring(0, iOrder);
			if (strWheres.Count > 0) SQLStatement += " WHERE " + string.Join(" AND ", strWheres);
			if (iOrder >= 0) SQLStatement += _SELECT.Substring(iOrder);
			if (Restrict > 0) SQLStatement += " LIMIT " + Restrict;
		}
	}
}
