/*
 * Handles one request against a PNWKTBM work-package record, passing data between a view object
 * (_UID02212KV) and a middle object (_UID02212KM). OnInit loads the view and copies DbName, the
 * event arguments and the view status into the base class; Process opens a writeable StreamContext
 * on that DbName, hands it to _UID02212KM, calls Initialize and then base.Process. Each On*
 * handler passes the view's entity to one _UID02212KM method and checks the Exceptions list on the
 * returned entity. Write handlers commit only when that list is empty, and every handler copies
 * the list back to the view. An exception thrown during Process is added to the view's exceptions
 * and rolls the transaction back, and the transaction is always closed. Render reads the view's
 * values back before drawing.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// 程式名稱: UID02212KUI管理工站審核(User-Interface)
	/// 程式說明: WKAPPVade
	/// 程式記錄: Create @ 2008/06/19 下午 06:12:45
	/// </summary>
	public class UID02212KUI : BaseAction
	{
		/// <summary>
		/// 檔案名稱常數
		/// </summary>
		private const string ZFILE_NAME    = "UID02212KUI";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// One instance is shared by OnRetrieve and OnUserDef, so any field set on it, such as
		/// UDEF_CODE, stays set for later calls on the same object.
		/// </summary>
		private XEventArgs _XEventArgs                    = new XEventArgs();
		private UID02212KM _UID02212KM                    = new UID02212KM();
		private WebLookup objWebLookup                  = new WebLookup();
		private WebOption objWebOption                  = new WebOption();
		private WebCellsPanel oWebWxfPanel              = new WebCellsPanel();
		private ZZCaptions    _Captions                 = new ZZCaptions();
		private UID02212KV _UID02212KV                    = new UID02212KV();

		public UID02212KUI(){}

		/// <summary>
		/// Sets the search inputs by cDefined_Code, then always sets the work-station code and
		/// calls Retrieves; the result replaces the view's entity only if its DATA_STATUS_CODE is
		/// "Verified", while its Exceptions are copied either way.
		/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			UID02212KE  oEntity   = _UID02212KV.Entity;

			if (cDefined_Code == "LOOKUP")
			{
				// There are three lookup cases: an empty option searches column PN_WKT_CODE,
				// "ZZLOOKUP_ANY_COLUMN" searches a fixed list of PNWKTBM columns, and any other
				// option is used as the column name; each case saves lookup and column under panel
				// "UID02212K" so ACTIVETAB can restore them.
				if ( _UID02212KV.ZZWebOption !="")
				{
					if ( _UID02212KV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"]        = _UID02212KV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02212KV.ZZWebOption;
						_UID02212KV.ZZPanels["UID02212K","lookup"]  = _UID02212KV.ZZLookup;
						_UID02212KV.ZZPanels["UID02212K","column"]  = _UID02212KV.ZZWebOption;
					}
					else
					{
						// Each column is added with a leading ';', so the text begins
						// ";PNWKTBM.PN_NET_CODE;PNWKTBM.PN_WCZ_CODE..." and lists seven columns.
						string cColumnNames = "";
						cColumnNames += ";PNWKTBM.PN_NET_CODE";
						cColumnNames += ";PNWKTBM.PN_WCZ_CODE";
						cColumnNames += ";PNWKTBM.PN_WKT_CODE";
						cColumnNames += ";PNWKTBM.PN_T_CODE";
						cColumnNames += ";PNWKTBM.PN_WKT_CONTEXT";
						cColumnNames += ";PNWKTBM.PN_APPV_CODE";
						cColumnNames += ";PNWKTBM.PN_WKT_STATUS";

						_XEventArgs.Data["LOOKUP_DATA"]        = _UID02212KV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumnNames;
						_UID02212KV.ZZPanels["UID02212K","lookup"]  = _UID02212KV.ZZLookup;
						// The marker is saved, not the expanded list, so ACTIVETAB restores
						// ZZWebOption as "ZZLOOKUP_ANY_COLUMN" and the next LOOKUP builds the list
						// again.
						_UID02212KV.ZZPanels["UID02212K","column"]  = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else
				{
					_XEventArgs.Data["LOOKUP_DATA"]        = _UID02212KV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "PN_WKT_CODE";
					_UID02212KV.ZZPanels["UID02212K","lookup"]  = _UID02212KV.ZZLookup;
					// In this branch ZZWebOption is empty, so the saved column is empty too, even
					// though the search itself used PN_WKT_CODE.
					_UID02212KV.ZZPanels["UID02212K","column"]  = _UID02212KV.ZZWebOption;
				}
			}
			else if ( cDefined_Code == "PICKUP")
			{
				// ZZEventOpts is read as pairs separated by '|', each split on '=' with Base64
				// decoding turned on; only the PN_WKT_CODE key is used.
				Spliter loSpliter   = new Spliter(_UID02212KV.ZZEventOpts);
                loSpliter.Separator = '|';
                loSpliter.Separatorb = '=';
                loSpliter.DecodeBase64 = true;
				loSpliter.Split();
				
				oEntity.PN_WKT_CODE = loSpliter["PN_WKT_CODE"];
			}
			else if ( cDefined_Code == "ACTIVETAB")
			{
					// Restores the lookup text, column, stage and view status that earlier calls
					// saved under panel "UID02212K".
					_UID02212KV.ZZLookup     = _UID02212KV.ZZPanels["UID02212K","lookup"];
					_UID02212KV.ZZWebOption  = _UID02212KV.ZZPanels["UID02212K","column"];
					_UID02212KV.ZZEventStage = _UID02212KV.ZZPanels["UID02212K","stage"];
					oWebWxfPanel.VIEW_STATUS = _UID02212KV.ZZPanels.getVContexts("UID02212K","view_status");

					oEntity.PN_WCZ_CODE  = _UID02212KV.ZZPanels["UID02212J","XPN_WCZ_CODE"];
			}
			//传入作业站工作包。
			oEntity.PN_WCZ_CODE  = _UID02212KV.ZZPanels["UID02212J","XPN_WCZ_CODE"];

			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE1 ");
			//*****************
			//* 3. 呼叫方法   *
			//*****************
			UID02212KE oUID02212KE    = _UID02212KM.Retrieves(_XEventArgs,oEntity);

			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + oUID02212KE.DATA_STATUS_CODE);
			foreach (LogisticException objLException in oUID02212KE.Exceptions){
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + objLException.Name + " - " + objLException.Logistic + " - " + objLException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + oUID02212KE.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME,oUID02212KE.PN_WKT_CODE);  //GET

			// The LOOKUP branch and the other branch apply the same rule: the view takes the
			// entity and the event status and stage only when the status is "Verified".
			if (cDefined_Code == "LOOKUP")
			{
				if(oUID02212KE.DATA_STATUS_CODE =="Verified")
				{
					_UID02212KV.Entity             = oUID02212KE;
					_UID02212KV.ZZVIEW_STATUS_CODE = _UID02212KV.ZZEventStatus;
					_UID02212KV.ZZVIEW_STAGEU_CODE = _UID02212KV.ZZEventStage;
				}
			}
			else
			{
				if(oUID02212KE.DATA_STATUS_CODE =="Verified")
				{
					_UID02212KV.Entity             = oUID02212KE;
					_UID02212KV.ZZVIEW_STATUS_CODE = _UID02212KV.ZZEventStatus;
					_UID02212KV.ZZVIEW_STAGEU_CODE = _UID02212KV.ZZEventStage;
				}
			}
			// The view's exceptions are replaced even when retrieval failed, so the view shows
			// only the errors from this call.
			_UID02212KV.Exceptions         = oUID02212KE.Exceptions;
		}

		public override void OnDefault()
		{
			UID02212KE oUID02212KE = _UID02212KM.Default(_UID02212KV.Entity);
			// The commit and the view update happen only when the returned list is empty;
			// otherwise the view keeps its old entity and nothing is committed here.
			if (oUID02212KE.Exceptions.Count == 0 )
			{
				//Commit
				Trans.Commit();
				_UID02212KV.Entity             = oUID02212KE;
 				_UID02212KV.ZZVIEW_STATUS_CODE = _UID02212KV.ZZEventStatus;
				_UID02212KV.ZZVIEW_STAGEU_CODE = _UID02212KV.ZZEventStage;
			}
			_UID02212KV.Exceptions = oUID02212KE.Exceptions;
		}

		///<summary>
		///updates
		///</summary>
		public override void OnUpdate()
		{
			//*****************
			//* 3. 呼叫方法   *
			//*****************
			UID02212KE oUID02212KE = _UID02212KM.Update(_UID02212KV.Entity);

			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + oUID02212KE.DATA_STATUS_CODE);
			foreach (LogisticException objLException in oUID02212KE.Exceptions){
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + objLException.Name + " - " + objLException.Logistic + " - " + objLException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + oUID02212KE.Exceptions.Count);

			// Success is judged only by an empty exception list; DATA_STATUS_CODE is logged above
			// but never checked.
			if(oUID02212KE.Exceptions.Count == 0 )
			{
				//Commit
				Trans.Commit();
				_UID02212KV.Entity             = oUID02212KE;
 				_UID02212KV.ZZVIEW_STATUS_CODE = _UID02212KV.ZZEventStatus;
				_UID02212KV.ZZVIEW_STAGEU_CODE = _UID02212KV.ZZEventStage;
			}
			_UID02212KV.Exceptions             = oUID02212KE.Exceptions;
		}

		public override void OnAddNew()
		{
			//*****************
			//* 3. 呼叫方法   *
			//*****************
			UID02212KE oUID02212KE = _UID02212KM.AddNew(_UID02212KV.Entity);

			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + oUID02212KE.DATA_STATUS_CODE);
			foreach (LogisticException objLException in oUID02212KE.Exceptions){
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + objLException.Name + " - " + objLException.Logistic + " - " + objLException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + oUID02212KE.Exceptions.Count);

			if(oUID02212KE.Exceptions.Count == 0 )
			{
				//Commit
				Trans.Commit();
				_UID02212KV.Entity             = oUID02212KE;
 				_UID02212KV.ZZVIEW_STATUS_CODE = _UID02212KV.ZZEventStatus;
				_UID02212KV.ZZVIEW_STAGEU_CODE = _UID02212KV.ZZEventStage;
			}
			_UID02212KV.Exceptions             = oUID02212KE.Exceptions;
		}

		public override void OnDelete()
		{
			UID02212KE oUID02212KE = _UID02212KM.Delete(_UID02212KV.Entity);
			if (oUID02212KE.Exceptions.Count == 0 )
			{
				//Commit
				Trans.Commit();
				// "NEXT" matches none of the OnRetrieve branches, so the reload sets only the
				// work-station code from panel "UID02212J"; OnRetrieve also writes the view's
				// exceptions, which are then replaced with the delete's list.
				OnRetrieve("NEXT");
				_UID02212KV.ZZVIEW_STATUS_CODE = _UID02212KV.ZZEventStatus;
				_UID02212KV.ZZVIEW_STAGEU_CODE = _UID02212KV.ZZEventStage;
			}
			_UID02212KV.Exceptions         = oUID02212KE.Exceptions;
		}

		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			// The event arguments carry the action, the defined code, the current view status and
			// the fixed sender "UID02212K"; unlike the write handlers, no commit is issued here
			// even on success.
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events    = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02212KV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender      = "UID02212K";
			UID02212KE oUID02212KE      = _UID02212KM.UserDefine(_XEventArgs,_UID02212KV.Entity);
			if ( oUID02212KE.Exceptions.Count == 0 )
			{
				_UID02212KV.Entity             = oUID02212KE;
				_UID02212KV.ZZVIEW_STATUS_CODE = _UID02212KV.ZZEventStatus;
				_UID02212KV.ZZVIEW_STAGEU_CODE = _UID02212KV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME,cAction_Code + "," + cDefined_Code);
			}
 			_UID02212KV.Exceptions  = oUID02212KE.Exceptions;
		}
		///<summary>
		///執行交易方法
		///</summary>
		public override void Process()
		{
			try
			{
				// The order matters here: the transaction must exist and be writeable before it is
				// passed to _UID02212KM, and Initialize runs before base.Process.
				Trans                = new StreamContext(DbName);
 				Trans.Writeable      = true;
				_UID02212KM.Trans = Trans;  //將 Transaction物件, 由 UserInterface (_UID02212KUI) 轉予 Middle (_UID02212KM) 使用
				_UID02212KM.ZZLiveBlock = _UID02212KV.ZZLiveBlock;
				_UID02212KM.Initialize();
				base.Process();
				ZZTrace.Debug(ZFILE_NAME,"Process");
			}
			catch(Dot.StreamObject.LogisticException CException)
			{
				// A LogisticException is added to the view as it is, while any other exception is
				// wrapped in a new one with sender "UID02212K" and its message.
				_UID02212KV.Exceptions.Add(CException);
				ZZTrace.Error(ZFILE_NAME,CException);
				try{
					// A failed rollback is logged and not thrown again, so the original error
					// stays recorded in the view.
					Trans.RollBack();
				}catch(Exception iException1){
					ZZTrace.Error(ZFILE_NAME,iException1);
				}
			}
			//系統 異常
			catch(Exception iException)
			{
				_UID02212KV.Exceptions.Add(new Dot.StreamObject.LogisticException("UID02212K", iException.Message, ""));
				ZZTrace.Error(ZFILE_NAME,iException);
				try{
					Trans.RollBack();
				}catch(Exception){}
			}
			finally
			{
				// Close runs on success and on failure alike, after any commit made by a handler
				// or any rollback made above.
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME,"Finally");
			}
		}
		
		public override void OnInit(HttpContext objHttpContext)
		{
			// The view must be initialised first, because DbName, the event arguments, the view
			// status and the logon id are all read from it.
			_UID02212KV.OnInit(objHttpContext);
			DbName             = _UID02212KV.DbName;
			ZZEventArgs        = _UID02212KV.ZZEventArgs;
			ZZVIEW_STATUS_CODE = _UID02212KV.ZZVIEW_STATUS_CODE;
			//功能帳號
 			_UID02212KM.ZZLOGON_ID = _UID02212KV.ZZLOGON_ID;
			_UID02212KV.setValue();
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			// getValue runs before Render, so the view's values are read back before the page
			// output is written.
			_UID02212KV.getValue();
			_UID02212KV.Render(objTextWriter);
		}
	}
}
