/*
 * Builds and serves one data-entry web page for PNWKTBM records: a form of fixed fields, fields
 * defined at run time, a lookup box and a paged grid inside one window. OnInit must run first,
 * because it reads the request's status store, creates the shared StreamContext and passes it to
 * the window, form, lookup, toolbars and grid, and registers every control. setValue copies
 * control text into the UID02212KE entity, and getValue copies the entity back into the controls
 * and the panel store. Render then builds the toolbar, filters the grid by the panel store and by
 * any lookup text, and writes the window.
 */
using System;
using Ixlelin.Framework;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
    public class UID02212KV
    {
        /// <summary>
        /// Tag passed to ZZTrace so that this class's trace lines can be told apart.
        /// </summary>
        private const string ZFILE_NAME = "UID02212KV";
        /// <summary>
        /// Edition code handed to the grid panel in OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Form that receives every field control. It is created in OnInit and added to the window
        /// there.
        /// </summary>
        private XForm oXForm;
        /// <summary>
        /// Database context created in OnInit from DbName and shared by the converter, captions,
        /// permissions, window, lookup, toolbars and grid.
        /// </summary>
        private StreamContext Trans;
        /// <summary>
        /// Panel value store. OnInit replaces this instance with the panels that dbTab creates, and
        /// getValue and Render read and write keyed values in it.
        /// </summary>
        private WebPanels objWebPanels = new WebPanels();
        private XEventArgs objXEventArgs = new XEventArgs();
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Request status store. OnInit reads the event and view keys from it, setValue checks its
        /// IsPostBack key, and Render writes the view status and stage back into it.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();
        /// <summary>
        /// Lookup box whose Text, together with _WebOption.Text, decides in Render whether the grid
        /// gets a search clause.
        /// </summary>
        private WebLookup _WebLookup = new WebLookup();
        /// <summary>
        /// Field selector for the lookup. OnInit fills it with an optional any-column entry and
        /// seven PNWKTBM fields.
        /// </summary>
        private WebOption _WebOption = new WebOption();
        private Window oWindow = new Window();
        private WebBTNS objWebBTNS = new WebBTNS();
        /// <summary>
        /// Grid panel bound to query QID02212K. OnInit configures it and Render filters and
        /// processes it.
        /// </summary>
        private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
        /// <summary>
        /// Captions for security codes, rights, stage and add/change audit data. OnInit registers
        /// them only when the user has the SECURITY_CODE access right, and getValue fills their
        /// text from the entity.
        /// </summary>
        private WebCaption objPNWKTBM_USECURITY_CODE1 = new WebCaption();
        private WebCaption objPNWKTBM_USECURITY_CODE2 = new WebCaption();
        private WebCaption objPNWKTBM_USECURITY_CODE3 = new WebCaption();
        private WebCaption objPNWKTBM_USECURITY_CODE4 = new WebCaption();
        private WebCaption objPNWKTBM_USECURITY_CODE5 = new WebCaption();
        private WebCaption objPNWKTBM_USECURITY_CODE6 = new WebCaption();
        private WebCaption objPNWKTBM_UZADD_DATE = new WebCaption();
        private WebCaption objPNWKTBM_UZADD_USER = new WebCaption();
        private WebCaption objPNWKTBM_UZCHG_DATE = new WebCaption();
        private WebCaption objPNWKTBM_UZCHG_USER = new WebCaption();
        private WebCaption objPNWKTBM_USECURITY_RIGHT = new WebCaption();
        private WebCaption objPNWKTBM_USTAGE_CODE = new WebCaption();
        /// <summary>
        /// Hidden box placed on the form with status HIDDEN.
        /// </summary>
        private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
        private WebCaption objPNWKTBM_XUID_CODE = new WebCaption();
        /// <summary>
        /// Collects each control built from a custom-field definition in OnInit.
        /// </summary>
        private System.Collections.Generic.List<AComponent> _ZZCDFControls = new System.Collections.Generic.List<AComponent>();
        /// <summary>
        /// Handed to the window in Render just before it draws.
        /// </summary>
        public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();



        private string _ATVT_CODE = "";
        /// <summary>
        /// Screen code used as the key for captions, permissions, toolbars and the panel store.
        /// OnInit sets it again to the same value.
        /// </summary>
        private string UID_CODE = "UID02212K";
        private string _DbName = "";
        /// <summary>
        /// Initial value "NONE" is what the DATA_STATUS_CODE property returns until it is set. The
        /// toolbars in Render take their status from the entity instead.
        /// </summary>
        private string _DATA_STATUS_CODE = "NONE";
        private string _LOGON_LANG = "";
        private string _ZZLiveBlock = "";
        private string _ZZEventOpts = "";
        private string _ZZVIEW_STATUS_CODE = "";
        private string _ZZVIEW_STAGEU_CODE = "";
        private string _ZZEventStatus = "";
        private string _ZZEventStage = "";
        private string _ZZEventArgs = "";
        private string _ZZLOGON_ID = "";

        /// <summary>
        /// Text and date converter. OnInit gives it the live block and the shared context before
        /// the controls are loaded.
        /// </summary>
        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// Entity that holds the current record. setValue fills it from the controls, getValue
        /// pushes it back, and Render reads its DATA_STATUS_CODE and PK_DATA.
        /// </summary>
        private UID02212KE _UID02212KEntity = new UID02212KE();
        /// <summary>
        /// Editable fields of the form. OnInit gives each control its name, length, caption and
        /// layout.
        /// </summary>
        private WebTextBox objPNWKTBM_PN_NET_CODE = new WebTextBox();
        /// <summary>
        /// Pop-up browsers tied to the NET and T code boxes. OnInit gives each one a UGET code and
        /// an active field.
        /// </summary>
        private WebBrowser objPNWKTBM_PN_NET_CODEBrw = new WebBrowser();
        private WebTextBox objVARIABLE_PN_NET_NAME01 = new WebTextBox();
        private WebTextBox objPNWKTBM_PN_WCZ_CODE = new WebTextBox();
        private WebTextBox objPNWKTBM_PN_WKT_CODE = new WebTextBox();
        private WebTextBox objPNWKTBM_PN_T_CODE = new WebTextBox();
        private WebBrowser objPNWKTBM_PN_T_CODEBrw = new WebBrowser();
        private WebTextBox objVARIABLE_PN_T_NAME01 = new WebTextBox();
        private WebMemoBox objPNWKTBM_PN_WKT_CONTEXT = new WebMemoBox();
        private WebDateBox objPNWKTBM_PN_ENABLED_DATE = new WebDateBox();
        private WebDateBox objPNWKTBM_PN_FINISHED_DATE = new WebDateBox();
        private WebDateBox objPNWKTBM_PN_CANCELLED_DATE = new WebDateBox();
        private WebDateBox objPNWKTBM_PN_DEADLINE_DATE = new WebDateBox();
        private WebTextBox objPNWKTBM_PN_APPV_CODE = new WebTextBox();
        private WebTextBox objPNWKTBM_PN_WKT_STATUS = new WebTextBox();



        public UID02212KV()
        {
        }

        /// <summary>
        /// Copies the current text of every form control into the entity. Code fields stay strings,
        /// and the four date boxes go through _Convert.ToDateTime.
        /// </summary>
        public void setValue()
        {
            _UID02212KEntity.PN_NET_CODE = _Convert.ToString(objPNWKTBM_PN_NET_CODE.Text);
            _UID02212KEntity.PN_NET_NAME01 = _Convert.ToString(objVARIABLE_PN_NET_NAME01.Text);
            _UID02212KEntity.PN_WCZ_CODE = _Convert.ToString(objPNWKTBM_PN_WCZ_CODE.Text);
            _UID02212KEntity.PN_WKT_CODE = _Convert.ToString(objPNWKTBM_PN_WKT_CODE.Text);
            // An empty IsPostBack value marks a first request rather than a post-back. Only then
            // can a lnk_PNWKTBM_PN_WKT_CODE request parameter replace the WKT code that was just
            // taken from the text box.
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                // An empty parameter leaves the text-box value in place. For example,
                // lnk_PNWKTBM_PN_WKT_CODE=W01 on a first request sets PN_WKT_CODE to W01.
                if (ZZGeneral.XRequest("lnk_PNWKTBM_PN_WKT_CODE") != "")
                {
                    _UID02212KEntity.PN_WKT_CODE = ZZGeneral.XRequest("lnk_PNWKTBM_PN_WKT_CODE");
                }
            }
            _UID02212KEntity.PN_T_CODE = _Convert.ToString(objPNWKTBM_PN_T_CODE.Text);
            _UID02212KEntity.PN_T_NAME01 = _Convert.ToString(objVARIABLE_PN_T_NAME01.Text);
            _UID02212KEntity.PN_WKT_CONTEXT = _Convert.ToString(objPNWKTBM_PN_WKT_CONTEXT.Text);
            _UID02212KEntity.PN_ENABLED_DATE = _Convert.ToDateTime(objPNWKTBM_PN_ENABLED_DATE.Text);
            _UID02212KEntity.PN_FINISHED_DATE = _Convert.ToDateTime(objPNWKTBM_PN_FINISHED_DATE.Text);
            _UID02212KEntity.PN_CANCELLED_DATE = _Convert.ToDateTime(objPNWKTBM_PN_CANCELLED_DATE.Text);
            _UID02212KEntity.PN_DEADLINE_DATE = _Convert.ToDateTime(objPNWKTBM_PN_DEADLINE_DATE.Text);
            _UID02212KEntity.PN_APPV_CODE = _Convert.ToString(objPNWKTBM_PN_APPV_CODE.Text);
            _UID02212KEntity.PN_WKT_STATUS = _Convert.ToString(objPNWKTBM_PN_WKT_STATUS.Text);
        }

        /// <summary>
        /// Does the reverse of setValue: writes the entity into the controls and into the panel
        /// store. Dates come back as strings through _Convert.ToString.
        /// </summary>
        public void getValue()
        {

            // Stores the WCZ and WKT codes in the panel store under screen UID02212K, where other
            // panels can read them by key.
            objWebPanels["UID02212K", "XPN_WCZ_CODE"] = _Convert.ToString(_UID02212KEntity.PN_WCZ_CODE);
            objWebPanels["UID02212K", "XPN_WKT_CODE"] = _Convert.ToString(_UID02212KEntity.PN_WKT_CODE);

            objPNWKTBM_PN_NET_CODE.Text = _Convert.ToString(_UID02212KEntity.PN_NET_CODE);
            objVARIABLE_PN_NET_NAME01.Text = _Convert.ToString(_UID02212KEntity.PN_NET_NAME01);
            objPNWKTBM_PN_WCZ_CODE.Text = _Convert.ToString(_UID02212KEntity.PN_WCZ_CODE);
            objPNWKTBM_PN_WKT_CODE.Text = _Convert.ToString(_UID02212KEntity.PN_WKT_CODE);
            objPNWKTBM_PN_T_CODE.Text = _Convert.ToString(_UID02212KEntity.PN_T_CODE);
            objVARIABLE_PN_T_NAME01.Text = _Convert.ToString(_UID02212KEntity.PN_T_NAME01);
            objPNWKTBM_PN_WKT_CONTEXT.Text = _Convert.ToString(_UID02212KEntity.PN_WKT_CONTEXT);
            objPNWKTBM_PN_ENABLED_DATE.Text = _Convert.ToString(_UID02212KEntity.PN_ENABLED_DATE);
            objPNWKTBM_PN_FINISHED_DATE.Text = _Convert.ToString(_UID02212KEntity.PN_FINISHED_DATE);
            objPNWKTBM_PN_CANCELLED_DATE.Text = _Convert.ToString(_UID02212KEntity.PN_CANCELLED_DATE);
            objPNWKTBM_PN_DEADLINE_DATE.Text = _Convert.ToString(_UID02212KEntity.PN_DEADLINE_DATE);
            objPNWKTBM_PN_APPV_CODE.Text = _Convert.ToString(_UID02212KEntity.PN_APPV_CODE);
            objPNWKTBM_PN_WKT_STATUS.Text = _Convert.ToString(_UID02212KEntity.PN_WKT_STATUS);
            // Security and audit values are assigned directly, without _Convert. Their captions
            // appear on the page only when OnInit registered them.
            objPNWKTBM_USECURITY_CODE1.Text = _UID02212KEntity.USECURITY_CODE1;
            objPNWKTBM_USECURITY_CODE2.Text = _UID02212KEntity.USECURITY_CODE2;
            objPNWKTBM_USECURITY_CODE3.Text = _UID02212KEntity.USECURITY_CODE3;
            objPNWKTBM_USECURITY_CODE4.Text = _UID02212KEntity.USECURITY_CODE4;
            objPNWKTBM_USECURITY_CODE5.Text = _UID02212KEntity.USECURITY_CODE5;
            objPNWKTBM_USECURITY_CODE6.Text = _UID02212KEntity.USECURITY_CODE6;
            // USECURITY_RIGHT is not a string here, so it is turned into text with ToString.
            objPNWKTBM_USECURITY_RIGHT.Text = _UID02212KEntity.USECURITY_RIGHT.ToString();
            objPNWKTBM_UZADD_DATE.Text = _UID02212KEntity.UZADD_DATE;
            objPNWKTBM_UZADD_USER.Text = _UID02212KEntity.UZADD_USER;
            objPNWKTBM_UZCHG_DATE.Text = _UID02212KEntity.UZCHG_DATE;
            objPNWKTBM_UZCHG_USER.Text = _UID02212KEntity.UZCHG_USER;



        }

        /// <summary>
        /// Builds the whole page in a fixed order, and Render relies on the objects it creates. The
        /// order is: status and session values, the shared context, captions, window panels, lookup
        /// options, fixed fields, run-time fields, security captions, dependencies, then the grid.
        /// </summary>
        public void OnInit(System.Web.HttpContext objHttpContext)
        {
            // Stores the screen and query codes in the status store before any value is read from
            // it.
            UID_CODE = "UID02212K";
            DbName = ZZGeneral.DbName();
            _STATUS_DATA.OnInit(objHttpContext);
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02212K";

            // Copies event, language and view state from the status store into the properties of
            // this class. Render later writes the view status and stage back.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            // One context for this request. It must exist before the converter, captions, window
            // and other components below receive it.
            Trans = new StreamContext(DbName);

            ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

            // Reads the logon id, and the language if needed, from the live-session block named by
            // ZZLiveBlock. The shared instance from getInstance is pointed at this database first.
            XLiveManagement objLive = XLiveManagement.getInstance();
            objLive.DbName = DbName;

            ZZLOGON_ID = objLive[ZZLiveBlock].getValue("LOGON_ID");

            // The language from the status store wins. The live session supplies it only when the
            // status store gave an empty value.
            if ((LOGON_LANG == ""))
            {
                LOGON_LANG = objLive[ZZLiveBlock].getValue("LOGON_LANG");
            }
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;

            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;

            _DocsPermission.Trans = Trans;

            // dbTab builds the panel store for this screen. That store replaces the field instance
            // and is handed to the window, so getValue and Render write into the same panels the
            // window holds.
            dbTab objTab = new dbTab();
            objTab.UID_CODE = UID_CODE;
            objTab.Trans = Trans;
            objTab.Create();
            objWebPanels = objTab.Panels;
            oWindow.AddPanels(objWebPanels);
            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;

            ZZSetting objSet = new ZZSetting();
            objSet.Trans = Trans;
            // Captions must be loaded here, before the many Caption calls that follow.
            _Captions.LoadCaption();

            // The option list starts in VIEW status. The branch below can hide it.
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";

          
            // When the ZZLOOKUP_ANY_COLUMN setting is true, an any-column entry comes first in the
            // list and the option control's STATUS_CODE and VIEW_STAGEU_CODE are set to HIDDEN.
            // Render expands that entry into the seven field names.
            bool bLookupAnyColumn = objSet.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
            if (bLookupAnyColumn)
            {
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
            // Each option value is a table-qualified column. Render passes the chosen one to the
            // grid's where clause.
            _WebOption.Add("PNWKTBM.PN_NET_CODE", _Captions.Caption(UID_CODE, "lbl_PN_NET_CODE"));
            _WebOption.Add("PNWKTBM.PN_WCZ_CODE", _Captions.Caption(UID_CODE, "lbl_PN_WCZ_CODE"));
            _WebOption.Add("PNWKTBM.PN_WKT_CODE", _Captions.Caption(UID_CODE, "lbl_PN_WKT_CODE"));
            _WebOption.Add("PNWKTBM.PN_T_CODE", _Captions.Caption(UID_CODE, "lbl_PN_T_CODE"));
            _WebOption.Add("PNWKTBM.PN_WKT_CONTEXT", _Captions.Caption(UID_CODE, "lbl_PN_WKT_CONTEXT"));
            _WebOption.Add("PNWKTBM.PN_APPV_CODE", _Captions.Caption(UID_CODE, "lbl_PN_APPV_CODE"));
            _WebOption.Add("PNWKTBM.PN_WKT_STATUS", _Captions.Caption(UID_CODE, "lbl_PN_WKT_STATUS"));

         

            // The lookup uses query QDD02212K and the option list above as its field selector, and
            // the window receives it.
            _WebLookup.UGET_CODE = "QDD02212K";
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);

            XOption objOp = new XOption();
            objOp.UID_CODE = UID_CODE;
            objOp.Trans = Trans;

            // Dependencies are collected here, but they are processed and attached to the form
            // only after all controls have been added.
            XDepend objDepend = new XDepend();
            objDepend.UID_CODE = UID_CODE;
            objDepend.Trans = Trans;

            // Custom-field definitions for this screen. They are processed after the fixed fields
            // so their controls follow them on the form.
            ZZCDF oCDF = new ZZCDF();
            oCDF.UID_CODE = UID_CODE;
            oCDF.Trans = Trans;

            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;

            // Index values such as 102000, 103000 and so on, in steps of 1000, give the fixed
            // fields their sequence. COLSPAN 4 lets the field span a full row.
            objPNWKTBM_PN_NET_CODE.Name = "Txt_PNWKTBM_PN_NET_CODE";
            objPNWKTBM_PN_NET_CODE.OnBlurEvents = "";
            objPNWKTBM_PN_NET_CODE.Length = 32;
            objPNWKTBM_PN_NET_CODE.Height = 0;
            objPNWKTBM_PN_NET_CODE.Decimal_Point = 0;
            objPNWKTBM_PN_NET_CODE.STATUS_CODE = "";
            objPNWKTBM_PN_NET_CODE.Compulsory = false;
            objPNWKTBM_PN_NET_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_CODE");
            objPNWKTBM_PN_NET_CODE.COLSPAN = 4;
            objPNWKTBM_PN_NET_CODE.ROWSPAN = 1;
            objPNWKTBM_PN_NET_CODE.Index = 102000;
            objPNWKTBM_PN_NET_CODE.NEW_LINE = true;
            objPNWKTBM_PN_NET_CODE.NEW_CELL = true;
            objPNWKTBM_PN_NET_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPNWKTBM_PN_NET_CODE);
            // Links a pop-up browser (UGET0174A) whose active field is PNNCDTM.PN_NET_CODE. On
            // blur the box calls RefreshData with that UGET code, so related fields such as the
            // NET name can refresh.
            objPNWKTBM_PN_NET_CODE.Browser = objPNWKTBM_PN_NET_CODEBrw;
            objPNWKTBM_PN_NET_CODEBrw.UGET_CODE = "UGET0174A";
            objPNWKTBM_PN_NET_CODEBrw.Data_Viewer = "";
            objPNWKTBM_PN_NET_CODEBrw.ACTIVE_FIELD = "PNNCDTM.PN_NET_CODE";
            objPNWKTBM_PN_NET_CODE.OnBlurEvents = "RefreshData('UGET0174A','XREF','Txt_PNWKTBM_PN_NET_CODE');";
            objPNWKTBM_PN_NET_CODE.OnBlurEvents = "RefreshData('UGET0174A','VIEW','Txt_PNWKTBM_PN_NET_CODE');";
            objPNWKTBM_PN_NET_CODE.UGET_CODE = "UGET0174A";

            // Shows the name that belongs to the NET code. It is filled through the entity, not
            // stored in PNWKTBM, which is why it carries the VARIABLE prefix.
            objVARIABLE_PN_NET_NAME01.Name = "Txt_VARIABLE_PN_NET_NAME01";
            objVARIABLE_PN_NET_NAME01.OnBlurEvents = "";
            objVARIABLE_PN_NET_NAME01.Length = 40;
            objVARIABLE_PN_NET_NAME01.Height = 0;
            objVARIABLE_PN_NET_NAME01.Decimal_Point = 0;
            objVARIABLE_PN_NET_NAME01.STATUS_CODE = "";
            objVARIABLE_PN_NET_NAME01.Compulsory = false;
            objVARIABLE_PN_NET_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_NAME01");
            objVARIABLE_PN_NET_NAME01.COLSPAN = 4;
            objVARIABLE_PN_NET_NAME01.ROWSPAN = 1;
            objVARIABLE_PN_NET_NAME01.Index = 103000;
            objVARIABLE_PN_NET_NAME01.NEW_LINE = true;
            objVARIABLE_PN_NET_NAME01.NEW_CELL = true;
            objVARIABLE_PN_NET_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_PN_NET_NAME01);

            objPNWKTBM_PN_WCZ_CODE.Name = "Txt_PNWKTBM_PN_WCZ_CODE";
            objPNWKTBM_PN_WCZ_CODE.OnBlurEvents = "";
            objPNWKTBM_PN_WCZ_CODE.Length = 32;
            objPNWKTBM_PN_WCZ_CODE.Height = 0;
            objPNWKTBM_PN_WCZ_CODE.Decimal_Point = 0;
            objPNWKTBM_PN_WCZ_CODE.STATUS_CODE = "";
            objPNWKTBM_PN_WCZ_CODE.Compulsory = false;
            objPNWKTBM_PN_WCZ_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_WCZ_CODE");
            objPNWKTBM_PN_WCZ_CODE.COLSPAN = 4;
            objPNWKTBM_PN_WCZ_CODE.ROWSPAN = 1;
            objPNWKTBM_PN_WCZ_CODE.Index = 104000;
            objPNWKTBM_PN_WCZ_CODE.NEW_LINE = true;
            objPNWKTBM_PN_WCZ_CODE.NEW_CELL = true;
            objPNWKTBM_PN_WCZ_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPNWKTBM_PN_WCZ_CODE);

            objPNWKTBM_PN_WKT_CODE.Name = "Txt_PNWKTBM_PN_WKT_CODE";
            objPNWKTBM_PN_WKT_CODE.OnBlurEvents = "";
            objPNWKTBM_PN_WKT_CODE.Length = 32;
            objPNWKTBM_PN_WKT_CODE.Height = 0;
            objPNWKTBM_PN_WKT_CODE.Decimal_Point = 0;
            objPNWKTBM_PN_WKT_CODE.STATUS_CODE = "";
            objPNWKTBM_PN_WKT_CODE.Compulsory = false;
            objPNWKTBM_PN_WKT_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_WKT_CODE");
            objPNWKTBM_PN_WKT_CODE.COLSPAN = 4;
            objPNWKTBM_PN_WKT_CODE.ROWSPAN = 1;
            objPNWKTBM_PN_WKT_CODE.Index = 105000;
            objPNWKTBM_PN_WKT_CODE.NEW_LINE = true;
            objPNWKTBM_PN_WKT_CODE.NEW_CELL = true;
            objPNWKTBM_PN_WKT_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPNWKTBM_PN_WKT_CODE);

            // Unlike the NET code, this field uses COLSPAN 1, so the name box after it, which has
            // NEW_LINE false, can share its row.
            objPNWKTBM_PN_T_CODE.Name = "Txt_PNWKTBM_PN_T_CODE";
            objPNWKTBM_PN_T_CODE.OnBlurEvents = "";
            objPNWKTBM_PN_T_CODE.Length = 32;
            objPNWKTBM_PN_T_CODE.Height = 0;
            objPNWKTBM_PN_T_CODE.Decimal_Point = 0;
            objPNWKTBM_PN_T_CODE.STATUS_CODE = "";
            objPNWKTBM_PN_T_CODE.Compulsory = false;
            objPNWKTBM_PN_T_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_T_CODE");
            objPNWKTBM_PN_T_CODE.COLSPAN = 1;
            objPNWKTBM_PN_T_CODE.ROWSPAN = 1;
            objPNWKTBM_PN_T_CODE.Index = 106000;
            objPNWKTBM_PN_T_CODE.NEW_LINE = true;
            objPNWKTBM_PN_T_CODE.NEW_CELL = true;
            objPNWKTBM_PN_T_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPNWKTBM_PN_T_CODE);
            // Same browser and blur setup as the NET code, but with UGET0178A and active field
            // PNTCDTM.PN_T_CODE.
            objPNWKTBM_PN_T_CODE.Browser = objPNWKTBM_PN_T_CODEBrw;
            objPNWKTBM_PN_T_CODEBrw.UGET_CODE = "UGET0178A";
            objPNWKTBM_PN_T_CODEBrw.Data_Viewer = "";
            objPNWKTBM_PN_T_CODEBrw.ACTIVE_FIELD = "PNTCDTM.PN_T_CODE";
            objPNWKTBM_PN_T_CODE.OnBlurEvents = "RefreshData('UGET0178A','XREF','Txt_PNWKTBM_PN_T_CODE');";
            objPNWKTBM_PN_T_CODE.OnBlurEvents = "RefreshData('UGET0178A','VIEW','Txt_PNWKTBM_PN_T_CODE');";
            objPNWKTBM_PN_T_CODE.UGET_CODE = "UGET0178A";

            objVARIABLE_PN_T_NAME01.Name = "Txt_VARIABLE_PN_T_NAME01";
            objVARIABLE_PN_T_NAME01.OnBlurEvents = "";
            // Length 10 here, while the NET name above allows 40.
            objVARIABLE_PN_T_NAME01.Length = 10;
            objVARIABLE_PN_T_NAME01.Height = 0;
            objVARIABLE_PN_T_NAME01.Decimal_Point = 0;
            objVARIABLE_PN_T_NAME01.STATUS_CODE = "";
            objVARIABLE_PN_T_NAME01.Compulsory = false;
            objVARIABLE_PN_T_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_PN_T_NAME01");
            objVARIABLE_PN_T_NAME01.COLSPAN = 1;
            objVARIABLE_PN_T_NAME01.ROWSPAN = 1;
            objVARIABLE_PN_T_NAME01.Index = 107000;
            objVARIABLE_PN_T_NAME01.NEW_LINE = false;
            objVARIABLE_PN_T_NAME01.NEW_CELL = true;
            objVARIABLE_PN_T_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_PN_T_NAME01);

            objPNWKTBM_PN_WKT_CONTEXT.Name = "Txt_PNWKTBM_PN_WKT_CONTEXT";
            objPNWKTBM_PN_WKT_CONTEXT.OnBlurEvents = "";
            objPNWKTBM_PN_WKT_CONTEXT.Length = 80;
            objPNWKTBM_PN_WKT_CONTEXT.Height = 0;
            objPNWKTBM_PN_WKT_CONTEXT.Decimal_Point = 0;
            objPNWKTBM_PN_WKT_CONTEXT.STATUS_CODE = "";
            objPNWKTBM_PN_WKT_CONTEXT.Compulsory = false;
            objPNWKTBM_PN_WKT_CONTEXT.Caption = _Captions.Caption(UID_CODE, "lbl_PN_WKT_CONTEXT");
            objPNWKTBM_PN_WKT_CONTEXT.COLSPAN = 4;
            objPNWKTBM_PN_WKT_CONTEXT.ROWSPAN = 1;
            objPNWKTBM_PN_WKT_CONTEXT.Index = 108000;
            objPNWKTBM_PN_WKT_CONTEXT.NEW_LINE = true;
            objPNWKTBM_PN_WKT_CONTEXT.NEW_CELL = true;
            objPNWKTBM_PN_WKT_CONTEXT.LINE_REVEAL = false;
            oXForm.AddObject(objPNWKTBM_PN_WKT_CONTEXT);

            // Date boxes have Length 0 and share one column title caption. Enabled/finished and
            // cancelled/deadline form two rows because the second date of each pair has NEW_LINE
            // false.
            objPNWKTBM_PN_ENABLED_DATE.Name = "Txt_PNWKTBM_PN_ENABLED_DATE";
            objPNWKTBM_PN_ENABLED_DATE.OnBlurEvents = "";
            objPNWKTBM_PN_ENABLED_DATE.Length = 0;
            objPNWKTBM_PN_ENABLED_DATE.Height = 0;
            objPNWKTBM_PN_ENABLED_DATE.Decimal_Point = 0;
            objPNWKTBM_PN_ENABLED_DATE.STATUS_CODE = "";
            objPNWKTBM_PN_ENABLED_DATE.Compulsory = false;
            objPNWKTBM_PN_ENABLED_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_ENABLED_DATE");
            objPNWKTBM_PN_ENABLED_DATE.COLSPAN = 1;
            objPNWKTBM_PN_ENABLED_DATE.ROWSPAN = 1;
            objPNWKTBM_PN_ENABLED_DATE.Index = 109000;
            objPNWKTBM_PN_ENABLED_DATE.NEW_LINE = true;
            objPNWKTBM_PN_ENABLED_DATE.NEW_CELL = true;
            objPNWKTBM_PN_ENABLED_DATE.LINE_REVEAL = false;
            objPNWKTBM_PN_ENABLED_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objPNWKTBM_PN_ENABLED_DATE);

            objPNWKTBM_PN_FINISHED_DATE.Name = "Txt_PNWKTBM_PN_FINISHED_DATE";
            objPNWKTBM_PN_FINISHED_DATE.OnBlurEvents = "";
            objPNWKTBM_PN_FINISHED_DATE.Length = 0;
            objPNWKTBM_PN_FINISHED_DATE.Height = 0;
            objPNWKTBM_PN_FINISHED_DATE.Decimal_Point = 0;
            objPNWKTBM_PN_FINISHED_DATE.STATUS_CODE = "";
            objPNWKTBM_PN_FINISHED_DATE.Compulsory = false;
            objPNWKTBM_PN_FINISHED_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_FINISHED_DATE");
            objPNWKTBM_PN_FINISHED_DATE.COLSPAN = 1;
            objPNWKTBM_PN_FINISHED_DATE.ROWSPAN = 1;
            objPNWKTBM_PN_FINISHED_DATE.Index = 110000;
            objPNWKTBM_PN_FINISHED_DATE.NEW_LINE = false;
            objPNWKTBM_PN_FINISHED_DATE.NEW_CELL = true;
            objPNWKTBM_PN_FINISHED_DATE.LINE_REVEAL = false;
            objPNWKTBM_PN_FINISHED_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objPNWKTBM_PN_FINISHED_DATE);

            objPNWKTBM_PN_CANCELLED_DATE.Name = "Txt_PNWKTBM_PN_CANCELLED_DATE";
            objPNWKTBM_PN_CANCELLED_DATE.OnBlurEvents = "";
            objPNWKTBM_PN_CANCELLED_DATE.Length = 0;
            objPNWKTBM_PN_CANCELLED_DATE.Height = 0;
            objPNWKTBM_PN_CANCELLED_DATE.Decimal_Point = 0;
            objPNWKTBM_PN_CANCELLED_DATE.STATUS_CODE = "";
            objPNWKTBM_PN_CANCELLED_DATE.Compulsory = false;
            objPNWKTBM_PN_CANCELLED_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_CANCELLED_DATE");
            objPNWKTBM_PN_CANCELLED_DATE.COLSPAN = 1;
            objPNWKTBM_PN_CANCELLED_DATE.ROWSPAN = 1;
            objPNWKTBM_PN_CANCELLED_DATE.Index = 111000;
            objPNWKTBM_PN_CANCELLED_DATE.NEW_LINE = true;
            objPNWKTBM_PN_CANCELLED_DATE.NEW_CELL = true;
            objPNWKTBM_PN_CANCELLED_DATE.LINE_REVEAL = false;
            objPNWKTBM_PN_CANCELLED_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objPNWKTBM_PN_CANCELLED_DATE);

            objPNWKTBM_PN_DEADLINE_DATE.Name = "Txt_PNWKTBM_PN_DEADLINE_DATE";
            objPNWKTBM_PN_DEADLINE_DATE.OnBlurEvents = "";
            objPNWKTBM_PN_DEADLINE_DATE.Length = 0;
            objPNWKTBM_PN_DEADLINE_DATE.Height = 0;
            objPNWKTBM_PN_DEADLINE_DATE.Decimal_Point = 0;
            objPNWKTBM_PN_DEADLINE_DATE.STATUS_CODE = "";
            objPNWKTBM_PN_DEADLINE_DATE.Compulsory = false;
            objPNWKTBM_PN_DEADLINE_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_DEADLINE_DATE");
            objPNWKTBM_PN_DEADLINE_DATE.COLSPAN = 1;
            objPNWKTBM_PN_DEADLINE_DATE.ROWSPAN = 1;
            objPNWKTBM_PN_DEADLINE_DATE.Index = 112000;
            objPNWKTBM_PN_DEADLINE_DATE.NEW_LINE = false;
            objPNWKTBM_PN_DEADLINE_DATE.NEW_CELL = true;
            objPNWKTBM_PN_DEADLINE_DATE.LINE_REVEAL = false;
            objPNWKTBM_PN_DEADLINE_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objPNWKTBM_PN_DEADLINE_DATE);

            // Index jumps from 112000 to 114000, so run-time fields or other controls can use
            // values in between.
            objPNWKTBM_PN_APPV_CODE.Name = "Txt_PNWKTBM_PN_APPV_CODE";
            objPNWKTBM_PN_APPV_CODE.OnBlurEvents = "";
            objPNWKTBM_PN_APPV_CODE.Length = 32;
            objPNWKTBM_PN_APPV_CODE.Height = 0;
            objPNWKTBM_PN_APPV_CODE.Decimal_Point = 0;
            objPNWKTBM_PN_APPV_CODE.STATUS_CODE = "";
            objPNWKTBM_PN_APPV_CODE.Compulsory = false;
            objPNWKTBM_PN_APPV_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_APPV_CODE");
            objPNWKTBM_PN_APPV_CODE.COLSPAN = 1;
            objPNWKTBM_PN_APPV_CODE.ROWSPAN = 1;
            objPNWKTBM_PN_APPV_CODE.Index = 114000;
            objPNWKTBM_PN_APPV_CODE.NEW_LINE = true;
            objPNWKTBM_PN_APPV_CODE.NEW_CELL = true;
            objPNWKTBM_PN_APPV_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPNWKTBM_PN_APPV_CODE);

            objPNWKTBM_PN_WKT_STATUS.Name = "Txt_PNWKTBM_PN_WKT_STATUS";
            objPNWKTBM_PN_WKT_STATUS.OnBlurEvents = "";
            objPNWKTBM_PN_WKT_STATUS.Length = 15;
            objPNWKTBM_PN_WKT_STATUS.Height = 0;
            objPNWKTBM_PN_WKT_STATUS.Decimal_Point = 0;
            objPNWKTBM_PN_WKT_STATUS.STATUS_CODE = "";
            objPNWKTBM_PN_WKT_STATUS.Compulsory = false;
            objPNWKTBM_PN_WKT_STATUS.Caption = _Captions.Caption(UID_CODE, "lbl_PN_WKT_STATUS");
            objPNWKTBM_PN_WKT_STATUS.COLSPAN = 1;
            objPNWKTBM_PN_WKT_STATUS.ROWSPAN = 1;
            objPNWKTBM_PN_WKT_STATUS.Index = 115000;
            objPNWKTBM_PN_WKT_STATUS.NEW_LINE = false;
            objPNWKTBM_PN_WKT_STATUS.NEW_CELL = true;
            objPNWKTBM_PN_WKT_STATUS.LINE_REVEAL = false;
            oXForm.AddObject(objPNWKTBM_PN_WKT_STATUS);



            // Adds one control for each custom-field definition. CDF_TP_CODE selects the control
            // type: D gives a date box, L a check box, N a float box, and any other code a text
            // box.
            oCDF.Process();
            AComponent objCDF;
            foreach (VContexts objCode in oCDF.ZZCDFS)
            {
                if (objCode.getValue("CDF_TP_CODE") == "D")
                {
                    objCDF = new WebDateBox();

                }
                else if (objCode.getValue("CDF_TP_CODE") == "L")
                {
                    objCDF = new WebCheckBox();
                }
                else if (objCode.getValue("CDF_TP_CODE") == "N")
                {
                    objCDF = new WebFloatBox();

                }
                else
                {
                    objCDF = new WebTextBox();
                }
                // Control names follow Txt_CDF_ plus the field code. For example, CDF_CODE X1
                // becomes Txt_CDF_X1.
                objCDF.Name = "Txt_CDF_" + objCode.getValue("CDF_CODE");
                objCDF.Length = objCode.getInteger("CDF_LENGTH");
                objCDF.Height = 1;
                objCDF.Decimal_Point = objCode.getInteger("DECIMAL_POINT");
                objCDF.STATUS_CODE = objCode.getValue("STATUS_CODE");
                // The field is compulsory exactly when its column is not nullable.
                objCDF.Compulsory = !objCode.getBoolean("COLUMN_NULLABLE");
                // just for customize database...
                if ((objCode.getValue("LABEL_ID") != ""))
                {
                    objCDF.Caption = _Captions.Caption(UID_CODE, objCode.getValue("LABEL_ID"));
                }
                else
                {
                    objCDF.Caption = objCode.getValue("CDF_NAME01");
                }
                objCDF.COLSPAN = 1;
                objCDF.ROWSPAN = 1;
                // The definition's ORDINAL value is used as Index, which sets where the field
                // falls among the fixed fields (102000 to 115000).
                objCDF.Index = objCode.getInteger("ORDINAL");
                objCDF.NEW_LINE = true;
                objCDF.NEW_CELL = true;
                objCDF.LINE_REVEAL = false;
                // Each control goes both into the local list and onto the form.
                _ZZCDFControls.Add(objCDF);
                oXForm.AddObject(objCDF);
            }

            // Security and audit captions are registered through AuthObject, and only when the
            // user holds the SECURITY_CODE access right for this screen. Without that right none
            // of them are added.
            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
            {
                // NEW_LINE true on the first of each pair (codes 1-2, 3-4, 5-6, right with stage,
                // add date with user, change date with user) puts each pair on its own row.
                objPNWKTBM_USECURITY_CODE1.NEW_LINE = true;
                objPNWKTBM_USECURITY_CODE1.Name = "Txt_PNWKTBM_USECURITY_CODE1";
                objPNWKTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                oXForm.AuthObject(objPNWKTBM_USECURITY_CODE1);
                objPNWKTBM_USECURITY_CODE2.Name = "Txt_PNWKTBM_USECURITY_CODE2";
                objPNWKTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                oXForm.AuthObject(objPNWKTBM_USECURITY_CODE2);
                objPNWKTBM_USECURITY_CODE3.NEW_LINE = true;
                objPNWKTBM_USECURITY_CODE3.Name = "Txt_PNWKTBM_USECURITY_CODE3";
                objPNWKTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                oXForm.AuthObject(objPNWKTBM_USECURITY_CODE3);
                objPNWKTBM_USECURITY_CODE4.Name = "Txt_PNWKTBM_USECURITY_CODE4";
                objPNWKTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                oXForm.AuthObject(objPNWKTBM_USECURITY_CODE4);
                objPNWKTBM_USECURITY_CODE5.NEW_LINE = true;
                objPNWKTBM_USECURITY_CODE5.Name = "Txt_PNWKTBM_USECURITY_CODE5";
                objPNWKTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                oXForm.AuthObject(objPNWKTBM_USECURITY_CODE5);
                objPNWKTBM_USECURITY_CODE6.Name = "Txt_PNWKTBM_USECURITY_CODE6";
                objPNWKTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                oXForm.AuthObject(objPNWKTBM_USECURITY_CODE6);
                objPNWKTBM_USECURITY_RIGHT.NEW_LINE = true;
                objPNWKTBM_USECURITY_RIGHT.Name = "Txt_PNWKTBM_USECURITY_RIGHT";
                objPNWKTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                oXForm.AuthObject(objPNWKTBM_USECURITY_RIGHT);
                objPNWKTBM_USTAGE_CODE.NEW_LINE = false;
                objPNWKTBM_USTAGE_CODE.Name = "Txt_PNWKTBM_USTAGE_CODE";
                objPNWKTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                oXForm.AuthObject(objPNWKTBM_USTAGE_CODE);
                objPNWKTBM_UZADD_DATE.NEW_LINE = true;
                objPNWKTBM_UZADD_DATE.Name = "Txt_PNWKTBM_UZADD_DATE";
                objPNWKTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                oXForm.AuthObject(objPNWKTBM_UZADD_DATE);
                objPNWKTBM_UZADD_USER.Name = "Txt_PNWKTBM_UZADD_USER";
                objPNWKTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                oXForm.AuthObject(objPNWKTBM_UZADD_USER);
                objPNWKTBM_UZCHG_DATE.NEW_LINE = true;
                objPNWKTBM_UZCHG_DATE.Name = "Txt_PNWKTBM_UZCHG_DATE";
                objPNWKTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                oXForm.AuthObject(objPNWKTBM_UZCHG_DATE);
                objPNWKTBM_UZCHG_USER.Name = "Txt_PNWKTBM_UZCHG_USER";
                objPNWKTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                oXForm.AuthObject(objPNWKTBM_UZCHG_USER);
            }

            // Hidden box registered with status HIDDEN. Index 102002 puts it numerically between
            // the NET code (102000) and the NET name (103000).
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
            // Caption showing the fixed screen code. It is added through AuthObject, but outside
            // the access-right check.
            objPNWKTBM_XUID_CODE.NEW_LINE = true;
            objPNWKTBM_XUID_CODE.Name = "Txt_PNWKTBM_XUID_CODE";
            objPNWKTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objPNWKTBM_XUID_CODE.Text = "UID02212K";
            oXForm.AuthObject(objPNWKTBM_XUID_CODE);

            _Captions.Caption(UID_CODE, "lbl_XUID_CODE");

            // Dependencies are attached only now that every control is on the form. The form is
            // then added to the window.
            objDepend.Process();
            oXForm.AddXDepend(objDepend.Depends);

            oWindow.AddWebForm(oXForm);

            // Grid settings: query QID02212K, VIEW status and 15 rows per page. They are set
            // before the grid's own OnInit runs with the request.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID02212K";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;

            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            // The grid is added to the window only while its query code is non-empty. The code was
            // set to QID02212K above.
            if ((_WebCellsPanel.USQL_CODE != ""))
            {
                oWindow.AddWxfPanel(_WebCellsPanel);
            }

            // The window is initialised last, after all of its panels, the lookup, the form and
            // the grid have been added.
            oWindow.DbName = DbName;
            oWindow.OnInit(objHttpContext);
        }

        /// <summary>
        /// Completes the page and writes it to the writer. It needs OnInit to have run first,
        /// because it uses Trans, the window, the grid and the panel store.
        /// </summary>
        public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
        {

            // Writes the grid's view status and the current stage into the panel store under
            // screen UID02212K.
            objWebPanels.setValue("UID02212K", "view_status", _WebCellsPanel.VIEW_STATUS);

            objWebPanels["UID02212K", "stage"] = ZZVIEW_STAGEU_CODE;

           
          
            // Main toolbar built from button set UREAD. This toolbar is the one added to the
            // window.
            dbToolbar objBTNS = new dbToolbar();
            objBTNS.BTNS_CODE = "UREAD;";
            objBTNS.UID_CODE = UID_CODE;
            objBTNS.Trans = Trans;
            objBTNS.DATA_STATUS_CODE = _UID02212KEntity.DATA_STATUS_CODE;
            objBTNS.Process();

            
            objWebBTNS = objBTNS.XWebBTNS;

           

            // Function buttons from sets UID02212K_FUNS and Basic_VFS, processed with the entity's
            // data status.
            ZZBTNS objFuns = new ZZBTNS();
            objFuns.BTNS_CODE = "UID02212K_FUNS;Basic_VFS";
            objFuns.UID_CODE = UID_CODE;
            objFuns.BTN_CLASS_CODE = "FUNS";
          
            objFuns.Trans = Trans;
            objFuns.DATA_STATUS_CODE = _UID02212KEntity.DATA_STATUS_CODE;
            objFuns.Process();
            if (!(objFuns.BTNS == null))
            {
            }

            // Print buttons from sets ADVANCE and UID02212K, which also take the view stage.
            ZZBTNS objPrints = new ZZBTNS();
            objPrints.BTNS_CODE = "ADVANCE;UID02212K";
            objPrints.UID_CODE = UID_CODE;
            objPrints.BTN_CLASS_CODE = "PRINT";
            objPrints.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            objPrints.Trans = Trans;
            objPrints.DATA_STATUS_CODE = _UID02212KEntity.DATA_STATUS_CODE;
            objPrints.Process();
            if (!(objPrints.BTNS == null))
            {
            }
            oWindow.AddToolBar(objWebBTNS);
            // Shows the current stage in the stage caption and stores view status and stage back
            // in the status store for the next request.
            objPNWKTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
      
            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.ZZEventArgs = ZZEventArgs;
            // Points the grid at the primary-key data of the current entity.
            _WebCellsPanel.Pointer_Value = _UID02212KEntity.PK_DATA;
            

            if ((_WebCellsPanel.USQL_CODE != ""))
            {
                
                // Limits the grid to rows whose PN_WCZ_CODE matches the XPN_WCZ_CODE value stored
                // in the panel store under screen UID02212J.
                _WebCellsPanel.AddSimpleWhereClause("PNWKTBM", "PN_WCZ_CODE", objWebPanels["UID02212J", "XPN_WCZ_CODE"]);
                // A search clause is added only when both a field choice and lookup text exist. If
                // either is empty, the grid keeps only the WCZ filter above.
                if ((_WebOption.Text != "") && (_WebLookup.Text != ""))
                {
                    // Field list for an any-column search. Every name is preceded by a semicolon,
                    // so the string starts with ";PNWKTBM.PN_NET_CODE".
                    string strFieldNames = "";
                    strFieldNames += ";PNWKTBM.PN_NET_CODE";
                    strFieldNames += ";PNWKTBM.PN_WCZ_CODE";
                    strFieldNames += ";PNWKTBM.PN_WKT_CODE";
                    strFieldNames += ";PNWKTBM.PN_T_CODE";
                    strFieldNames += ";PNWKTBM.PN_WKT_CONTEXT";
                    strFieldNames += ";PNWKTBM.PN_APPV_CODE";
                    strFieldNames += ";PNWKTBM.PN_WKT_STATUS";
                    
                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
                    // An option text that already contains a semicolon is passed on as a field
                    // list in any-column mode.
                    if ((_WebOption.Text.IndexOf(";") >= 0))
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    }
                    else if ((_WebOption.Text == "ZZLOOKUP_ANY_COLUMN"))
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", strFieldNames , _WebLookup.Text);
                    }
                    else
                    {
                        _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                    }
                }
            }
            // The grid is processed only after every where clause has been added.
            _WebCellsPanel.Process();

            // Gives the window the status store, context and exception list just before it
            // renders.
            oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID02212K";
            oWindow.Template = "";
            oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;
            oWindow.Render(objTextWriter);
        }

        /// <summary>
        /// Record shown and edited by the page. Assigning a new entity changes what getValue pushes
        /// to the controls and what Render uses for the data status and grid pointer.
        /// </summary>
        public UID02212KE Entity
        {
            get
            {
                return _UID02212KEntity;
            }
            set
            {
                _UID02212KEntity = value;
            }
        }

        /// <summary>
        /// Passes through to the lookup box's text. Render uses it as the search value.
        /// </summary>
        public string ZZLookup
        {
            get
            {
                return _WebLookup.Text;
            }
            set
            {
                _WebLookup.Text = value;
            }
        }
        /// <summary>
        /// Passes through to the field-selector text. Render uses it to choose the search column or
        /// columns.
        /// </summary>
        public string ZZWebOption
        {
            get
            {
                return _WebOption.Text;
            }
            set
            {
                _WebOption.Text = value;
            }
        }

        /// <summary>
        /// Panel value store. OnInit replaces it with the panels that dbTab creates, so a value set
        /// before OnInit does not last.
        /// </summary>
        public WebPanels ZZPanels
        {
            get
            {
                return objWebPanels;
            }
            set
            {
                objWebPanels = value;
            }
        }

        /// <summary>
        /// OnInit overwrites this with ZZGeneral.DbName(), and the new context is then created from
        /// it.
        /// </summary>
        public string DbName
        {
            get
            {
                return _DbName;
            }
            set
            {
                _DbName = value;
            }
        }


        /// <summary>
        /// Names the live-session block from which OnInit reads the logon id and the fallback
        /// language. OnInit sets it from the status store.
        /// </summary>
        public string ZZLiveBlock
        {
            get
            {
                return _ZZLiveBlock;
            }
            set
            {
                _ZZLiveBlock = value;
            }
        }

        /// <summary>
        /// Logon id read from the live session in OnInit and used for the SECURITY_CODE access
        /// check.
        /// </summary>
        public string ZZLOGON_ID
        {
            get
            {
                return _ZZLOGON_ID;
            }
            set
            {
                _ZZLOGON_ID = value;
            }
        }
        public string ZZEventOpts
        {
            get
            {
                return _ZZEventOpts;
            }
            set
            {
                _ZZEventOpts = value;
            }
        }

        /// <summary>
        /// View status copied from the status store in OnInit. Render writes it back into the store
        /// and passes it to the window and grid.
        /// </summary>
        public string ZZVIEW_STATUS_CODE
        {
            get
            {
                return _ZZVIEW_STATUS_CODE;
            }
            set
            {
                _ZZVIEW_STATUS_CODE = value;
            }
        }
        /// <summary>
        /// View stage copied from the status store in OnInit. Render places it in the panel store,
        /// stage caption, toolbar, window and grid.
        /// </summary>
        public string ZZVIEW_STAGEU_CODE
        {
            get
            {
                return _ZZVIEW_STAGEU_CODE;
            }
            set
            {
                _ZZVIEW_STAGEU_CODE = value;
            }
        }
        public string ZZEventStatus
        {
            get
            {
                return _ZZEventStatus;
            }
            set
            {
                _ZZEventStatus = value;
            }
        }
        public string ZZEventStage
        {
            get
            {
                return _ZZEventStage;
            }
            set
            {
                _ZZEventStage = value;
            }
        }
        /// <summary>
        /// Event arguments copied from the status store in OnInit and handed to the grid in Render.
        /// </summary>
        public string ZZEventArgs
        {
            get
            {
                return _ZZEventArgs;
            }
            set
            {
                _ZZEventArgs = value;
            }
        }
        /// <summary>
        /// Language from the status store, or from the live session when that value is empty. It is
        /// passed to the window.
        /// </summary>
        public string LOGON_LANG
        {
            get
            {
                return _LOGON_LANG;
            }
            set
            {
                _LOGON_LANG = value;
            }
        }
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        /// <summary>
        /// Defaults to "NONE". Render's toolbars use the entity's DATA_STATUS_CODE, not this value.
        /// </summary>
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
    }
}
