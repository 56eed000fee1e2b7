// Stand-in for the maker's Ixlelin.Framework.UI: a plain HTML renderer of the window, its form, toolbar, lookup and grid.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	public class AComponent
	{
		public string Name = "";
		public string Text = "";
		public string STATUS_CODE = "";
		public string Caption = "";
		public int Length, Height, Decimal_Point, COLSPAN, ROWSPAN, Index;
		public bool Compulsory, NEW_LINE, NEW_CELL, LINE_REVEAL;

		public virtual void Load(HttpRequest objRequest) { Text = objRequest[Name] ?? Text; }

		public virtual string Input()
		{
			return "<input type=\"text\" name=\"" + Window.E(Name) + "\" value=\"" + Window.E(Text) + "\"" + (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + ">";
		}
	}

	public class WebBrowser
	{
		public string UGET_CODE = "";
		public string Data_Viewer = "";
		public string ACTIVE_FIELD = "";
	}

	public class WebTextBox : AComponent
	{
		public string OnBlurEvents = "";
		public string UGET_CODE = "";
		public WebBrowser Browser;
	}

	public class WebDateBox : WebTextBox
	{
		public string Title = "";

		public override string Input() { return base.Input().Replace("type=\"text\"", "type=\"date\""); }
	}

	public class WebFloatBox : WebTextBox { }

	public class WebCheckBox : AComponent
	{
		public override string Input()
		{
			return "<input type=\"checkbox\" name=\"" + Window.E(Name) + "\" value=\"YES\"" + (Text == "YES" ? " checked" : "") + ">";
		}
	}

	public class WebCaption : AComponent { }

	public class WebHideBox : AComponent { }

	public class WebOption : AComponent
	{
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();

		public void Add(string value, string caption) { Options.Add(new KeyValuePair<string, string>(value, caption)); }

		// A WebOption that got no value holds its first option
		public override void Load(HttpRequest objRequest)
		{
			base.Load(objRequest);
			if (Text == "" && Options.Count > 0) Text = Options[0].Key;
		}

		public override string Input()
		{
			return "<select name=\"" + Window.E(Name) + "\">" + string.Concat(Options.Select(o => "<option value=\"" + Window.E(o.Key) + "\"" + (o.Key == Text ? " selected" : "") + ">" + Window.E(o.Value) + "</option>")) + "</select>";
		}
	}

	public class WebLookup : AComponent
	{
		public string UGET_CODE = "";
		public string DbName = "";
		public StreamContext Trans;
		public WebOption XWebOption;

		public WebLookup() { Name = "Txt_Quick_Lookup"; }
	}

	public class XForm
	{
		public string UID_CODE = "";
		public string DbName = "";
		public List<AComponent> Objects = new List<AComponent>();
		public List<AComponent> AuthObjects = new List<AComponent>();

		public void AddObject(AComponent objComponent) { Objects.Add(objComponent); }
		public void AuthObject(AComponent objComponent) { AuthObjects.Add(objComponent); }
		public void AddXDepend(List<VContexts> Depends) { }
	}

	// The window's status fields, read from the request and written back as hidden inputs
	public class XStatus
	{
		public VContexts Values = new VContexts();

		public void OnInit(HttpContext objHttpContext)
		{
			foreach (string strName in "ZZLiveBlock ZZEventArgs ZZEventStatus ZZEventStage ZZEventOpts ZZVIEW_STATUS_CODE ZZVIEW_STAGEU_CODE LOGON_LANG IsPostBack".Split(' '))
			{
				Values[strName] = objHttpContext.Request[strName] ?? "";
			}
		}

		public string this[string name]
		{
			get { return Values[name]; }
			set { Values[name] = value; }
		}
	}

	// Buttons: caption, ZZEventArgs, ZZEventStatus
	public class WebBTNS
	{
		public List<string[]> Buttons = new List<string[]>();
	}

	public class dbToolbar : BLogic
	{
		public string BTNS_CODE = "";
		public string UID_CODE = "";
		public string DATA_STATUS_CODE = "";
		public WebBTNS XWebBTNS = new WebBTNS();

		public void Process()
		{
			if (!BTNS_CODE.Split(';').Contains("BASIC")) return;
			foreach (string strButton in "First:FIRST:VIEW Prev:PREV:VIEW Next:NEXT:VIEW Last:LAST:VIEW Default:DEFAULT:ADDNEW Add:ADDNEW:VIEW Update:UPDATE:VIEW Delete:DELETE:VIEW Cancel:CANCEL:VIEW".Split(' '))
			{
				XWebBTNS.Buttons.Add(strButton.Split(':'));
			}
		}
	}

	// ZZBTNS only holds what the screen sets
	public class ZZBTNS : BLogic
	{
		public string BTNS_CODE = "";
		public string UID_CODE = "";
		public string BTN_CLASS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string DATA_STATUS_CODE = "";
		public WebBTNS BTNS;

		public void Process() { }
	}

	// The grid: the USQL_CODE query with the where clauses added, at most PageSize rows
	public class WebCellsPanel : BLogic
	{
		private List<Condition> _Wheres = new List<Condition>();
		public string ZZMUKI_EDITION = "";
		public string Name = "";
		public string UID_CODE = "";
		public string USQL_CODE = "";
		public string STATUS_CODE = "";
		public string DbName = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string ZZEventArgs = "";
		public string Pointer_Value = "";
		public bool IsRender = false;
		public bool WxfLook_Up = false;
		public int PageSize = 0;
		public VContexts VIEW_STATUS = new VContexts();
		public Wxf Wxf = new Wxf();

		public void OnInit(HttpContext objHttpContext)
		{
			ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? "";
			ZZLOGON_ID = XLiveManagement.getInstance()[ZZLiveBlock].getValue("LOGON_ID");
		}

		public void AddSimpleWhereClause(string TABLE_NAME, string COLUMN_NAME, string value)
		{
			Condition objCondition = new Condition();
			if (value != "") objCondition.Equals(TABLE_NAME + "." + COLUMN_NAME, value);
			_Wheres.Add(objCondition);
		}

		public void AddXWhereClause(string option, string columns, string data) { _Wheres.Add(ZZQLite.XWhereClause(columns, data)); }

		public void Process()
		{
			ZZDocsPermission objDocsPermission = new ZZDocsPermission();
			objDocsPermission.Trans = Trans;
			if (!objDocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "ACCESS")) return;
			ZZSQLStatement objStatement = new ZZSQLStatement();
			objStatement.Trans = Trans;
			objStatement.UID_CODE = UID_CODE;
			objStatement.Restrict = PageSize;
			objStatement.Process(USQL_CODE);
			ZZQLite objZZQLite = objStatement.oZZQLite;
			objZZQLite.Wheres.AddRange(_Wheres);
			objZZQLite.Make();

			QueryRows objrs = new QueryRows(Trans);
			objrs.CommandText = objZZQLite.SQLStatement;
			objrs.Top = PageSize;
			objrs.Open();
			Wxf.XDeclareStart();
			objZZQLite.AttributeMappings.ForEach(Wxf.XDeclare);
			Wxf.XDeclareFinal();
			ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
			objZZCOLUMN.Trans = Trans;
			while (!objrs.EOF)
			{
				List<string> strKeys = new List<string>();
				Wxf.AddNew();
				for (int i = 0; i < objZZQLite.AttributeMappings.Count; i++)
				{
					AttributeMapping objMapping = objZZQLite.AttributeMappings[i];
					Wxf[objMapping.Name] = objrs[i];
					objZZCOLUMN.getDefault(objMapping.TableName, objMapping.ColumnName);
					if (objZZCOLUMN.PK_COLUMN_BIT) strKeys.Add(ZZGeneral.Base64Encoder(objMapping.ColumnName + "=" + objrs[i]));
				}
				Wxf.PK_DATA = string.Join("|", strKeys);
				Wxf.Update();
				objrs.MoveNext();
			}
			objrs.Close();
		}
	}

	// One HTML page with a form posting to the same screen
	public class Window : BLogic
	{
		private WebPanels _Panels;
		private WebLookup _Lookup;
		private XForm _Form;
		private WebCellsPanel _WxfPanel;
		private WebBTNS _Toolbar = new WebBTNS();
		private ZZCaptions _Captions = new ZZCaptions();

		public string LOGON_LANG = "";
		public string DbName = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string UID_CODE = "";
		public string Template = "";
		public XStatus WindowsStatus = new XStatus();
		public List<LogisticException> Exceptions = new List<LogisticException>();

		public static string E(string text) { return HttpUtility.HtmlEncode(text); }

		public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
		public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
		public void AddWebForm(XForm objForm) { _Form = objForm; }
		public void AddWxfPanel(WebCellsPanel objPanel) { _WxfPanel = objPanel; }
		public void AddToolBar(WebBTNS objBTNS) { _Toolbar = objBTNS; }

		// Loads the posted values into every component given to the window
		public void OnInit(HttpContext objHttpContext)
		{
			_Form.Objects.ForEach(c => c.Load(objHttpContext.Request));
			_Lookup.Load(objHttpContext.Request);
			_Lookup.XWebOption.Load(objHttpContext.Request);
		}

		private static string Hidden(string name, string value)
		{
			return "<input type=\"hidden\" name=\"" + E(name) + "\" value=\"" + E(value) + "\">\n";
		}

		private string Button(string caption, string args, string status, string opts)
		{
			return "<button type=\"submit\" formaction=\"" + E(UID_CODE + ".aspx?ZZEventArgs=" + args + "&ZZEventStatus=" + status + "&ZZEventOpts=" + HttpUtility.UrlEncode(opts)) + "\">" + E(caption) + "</button>\n";
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			_Captions.DbName = DbName;
			_Captions.LoadCaption();
			WindowsStatus["IsPostBack"] = "YES";
			objTextWriter.Write("<!DOCTYPE html>\n<html><head><title>" + E(UID_CODE) + "</title></head><body>\n<form method=\"post\" action=\"" + E(UID_CODE) + ".aspx\">\n");
			foreach (KeyValuePair<string, string> objStatus in WindowsStatus.Values) objTextWriter.Write(Hidden(objStatus.Key, objStatus.Value));
			foreach (LogisticException e in Exceptions)
			{
				objTextWriter.Write("<p class=\"exception\">" + E(e.Name + ": " + _Captions.Caption(e.Logistic) + " " + e.Refx) + "</p>\n");
			}
			objTextWriter.Write("<p class=\"toolbar\">\n" + string.Concat(_Toolbar.Buttons.Select(b => Button(b[0], b[1], b[2], ""))) + "</p>\n");
			objTextWriter.Write("<p class=\"lookup\">" + _Lookup.Input() + (_Lookup.XWebOption.STATUS_CODE == "HIDDEN" ? Hidden(_Lookup.XWebOption.Name, _Lookup.XWebOption.Text) : _Lookup.XWebOption.Input()) + Button("Lookup", "LOOKUP", "VIEW", "") + "</p>\n<table class=\"form\">\n");
			foreach (AComponent c in _Form.Objects.OrderBy(c => c.Index))
			{
				objTextWriter.Write(c.STATUS_CODE == "HIDDEN" ? Hidden(c.Name, c.Text) : "<tr><td>" + E(c.Caption) + (c.Compulsory ? " *" : "") + "</td><td>" + c.Input() + "</td></tr>\n");
			}
			foreach (AComponent c in _Form.AuthObjects)
			{
				objTextWriter.Write("<tr><td>" + E(c.Caption) + "</td><td id=\"" + E(c.Name) + "\">" + E(c.Text) + "</td></tr>\n");
			}
			objTextWriter.Write("</table>\n");
			if (_WxfPanel != null && _WxfPanel.IsRender)
			{
				XConvert objConvert = new XConvert();
				objTextWriter.Write("<table class=\"grid\">\n<tr><th></th>" + string.Concat(_WxfPanel.Wxf.Columns.Select(a => "<th>" + E(_Captions.Caption(UID_CODE, "lbl_" + a.Name)) + "</th>")) + "</tr>\n");
				foreach (Dictionary<string, object> objRow in _WxfPanel.Wxf.Rows)
				{
					string strPK_DATA = (string) objRow["PK_DATA"];
					objTextWriter.Write("<tr" + (strPK_DATA == _WxfPanel.Pointer_Value ? " class=\"pointer\"" : "") + "><td>" + Button("Pick", "PICKUP", "VIEW", strPK_DATA) + "</td>"
						+ string.Concat(_WxfPanel.Wxf.Columns.Select(a => "<td>" + E(objConvert.ToString(objRow[a.Name])) + "</td>")) + "</tr>\n");
				}
				objTextWriter.Write("</table>\n");
			}
			objTextWriter.Write("</form>\n</body></html>\n");
			Trans.Close();
		}
	}
}
