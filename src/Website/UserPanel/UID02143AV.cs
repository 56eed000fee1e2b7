/*
 * Builds and draws a web view for a record with a 3-character code, a hidden 8-character start
 * code, a 40-character name, a start date and a rate with 7 decimal places, plus a paged grid of
 * matching rows. OnInit must run first. It reads request state into _STATUS_DATA, creates the
 * shared StreamContext and hands it to every helper, lays out the fixed, custom-defined and
 * permission-gated controls on oXForm, and adds the form, lookup and grid panel to oWindow.
 * setValue copies control text into the UID02143AE entity, and getValue copies the entity back
 * into the controls and into objWebPanels. Render then builds the toolbar, writes the view codes
 * back to the status data, filters and processes the grid, and lets oWindow write the HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;

using Ixlelin.Framework.Business;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Summary description for CCYRTBH_View.
    /// </summary>
    public class UID02143AV
    {
        /// <summary>
        /// Source tag passed to each ZZTrace call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02143AV";
        /// <summary>
        /// Handed to the grid panel as its ZZMUKI_EDITION in OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Created in OnInit and stays null until then; it receives every input control and caption
        /// before it is added to oWindow.
        /// </summary>
        private XForm oXForm;
        /// <summary>
        /// Created once in OnInit from DbName, and that same instance goes to every helper, toolbar
        /// and the grid. Render relies on it, so Render must not run before OnInit.
        /// </summary>
        private StreamContext Trans;
        /// <summary>
        /// The initial instance is replaced in OnInit by the panels dbTab creates. getValue writes
        /// key values into it and Render reads from it.
        /// </summary>
        private WebPanels   objWebPanels = new WebPanels();
        /// <summary>
        /// Public so a caller can add entries; Render passes the list to oWindow just before
        /// drawing.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();        
        
        XEventArgs objXEventArgs = new XEventArgs();
        /// <summary>
        /// Gets Trans in OnInit and decides whether the security and audit captions are placed on
        /// the form.
        /// </summary>
        ZZDocsPermission _DocsPermission = new ZZDocsPermission();

        private string _ATVT_CODE = "";

        /// <summary>
        /// Loaded from the HttpContext in OnInit. It supplies the event, view and language values
        /// and the IsPostBack flag that setValue tests. Render writes the view codes back into it
        /// and hands it to oWindow.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();
        /// <summary>
        /// Key used for captions, panels, permissions, toolbars and the grid; OnInit assigns the
        /// same value again.
        /// </summary>
        private string UID_CODE = "UID02143A";

        private string _DbName = "";
        /// <summary>
        /// Defaults to "NONE". Render passes the entity's own DATA_STATUS_CODE to the toolbars, not
        /// this field.
        /// </summary>
        private string _DATA_STATUS_CODE = "NONE";
        /// <summary>
        /// Filled from the status data in OnInit; when that is empty, it comes from the live
        /// block's LOGON_LANG instead.
        /// </summary>
        private string _LOGON_LANG = "";
        /// <summary>
        /// Key into XLiveManagement that OnInit uses to fetch the logon id and, if needed, the
        /// language.
        /// </summary>
        private string _ZZLiveBlock = "";
        private string _ZZEventOpts = "";
        private string _ZZVIEW_STATUS_CODE = "";
        private string _ZZVIEW_STAGEU_CODE = "";
        private string _ZZEventStatus = "";
        private string _ZZEventStage = "";
        private string _ZZEventArgs = "";
        private string _ZZLOGON_ID = "";
        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();   
        
        WebLookup     _WebLookup = new WebLookup();          
        WebOption     _WebOption = new WebOption();
        private Window oWindow = new Window();
        
        WebBTNS          objWebBTNS = new WebBTNS();
        WebCellsPanel _WebCellsPanel = new WebCellsPanel();

        /// <summary>
        /// Read-only captions for the six security codes; getValue fills their text, but OnInit
        /// names them and adds them to the form only when the SECURITY_CODE access check passes.
        /// </summary>
        WebCaption objCCYRTBH_USECURITY_CODE1 = new WebCaption();

        WebCaption objCCYRTBH_USECURITY_CODE2 = new WebCaption();

        WebCaption objCCYRTBH_USECURITY_CODE3 = new WebCaption();

        WebCaption objCCYRTBH_USECURITY_CODE4 = new WebCaption();

        WebCaption objCCYRTBH_USECURITY_CODE5 = new WebCaption();

        WebCaption objCCYRTBH_USECURITY_CODE6 = new WebCaption();

        /// <summary>
        /// Audit captions for added and changed date and user, under the same permission rule as
        /// the security codes.
        /// </summary>
        WebCaption objCCYRTBH_UZADD_DATE = new WebCaption();

        WebCaption objCCYRTBH_UZADD_USER = new WebCaption();

        WebCaption objCCYRTBH_UZCHG_DATE = new WebCaption();

        WebCaption objCCYRTBH_UZCHG_USER = new WebCaption();

        WebCaption objCCYRTBH_USECURITY_RIGHT = new WebCaption();

        WebCaption objCCYRTBH_USTAGE_CODE = new WebCaption();
        /// <summary>
        /// Hidden box that is always added. Its Index of 102002 lies between the code field
        /// (102000) and the start code (103000).
        /// </summary>
        WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();

        /// <summary>
        /// Always added to the form, whatever the permission result; its text is set to UID_CODE.
        /// </summary>
        WebCaption objCCYRTBH_XUID_CODE = new WebCaption();

        /// <summary>
        /// Collects each component built for a custom-defined field, in the order _ZZCDF.ZZCDFS
        /// yields them.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();
        
        //-- Method : setValue()
        //-------------------------------------------------------------
        public void setValue()
        {
            // Copies control text into the entity, the reverse of getValue. On a first request
            // (IsPostBack empty), a non-empty lnk_ request value replaces the typed text. For
            // example, lnk_CCYRTBH_CCY_CODE=ABC makes the entity's CCY_CODE "ABC" whatever the
            // text box holds.
            _UID02143AEntity.CCY_CODE = _Convert.ToString(objCCYRTBH_CCY_CODE.Text);
            // An empty IsPostBack entry counts as a first request; on a postback the text box
            // value is kept.
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_CCYRTBH_CCY_CODE") != "")
                {
                    _UID02143AEntity.CCY_CODE = ZZGeneral.XRequest("lnk_CCYRTBH_CCY_CODE");
                }
            }

            // Same override rule as the code field, using the lnk_CCYRTBH_START_CODE request
            // value.
            _UID02143AEntity.START_CODE = _Convert.ToString(objCCYRTBH_START_CODE.Text);
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_CCYRTBH_START_CODE") != "")
                {
                    _UID02143AEntity.START_CODE = ZZGeneral.XRequest("lnk_CCYRTBH_START_CODE");
                }
            }

            // The name has no request override and is always taken from its text box.
            _UID02143AEntity.CCY_NAME01 = _Convert.ToString(objVARIABLE_CCY_NAME01.Text);

            // Date and decimal parsing is left to _Convert, so the result for empty or malformed
            // text is whatever XConvert returns.
            _UID02143AEntity.START_DATE = _Convert.ToDateTime(objCCYRTBH_START_DATE.Text);

            // The rate box is set up in OnInit with 18 characters and 7 decimal places.
            _UID02143AEntity.XCHG_RATE = _Convert.ToDecimal(objCCYRTBH_XCHG_RATE.Text);
            
        }

        //-- Method : getValue()
        //-------------------------------------------------------------
        public void getValue()
        {
            // Stores the key values in the panel set under this UID before filling the controls,
            // so they are kept in panel state for Render and later requests.
            objWebPanels["UID02143A", "XCCY_CODE"] = _Convert.ToString(_UID02143AEntity.CCY_CODE);
            objWebPanels["UID02143A", "XSTART_CODE"] = _Convert.ToString(_UID02143AEntity.START_CODE);

            objCCYRTBH_CCY_CODE.Text = _Convert.ToString(_UID02143AEntity.CCY_CODE);
            objCCYRTBH_START_CODE.Text = _Convert.ToString(_UID02143AEntity.START_CODE);
            objVARIABLE_CCY_NAME01.Text = _Convert.ToString(_UID02143AEntity.CCY_NAME01);
            // The date is turned into text by _Convert, so its display format follows XConvert
            // rather than a format chosen here.
            objCCYRTBH_START_DATE.Text = _Convert.ToString(_UID02143AEntity.START_DATE);
            objCCYRTBH_XCHG_RATE.Text = _Convert.ToString(_UID02143AEntity.XCHG_RATE);
            // The security and audit values are assigned as strings directly, without going
            // through _Convert.
            objCCYRTBH_USECURITY_CODE1.Text = _UID02143AEntity.USECURITY_CODE1;
            objCCYRTBH_USECURITY_CODE2.Text = _UID02143AEntity.USECURITY_CODE2;
            objCCYRTBH_USECURITY_CODE3.Text = _UID02143AEntity.USECURITY_CODE3;
            objCCYRTBH_USECURITY_CODE4.Text = _UID02143AEntity.USECURITY_CODE4;
            objCCYRTBH_USECURITY_CODE5.Text = _UID02143AEntity.USECURITY_CODE5;
            objCCYRTBH_USECURITY_CODE6.Text = _UID02143AEntity.USECURITY_CODE6;
            // USECURITY_RIGHT is not assigned as a plain string like its neighbours, so it is
            // turned into text with ToString.
            objCCYRTBH_USECURITY_RIGHT.Text = _UID02143AEntity.USECURITY_RIGHT.ToString();
            objCCYRTBH_UZADD_DATE.Text = _UID02143AEntity.UZADD_DATE;
            objCCYRTBH_UZADD_USER.Text = _UID02143AEntity.UZADD_USER;
            objCCYRTBH_UZCHG_DATE.Text = _UID02143AEntity.UZCHG_DATE;
            objCCYRTBH_UZCHG_USER.Text = _UID02143AEntity.UZCHG_USER;
            
        }
        
        /// <summary>
        /// Entity backing field. Replacing it through Entity changes what setValue, getValue and
        /// Render read and write, including the data status and primary key Render uses.
        /// </summary>
        private UID02143AE _UID02143AEntity = new UID02143AE();
        public UID02143AE Entity
        {
            get { return _UID02143AEntity; }
            set { _UID02143AEntity = value; }
        }
        
        /// <summary>
        /// Search text for the grid; Render applies a lookup filter only when both this and
        /// ZZWebOption are non-empty.
        /// </summary>
        public string ZZLookup
        {
          set  { _WebLookup.Text = value; }
          get  { return _WebLookup.Text; }
        }            
        
        public string  ZZWebOption
        {
          set  { _WebOption.Text = value; }
          get  { return _WebOption.Text; }
        }           
        
        /// <summary>
        /// A panel set assigned here before OnInit is replaced when OnInit takes dbTab's panels.
        /// </summary>
        public WebPanels  ZZPanels
        {
          set  { objWebPanels = value; }
          get  { return objWebPanels; }
        }
        
        public string DbName
        {
            set { _DbName = value; }
            get { return _DbName; }
        }        
        
        public string ZZLiveBlock
        {
          set
            {
               _ZZLiveBlock = value;
            }
          get { return _ZZLiveBlock; }
        }       
        
        
        
        public string ZZLOGON_ID
        {
          set   { _ZZLOGON_ID = value; }
          get   { return _ZZLOGON_ID; }
        }
        
        public string ZZEventOpts
        {
          set
            {
              _ZZEventOpts = value; 
            }
          get { return _ZZEventOpts; }
        }
                
        /// <summary>
        /// The view status and stage codes are read from the status data in OnInit and written back
        /// to it in Render, so they carry over between requests.
        /// </summary>
        public string ZZVIEW_STATUS_CODE
        {
          set  { _ZZVIEW_STATUS_CODE = value; }
          get  { return _ZZVIEW_STATUS_CODE; }
        }         
        
        public string ZZVIEW_STAGEU_CODE
        {
          set  { _ZZVIEW_STAGEU_CODE = value; }
          get  { return _ZZVIEW_STAGEU_CODE; }
        }                        
        
        public string ZZEventStatus
        {
          set  { _ZZEventStatus = value; }
          get  { return _ZZEventStatus; }
        }  
        
        public string ZZEventStage
        {
          set  { _ZZEventStage = value; }
          get  { return _ZZEventStage; }
        }           
        
        public string ZZEventArgs
        {
          set  { _ZZEventArgs = value; }
          get  { return _ZZEventArgs; }
        }          
        
        public string LOGON_LANG
        {
          set
          {
               _LOGON_LANG = value;
          }
          get { return _LOGON_LANG; }
        }          
        
        public string ATVT_CODE
        {
          set  { _ATVT_CODE = value; }
          get  { return _ATVT_CODE; }
        }
        
        public string DATA_STATUS_CODE
        {
          set  { _DATA_STATUS_CODE = value; }
          get  { return _DATA_STATUS_CODE; }
        }                
        
        public void OnInit(HttpContext objHttpContext)
        {
            UID_CODE = "UID02143A";
            DbName   = ZZGeneral.DbName();
            // The status data must be loaded from the context before any of the reads below; after
            // loading, the UID and SQL codes are recorded in it.
            _STATUS_DATA.OnInit(objHttpContext);
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02143A";
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            
            // One transaction context per page instance; every later helper is given this same
            // object.
            Trans = new StreamContext(DbName); 
            ZZTrace.Debug(ZFILE_NAME, "..." + "123456" + "..." + "---" + ZZLiveBlock);
            // The shared instance gets the database name before it is indexed by live block to
            // read the logon id.
            XLiveManagement objXLiveManagement  = XLiveManagement.getInstance();
            objXLiveManagement.DbName = DbName;
            // The logon id is the user checked by the permission test that gates the security and
            // audit captions.
            ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
            // The language comes from the live block only when the status data did not supply one.
            if (LOGON_LANG == "")
            {
                LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
            }            
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            _Captions = new ZZCaptions(); 
            _Captions.DbName = DbName;
            _DocsPermission.Trans = Trans;
            
            // dbTab builds the panel set for this UID, and it replaces objWebPanels before the
            // window is given it.
            dbTab _dbTab = new dbTab();
            _dbTab.UID_CODE    = UID_CODE;
            _dbTab.Trans = Trans;
            _dbTab.Create();
            objWebPanels = _dbTab.Panels;
            oWindow.AddPanels(objWebPanels);
            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock   = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;
            ZZSetting _ZZSetting = new ZZSetting();
            _ZZSetting.Trans = Trans;
            // Captions must be loaded before the many Caption lookups that follow.
            _Captions.LoadCaption();
            
            // Option list for the quick-search field, named Txt_Quick_Field and first set to VIEW.
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
            // The setting defaults to "YES". When it reads true, an any-column entry is added
            // first and the option's status and stage are set to HIDDEN.
            bool _ZZLookup_Any_Column = _ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
            if (_ZZLookup_Any_Column)
            {
               _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
               _WebOption.STATUS_CODE = "HIDDEN";
               _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
            // Option values are qualified column names; Render passes the chosen one to the grid
            // as the column to filter.
            _WebOption.Add("CCYRTBH.CCY_CODE", _Captions.Caption(UID_CODE, "lbl_CCY_CODE"));
            _WebOption.Add("CCYRTBH.START_CODE", _Captions.Caption(UID_CODE, "lbl_START_CODE"));
            
            // The lookup uses query QDD02143A and the option list above, and is added to the
            // window.
            _WebLookup.UGET_CODE = "QDD02143A";
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);            

            XOption _XOption  = new XOption();
            _XOption.UID_CODE = UID_CODE; 
            _XOption.Trans  = Trans;

            // Processed only after every control is on the form; its dependencies are then handed
            // to oXForm.
            XDepend _XDepend  = new XDepend();
            _XDepend.UID_CODE = UID_CODE; 
            _XDepend.Trans  = Trans;            

            // The custom-defined field definitions are loaded by Process before the loop that
            // builds controls from them.
            ZZCDF _ZZCDF = new ZZCDF(); 
            _ZZCDF.UID_CODE = UID_CODE; 
            _ZZCDF.Trans = Trans;            
            
            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;
            
            
            // Each fixed control gets a name, size, status, required flag, caption, one-cell span,
            // layout flags and an Index. The Index steps by 1000 from 102000 to 106000.
            objCCYRTBH_CCY_CODE.Name = "Txt_CCYRTBH_CCY_CODE";
            objCCYRTBH_CCY_CODE.OnBlurEvents = "";
            // Three characters and required.
            objCCYRTBH_CCY_CODE.Length = 3;
            objCCYRTBH_CCY_CODE.Height = 0;
            objCCYRTBH_CCY_CODE.Decimal_Point = 0;
            objCCYRTBH_CCY_CODE.STATUS_CODE = "";
            objCCYRTBH_CCY_CODE.Compulsory = true;
            objCCYRTBH_CCY_CODE.Caption =  _Captions.Caption(UID_CODE, "lbl_CCY_CODE");
            objCCYRTBH_CCY_CODE.COLSPAN = 1;
            objCCYRTBH_CCY_CODE.ROWSPAN = 1;
            objCCYRTBH_CCY_CODE.Index = 102000;
            objCCYRTBH_CCY_CODE.NEW_LINE = true;
            objCCYRTBH_CCY_CODE.NEW_CELL = true;
            objCCYRTBH_CCY_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCCYRTBH_CCY_CODE);
            // Attaches a browser that uses query BXD20169A and targets column CCYRTBM.CCY_CODE;
            // blur events are then set to refresh that data.
            objCCYRTBH_CCY_CODE.Browser = objCCYRTBH_CCY_CODEBrw;
            objCCYRTBH_CCY_CODEBrw.UGET_CODE = "BXD20169A";
            objCCYRTBH_CCY_CODEBrw.Data_Viewer = "";
            objCCYRTBH_CCY_CODEBrw.ACTIVE_FIELD = "CCYRTBM.CCY_CODE";
            objCCYRTBH_CCY_CODE.OnBlurEvents = "RefreshData(\'BXD20169A\',\'XREF\',\'Txt_CCYRTBH_CCY_CODE\');";
            objCCYRTBH_CCY_CODE.OnBlurEvents = "RefreshData(\'BXD20169A\',\'VIEW\',\'Txt_CCYRTBH_CCY_CODE\');";
            objCCYRTBH_CCY_CODE.UGET_CODE = "BXD20169A";
            
            objCCYRTBH_START_CODE.Name = "Txt_CCYRTBH_START_CODE";
            objCCYRTBH_START_CODE.OnBlurEvents = "";
            objCCYRTBH_START_CODE.Length = 8;
            objCCYRTBH_START_CODE.Height = 0;
            objCCYRTBH_START_CODE.Decimal_Point = 0;
            // Hidden and optional, but still copied by setValue and getValue and offered as a
            // search column.
            objCCYRTBH_START_CODE.STATUS_CODE = "HIDDEN";
            objCCYRTBH_START_CODE.Compulsory = false;
            objCCYRTBH_START_CODE.Caption =  _Captions.Caption(UID_CODE, "lbl_START_CODE");
            objCCYRTBH_START_CODE.COLSPAN = 1;
            objCCYRTBH_START_CODE.ROWSPAN = 1;
            objCCYRTBH_START_CODE.Index = 103000;
            objCCYRTBH_START_CODE.NEW_LINE = false;
            objCCYRTBH_START_CODE.NEW_CELL = true;
            objCCYRTBH_START_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCCYRTBH_START_CODE);

            
            objVARIABLE_CCY_NAME01.Name = "Txt_VARIABLE_CCY_NAME01";
            objVARIABLE_CCY_NAME01.OnBlurEvents = "";
            objVARIABLE_CCY_NAME01.Length = 40;
            objVARIABLE_CCY_NAME01.Height = 0;
            objVARIABLE_CCY_NAME01.Decimal_Point = 0;
            objVARIABLE_CCY_NAME01.STATUS_CODE = "";
            objVARIABLE_CCY_NAME01.Compulsory = false;
            objVARIABLE_CCY_NAME01.Caption =  _Captions.Caption(UID_CODE, "lbl_CCY_NAME01");
            objVARIABLE_CCY_NAME01.COLSPAN = 1;
            objVARIABLE_CCY_NAME01.ROWSPAN = 1;
            objVARIABLE_CCY_NAME01.Index = 104000;
            objVARIABLE_CCY_NAME01.NEW_LINE = true;
            objVARIABLE_CCY_NAME01.NEW_CELL = true;
            objVARIABLE_CCY_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_CCY_NAME01);

            objCCYRTBH_START_DATE.Name = "Txt_CCYRTBH_START_DATE";
            objCCYRTBH_START_DATE.OnBlurEvents = "";
            objCCYRTBH_START_DATE.Length = 0;
            objCCYRTBH_START_DATE.Height = 0;
            objCCYRTBH_START_DATE.Decimal_Point = 0;
            // Status values are comma-separated lists: the date carries only ADDNEW, while the
            // rate carries ADDNEW and UPDATE.
            objCCYRTBH_START_DATE.STATUS_CODE = "ADDNEW";
            objCCYRTBH_START_DATE.Compulsory = true;
            objCCYRTBH_START_DATE.Caption =  _Captions.Caption(UID_CODE, "lbl_START_DATE");
            objCCYRTBH_START_DATE.COLSPAN = 1;
            objCCYRTBH_START_DATE.ROWSPAN = 1;
            objCCYRTBH_START_DATE.Index = 105000;
            objCCYRTBH_START_DATE.NEW_LINE = true;
            objCCYRTBH_START_DATE.NEW_CELL = true;
            objCCYRTBH_START_DATE.LINE_REVEAL = false;
            // The title comes from a caption looked up without the UID, unlike the field captions.
            objCCYRTBH_START_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objCCYRTBH_START_DATE);
            
            objCCYRTBH_XCHG_RATE.Name = "Txt_CCYRTBH_XCHG_RATE";
            objCCYRTBH_XCHG_RATE.OnBlurEvents = "";
            objCCYRTBH_XCHG_RATE.Length = 18;
            objCCYRTBH_XCHG_RATE.Height = 0;
            // 18 characters with 7 decimal places.
            objCCYRTBH_XCHG_RATE.Decimal_Point = 7;
            objCCYRTBH_XCHG_RATE.STATUS_CODE = "ADDNEW,UPDATE";
            objCCYRTBH_XCHG_RATE.Compulsory = true;
            objCCYRTBH_XCHG_RATE.Caption =  _Captions.Caption(UID_CODE, "lbl_XCHG_RATE");
            objCCYRTBH_XCHG_RATE.COLSPAN = 1;
            objCCYRTBH_XCHG_RATE.ROWSPAN = 1;
            objCCYRTBH_XCHG_RATE.Index = 106000;
            objCCYRTBH_XCHG_RATE.NEW_LINE = true;
            objCCYRTBH_XCHG_RATE.NEW_CELL = true;
            objCCYRTBH_XCHG_RATE.LINE_REVEAL = false;
            oXForm.AddObject(objCCYRTBH_XCHG_RATE);
            
            

            _ZZCDF.Process();
            
            AComponent _ZZComponent ;
            // Picks a control type from CDF_TP_CODE: "D" gives a date box, "L" a check box, "N" a
            // float box, and any other value, such as "X" or empty, a text box.
            foreach (VContexts _VContexts  in _ZZCDF.ZZCDFS)
            {
                if (_VContexts.getValue("CDF_TP_CODE") == "D")
               { _ZZComponent = new WebDateBox();
               }
               else
               {
                   if (_VContexts.getValue("CDF_TP_CODE") == "L")
                   { _ZZComponent = new WebCheckBox();
                   }
                   else if (_VContexts.getValue("CDF_TP_CODE") == "N")
                   { 
                       _ZZComponent = new WebFloatBox();                       
                   }
                   else
                   { _ZZComponent = new WebTextBox();
                   }
               } 

               // Names are prefixed with Txt_CDF_ and then the field's CDF_CODE.
               _ZZComponent.Name = "Txt_CDF_" +_VContexts.getValue("CDF_CODE");
               _ZZComponent.Length = _VContexts.getInteger("CDF_LENGTH"); 
               _ZZComponent.Height = 1; 
               _ZZComponent.Decimal_Point = _VContexts.getInteger("DECIMAL_POINT"); 
               _ZZComponent.STATUS_CODE = _VContexts.getValue("STATUS_CODE"); 
               // Required is the inverse of COLUMN_NULLABLE, so a nullable column becomes
               // optional.
               _ZZComponent.Compulsory = !_VContexts.getBoolean("COLUMN_NULLABLE"); 
               // A non-empty LABEL_ID is looked up as a caption; otherwise CDF_NAME01 is shown as
               // it is.
               if (_VContexts.getValue("LABEL_ID") != "") 
               { _ZZComponent.Caption = _Captions.Caption(UID_CODE, _VContexts.getValue("LABEL_ID")); 
               }
               else
               {
                   _ZZComponent.Caption = _VContexts.getValue("CDF_NAME01");
               }
               _ZZComponent.COLSPAN = 1; 
               _ZZComponent.ROWSPAN = 1; 
               // The Index comes from ORDINAL, so where these controls sit relative to the fixed
               // 102000 to 106000 indexes depends on the stored ordinals.
               _ZZComponent.Index = _VContexts.getInteger("ORDINAL"); 
               _ZZComponent.NEW_LINE = true; 
               _ZZComponent.NEW_CELL = true; 
               _ZZComponent.LINE_REVEAL = false; 
               
               _ZZCDFElect.Add(_ZZComponent);
               oXForm.AddObject(_ZZComponent);
            }
            
               // Only when the logon user has SECURITY_CODE access are the twelve security, right,
               // stage and audit captions named and added through AuthObject. NEW_LINE is set on
               // every other caption, except the stage caption, which is set to false.
               if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
               {
                          
               objCCYRTBH_USECURITY_CODE1.NEW_LINE = true;
               objCCYRTBH_USECURITY_CODE1.Name = "Txt_CCYRTBH_USECURITY_CODE1";
               objCCYRTBH_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
               oXForm.AuthObject(objCCYRTBH_USECURITY_CODE1);
               
               objCCYRTBH_USECURITY_CODE2.Name = "Txt_CCYRTBH_USECURITY_CODE2";
               objCCYRTBH_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
               oXForm.AuthObject(objCCYRTBH_USECURITY_CODE2);
               
               objCCYRTBH_USECURITY_CODE3.NEW_LINE = true;
               objCCYRTBH_USECURITY_CODE3.Name = "Txt_CCYRTBH_USECURITY_CODE3";
               objCCYRTBH_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
               oXForm.AuthObject(objCCYRTBH_USECURITY_CODE3);
               
               objCCYRTBH_USECURITY_CODE4.Name = "Txt_CCYRTBH_USECURITY_CODE4";
               objCCYRTBH_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
               oXForm.AuthObject(objCCYRTBH_USECURITY_CODE4);
               
               objCCYRTBH_USECURITY_CODE5.NEW_LINE = true;
               objCCYRTBH_USECURITY_CODE5.Name = "Txt_CCYRTBH_USECURITY_CODE5";
               objCCYRTBH_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
               oXForm.AuthObject(objCCYRTBH_USECURITY_CODE5);
               
               objCCYRTBH_USECURITY_CODE6.Name = "Txt_CCYRTBH_USECURITY_CODE6";
               objCCYRTBH_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
               oXForm.AuthObject(objCCYRTBH_USECURITY_CODE6);
               
               objCCYRTBH_USECURITY_RIGHT.NEW_LINE = true;
               objCCYRTBH_USECURITY_RIGHT.Name = "Txt_CCYRTBH_USECURITY_RIGHT";
               objCCYRTBH_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
               oXForm.AuthObject(objCCYRTBH_USECURITY_RIGHT);
               
               objCCYRTBH_USTAGE_CODE.NEW_LINE = false;
               objCCYRTBH_USTAGE_CODE.Name = "Txt_CCYRTBH_USTAGE_CODE";
               objCCYRTBH_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
               oXForm.AuthObject(objCCYRTBH_USTAGE_CODE);
               
               objCCYRTBH_UZADD_DATE.NEW_LINE = true;
               objCCYRTBH_UZADD_DATE.Name = "Txt_CCYRTBH_UZADD_DATE";
               objCCYRTBH_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
               oXForm.AuthObject(objCCYRTBH_UZADD_DATE);
               
               objCCYRTBH_UZADD_USER.Name = "Txt_CCYRTBH_UZADD_USER";
               objCCYRTBH_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
               oXForm.AuthObject(objCCYRTBH_UZADD_USER);
               
               objCCYRTBH_UZCHG_DATE.NEW_LINE = true;
               objCCYRTBH_UZCHG_DATE.Name = "Txt_CCYRTBH_UZCHG_DATE";
               objCCYRTBH_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
               oXForm.AuthObject(objCCYRTBH_UZCHG_DATE);
               
               objCCYRTBH_UZCHG_USER.Name = "Txt_CCYRTBH_UZCHG_USER";
               objCCYRTBH_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
               oXForm.AuthObject(objCCYRTBH_UZCHG_USER);
             }


            // Added whatever the permission result, hidden, with its caption taken from
            // lbl_UXDIR_CODE.
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;            
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
            
            objCCYRTBH_XUID_CODE.NEW_LINE = true;
            objCCYRTBH_XUID_CODE.Name = "Txt_CCYRTBH_XUID_CODE";
            objCCYRTBH_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objCCYRTBH_XUID_CODE.Text = UID_CODE; 
            oXForm.AuthObject(objCCYRTBH_XUID_CODE);
            
            // Must follow every AddObject and AuthObject call so the dependencies cover the
            // complete form.
            _XDepend.Process();
            oXForm.AddXDepend(_XDepend.Depends);
            
            // The form is handed to the window only after it is fully built.
            oWindow.AddWebForm(oXForm);
            
            // Grid panel showing 15 rows per page. Its properties are set before its OnInit, and
            // WxfLook_Up is set after it.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name        = "Wxf";
            _WebCellsPanel.UID_CODE    = UID_CODE;
            _WebCellsPanel.USQL_CODE   = "QID02143A";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender    = true;
            _WebCellsPanel.DbName      = DbName;
            _WebCellsPanel.PageSize    = 15;
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up  = true;
            // USQL_CODE was just set to a non-empty value, so the panel is added to the window
            // here.
            if (_WebCellsPanel.USQL_CODE != "")
            {               
               oWindow.AddWxfPanel(_WebCellsPanel);
            }
            // The window is initialised last, after its panels, lookup, form and grid have been
            // added.
            oWindow.DbName = DbName;
            oWindow.OnInit(objHttpContext);
        }
        
        public void Render(HtmlTextWriter objTextWriter)
        {
          // Publishes the grid's view status and the current stage into the panel set before the
          // window draws it.
          objWebPanels.setValue(UID_CODE, "view_status", _WebCellsPanel.VIEW_STATUS);
          objWebPanels[UID_CODE, "stage"] = ZZVIEW_STAGEU_CODE;

           /* Custom button show at here */
           dbToolbar objToolbar = new dbToolbar();
           // The basic toolbar is built with the entity's data status, so the entity should be set
           // before Render.
           objToolbar.BTNS_CODE = "BASIC;";
           objToolbar.UID_CODE  = UID_CODE;
           objToolbar.Trans     = Trans;
           objToolbar.DATA_STATUS_CODE = _UID02143AEntity.DATA_STATUS_CODE;
           objToolbar.Process();
           objWebBTNS = objToolbar.XWebBTNS;
           
           /* Process Funs button */
           ZZBTNS _ZZBTNS = new ZZBTNS();
           
           // Function and advance button sets are processed with the same data status and
           // transaction; only the basic toolbar's buttons are passed to the window.
           _ZZBTNS.BTNS_CODE     = "UID02143A_FUNS;Basic_VFS";
           _ZZBTNS.UID_CODE      = UID_CODE;
           _ZZBTNS.BTN_CLASS_CODE = "FUNS";
           _ZZBTNS.Trans = Trans;
           _ZZBTNS.DATA_STATUS_CODE = _UID02143AEntity.DATA_STATUS_CODE;
           _ZZBTNS.Process();
           if (_ZZBTNS.BTNS != null)
           {

              
           } 
           
           /* Process advance button */           
           ZZBTNS _ZZBTNS_ADVANCE = new ZZBTNS();
           _ZZBTNS_ADVANCE.BTNS_CODE     = "ADVANCE;UID02143A";
           _ZZBTNS_ADVANCE.UID_CODE      = UID_CODE;
           _ZZBTNS_ADVANCE.BTN_CLASS_CODE = "PRINT";
           _ZZBTNS_ADVANCE.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
           _ZZBTNS_ADVANCE.Trans = Trans;
           _ZZBTNS_ADVANCE.DATA_STATUS_CODE = _UID02143AEntity.DATA_STATUS_CODE;
           _ZZBTNS_ADVANCE.Process();
           if (_ZZBTNS_ADVANCE.BTNS != null)
           {

           }
           /* Add custom button */          
           oWindow.AddToolBar(objWebBTNS);
           
           
          // Writes the view codes back to the status data so OnInit reads the same values on the
          // next request.
          objCCYRTBH_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
          _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
          _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
          oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
          oWindow.VIEW_STAGEU_CODE  = ZZVIEW_STAGEU_CODE;  
          
          _WebCellsPanel.Trans     = Trans;
          
          _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
          _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;          
          _WebCellsPanel.ZZEventArgs = ZZEventArgs;
          // The grid pointer is the entity's PK_DATA.
          _WebCellsPanel.Pointer_Value = _UID02143AEntity.PK_DATA;
          if (_WebCellsPanel.USQL_CODE!= "")
          {
             // Restricts the grid to rows whose CCYRTBH.CCY_CODE equals the XCCY_CODE value stored
             // in panel UID02183A.
             _WebCellsPanel.AddSimpleWhereClause("CCYRTBH", "CCY_CODE", objWebPanels["UID02183A","XCCY_CODE"]); 
             
            // A lookup filter is added only when both an option and search text are present; an
            // empty search leaves only the code filter.
            if (_WebOption.Text != "" && _WebLookup.Text != "")
            {
               // Column list for any-column search, built with a leading ";" before each column.
               string __ColumnName = "";
               __ColumnName    +=";CCYRTBH.CCY_CODE";
               __ColumnName    +=";CCYRTBH.START_CODE";
               
               ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
               // Three cases. Option text containing ";" is treated as a column list under
               // ZZLOOKUP_ANY_COLUMN. The exact value ZZLOOKUP_ANY_COLUMN searches the two built
               // columns. Anything else is one column: option "CCYRTBH.CCY_CODE" with text "US"
               // adds ("", "CCYRTBH.CCY_CODE", "US").
               if(_WebOption.Text.IndexOf(";") >= 0)
               {
                  _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",_WebOption.Text, _WebLookup.Text);
               }
               else if(_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
               {
                  
                  _WebCellsPanel.AddXWhereClause(_WebOption.Text, __ColumnName, _WebLookup.Text);
               }
               else
               {
                   _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
               }
            }
          }
          // The grid is processed only after all where clauses are added.
          _WebCellsPanel.Process();
          // The window receives the status data, exceptions and transaction just before it writes
          // the HTML.
          oWindow.WindowsStatus = _STATUS_DATA;
          oWindow.UID_CODE = "UID02143A";
          oWindow.Template = "";
          oWindow.Trans = Trans;
          oWindow.Exceptions = Exceptions;
          oWindow.Render(objTextWriter);
        }
        
        /// <summary>
        /// Declared after their use, but field initializers run before any method, so these
        /// controls exist when OnInit configures them.
        /// </summary>
        private WebTextBox objCCYRTBH_CCY_CODE = new WebTextBox();
        private WebBrowser objCCYRTBH_CCY_CODEBrw = new WebBrowser();

        private WebTextBox objCCYRTBH_START_CODE = new WebTextBox();
        private WebTextBox objVARIABLE_CCY_NAME01 = new WebTextBox();
        private WebDateBox objCCYRTBH_START_DATE = new WebDateBox();
        private WebFloatBox objCCYRTBH_XCHG_RATE = new WebFloatBox();
        
    }
}
