// Stand-in for the maker's Ixlelin.Framework: event arguments, sign-in, grid data and the panels of a logon.
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	public class XEventArgs
	{
		public int Top = 0;
		public VContexts Data = new VContexts();
		public string UDEF_CODE = "";
		public string Events = "";
		public string STATUS_CODE = "";
		public string Sender = "";
	}

	// Sign-in stand-in: a live block gives its LOGON_ID and LOGON_LANG from table ZZLIVE_BLOCK
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		public string DbName = "";

		public static XLiveManagement getInstance() { return _Instance; }

		public VContexts this[string ZZLiveBlock]
		{
			get { return StreamContext.Query(DbName, "SELECT * FROM ZZLIVE_BLOCK WHERE LIVE_BLOCK = @p0", ZZLiveBlock).FirstOrDefault() ?? new VContexts(); }
		}
	}

	// Rows of a query: declared columns, each row by column name with its PK_DATA
	public class Wxf
	{
		private Dictionary<string, object> _Row;
		public List<AttributeMapping> Columns = new List<AttributeMapping>();
		public List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
		public string PK_DATA = "";

		public void XDeclareStart() { Columns.Clear(); }
		public void XDeclare(AttributeMapping objMapping) { Columns.Add(objMapping); }
		public void XDeclareFinal() { }

		public void AddNew()
		{
			_Row = new Dictionary<string, object>();
			PK_DATA = "";
		}

		public object this[string name] { set { _Row[name] = value; } }

		public void Update()
		{
			_Row["PK_DATA"] = PK_DATA;
			Rows.Add(_Row);
		}
	}

	// Values of one logon (by ZZLiveBlock) that outlive a request, kept in memory
	public class WebPanels
	{
		private static Dictionary<string, WebPanels> _Live = new Dictionary<string, WebPanels>();
		private Dictionary<string, object> _Values = new Dictionary<string, object>();

		public static WebPanels Of(string ZZLiveBlock)
		{
			lock (_Live)
			{
				if (!_Live.ContainsKey(ZZLiveBlock)) _Live[ZZLiveBlock] = new WebPanels();
				return _Live[ZZLiveBlock];
			}
		}

		private object Get(string UID_CODE, string key)
		{
			object objValue;
			return _Values.TryGetValue(UID_CODE + "." + key, out objValue) ? objValue : null;
		}

		public string this[string UID_CODE, string key]
		{
			get { return Get(UID_CODE, key) as string ?? ""; }
			set { _Values[UID_CODE + "." + key] = value; }
		}

		public VContexts getVContexts(string UID_CODE, string key) { return Get(UID_CODE, key) as VContexts ?? new VContexts(); }

		public void setValue(string UID_CODE, string key, VContexts value) { _Values[UID_CODE + "." + key] = value; }
	}

	public class dbTab
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public WebPanels Panels;

		public void Create() { Panels = WebPanels.Of(ZZGeneral.XRequest("ZZLiveBlock")); }
	}
}
