/*
 * Business logic for one screen's records, stored in table CCYRTBH and checked against CCYRTBM:
 * validation, defaults, grid search, single-record navigation, insert, update and delete.
 * Initialize hands the base class's Trans, ZZLiveBlock and ZZLOGON_ID to the helper objects, so it
 * has to run after those are set and before the other methods. Search, Retrieves, AddNew, Update
 * and Delete first check a document right through _DocsPermission. Problems are recorded as
 * LogisticException entries on the entity rather than thrown, and the same entity object is
 * returned to the caller. The CCYRTBM lookups reuse the objRetrieveEntity, objCondition and
 * objEntityContainer fields and rewrite _DataPermission.TABLE_NAME, so one instance should not
 * serve overlapping calls.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;
using System.Collections.Generic;

namespace Ixlelin.UserPanel
{

	///-----------------------------------------////////////////////////////
	///<summary>
	///&gt; class           : UID02143AM
	/// 
	///&gt; PURPOSE 
	///&gt; use for business logic
	/// 
	///&gt; AddNew - Add data in table
	///&gt; Search - Search data
	///&gt; Update - Update data
	///&gt; Delete - Delete data </summary>
	public class UID02143AM : BLogic
	{
		/// <summary>
		/// Tag passed to ZZTrace.Debug so that trace lines from this class can be told apart.
		/// </summary>
		private const string ZFILE_NAME = "UID02143AM";
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Scratch fields shared by every lookup below; each method rebuilds them before use, so
		/// their values do not carry meaning between calls.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		private List<EntityObject> objEntityContainer;
		private Condition objCondition;

		/// <summary>
		/// Supplies the field defaults used by Default; its UID_CODE is set in the constructor, and
		/// its connection members are set in Initialize.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();

		/// <summary>
		/// Its TABLE_NAME is switched between CCYRTBH and CCYRTBM by the methods below, so any
		/// method that relies on it sets TABLE_NAME first.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private ZZSetting _Setting = new ZZSetting();

		private XConvert _Convert = new XConvert();

		public UID02143AM()
		{
			objDefault.UID_CODE = "UID02143A";
		}
		
		#region -- -- -- -- -- -- Initialize -- -- -- -- -- -- ---
		/// <summary>
		/// Must run before the other methods, because the helpers get Trans and the logon id only
		/// here; DataAccessRight is first evaluated here for CCYRTBH.
		/// </summary>
		public void Initialize()
		{

			// General
			objDefault.ZZLiveBlock = ZZLiveBlock;
			objDefault.Trans = Trans;
			objDefault.ZZLOGON_ID = ZZLOGON_ID;
			
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			// Security checking
			_DataPermission.ZZLiveBlock = ZZLiveBlock;
			_DataPermission.Trans = Trans;
			_DataPermission.TABLE_NAME = "CCYRTBH";
			_DataPermission.ZZLOGON_ID = ZZLOGON_ID;
			_DataPermission.DataAccessRight();
			
			_DocsPermission.ZZLiveBlock = ZZLiveBlock;
			_DocsPermission.Trans = Trans;
			
			_Setting.ZZLOGON_ID = ZZLOGON_ID;
			_Setting.Trans = Trans;
		}
		#endregion
		
		/// <summary>
		/// Trims both key strings, collects every missing-field error instead of stopping at the
		/// first, and then checks CCY_CODE against CCYRTBM.
		/// </summary>
		public UID02143AE Verify(UID02143AE _Entity)
        {
			// String Handling
			_Entity.CCY_CODE = _Entity.CCY_CODE.Trim();
			_Entity.START_CODE = _Entity.START_CODE.Trim();

			// Value Check
			if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.START_DATE))
			{
				_Entity.Exceptions.Add(new LogisticException("START_DATE", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.XCHG_RATE))
			{
				_Entity.Exceptions.Add(new LogisticException("XCHG_RATE", "DataMiss", ""));
			}
			
			// Foreign Key
			if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
			{
				// Top = 1 fetches at most one CCYRTBM row, because only whether a match exists
				// matters here.
				objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();

				objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME = "CCYRTBM";
				// The data-permission filter is added to the lookup, so a CCYRTBM row the user may
				// not see reports DataNotFd just like a missing row.
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
				}
				else
				{
					CCYRTBMEntity objCCYRTBM = (CCYRTBMEntity) objEntityContainer[0];

					if (objCCYRTBM.Verified)
					{
						// Replaces the typed code with the stored one, so later steps and the
						// saved row use the value exactly as CCYRTBM holds it.
						_Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
					}
				}
			}
			
			return _Entity;
		}
		
		/// <summary>
		/// Verify returns the entity it was given, so the new list holds the same objects as the
		/// input, each with its Exceptions filled in.
		/// </summary>
		public List<UID02143AE> Verify(List<UID02143AE> _Entitys)
		{
			List<UID02143AE> objResult = new List<UID02143AE>();
			
			foreach(UID02143AE _Entity in _Entitys)
			{
				objResult.Add(Verify(_Entity));
			}
			
			return objResult;
		}



		/// <summary>
		/// Passes each field's current value to objDefault.getDefault, and then, when CCY_CODE is
		/// set and a verified CCYRTBM row is found, fills CCY_NAME01 from that row.
		/// </summary>
		public UID02143AE Default(UID02143AE _Entity)
		{
			_Entity.START_CODE = objDefault.getDefault("START_CODE", _Entity.START_CODE);
			_Entity.CCY_NAME01 = objDefault.getDefault("CCY_NAME01", _Entity.CCY_NAME01);
			_Entity.START_DATE = objDefault.getDefault("START_DATE", _Entity.START_DATE);
			_Entity.XCHG_RATE = objDefault.getDefault("XCHG_RATE", _Entity.XCHG_RATE);

			ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

			// An empty CCY_CODE is allowed here; no lookup is made and CCY_NAME01 keeps whatever
			// getDefault returned.
			if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
			{
				// Nullable
			}
			else
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				
				objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME = "CCYRTBM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

				ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

				if (objEntityContainer.Count > 0)
				{
					CCYRTBMEntity objCCYRTBM = (CCYRTBMEntity) objEntityContainer[0];

					if (objCCYRTBM.Verified)
					{
						_Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
						// A found row overrides any CCY_NAME01 default set above; when no row is
						// found, the default stays.
						_Entity.CCY_NAME01 = objCCYRTBM.CCY_NAME01;
					}
				}
				else
				{
					// Lookup data not found
				}
			}

			return _Entity;
		}
		
		public List<UID02143AE> Default(List<UID02143AE> _Entitys)
		{
			List<UID02143AE> objResult = new List<UID02143AE>();
			
			foreach(UID02143AE _Entity in _Entitys)
			{
				objResult.Add(Default(_Entity));
			}
			
			return objResult;
		}
		
		/// <summary>
		/// Builds the grid result: runs the query defined under QID02143A with up to three caller
		/// filters, and writes each row into a Wxf together with an encoded primary-key string.
		/// </summary>
		public UID02143AE Search(XEventArgs objEventArgs, UID02143AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02143A", ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02143A", "NotAccessRight", ""));
				return _Entity;
			}
			// One row beyond objEventArgs.Top is asked for, so with Top = 20 up to 21 rows come
			// back.
			int NextKey = 1;
			ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
			objZZSQLStatement.Trans = Trans;
			objZZSQLStatement.UID_CODE = "UID02143A";
			objZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
			objZZSQLStatement.Restrict = objEventArgs.Top + NextKey;
			objZZSQLStatement.Process("QID02143A");
			ZZQLite objZZQLite = objZZSQLStatement.oZZQLite;
			
			// Each filter pair comes from the event data keys T1/V1, T2/V2 and T3/V3.
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			objZZQLite.Make();
			
			QueryRows objrs = new QueryRows(Trans);
			objrs.CommandText = objZZQLite.SQLStatement;
			objrs.Top = objEventArgs.Top + NextKey;
			objrs.Open();
			
			Wxf objWxf = new Wxf();
			
			objWxf.XDeclareStart();
			foreach (AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings)
			{
				objWxf.XDeclare(objAttributeMapping);
			}
			objWxf.XDeclareFinal();
			
			ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
			objZZCOLUMN.Trans = Trans;
			
			while (!objrs.EOF)
			{
				string strUpdate_Key = "";
				
				objWxf.AddNew();
				
				int I = 0;
				foreach (AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings)
				{
					object objColumn = objrs[I];
					objWxf[objAttributeMapping.Name] = objColumn;
					// Loads the column's metadata so that PK_COLUMN_BIT below reflects this table
					// and column.
					objZZCOLUMN.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);

					if (objZZCOLUMN.PK_COLUMN_BIT)
					{
						if (strUpdate_Key != "")
						{
							strUpdate_Key = strUpdate_Key + "|";
						}
						// Each key column adds its Base64 encoding of "NAME=value", with "|"
						// between entries; two key columns give
						// "enc(CCY_CODE=…)|enc(START_CODE=…)", which becomes PK_DATA.
						strUpdate_Key = strUpdate_Key + ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + objColumn);
					}
					I++;
				}
				
				objWxf.PK_DATA = strUpdate_Key;
				objWxf.Update();
				objrs.MoveNext();
			}
			objrs.Close();
			
			_Entity.Wxf = objWxf;
			return _Entity;
		}


		/// <summary>
		/// Loads one CCYRTBH row into the entity; UDEF_CODE picks the filter and sort (first, last,
		/// next, previous, lookup, tab or exact key), then the CCYRTBM name is joined in.
		/// </summary>
		public UID02143AE Retrieves(XEventArgs objEventArgs, UID02143AE _Entity)
		{
			// Security checking
			if (!_DocsPermission.AccessRight("UID02143A", ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02143A", "NotAccessRight", ""));
				return _Entity;
			}
			else
			{
				// Declare Variable
				List<UID02143AE> _Entitys = new List<UID02143AE>();
				int xTop = 0;
				
				// Query Parameter
				CriteriaRetrieve objRetrieveHD = new CriteriaRetrieve(typeof(CCYRTBHEntity));
				objRetrieveHD.Top = objEventArgs.Top;
				objCondition = objRetrieveHD.NewCondition();
				
				// The setting ZZOrderByAsc, read with "YES" passed as the second argument, decides
				// which direction counts as forward for the whole navigation.
				bool ZZPK_ASC = _Setting.getBoolean("ZZOrderByAsc", "YES");
				switch(objEventArgs.UDEF_CODE)
				{
					case "FIRST":
					{
						objRetrieveHD.OrderBy("CCY_CODE", ZZPK_ASC);
						
					} break;
						
					case "LAST":
					{
						// LAST reverses the sort, so the first row returned is the final one in
						// the normal order.
						objRetrieveHD.OrderBy("CCY_CODE", !ZZPK_ASC);
						
					} break;
					
					case "NEXT":
					{
						// NEXT starts after P_DATA when it is set, otherwise after the current
						// CCY_CODE.
						if (_Entity.P_DATA == "")
						{
							if (ZZPK_ASC)
							{
								objCondition.GreaterThan("CCY_CODE", _Entity.CCY_CODE);
							}
							else
							{
								objCondition.LessThan("CCY_CODE", _Entity.CCY_CODE);
							}
						}
						else
						{
							if (ZZPK_ASC)
							{
								objCondition.GreaterThan("CCY_CODE", _Entity.P_DATA);
							}
							else
							{	
								objCondition.LessThan("CCY_CODE", _Entity.P_DATA);
							}
						}
						objRetrieveHD.OrderBy("CCY_CODE", ZZPK_ASC);

					} break;
						
					case "PREV":
					{
						// With ascending order and codes A, B, C and current B: PREV filters
						// CCY_CODE < B and sorts descending, so A comes first; NEXT filters > B
						// ascending and gives C.
						if (ZZPK_ASC)
						{
							objCondition.LessThan("CCY_CODE", _Entity.CCY_CODE);
						}
						else
						{
							objCondition.GreaterThan("CCY_CODE", _Entity.CCY_CODE);
						}
						objRetrieveHD.OrderBy("CCY_CODE", !ZZPK_ASC);
						
					} break;
						
					case "CANCEL":
					{
						objRetrieveHD.OrderBy("CCY_CODE", ZZPK_ASC);
						
					} break;

					case "LOOKUP":
					{
						ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
						ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
						
						// Multi-column lookup
						string strCOLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
						string strData = objEventArgs.Data["LOOKUP_DATA"];
						// The added ";" makes the split yield an extra entry; "CCY_CODE" becomes
						// "CCY_CODE;" and splits into "CCY_CODE" and an empty string, and the loop
						// visits both.
						strCOLUMN_NAME = strCOLUMN_NAME + ";";
						
						string[] strCOLUMN_NAMEs = strCOLUMN_NAME.Split(';');
						
						for(int K=0; K<strCOLUMN_NAMEs.Length; K++)
						{
							string COLUMN_NAME = strCOLUMN_NAMEs[K];
							// With more than one event-data entry, each column's expression goes
							// into its own sub-condition; otherwise it is added straight to the
							// main condition.
							if (objEventArgs.Data.Count > 1)
							{
								Condition objSubCondition = objCondition.NewCondition();
								objSubCondition.Expression(COLUMN_NAME, strData);
							}
							else
							{
								objCondition.Expression(COLUMN_NAME, strData);
							}
						}

						objRetrieveHD.OrderBy("CCY_CODE", ZZPK_ASC);

					} break;

					case "ACTIVETAB":
					{
						// ACTIVETAB is condition for selected TAB, it should include primary key field
						if  (_Entity.START_CODE != "")
						{
							objCondition.Equals("START_CODE", _Entity.START_CODE);
						}
						// Sorting
						objRetrieveHD.OrderBy("CCY_CODE", ZZPK_ASC);
						
					} break;
					default:
					{
						if  (_Entity.CCY_CODE != "")
						{
							objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
						}
						if  (_Entity.START_CODE != "")
						{
							objCondition.Equals("START_CODE", _Entity.START_CODE);
						}
						// Sorting
						objRetrieveHD.OrderBy("CCY_CODE", ZZPK_ASC);
						
					} break;
				}
				
				#region Default Condition
					// This runs after the switch, so a non-empty CCY_CODE also pins FIRST, LAST,
					// CANCEL, LOOKUP and ACTIVETAB to that exact code; only NEXT and PREV skip it,
					// since they look past the current code.
					_DataPermission.AccessCondition(objCondition);
					// WHERE CLAUSE
					if  (!Util.IsNullOrEmpty(_Entity.CCY_CODE) && objEventArgs.UDEF_CODE != "NEXT" && objEventArgs.UDEF_CODE != "PREV")
					{
						objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
					}
				#endregion

				List<CCYRTBHEntity> objEntitys = Trans.RetrieveEntitys<CCYRTBHEntity>(objRetrieveHD);
				
				ZZTrace.Debug(ZFILE_NAME,"...123456...["+objEntitys.Count);
				
				// An empty result becomes an end-of-data, start-of-data or empty-table error only
				// for NEXT, PREV, FIRST and LAST; the other modes leave the entity as it is.
				if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
				{
					_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataEOF", "DataEOF"));
					return _Entity;
				}
				else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
				{
					_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataBOF", "DataBOF"));
					return _Entity;
				}
				else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
				{
					_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataBlank", "DataBlank"));
					return _Entity;
				}
				else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
				{
					// Leave Default Value
				}
				else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
				{
					// Leave Default Value
				}
				else if (objEntitys.Count == 0)
				{
					// Cancel mode release status only
					if (objEventArgs.UDEF_CODE == "CANCEL")
					{
						// When nothing matches, only CANCEL changes the entity, and only its
						// status.
						_Entity.DATA_STATUS_CODE = "Verified";
					}
				}
				else
				{
					// Only the first row is used, which is the nearest one under the chosen sort
					// order.
					CCYRTBHEntity objCCYRTBH = objEntitys[0];
					ZZTrace.IXLELIN_DEBUG_LOG = true;
					_Entity.CCY_CODE = objCCYRTBH.CCY_CODE;
					_Entity.START_CODE = objCCYRTBH.START_CODE;
					// DateTime Handling
					_Entity.START_DATE = objCCYRTBH.START_DATE;
					_Entity.XCHG_RATE = objCCYRTBH.XCHG_RATE;
					
					// The audit and security fields are copied so the screen can show who added or
					// changed the row.
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objCCYRTBH.ZADD_DATE); 
					_Entity.UZADD_USER = objCCYRTBH.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objCCYRTBH.ZCHG_DATE); 
					_Entity.UZCHG_USER = objCCYRTBH.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objCCYRTBH.ZSECURITY_CODE1; 
					_Entity.USECURITY_CODE2 = objCCYRTBH.ZSECURITY_CODE2; 
					_Entity.USECURITY_CODE3 = objCCYRTBH.ZSECURITY_CODE3; 
					_Entity.USECURITY_CODE4 = objCCYRTBH.ZSECURITY_CODE4; 
					_Entity.USECURITY_CODE5 = objCCYRTBH.ZSECURITY_CODE5; 
					_Entity.USECURITY_CODE6 = objCCYRTBH.ZSECURITY_CODE6; 

				

					ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

					if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
					{
						// Nullable
					}
					else
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						
						objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
						_DataPermission.TABLE_NAME = "CCYRTBM";
						_DataPermission.AccessCondition(objCondition);
						
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

						ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

						if (objEntityContainer.Count > 0)
						{
							CCYRTBMEntity objCCYRTBM = (CCYRTBMEntity) objEntityContainer[0];

							if (objCCYRTBM.Verified)
							{
								_Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
								_Entity.CCY_NAME01 = objCCYRTBM.CCY_NAME01;
							}
						}
						else
						{
							// Lookup data not found
						}
					}

					// Only a successfully loaded row is marked Verified.
					_Entity.DATA_STATUS_CODE = "Verified";					
				}
				return _Entity;
			}
		}

        /// <summary>
        /// Inserts a CCYRTBH row: derives START_CODE, validates, rejects an existing key, stamps
        /// audit and security data, saves, and then fills CCY_NAME01 from CCYRTBM.
        /// </summary>
        public UID02143AE AddNew(UID02143AE _Entity)
        {
			if (!_DocsPermission.AccessRight("UID02143A", ZZLOGON_ID, "ADDNEW"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02143A", "NotAddnewRight", ""));
				return _Entity;
			}
			// Mode setting
			_Entity.ATVT_CODE = "ADDNEW";
			// START_CODE is always rebuilt from START_DATE as a four-digit year, two-digit month
			// and two-digit day, so any START_CODE the caller supplied is overwritten and the time
			// of day is dropped.
			_Entity.START_CODE = _Entity.START_DATE.ToString("yyyyMMdd");

			// Verify
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
				return _Entity;
			}
			// Instance new entity
			CCYRTBHEntity _objEntity = new CCYRTBHEntity();
			// Instance new HDKeyLib
			ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
			// Mapping TransactionControl
			objZZHDKeyLib.Trans = Trans;
			
			// Mapping new entity
			_objEntity.CCY_CODE = _Entity.CCY_CODE;
			_objEntity.START_CODE = _Entity.START_CODE;
			
			// HDKey Validation
			Trans.RetrieveEntity(_objEntity);
			if (_objEntity.Verified)
			{
				
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataExist", _Entity.CCY_CODE));
				return _Entity;
			}
			// LogisticHD
			_objEntity.ZADD_DATE = System.DateTime.Now;
			_objEntity.ZADD_USER = ZZLOGON_ID;
			
			// Verify set TABLE_NAME to CCYRTBM, so it is reset to CCYRTBH before DataAccessRight
			// computes the security codes stamped on the new row.
			_DataPermission.TABLE_NAME = "CCYRTBH";
			_DataPermission.DataAccessRight();
			_objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			_objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			_objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			_objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			_objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			_objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			_objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			
			// The audit and security values are copied back to the caller's entity before saving,
			// so the screen shows what is being written.
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(_objEntity.ZADD_DATE); 
			_Entity.UZADD_USER = _objEntity.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(_objEntity.ZCHG_DATE); 
			_Entity.UZCHG_USER = _objEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1 = _objEntity.ZSECURITY_CODE1; 
			_Entity.USECURITY_CODE2 = _objEntity.ZSECURITY_CODE2; 
			_Entity.USECURITY_CODE3 = _objEntity.ZSECURITY_CODE3; 
			_Entity.USECURITY_CODE4 = _objEntity.ZSECURITY_CODE4; 
			_Entity.USECURITY_CODE5 = _objEntity.ZSECURITY_CODE5; 
			_Entity.USECURITY_CODE6 = _objEntity.ZSECURITY_CODE6; 

			
			// Mapping value

			_objEntity.CCY_CODE = _Entity.CCY_CODE;
					_objEntity.START_CODE = _Entity.START_CODE;
					_objEntity.START_DATE = _Entity.START_DATE;
					_objEntity.XCHG_RATE = _Entity.XCHG_RATE;
			
			// The row is saved before the CCYRTBM name lookup; a lookup that finds nothing leaves
			// CCY_NAME01 as it was and does not undo the insert.
			Trans.SaveChanges(_objEntity);

			ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

			if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
			{
				// Nullable
			}
			else
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				
				objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME = "CCYRTBM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

				ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

				if (objEntityContainer.Count > 0)
				{
					CCYRTBMEntity objCCYRTBM = (CCYRTBMEntity) objEntityContainer[0];

					if (objCCYRTBM.Verified)
					{
						_Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
						_Entity.CCY_NAME01 = objCCYRTBM.CCY_NAME01;
					}
				}
				else
				{
					// Lookup data not found
				}
			}

			// Return Result
			_Entity.DATA_STATUS_CODE = "Verified";
			return _Entity;
			
        }

        /// <summary>
        /// Updates the CCYRTBH row matching CCY_CODE and START_CODE; the key checks and Verify both
        /// add errors before any of them stops the method, so the caller sees all of them together.
        /// </summary>
        public UID02143AE Update(UID02143AE _Entity)
        {
			if (!_DocsPermission.AccessRight("UID02143A", ZZLOGON_ID, "UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02143A", "NotUpdateRight", ""));
				return _Entity;
			}
			// Mode setting
			_Entity.ATVT_CODE = "UPDATE";

			// Mandatory Checking
			if (_Entity.CCY_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss", ""));
			}
			if (_Entity.START_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("START_CODE", "DataMiss", ""));
			}

			// Verify
			_Entity = Verify(_Entity);

			// Exceptions found
			if (_Entity.Exceptions.Count > 0)
			{
				return _Entity;
			}

			// Retrieve Update-Data
			objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBHEntity));
			objCondition = objRetrieveEntity.NewCondition();
			
			// Where Clause
			objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
					objCondition.Equals("START_CODE", _Entity.START_CODE);
			_DataPermission.TABLE_NAME = "CCYRTBH";
			// UpdateCondition adds the update-permission filter, so a row the user may not change
			// is reported as DataNotFd.
			_DataPermission.UpdateCondition(objCondition);
			EntityObject _objEntity = Trans.RetrieveEntity(objRetrieveEntity);
			if (_objEntity != null)
			{	
				CCYRTBHEntity objCCYRTBH = (CCYRTBHEntity) _objEntity;
				if (objCCYRTBH.Verified)
				{
					// LogisticHD
					objCCYRTBH.ZCHG_DATE = System.DateTime.Now;
					// Only the change stamp is written; the add stamp and security codes stay as
					// loaded and are copied back to the entity below.
					objCCYRTBH.ZCHG_USER = ZZLOGON_ID;					
					
					objCCYRTBH.CCY_CODE = _Entity.CCY_CODE;
					objCCYRTBH.START_CODE = _Entity.START_CODE;
					objCCYRTBH.START_DATE = _Entity.START_DATE;
					objCCYRTBH.XCHG_RATE = _Entity.XCHG_RATE;
					
					Trans.SaveChanges(objCCYRTBH);

					ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

					if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
					{
						// Nullable
					}
					else
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						
						objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
						_DataPermission.TABLE_NAME = "CCYRTBM";
						_DataPermission.AccessCondition(objCondition);
						
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

						ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

						if (objEntityContainer.Count > 0)
						{
							CCYRTBMEntity objCCYRTBM = (CCYRTBMEntity) objEntityContainer[0];

							if (objCCYRTBM.Verified)
							{
								_Entity.CCY_CODE = objCCYRTBM.CCY_CODE;
								_Entity.CCY_NAME01 = objCCYRTBM.CCY_NAME01;
							}
						}
						else
						{
							// Lookup data not found
						}
					}

					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objCCYRTBH.ZADD_DATE); 
					_Entity.UZADD_USER = objCCYRTBH.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objCCYRTBH.ZCHG_DATE); 
					_Entity.UZCHG_USER = objCCYRTBH.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objCCYRTBH.ZSECURITY_CODE1; 
					_Entity.USECURITY_CODE2 = objCCYRTBH.ZSECURITY_CODE2; 
					_Entity.USECURITY_CODE3 = objCCYRTBH.ZSECURITY_CODE3; 
					_Entity.USECURITY_CODE4 = objCCYRTBH.ZSECURITY_CODE4; 
					_Entity.USECURITY_CODE5 = objCCYRTBH.ZSECURITY_CODE5; 
					_Entity.USECURITY_CODE6 = objCCYRTBH.ZSECURITY_CODE6; 

					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", ""));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", ""));
			}
			return _Entity;
        }

        /// <summary>
        /// Removes the CCYRTBH row matching both key fields; unlike Update, it returns at the first
        /// missing key and does not call Verify.
        /// </summary>
        public UID02143AE Delete(UID02143AE _Entity)
        {
			if (!_DocsPermission.AccessRight("UID02143A", ZZLOGON_ID, "DELETE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02143A", "NotDeleteRight", ""));
				return _Entity;
			}
			// Mode setting
			_Entity.ATVT_CODE = "DELETE";
		
			// Mandatory Checking
			if (_Entity.CCY_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss", ""));
				return _Entity;
			}
			if (_Entity.START_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("START_CODE", "DataMiss", ""));
				return _Entity;
			}
				
			// Retrieve Delete-Data
			objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBHEntity));
			objCondition = objRetrieveEntity.NewCondition();
			
			// Where Clause
			objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
					objCondition.Equals("START_CODE", _Entity.START_CODE);
			// DeleteCondition adds the delete-permission filter, so a row the user may not delete
			// is not found.
			_DataPermission.DeleteCondition(objCondition);
					
			EntityObject _objEntity = Trans.RetrieveEntity(objRetrieveEntity);
			if (_objEntity != null)
			{	
				// HDKey Validation
				if (_objEntity.Verified)
				{
					Trans.DeleteEntity(_objEntity);
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", ""));
					return _Entity;
				}
			}
			else
			{
				// A missing row gets DataNotFd, and the method then falls through to the same
				// return as a successful delete.
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", ""));
			}
			
			// Return Result

			return _Entity;
        }



		/// <summary>
		/// Has no behaviour of its own: it returns the entity unchanged for any event.
		/// </summary>
		public UID02143AE UserDefine (XEventArgs objEventArgs, UID02143AE _Entity)
		{
			return _Entity;
 		} // End of UserDefine
		
 
	} // End of Class
} // End of Namespace
