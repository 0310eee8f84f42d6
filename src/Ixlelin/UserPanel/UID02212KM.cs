/*
 * Holds the business logic for one record type stored in table PNWKTBM and keyed by PN_WKT_CODE:
 * it checks, fills defaults for, searches, steps through, adds, updates and deletes rows through
 * the transaction object taken from the base class. Initialize copies that base context into the
 * helper objects, so it must run before any other method. AddNew and Update check document rights
 * first and then run Verify, whose lookups against PNNCDTM and PNTCDTM confirm the two referenced
 * codes. The same lookups run again after reads and writes to fill in the display names. Problems
 * are never thrown; they are appended to the entity's Exceptions list, and each caller tests that
 * list to decide whether to go on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Logistic = Dot.StreamObject;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel {
	/// <summary>
	/// Each public operation takes a UID02212KE entity, changes it in place and returns it, so
	/// callers can chain operations and read both data and errors from one object.
	/// </summary>
	public class UID02212KM : BLogic {

		/// <summary>
		/// Tag passed to every ZZTrace.Debug call so that trace lines from this class can be told
		/// apart.
		/// </summary>
		private const string ZFILE_NAME = "UID02212KM";
		private const string IXLELIN_EDITION = "MIN";

		#region "Fields"
		/// <summary>
		/// Scratch query objects shared by every lookup block below; each block assigns all three
		/// before it uses them, so they carry no meaning from one call to the next.
		/// </summary>
		private Logistic.CriteriaRetrieve objRetrieveEntity;
		private List<Logistic.EntityObject> objEntityContainer;
		private Logistic.Condition objCondition;
		/// <summary>
		/// Supplies the per-field defaults used by Default; its UID_CODE is set in the constructor
		/// and its context in Initialize.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		/// <summary>
		/// Adds row-level permission filters to conditions; its TABLE_NAME is switched before each
		/// lookup because the filter depends on the table being queried.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		/// <summary>
		/// Answers the per-operation rights checks (ACCESS, ADDNEW, UPDATE, DELETE) made at the top
		/// of the public methods.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Reads user settings; only used for the ZZOrderByAsc sort direction in Retrieves.
		/// </summary>
		private ZZSetting _Setting = new ZZSetting();
		/// <summary>
		/// Formats the audit timestamps into the string fields returned to the caller.
		/// </summary>
		private XConvert _Convert = new XConvert();
		#endregion

		#region "Methods"
		public UID02212KM() {
			// The defaults, rights checks and query statements in this class all use the code
			// UID02212K, which is not the class name.
			objDefault.UID_CODE = "UID02212K";
		}
		/// <summary>
		/// Must run after the base class has its block, transaction and logon id set and before any
		/// other method, because the helpers keep their own copies of these values. It also loads
		/// the data access rights for PNWKTBM once.
		/// </summary>
		public void Initialize() {
			objDefault.ZZLiveBlock = base.ZZLiveBlock;
			objDefault.Trans = base.Trans;
			objDefault.ZZLOGON_ID = base.ZZLOGON_ID;
			_Convert.ZZLiveBlock = base.ZZLiveBlock;
			_Convert.Trans = base.Trans;
			_DataPermission.ZZLiveBlock = base.ZZLiveBlock;
			_DataPermission.Trans = base.Trans;
			_DataPermission.TABLE_NAME = "PNWKTBM";
			_DataPermission.ZZLOGON_ID = base.ZZLOGON_ID;
			_DataPermission.DataAccessRight();
			_DocsPermission.ZZLiveBlock = base.ZZLiveBlock;
			_DocsPermission.Trans = base.Trans;
			_Setting.ZZLOGON_ID = base.ZZLOGON_ID;
			_Setting.Trans = base.Trans;
		}

		/// <summary>
		/// Checks the two foreign codes and, when a match is found, replaces each with the stored
		/// value. PN_WKT_CODE must not be null, since Trim is called on it. An empty code is
		/// skipped rather than reported, so leaving it blank is allowed here.
		/// </summary>
		public UID02212KE Verify(UID02212KE _Entity) {
			_Entity.PN_WKT_CODE = _Entity.PN_WKT_CODE.Trim();

			#region "PN_NET_CODE"
			if (!Logistic.Util.IsNullOrEmpty(_Entity.PN_NET_CODE)) {
				objRetrieveEntity = new Logistic.CriteriaRetrieve(typeof(PNNCDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
				_DataPermission.TABLE_NAME = "PNNCDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0) {
					_Entity.Exceptions.Add(new Logistic.LogisticException("PN_NET_CODE", "DataNotFd", _Entity.PN_NET_CODE));
				} else {
					// Only the first row is read; Top = 1 already limits the result to one.
					PNNCDTMEntity _DataEntity = (PNNCDTMEntity)objEntityContainer[0];
					if (_DataEntity.Verified) {
						_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
					} else {
						_Entity.Exceptions.Add(new Logistic.LogisticException("PN_NET_CODE", "DataNotFd", _Entity.PN_NET_CODE));
					}
				}
			}
			#endregion

			#region "PN_T_CODE"
			if (!Logistic.Util.IsNullOrEmpty(_Entity.PN_T_CODE)) {
				objRetrieveEntity = new Logistic.CriteriaRetrieve(typeof(PNTCDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
				objCondition.Equals("PN_T_CODE", _Entity.PN_T_CODE);
				_DataPermission.TABLE_NAME = "PNTCDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0) {
					_Entity.Exceptions.Add(new Logistic.LogisticException("PN_T_CODE", "DataNotFd", _Entity.PN_T_CODE));
				} else {
					PNTCDTMEntity _DataEntity = (PNTCDTMEntity)objEntityContainer[0];
					if (_DataEntity.Verified) {
						// Both codes are copied back so the entity holds the stored values of the
						// matched pair.
						_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
						_Entity.PN_T_CODE = _DataEntity.PN_T_CODE;
					} else {
						_Entity.Exceptions.Add(new Logistic.LogisticException("PN_T_CODE", "DataNotFd", _Entity.PN_T_CODE));
					}
				}
			}
			#endregion

			return _Entity;
		}
		/// <summary>
		/// Runs the single-entity Verify on each item in order and collects the results; errors
		/// stay on each item, so the caller must check every entity's Exceptions.
		/// </summary>
		public List<UID02212KE> Verify(List<UID02212KE> _Entitys) {
			List<UID02212KE> objResult = new List<UID02212KE>();
			foreach (UID02212KE _Entity in _Entitys) {
				objResult.Add(Verify(_Entity));
			}
			return objResult;
		}

		/// <summary>
		/// Fills each field from objDefault, passing the current value along with the field name,
		/// and then looks up the names for the resulting codes. Unlike Verify, a missing or
		/// unverified reference is silently ignored and adds no exception.
		/// </summary>
		public UID02212KE Default(UID02212KE _Entity) {
			_Entity.PN_NET_CODE = objDefault.getDefault("PN_NET_CODE", _Entity.PN_NET_CODE);
			_Entity.PN_NET_NAME01 = objDefault.getDefault("PN_NET_NAME01", _Entity.PN_NET_NAME01);

			_Entity.PN_WKT_CODE = objDefault.getDefault("PN_WKT_CODE", _Entity.PN_WKT_CODE);

			_Entity.PN_T_CODE = objDefault.getDefault("PN_T_CODE", _Entity.PN_T_CODE);
			_Entity.PN_T_NAME01 = objDefault.getDefault("PN_T_NAME01", _Entity.PN_T_NAME01);


			_Entity.PN_WKT_CONTEXT = objDefault.getDefault("PN_WKT_CONTEXT", _Entity.PN_WKT_CONTEXT);

			_Entity.PN_ENABLED_DATE = objDefault.getDefault("PN_ENABLED_DATE", _Entity.PN_ENABLED_DATE);

			_Entity.PN_FINISHED_DATE = objDefault.getDefault("PN_FINISHED_DATE", _Entity.PN_FINISHED_DATE);

			_Entity.PN_CANCELLED_DATE = objDefault.getDefault("PN_CANCELLED_DATE", _Entity.PN_CANCELLED_DATE);

			_Entity.PN_DEADLINE_DATE = objDefault.getDefault("PN_DEADLINE_DATE", _Entity.PN_DEADLINE_DATE);

			_Entity.PN_APPV_CODE = objDefault.getDefault("PN_APPV_CODE", _Entity.PN_APPV_CODE);

			_Entity.PN_WKT_STATUS = objDefault.getDefault("PN_WKT_STATUS", _Entity.PN_WKT_STATUS);

			ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_NET_CODE=" + _Entity.PN_NET_CODE);
			// The net name is looked up first, so the T code lookup below filters on the net code
			// as it stands after this step.
			if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_NET_CODE)) {
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNNCDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
				_DataPermission.TABLE_NAME = "PNNCDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PNNCDTM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0) {
					PNNCDTMEntity _DataEntity = (PNNCDTMEntity)objEntityContainer[0];
					if (_DataEntity.Verified) {
						_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
						_Entity.PN_NET_NAME01 = _DataEntity.PN_NET_NAME01;
					} else {
					}
				} else {
				}
			}
			ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_T_CODE=" + _Entity.PN_T_CODE);
			// The T code lookup needs both codes to match, so a defaulted T code that belongs to
			// another net code gets no name filled in.
			if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_T_CODE)) {
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNTCDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
				objCondition.Equals("PN_T_CODE", _Entity.PN_T_CODE);
				_DataPermission.TABLE_NAME = "PNTCDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PNTCDTM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0) {
					PNTCDTMEntity _DataEntity = (PNTCDTMEntity)objEntityContainer[0];
					if (_DataEntity.Verified) {
						_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
						_Entity.PN_T_CODE = _DataEntity.PN_T_CODE;
						_Entity.PN_T_NAME01 = _DataEntity.PN_T_NAME01;
					} else {
					}
				} else {
				}
			}

			return _Entity;
		}
		/// <summary>
		/// Applies Default to each entity in order and returns them as a new list.
		/// </summary>
		public List<UID02212KE> Default(List<UID02212KE> _Entitys) {
			List<UID02212KE> objResult = new List<UID02212KE>();
			foreach (UID02212KE _Entity in _Entitys) {
				objResult.Add(Default(_Entity));
			}
			return objResult;
		}

		/// <summary>
		/// Builds a list result for the grid from the stored query QID02212K plus up to three
		/// caller-supplied filters, T1/V1 to T3/V3, from objEventArgs.Data. The rows are written
		/// into a Wxf object that is attached to the entity; nothing else on the entity is changed.
		/// </summary>
		public UID02212KE Search(XEventArgs objEventArgs, UID02212KE _Entity) {
			if (!_DocsPermission.AccessRight("UID02212K", base.ZZLOGON_ID, "ACCESS")) {
				_Entity.Exceptions.Add(new Logistic.LogisticException("UID02212K", "NotAccessRight", ""));
				return _Entity;
			}

			ZZSQLStatement objQueryStatement = new ZZSQLStatement();
			objQueryStatement.Trans = base.Trans;
			objQueryStatement.UID_CODE = "UID02212K";
			objQueryStatement.ZZLiveBlock = base.ZZLiveBlock;
			// Asks for one row more than the caller's Top; for example Top = 50 gives Restrict =
			// 51, and the same figure limits the rows read below.
			objQueryStatement.Restrict = objEventArgs.Top + 1;
			objQueryStatement.Process("QID02212K");
			ZZQLite objQLite = objQueryStatement.oZZQLite;
			// Each pair passes a filter taken from Data with an empty first argument; the three
			// calls are identical apart from the keys.
			objQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			objQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			objQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			// Make builds the final SQL text from the stored statement and the filters added
			// above; it has to run before SQLStatement is read.
			objQLite.Make();

			Logistic.QueryRows objRows = new Logistic.QueryRows(base.Trans);
			objRows.CommandText = objQLite.SQLStatement;
			objRows.Top = objQueryStatement.Restrict;
			objRows.Open();

			Logistic.Wxf objWxf = new Logistic.Wxf();
			// The columns are declared from the query's attribute mappings before any row is
			// added, and the same mapping order is used to read each row by index.
			objWxf.XDeclareStart();
			foreach (Logistic.AttributeMapping objMapping in objQLite.AttributeMappings) {
				objWxf.XDeclare(objMapping);
			}
			objWxf.XDeclareFinal();

			ZZCOLUMN objColumn = new ZZCOLUMN();
			objColumn.Trans = base.Trans;
			string lsPrimaryKey = "";
			// After each row body, the for-header stores the row's key in PK_DATA, commits the row
			// with Update and moves to the next record, in that order, so the key is set before
			// the row is written.
			for (; !objRows.EOF; objWxf.PK_DATA = lsPrimaryKey, objWxf.Update(), objRows.MoveNext()) {
				lsPrimaryKey = "";
				objWxf.AddNew();
				int i = 0;
				foreach (Logistic.AttributeMapping objMapping in objQLite.AttributeMappings) {
					// Row values are read by position, so the i-th mapping must match the i-th
					// column of the SQL that Make produced.
					object objValue = objRows[i];
					objWxf[objMapping.Name] = objValue;
					// The column metadata for this mapping is loaded to learn whether it is part
					// of the primary key.
					objColumn.getDefault(objMapping.TableName, objMapping.ColumnName);
					if (objColumn.PK_COLUMN_BIT) {
						// Key parts are joined with "|" and each part is Base64 of "COLUMN=value";
						// with two key columns the result is Base64("A=1") + "|" + Base64("B=2"),
						// so the separator cannot clash with the data.
						if (lsPrimaryKey != "") lsPrimaryKey += "|";
						lsPrimaryKey += ZZGeneral.Base64Encoder(objMapping.ColumnName + "=" + objValue);
					}
					i++;
				}
			}
			objRows.Close();
			_Entity.Wxf = objWxf;
			return _Entity;
		} // Search

		/// <summary>
		/// Reads a single PNWKTBM row for record navigation. UDEF_CODE picks the filter and sort
		/// order, only the first row of the result is used, and an empty result turns into an
		/// exception or a status that depends on the action.
		/// </summary>
		public UID02212KE Retrieves(XEventArgs objEventArgs, UID02212KE _Entity) {
			if (!_DocsPermission.AccessRight("UID02212K", base.ZZLOGON_ID, "ACCESS")) {
				_Entity.Exceptions.Add(new Logistic.LogisticException("UID02212K", "NotAccessRight", ""));
				return _Entity;
			}

			List<UID02212KE> objEntityList = new List<UID02212KE>();
			Dot.StreamObject.CriteriaRetrieve objCriteriaRetrieve = new Dot.StreamObject.CriteriaRetrieve(typeof(PNWKTBMEntity));
			objCriteriaRetrieve.Top = objEventArgs.Top;
			objCondition = objCriteriaRetrieve.NewCondition();

			// The sort direction comes from the user setting, passed along with "YES", and it
			// drives the order of every action below.
			bool lbAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
			switch (objEventArgs.UDEF_CODE) {
				case "FIRST":
					objCriteriaRetrieve.OrderBy("PN_WKT_CODE", lbAsc);
					break;
				case "LAST":
					// LAST reverses the normal order, so the first row returned is the last one in
					// normal order.
					objCriteriaRetrieve.OrderBy("PN_WKT_CODE", !lbAsc);
					break;
				case "NEXT":
					// NEXT anchors on P_DATA when it is set and on the current code otherwise, and
					// uses a strict comparison so the current row is excluded. For example,
					// ascending with current code "B002" gives PN_WKT_CODE > "B002", and ordering
					// ascending puts the row right after it first.
					if (_Entity.P_DATA == "") {
						if (lbAsc) objCondition.GreaterThan("PN_WKT_CODE",_Entity.PN_WKT_CODE);
						else objCondition.LessThan("PN_WKT_CODE",_Entity.PN_WKT_CODE);
					} else {
						if (lbAsc) objCondition.GreaterThan("PN_WKT_CODE", _Entity.P_DATA);
						else objCondition.LessThan("PN_WKT_CODE", _Entity.P_DATA);
					}
					objCriteriaRetrieve.OrderBy("PN_WKT_CODE", lbAsc);
					break;
				case "PREV":
					// PREV always sorts opposite to the normal direction, so the nearest previous
					// row comes first: ascending with "B002" gives < "B002", sorted descending.
					if (lbAsc) {
						objCondition.LessThan("PN_WKT_CODE",_Entity.PN_WKT_CODE);
						objCriteriaRetrieve.OrderBy("PN_WKT_CODE", !lbAsc);
					} else {
						objCondition.GreaterThan("PN_WKT_CODE",_Entity.PN_WKT_CODE);
						objCriteriaRetrieve.OrderBy("PN_WKT_CODE", !lbAsc);
					}
					break;
				// CANCEL adds no filter; when nothing is found it is handled in the empty-result
				// branch below.
				case "CANCEL":
					objCriteriaRetrieve.OrderBy("PN_WKT_CODE", lbAsc);
					break;
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
					// LOOKUP_COLUMN_NAME is a semicolon-separated list of column names, and every
					// listed column is matched against the same LOOKUP_DATA value.
					string lsColumnNames = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string lsLookupData = objEventArgs.Data["LOOKUP_DATA"];
					
					// The appended ";" makes Split always produce a final empty item; for example
					// "PN_WKT_CODE;PN_T_CODE" becomes three items, the last one "".
					lsColumnNames += ";";
					string[] lsColumnName = lsColumnNames.Split(';');
					
					for (int ii=0; ii<lsColumnName.Length; ii++) {
						string lsColumn = lsColumnName[ii];
						// Non-empty names that are not public properties of PNWKTBMEntity are
						// skipped, which keeps unknown text out of the condition.
						if (lsColumn != "" && !IsEntityColumn(lsColumn)) {
							continue;
						}
						// When Data holds more than one entry, each column gets its own
						// sub-condition under objCondition; otherwise the expression goes straight
						// onto objCondition.
						if (objEventArgs.Data.Count > 1) {
							Logistic.Condition objSubCondition = objCondition.NewCondition();
							objSubCondition.Expression(lsColumn, lsLookupData);
						} else {
							objCondition.Expression(lsColumn, lsLookupData);
						}
					}
					objCriteriaRetrieve.OrderBy("PN_WKT_CODE", lbAsc);
					break;
				case "ACTIVETAB":
					// ACTIVETAB and the default case filter on the exact code only when one is
					// given; an empty code matches all rows, and the sort decides which one comes
					// first.
					if (_Entity.PN_WKT_CODE != "") objCondition.Equals("PN_WKT_CODE", _Entity.PN_WKT_CODE);
					objCriteriaRetrieve.OrderBy("PN_WKT_CODE", lbAsc);

					break;
				default:
					if (_Entity.PN_WKT_CODE != "") objCondition.Equals("PN_WKT_CODE", _Entity.PN_WKT_CODE);
					objCriteriaRetrieve.OrderBy("PN_WKT_CODE", lbAsc);
					
					break;
			} // switch
			
			// Permission rules are added to the main condition after the action's own filter and
			// before the optional PN_WCZ_CODE filter.
			_DataPermission.AccessCondition(objCondition);

			// A non-empty PN_WCZ_CODE on the incoming entity narrows every action to that value.
			if (Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_WCZ_CODE) == false) {
				objCondition.Equals("PN_WCZ_CODE",  _Entity.PN_WCZ_CODE);
			}

			List<PNWKTBMEntity> objEntitys = base.Trans.RetrieveEntitys<PNWKTBMEntity>(objCriteriaRetrieve);

			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntitys.Count);
			// Empty results map by action: NEXT gives DataEOF, PREV gives DataBOF, FIRST and LAST
			// give DataBlank. LOOKUP and ACTIVETAB leave the entity as it is, and among the
			// remaining actions only CANCEL marks it Verified.
			if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT") {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataEOF", "DataEOF"));
				return _Entity;
			} else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV") {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataBOF", "DataBOF"));
				return _Entity;
			} else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST")) {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataBlank", "DataBlank"));
				return _Entity;
			} else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP") {
				
			} else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB") {
				
			} else if (objEntitys.Count == 0) {
				if (objEventArgs.UDEF_CODE == "CANCEL") {
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			} else {
				// Only the first row is used; the query may return up to Top rows.
				PNWKTBMEntity objEntity = objEntitys[0];

				Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;

				#region "欄位檢核"
				// Copies the stored fields and audit columns into the entity, with the dates
				// turned into strings through _Convert.
				_Entity.PN_NET_CODE = objEntity.PN_NET_CODE;
				_Entity.PN_WCZ_CODE = objEntity.PN_WCZ_CODE;
				_Entity.PN_WKT_CODE = objEntity.PN_WKT_CODE;
				_Entity.PN_T_CODE = objEntity.PN_T_CODE;
				_Entity.PN_WKT_CONTEXT = objEntity.PN_WKT_CONTEXT;
				_Entity.PN_ENABLED_DATE = objEntity.PN_ENABLED_DATE;
				_Entity.PN_FINISHED_DATE = objEntity.PN_FINISHED_DATE;
				_Entity.PN_CANCELLED_DATE = objEntity.PN_CANCELLED_DATE;
				_Entity.PN_DEADLINE_DATE = objEntity.PN_DEADLINE_DATE;
				_Entity.PN_APPV_CODE = objEntity.PN_APPV_CODE;
				_Entity.PN_WKT_STATUS = objEntity.PN_WKT_STATUS;
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
				_Entity.UZADD_USER = objEntity.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
				_Entity.UZCHG_USER = objEntity.ZCHG_USER;
				_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
				#endregion

				#region "顯示名稱"
				ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_NET_CODE=" + _Entity.PN_NET_CODE);
				// objCondition is reassigned here, so the navigation condition built above is no
				// longer referenced once the main row has been read.
				if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_NET_CODE)) {
					objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNNCDTMEntity));
					objRetrieveEntity.Top = 1;
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
					_DataPermission.TABLE_NAME = "PNNCDTM";
					_DataPermission.AccessCondition(objCondition);
					objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "PNNCDTM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0) {
						PNNCDTMEntity _DataEntity = (PNNCDTMEntity)objEntityContainer[0];
						if (_DataEntity.Verified) {
							_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
							_Entity.PN_NET_NAME01 = _DataEntity.PN_NET_NAME01;
						} else {
						}
					} else {
					}
				}
				ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_T_CODE=" + _Entity.PN_T_CODE);
				if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_T_CODE)) {
					objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNTCDTMEntity));
					objRetrieveEntity.Top = 1;
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
					objCondition.Equals("PN_T_CODE", _Entity.PN_T_CODE);
					_DataPermission.TABLE_NAME = "PNTCDTM";
					_DataPermission.AccessCondition(objCondition);
					objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "PNTCDTM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0) {
						PNTCDTMEntity _DataEntity = (PNTCDTMEntity)objEntityContainer[0];
						if (_DataEntity.Verified) {
							_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
							_Entity.PN_T_CODE = _DataEntity.PN_T_CODE;
							_Entity.PN_T_NAME01 = _DataEntity.PN_T_NAME01;
						} else {
						}
					} else {
					}
				}
				#endregion
	
				// Set only when a row was found and copied, so Verified here means the entity
				// reflects a stored record.
				_Entity.DATA_STATUS_CODE = "Verified";
			}
		    return _Entity;
		} // Retrieve
		/// <summary>
		/// Adds a new PNWKTBM row. The steps run in order: rights check, Verify, duplicate-key
		/// check, audit stamping, security codes, save, and then the name lookups. Any failure
		/// before the save returns early with an exception and writes nothing.
		/// </summary>
		public UID02212KE AddNew(UID02212KE _Entity) {
			if (!_DocsPermission.AccessRight("UID02212K", base.ZZLOGON_ID, "ADDNEW")) {
				_Entity.Exceptions.Add(new Logistic.LogisticException("UID02212K", "NotAddnewRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "ADDNEW";
			// Verify also trims PN_WKT_CODE, so the duplicate check and the insert below use the
			// trimmed code.
			_Entity = Verify(_Entity);
	    	if (_Entity.Exceptions.Count > 0) {
	    		return _Entity;
			}

			PNWKTBMEntity objEntity = new PNWKTBMEntity();

			ZZHDKeyLib objHDKeyLib = new ZZHDKeyLib();
			objHDKeyLib.Trans = base.Trans;

			objEntity.PN_WKT_CODE = _Entity.PN_WKT_CODE;
			// The entity is loaded by its key field; Verified true means a row with this code
			// already exists, which is reported as DataExist.
			base.Trans.RetrieveEntity(objEntity);
			if (objEntity.Verified) {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataExist", _Entity.PN_WKT_CODE));
	    		return _Entity;
			}

			objEntity.ZADD_DATE = System.DateTime.Now;
			objEntity.ZADD_USER = base.ZZLOGON_ID;

			// TABLE_NAME is set back to PNWKTBM because Verify switched it to the lookup tables.
			// Without this, the security codes below would come from the wrong table's rights.
			_DataPermission.TABLE_NAME = "PNWKTBM";
			_DataPermission.DataAccessRight();

			objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			// The six security codes and the right level come from the current user's access
			// rights for PNWKTBM and are stored with the row.
			objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

			// The echoed audit fields are taken from objEntity, which has no change date or user
			// set on this path.
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
			_Entity.UZADD_USER = objEntity.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = objEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;

			objEntity.PN_NET_CODE = _Entity.PN_NET_CODE;
			objEntity.PN_WCZ_CODE = _Entity.PN_WCZ_CODE;
			objEntity.PN_WKT_CODE = _Entity.PN_WKT_CODE;
			objEntity.PN_T_CODE = _Entity.PN_T_CODE;
			objEntity.PN_WKT_CONTEXT = _Entity.PN_WKT_CONTEXT;
			objEntity.PN_ENABLED_DATE = _Entity.PN_ENABLED_DATE;
			objEntity.PN_FINISHED_DATE = _Entity.PN_FINISHED_DATE;
			objEntity.PN_CANCELLED_DATE = _Entity.PN_CANCELLED_DATE;
			objEntity.PN_DEADLINE_DATE = _Entity.PN_DEADLINE_DATE;
			objEntity.PN_APPV_CODE = _Entity.PN_APPV_CODE;
			objEntity.PN_WKT_STATUS = _Entity.PN_WKT_STATUS;
			// The row is saved before the name lookups, so a failing lookup cannot stop the
			// insert; lookups only fill in display names.
			base.Trans.SaveChanges(objEntity);

			#region "顯示名稱"
			ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_NET_CODE=" + _Entity.PN_NET_CODE);
			if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_NET_CODE)) {
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNNCDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
				_DataPermission.TABLE_NAME = "PNNCDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PNNCDTM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0) {
					PNNCDTMEntity _DataEntity = (PNNCDTMEntity)objEntityContainer[0];
					if (_DataEntity.Verified) {
						_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
						_Entity.PN_NET_NAME01 = _DataEntity.PN_NET_NAME01;
					} else {
					}
				} else {
				}
			}
			ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_T_CODE=" + _Entity.PN_T_CODE);
			if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_T_CODE)) {
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNTCDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
				objCondition.Equals("PN_T_CODE", _Entity.PN_T_CODE);
				_DataPermission.TABLE_NAME = "PNTCDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PNTCDTM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0) {
					PNTCDTMEntity _DataEntity = (PNTCDTMEntity)objEntityContainer[0];
					if (_DataEntity.Verified) {
						_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
						_Entity.PN_T_CODE = _DataEntity.PN_T_CODE;
						_Entity.PN_T_NAME01 = _DataEntity.PN_T_NAME01;
					} else {
					}
				} else {
				}
			}
			#endregion

			// Verified marks that the entity now matches a stored row.
			_Entity.DATA_STATUS_CODE = "Verified";
			return _Entity;
		} // AddNew

		/// <summary>
		/// Updates the row with the entity's PN_WKT_CODE. A rights failure returns at once. An
		/// empty code adds DataMiss, but Verify still runs before the Exceptions count stops the
		/// update.
		/// </summary>
		public UID02212KE Update(UID02212KE _Entity) {
			if (!_DocsPermission.AccessRight("UID02212K", base.ZZLOGON_ID, "UPDATE")) {
				_Entity.Exceptions.Add(new Logistic.LogisticException("UID02212K", "NotUpdateRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "UPDATE";
			if (_Entity.PN_WKT_CODE == "") {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataMiss", ""));
			}

			_Entity = Verify(_Entity);
	    	if (_Entity.Exceptions.Count > 0) {
	    		return _Entity;
			}

			// The row is selected by code with the update permission rules added, so a row the
			// user may not change is not found and is reported as DataNotFd.
			objRetrieveEntity = new Logistic.CriteriaRetrieve(typeof(PNWKTBMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("PN_WKT_CODE", _Entity.PN_WKT_CODE);

			_DataPermission.UpdateCondition(objCondition);

			Logistic.EntityObject objEntityObject = base.Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntityObject != null) {
				PNWKTBMEntity objEntity = (PNWKTBMEntity)objEntityObject;
				if (objEntity.Verified) {
					// Only the change stamp is set here; the add date, add user and security codes
					// keep their stored values.
					objEntity.ZCHG_DATE = System.DateTime.Now;
					objEntity.ZCHG_USER = base.ZZLOGON_ID;

					objEntity.PN_NET_CODE = _Entity.PN_NET_CODE;
					objEntity.PN_WCZ_CODE = _Entity.PN_WCZ_CODE;
					objEntity.PN_WKT_CODE = _Entity.PN_WKT_CODE;
					objEntity.PN_T_CODE = _Entity.PN_T_CODE;
					objEntity.PN_WKT_CONTEXT = _Entity.PN_WKT_CONTEXT;
					objEntity.PN_ENABLED_DATE = _Entity.PN_ENABLED_DATE;
					objEntity.PN_FINISHED_DATE = _Entity.PN_FINISHED_DATE;
					objEntity.PN_CANCELLED_DATE = _Entity.PN_CANCELLED_DATE;
					objEntity.PN_DEADLINE_DATE = _Entity.PN_DEADLINE_DATE;
					objEntity.PN_APPV_CODE = _Entity.PN_APPV_CODE;
					objEntity.PN_WKT_STATUS = _Entity.PN_WKT_STATUS;
					// Saved before the name lookups; the audit fields are echoed after them, from
					// the saved object.
					base.Trans.SaveChanges(objEntity);

					#region "顯示名稱"
					ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_NET_CODE=" + _Entity.PN_NET_CODE);
					if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_NET_CODE)) {
						objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNNCDTMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
						_DataPermission.TABLE_NAME = "PNNCDTM";
						_DataPermission.AccessCondition(objCondition);
						objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "PNNCDTM" + objEntityContainer.Count);
						if (objEntityContainer.Count > 0) {
							PNNCDTMEntity _DataEntity = (PNNCDTMEntity)objEntityContainer[0];
							if (_DataEntity.Verified) {
								_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
								_Entity.PN_NET_NAME01 = _DataEntity.PN_NET_NAME01;
							} else {
							}
						} else {
						}
					}
					ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_T_CODE=" + _Entity.PN_T_CODE);
					if (!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_T_CODE)) {
						objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PNTCDTMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
						objCondition.Equals("PN_T_CODE", _Entity.PN_T_CODE);
						_DataPermission.TABLE_NAME = "PNTCDTM";
						_DataPermission.AccessCondition(objCondition);
						objEntityContainer = base.Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "PNTCDTM" + objEntityContainer.Count);
						if (objEntityContainer.Count > 0) {
							PNTCDTMEntity _DataEntity = (PNTCDTMEntity)objEntityContainer[0];
							if (_DataEntity.Verified) {
								_Entity.PN_NET_CODE = _DataEntity.PN_NET_CODE;
								_Entity.PN_T_CODE = _DataEntity.PN_T_CODE;
								_Entity.PN_T_NAME01 = _DataEntity.PN_T_NAME01;
							} else {
							}
						} else {
						}
					}
					#endregion

					// Echoes the stored audit and security values, including the change stamp just
					// set, so the caller sees what was saved.
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
					_Entity.UZADD_USER = objEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = objEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;

					_Entity.DATA_STATUS_CODE = "Verified";
				} else {
					// Both an unverified object and a null result give DataNotFd, with an empty
					// value.
					_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataNotFd", ""));
				}
			} else {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataNotFd", ""));
			}
		    return _Entity;
		} // Update

		/// <summary>
		/// Deletes the row with the given code. It does not run Verify: it needs only delete rights
		/// and a non-empty code, and the row must be visible under the delete permission rules.
		/// </summary>
		public UID02212KE Delete(UID02212KE _Entity) {
			if (!_DocsPermission.AccessRight("UID02212K", base.ZZLOGON_ID, "DELETE")) {
				_Entity.Exceptions.Add(new Logistic.LogisticException("UID02212K", "NotDeleteRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "DELETE";
			// The code is compared without trimming here, unlike the Verify-based paths.
			if (_Entity.PN_WKT_CODE == "") {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataMiss", ""));
				return _Entity;
			}

			objRetrieveEntity = new Logistic.CriteriaRetrieve(typeof(PNWKTBMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("PN_WKT_CODE", _Entity.PN_WKT_CODE);

			// Adds the delete permission rules to the same condition, so a row outside the user's
			// rights reads as not found.
			_DataPermission.DeleteCondition(objCondition);

			Logistic.EntityObject objEntityObject = base.Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntityObject != null) {
				if (objEntityObject.Verified) {
					// Deleting only requires the loaded object to be Verified; no related rows are
					// checked first.
					base.Trans.DeleteEntity(objEntityObject);
				} else {
					_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataNotFd", ""));
					return _Entity;
				}
			} else {
				_Entity.Exceptions.Add(new Logistic.LogisticException("PN_WKT_CODE", "DataNotFd", ""));
			}
		    return _Entity;
		} // Delete

		/// <summary>
		/// Hook for custom actions; it returns the entity unchanged and does not check any rights.
		/// </summary>
		public UID02212KE UserDefine(XEventArgs objEventArgs, UID02212KE _Entity) {
		    return _Entity;
		} // UserDefine

		/// <summary>
		/// Matches a trimmed name against the public instance properties of PNWKTBMEntity, ignoring
		/// case; for example " pn_wkt_code " matches PN_WKT_CODE. An empty name matches no
		/// property.
		/// </summary>
		private static bool IsEntityColumn(string lsColumn) {
			return typeof(PNWKTBMEntity).GetProperty(lsColumn.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null;
		}
		#endregion
		
	}
} // namespace
