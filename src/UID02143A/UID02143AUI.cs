/*
 * Drives the exchange-rate screen by linking a view object to a model object. OnInit copies the
 * database name, event arguments, status and logon id from the view; Process opens a writable
 * StreamContext, passes it to the model and then calls base.Process. The add, update, default and
 * delete handlers commit Trans and copy the result into the view only when the returned exception
 * list is empty. OnRetrieve and OnUserDef never commit, and every handler passes its exceptions to
 * the view. Render reads the view values back before drawing.
 */
using System;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Entity;
#pragma warning disable 109, 114, 219, 429, 168, 162
namespace Ixlelin.UserPanel
{
    public class UID02143AUI : Ixlelin.Framework.Business.BaseAction
    {
  	    /// <summary>
  	    /// Used as the source name in every ZZTrace call in this class.
  	    /// </summary>
  	    private const string ZFILE_NAME = "UID02143AC" ;
		private const string IXLELIN_EDITION = "MIN";
	    /// <summary>
	    /// A single instance held in a field, so values set by OnRetrieve stay in place when
	    /// OnUserDef or a later OnRetrieve reuses it.
	    /// </summary>
	    XEventArgs _XEventArgs = new XEventArgs();
		/// <summary>
		/// Before any handler uses the model, Process gives it Trans and ZZLiveBlock and calls
		/// Initialize.
		/// </summary>
		UID02143AM _UID02143AM = new UID02143AM();
	    WebLookup objWebLookup = new WebLookup();
	    WebOption objWebOption = new WebOption();
	    WebCellsPanel oWebWxfPanel = new WebCellsPanel();
	    ZZCaptions _Captions = new ZZCaptions();
	    UID02143AV _UID02143AV = new UID02143AV();
	    public UID02143AUI() 
	    {
	    }
        /// <summary>
        /// cDefined_Code picks how the search input is prepared; any other code, such as "NEXT",
        /// skips every branch and goes straight to the shared retrieve below.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02143AE xEntity = _UID02143AV.Entity;

            // LOOKUP has three cases by ZZWebOption: a single named column, the
            // ZZLOOKUP_ANY_COLUMN marker, or empty.
            if (cDefined_Code == "LOOKUP")
            {
                if (_UID02143AV.ZZWebOption != "")
                {
                    if (_UID02143AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        // The lookup text and column go to the event args for the model and into
                        // ZZPanels under "UID02143A", so that an ACTIVETAB call can restore them.
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02143AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02143AV.ZZWebOption;
                        
                        _UID02143AV.ZZPanels["UID02143A", "lookup"] = _UID02143AV.ZZLookup;
                        _UID02143AV.ZZPanels["UID02143A", "column"] = _UID02143AV.ZZWebOption;
                    }
                    else
                    {
                        // Builds the string ";CCYRTBH.CCY_CODE;CCYRTBH.START_CODE", with the
                        // separator in front of each column name.
                        string xLookup_ColumnName = ""; 
                        xLookup_ColumnName = xLookup_ColumnName + ";" + "CCYRTBH.CCY_CODE";
                        xLookup_ColumnName = xLookup_ColumnName + ";" + "CCYRTBH.START_CODE";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02143AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] =  xLookup_ColumnName ;
                        
                        _UID02143AV.ZZPanels["UID02143A", "lookup"] = _UID02143AV.ZZLookup;
                        // The panel keeps the marker rather than the expanded column list, so
                        // ACTIVETAB restores the any-column mode.
                        _UID02143AV.ZZPanels["UID02143A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02143AV.ZZLookup;
                    // When no option is set, the search column is CCY_CODE.
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "CCY_CODE";
                    
                    _UID02143AV.ZZPanels["UID02143A", "lookup"] = _UID02143AV.ZZLookup;
                    _UID02143AV.ZZPanels["UID02143A", "column"] = _UID02143AV.ZZLookup;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
			    // ZZEventOpts is split on '|' into pairs and on '=' into name and value, decoding
			    // Base64; this matches the PK_DATA format of the entity.
			    Spliter oOptionSplit = new Spliter(_UID02143AV.ZZEventOpts);
			    oOptionSplit.Separator = '|';
			    oOptionSplit.Separatorb = '=';
				oOptionSplit.DecodeBase64 = true;
			    oOptionSplit.Split();
			    xEntity.CCY_CODE = oOptionSplit["CCY_CODE"];
			    xEntity.START_CODE = oOptionSplit["START_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup, column and stage that LOOKUP stored under "UID02143A".
                _UID02143AV.ZZLookup = _UID02143AV.ZZPanels["UID02143A", "lookup"];
                _UID02143AV.ZZWebOption = _UID02143AV.ZZPanels["UID02143A", "column"];
                _UID02143AV.ZZEventStage = _UID02143AV.ZZPanels["UID02143A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02143AV.ZZPanels.getVContexts("UID02143A", "view_status");
                xEntity.CCY_CODE =_UID02143AV.ZZPanels["UID02183A", "XCCY_CODE"];
            }
        
		    // Runs after every branch, so the CCY_CODE sent to Retrieves always comes from the
		    // XCCY_CODE value of the "UID02183A" panel.
		    xEntity.CCY_CODE =_UID02143AV.ZZPanels["UID02183A", "XCCY_CODE"];
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 " );
		    UID02143AE xResultEntity = _UID02143AM.Retrieves(_XEventArgs, xEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + xResultEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in xResultEntity.Exceptions)
   				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + xResultEntity.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, xResultEntity.CCY_CODE);
			ZZTrace.Debug(ZFILE_NAME, xResultEntity.START_CODE);
			if(cDefined_Code == "LOOKUP")
			{
				// A result that is not "Verified" leaves the view's entity, status and stage
				// unchanged, but its exceptions still reach the view below.
				if (xResultEntity.DATA_STATUS_CODE == "Verified") 
				{
    				_UID02143AV.Entity = xResultEntity;
    				_UID02143AV.ZZVIEW_STATUS_CODE =  _UID02143AV.ZZEventStatus;
    				 _UID02143AV.ZZVIEW_STAGEU_CODE =  _UID02143AV.ZZEventStage;
				}	
			}
			else
			{
				if (xResultEntity.DATA_STATUS_CODE == "Verified") 
				{
    				_UID02143AV.Entity = xResultEntity;
    				_UID02143AV.ZZVIEW_STATUS_CODE =  _UID02143AV.ZZEventStatus;
    				 _UID02143AV.ZZVIEW_STAGEU_CODE =  _UID02143AV.ZZEventStage;
				}	
			}
			// Runs in every case; after a successful call this hands the view an empty list, which
			// clears earlier errors.
			_UID02143AV.Exceptions = xResultEntity.Exceptions;
        }
                
        /// <summary>
        /// Commits only when Default returns no exceptions; otherwise the view keeps its entity and
        /// only the exceptions are shown.
        /// </summary>
        public override void OnDefault()
        {
			UID02143AE xResultEntity = _UID02143AM.Default(_UID02143AV.Entity);
            if (xResultEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
    			_UID02143AV.Entity = xResultEntity;
    			_UID02143AV.ZZVIEW_STATUS_CODE =  _UID02143AV.ZZEventStatus;
    			 _UID02143AV.ZZVIEW_STAGEU_CODE =  _UID02143AV.ZZEventStage;
            }
            _UID02143AV.Exceptions = xResultEntity.Exceptions;
        }

        public override void OnUpdate()
        {
			// Same commit-on-empty-exceptions pattern as OnDefault, with the result status and
			// each exception traced first.
			UID02143AE xResultEntity = _UID02143AM.Update(_UID02143AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + xResultEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in xResultEntity.Exceptions)
   				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + xResultEntity.Exceptions.Count);
            if (xResultEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
    			_UID02143AV.Entity = xResultEntity;
    			_UID02143AV.ZZVIEW_STATUS_CODE =  _UID02143AV.ZZEventStatus;
    			 _UID02143AV.ZZVIEW_STAGEU_CODE =  _UID02143AV.ZZEventStage;
            }
            _UID02143AV.Exceptions = xResultEntity.Exceptions;
        }

        public override void OnAddNew()
        {
			// Same pattern as OnUpdate, applied to a new record.
			UID02143AE xResultEntity = _UID02143AM.AddNew(_UID02143AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + xResultEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in xResultEntity.Exceptions)
   				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + xResultEntity.Exceptions.Count);
            if (xResultEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
    			_UID02143AV.Entity = xResultEntity;
    			_UID02143AV.ZZVIEW_STATUS_CODE =  _UID02143AV.ZZEventStatus;
    			 _UID02143AV.ZZVIEW_STAGEU_CODE =  _UID02143AV.ZZEventStage;
            }
            _UID02143AV.Exceptions = xResultEntity.Exceptions;
        }

        public override void OnDelete()
        {
            UID02143AE xResultEntity = _UID02143AM.Delete(_UID02143AV.Entity );
            if (xResultEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
                // Re-enters OnRetrieve with "NEXT", which sets UDEF_CODE to "NEXT" and replaces
                // the view entity only if that retrieve returns "Verified".
                OnRetrieve("NEXT");
    			_UID02143AV.ZZVIEW_STATUS_CODE =  _UID02143AV.ZZEventStatus;
    			 _UID02143AV.ZZVIEW_STAGEU_CODE =  _UID02143AV.ZZEventStage;
            }
            // Overwrites any exceptions that the OnRetrieve call above set on the view with the
            // exceptions from the delete.
            _UID02143AV.Exceptions = xResultEntity.Exceptions;
        }

        /// <summary>
        /// Fills the shared event args with the action, the code, the current view status and the
        /// sender; unlike the write handlers it never commits Trans.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02143AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID02143A";
            UID02143AE xResultEntity = _UID02143AM.UserDefine(_XEventArgs, _UID02143AV.Entity);
            if (xResultEntity.Exceptions.Count == 0)
            {
    			_UID02143AV.Entity = xResultEntity;
    			_UID02143AV.ZZVIEW_STATUS_CODE =  _UID02143AV.ZZEventStatus;
    			 _UID02143AV.ZZVIEW_STAGEU_CODE =  _UID02143AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02143AV.Exceptions = xResultEntity.Exceptions;
        }

        public override void Process()
        {
            try
            {
                // DbName is assigned in OnInit, so OnInit must run before Process.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02143AM.Trans = Trans;
                _UID02143AM.ZZLiveBlock = _UID02143AV.ZZLiveBlock;
                _UID02143AM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException exception)
            {
                _UID02143AV.Exceptions.Add(exception);
                ZZTrace.Error(ZFILE_NAME, exception);
                try
                {
                    Trans.RollBack();
                }
                catch (Exception e)
                {
                    ZZTrace.Error(ZFILE_NAME, e);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as a LogisticException holding its message; a
                // rollback failure here is swallowed without a trace.
                _UID02143AV.Exceptions.Add(new LogisticException("UID02143A", ex.Message, ""));
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    Trans.RollBack();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Closes the context on every path, including after a commit or a rollback.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        public override void OnInit(HttpContext objHttpContext)
        {        
            // The view must be initialised from the HttpContext first, because the lines below
            // read DbName, ZZEventArgs, ZZVIEW_STATUS_CODE and ZZLOGON_ID from it.
            _UID02143AV.OnInit(objHttpContext);
            DbName = _UID02143AV.DbName;
            ZZEventArgs = _UID02143AV.ZZEventArgs;
            ZZVIEW_STATUS_CODE =  _UID02143AV.ZZVIEW_STATUS_CODE;
            _UID02143AM.ZZLOGON_ID =_UID02143AV.ZZLOGON_ID;
            _UID02143AV.setValue();
        }

        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue runs before the view renders.
            _UID02143AV.getValue();
            _UID02143AV.Render(objTextWriter);
        }
    }
}
