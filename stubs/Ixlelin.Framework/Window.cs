// Stand-in of the maker's Ixlelin.Framework.UI page framework (not to be had here): the handler base that
// dispatches the page's events, the request's status fields, the values kept between requests, the toolbar,
// the grid of a query and the window that writes the whole page as plain HTML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>An ASP.NET handler: OnInit, Process (dispatches ZZEventArgs to the handlers), Render.</summary>
    public abstract class BaseAction : IHttpHandler
    {
        public StreamContext Trans;
        public string DbName = "";
        public string ZZEventArgs = "";
        public string ZZVIEW_STATUS_CODE = "";

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/html";
            objHttpContext.Response.Charset = "utf-8";
            OnInit(objHttpContext);
            Process();
            HtmlTextWriter oWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            Render(oWriter);
            oWriter.Flush();
        }

        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

        public virtual void Process()
        {
            switch (ZZEventArgs)
            {
                case "":
                case "FIRST":
                case "PREV":
                case "NEXT":
                case "LAST":
                case "CANCEL":
                case "LOOKUP":
                case "PICKUP":
                case "ACTIVETAB":
                    OnRetrieve(ZZEventArgs);
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                case "ADDNEW":
                    OnAddNew();
                    break;
                case "UPDATE":
                    OnUpdate();
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                default:
                    string[] oEvent = ZZEventArgs.Split(new[] { '|' }, 2);
                    OnUserDef(oEvent[0], oEvent.Length > 1 ? oEvent[1] : "");
                    break;
            }
        }
    }

    /// <summary>The request's status fields, "" when absent; the window posts them back.</summary>
    public class XStatus : VContexts
    {
        private static readonly string[] FIELDS = { "ZZLiveBlock", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage",
            "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "LOGON_LANG", "IsPostBack" };

        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string cField in FIELDS) this[cField] = objHttpContext.Request[cField];
        }
    }

    /// <summary>Values of screens kept between requests, as hidden fields named ZZPanel.UID.key.</summary>
    public class WebPanels
    {
        internal const string PREFIX = "ZZPanel.";
        internal readonly VContexts Values = new VContexts();

        public string this[string cUid, string cKey]
        {
            get { return Values[cUid + "." + cKey]; }
            set { Values[cUid + "." + cKey] = value; }
        }

        public void setValue(string cUid, string cKey, string[] oValues)
        {
            this[cUid, cKey] = string.Join("|", oValues ?? new string[0]);
        }

        public string[] getVContexts(string cUid, string cKey)
        {
            return this[cUid, cKey].Split('|');
        }
    }

    /// <summary>Reads the kept values back from the current request into Panels.</summary>
    public class dbTab
    {
        public string UID_CODE = "";
        public StreamContext Trans;
        public WebPanels Panels = new WebPanels();

        public void Create()
        {
            Panels = new WebPanels();
            HttpRequest oRequest = HttpContext.Current.Request;
            foreach (string cName in oRequest.QueryString.AllKeys.Concat(oRequest.Form.AllKeys))
            {
                if (cName != null && cName.StartsWith(WebPanels.PREFIX)) Panels.Values[cName.Substring(WebPanels.PREFIX.Length)] = oRequest[cName];
            }
        }
    }

    /// <summary>The buttons of the ';'-separated sets in ZZBTNS, by ORDINAL, for the record's DATA_STATUS_CODE.</summary>
    public class ZZBTNS
    {
        public string BTNS_CODE = "";
        public string UID_CODE = "";
        public string BTN_CLASS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public string DATA_STATUS_CODE = "";
        public StreamContext Trans;
        public List<VContexts> BTNS;

        public void Process()
        {
            BTNS = new List<VContexts>();
            foreach (string cSet in BTNS_CODE.Split(';'))
            {
                if (cSet == "") continue;
                BTNS.AddRange(VContexts.Rows(Trans, "SELECT BTN_CODE, CAPTION FROM ZZBTNS WHERE BTNS_CODE = @p0"
                    + " AND (IFNULL(DATA_STATUS_CODE, '') = '' OR DATA_STATUS_CODE = @p1) ORDER BY ORDINAL", cSet, DATA_STATUS_CODE));
            }
        }
    }

    public class dbToolbar : ZZBTNS
    {
        public WebBTNS XWebBTNS
        {
            get { return new WebBTNS { Buttons = BTNS }; }
        }
    }

    /// <summary>The grid of query USQL_CODE: PageSize rows of the page kept in VIEW_STATUS, each linking to PICKUP by its key.</summary>
    public class WebCellsPanel
    {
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
        public bool IsRender;
        public bool WxfLook_Up;
        public int PageSize = 15;
        public string[] VIEW_STATUS = { "0" };
        public StreamContext Trans;
        internal Wxf Wxf = new Wxf();
        private readonly List<Action<ZZQLite>> _Clauses = new List<Action<ZZQLite>>();

        /// <summary>The page asked for by a page button, else the one kept for the screen.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            VIEW_STATUS = new[] { objHttpContext.Request[Name + "_PAGE"] ?? objHttpContext.Request[WebPanels.PREFIX + UID_CODE + ".view_status"] ?? "0" };
        }

        public void AddSimpleWhereClause(string cTable, string cColumn, string cValue)
        {
            _Clauses.Add(delegate(ZZQLite oQLite) { oQLite.AddSimpleWhereClause(cTable, cColumn, cValue); });
        }

        public void AddXWhereClause(string cMode, string cColumns, string cValue)
        {
            _Clauses.Add(delegate(ZZQLite oQLite) { oQLite.AddXWhereClause(cMode, cColumns, cValue); });
        }

        public void Process()
        {
            ZZSQLStatement oStatement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
            oStatement.Process(USQL_CODE);
            ZZQLite oQLite = oStatement.oZZQLite;
            foreach (Action<ZZQLite> oClause in _Clauses) oClause(oQLite);
            oQLite.Make();

            Wxf = new Wxf();
            Wxf.XDeclareStart();
            List<bool> oKeys = new List<bool>();
            ZZCOLUMN oColumn = new ZZCOLUMN { Trans = Trans };
            foreach (AttributeMapping oMapping in oQLite.AttributeMappings)
            {
                Wxf.XDeclare(oMapping);
                oColumn.getDefault(oMapping.TableName, oMapping.ColumnName);
                oKeys.Add(oColumn.PK_COLUMN_BIT);
            }
            Wxf.XDeclareFinal();
            QueryRows oRows = new QueryRows(Trans) { CommandText = oQLite.SQLStatement };
            for (oRows.Open(); !oRows.EOF; oRows.MoveNext())
            {
                Wxf.AddNew();
                List<string> oKey = new List<string>();
                for (int i = 0; i < Wxf.Columns.Count; i++)
                {
                    Wxf[Wxf.Columns[i].Name] = oRows[i];
                    if (oKeys[i]) oKey.Add(ZZGeneral.Base64Encoder(Wxf.Columns[i].ColumnName + "=" + oRows[i]));
                }
                Wxf.PK_DATA = string.Join("|", oKey);
                Wxf.Update();
            }
            oRows.Close();
        }

        internal string Html()
        {
            int iPage;
            int.TryParse(VIEW_STATUS != null && VIEW_STATUS.Length > 0 ? VIEW_STATUS[0] : "", out iPage);
            int iPages = Math.Max(1, (Wxf.Rows.Count + PageSize - 1) / PageSize);
            iPage = Math.Max(0, Math.Min(iPage, iPages - 1));
            VIEW_STATUS = new[] { iPage.ToString() };

            ZZCaptions oCaptions = new ZZCaptions { DbName = DbName };
            oCaptions.LoadCaption();
            string cHtml = "<table class=\"grid\" id=\"" + AComponent.E(Name) + "\"><tr><th></th>";
            foreach (AttributeMapping oMapping in Wxf.Columns) cHtml += "<th>" + AComponent.E(oCaptions.Caption(UID_CODE, "lbl_" + oMapping.ColumnName)) + "</th>";
            cHtml += "</tr>";
            for (int iRow = iPage * PageSize; iRow < Math.Min(Wxf.Rows.Count, (iPage + 1) * PageSize); iRow++)
            {
                string cPickup = UID_CODE + ".aspx?ZZEventArgs=PICKUP&ZZEventOpts=" + HttpUtility.UrlEncode(Wxf.Keys[iRow]);
                cHtml += "<tr" + (Wxf.Keys[iRow] == Pointer_Value ? " class=\"current\"" : "") + "><td><button type=\"submit\" formaction=\""
                    + AComponent.E(cPickup) + "\">&#9654;</button></td>";
                foreach (AttributeMapping oMapping in Wxf.Columns) cHtml += "<td>" + AComponent.E(Convert.ToString(Wxf.Rows[iRow][oMapping.Name])) + "</td>";
                cHtml += "</tr>";
            }
            cHtml += "</table><div class=\"pages\">";
            for (int i = 0; i < iPages; i++)
            {
                cHtml += "<button type=\"submit\" name=\"" + AComponent.E(Name) + "_PAGE\" value=\"" + i + "\"" + (i == iPage ? " disabled" : "") + ">" + (i + 1) + "</button>";
            }
            return cHtml + "</div>";
        }
    }

    /// <summary>The page: fills its controls from the request, then writes the form, toolbar, lookup, fields, errors and grid.</summary>
    public class Window
    {
        public StreamContext Trans;
        public string ZZLiveBlock = "";
        public string LOGON_LANG = "";
        public string DbName = "";
        public string UID_CODE = "";
        public string Template = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public XStatus WindowsStatus = new XStatus();
        public List<LogisticException> Exceptions = new List<LogisticException>();
        private WebPanels _Panels = new WebPanels();
        private WebLookup _Lookup;
        private XForm _Form = new XForm();
        private WebCellsPanel _Grid;
        private WebBTNS _ToolBar = new WebBTNS();

        public void AddPanels(WebPanels oPanels) { _Panels = oPanels; }
        public void AddLookUp(WebLookup oLookup) { _Lookup = oLookup; }
        public void AddWebForm(XForm oForm) { _Form = oForm; }
        public void AddWxfPanel(WebCellsPanel oGrid) { _Grid = oGrid; }
        public void AddToolBar(WebBTNS oToolBar) { _ToolBar = oToolBar; }

        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest oRequest = objHttpContext.Request;
            foreach (AComponent oObject in _Form.Objects) oObject.Text = oRequest[oObject.Name] ?? "";
            if (_Lookup == null) return;
            _Lookup.Text = oRequest[_Lookup.Name] ?? "";
            _Lookup.XWebOption.Text = oRequest[_Lookup.XWebOption.Name] ?? "";
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            string cHtml = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + AComponent.E(UID_CODE) + "</title></head><body>"
                + "<form method=\"post\" action=\"" + AComponent.E(UID_CODE) + ".aspx\">";
            foreach (string cName in WindowsStatus.Names)
            {
                if (cName != "ZZEventArgs" && cName != "ZZEventOpts" && cName != "IsPostBack") cHtml += Hidden(cName, WindowsStatus[cName]);
            }
            cHtml += Hidden("IsPostBack", "1");
            foreach (string cName in _Panels.Values.Names) cHtml += Hidden(WebPanels.PREFIX + cName, _Panels.Values[cName]);

            cHtml += "<div class=\"toolbar\">";
            foreach (VContexts oButton in _ToolBar.Buttons)
            {
                cHtml += "<button type=\"submit\" name=\"ZZEventArgs\" value=\"" + AComponent.E(oButton["BTN_CODE"]) + "\">" + AComponent.E(oButton["CAPTION"]) + "</button>";
            }
            cHtml += "</div>";
            if (_Lookup != null)
            {
                cHtml += "<div class=\"lookup\">" + _Lookup.XWebOption.Input() + "<input type=\"text\" name=\"" + AComponent.E(_Lookup.Name) + "\" value=\""
                    + AComponent.E(_Lookup.Text) + "\"><button type=\"submit\" name=\"ZZEventArgs\" value=\"LOOKUP\">&#128269;</button></div>";
            }
            cHtml += Fields("form", _Form.Objects.OrderBy(o => o.Index)) + Fields("auth", _Form.AuthObjects);

            cHtml += "<ul class=\"exceptions\">";
            foreach (LogisticException oException in Exceptions)
            {
                AComponent oField = _Form.Objects.FirstOrDefault(o => o.Name.EndsWith("_" + oException.Name));
                cHtml += "<li>" + AComponent.E(oField != null ? oField.Caption : oException.Name) + ": " + AComponent.E(oException.Logistic) + " " + AComponent.E(oException.Refx) + "</li>";
            }
            cHtml += "</ul>" + (_Grid != null && _Grid.IsRender ? _Grid.Html() : "") + "</form></body></html>";
            objTextWriter.Write(cHtml);
        }

        /// <summary>A table of caption and input, a row from each NEW_LINE; HIDDEN fields as hidden inputs.</summary>
        private static string Fields(string cClass, IEnumerable<AComponent> oObjects)
        {
            string cHidden = "";
            string cHtml = "<table class=\"" + cClass + "\"><tr>";
            bool bFirst = true;
            foreach (AComponent oObject in oObjects)
            {
                if (oObject.STATUS_CODE == "HIDDEN")
                {
                    cHidden += oObject.Tag("input type=\"hidden\"", "");
                    continue;
                }
                if (oObject.NEW_LINE && !bFirst) cHtml += "</tr><tr>";
                bFirst = false;
                cHtml += "<th>" + AComponent.E(oObject.Caption) + (oObject.Compulsory ? "<span class=\"compulsory\">*</span>" : "") + "</th><td colspan=\""
                    + Math.Max(1, oObject.COLSPAN) + "\">" + oObject.Input() + "</td>";
            }
            return cHidden + cHtml + "</tr></table>";
        }

        private static string Hidden(string cName, string cValue)
        {
            return "<input type=\"hidden\" name=\"" + AComponent.E(cName) + "\" value=\"" + AComponent.E(cValue) + "\">";
        }
    }
}
