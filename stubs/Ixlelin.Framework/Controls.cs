// Stand-in of the maker's Ixlelin.Framework.UI controls (not to be had here): the inputs of a form, the
// form itself, the lookup and its column option, and a set of toolbar buttons, each writing plain HTML.
using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>A field of the form: its request Name, its Text, its caption and its place.</summary>
    public class AComponent
    {
        public string Name = "";
        public string Text = "";
        public string Caption = "";
        public string STATUS_CODE = "";
        public string OnBlurEvents = "";
        public int Length;
        public int Height;
        public int Decimal_Point;
        public int COLSPAN = 1;
        public int ROWSPAN = 1;
        public int Index;
        public bool Compulsory;
        public bool NEW_LINE;
        public bool NEW_CELL;
        public bool LINE_REVEAL;
        internal string Depend = "";

        internal virtual string Input()
        {
            return Tag("input type=\"text\"", Length > 0 ? " maxlength=\"" + Length + "\"" : "");
        }

        internal string Tag(string cOpen, string cMore)
        {
            return "<" + cOpen + " name=\"" + E(Name) + "\" value=\"" + E(Text) + "\"" + cMore
                + (Depend != "" ? " data-depend=\"" + E(Depend) + "\"" : "") + ">";
        }

        internal static string E(string cText)
        {
            return HttpUtility.HtmlEncode(cText ?? "");
        }
    }

    /// <summary>A link to a lookup page (UGET_CODE) for the field it is set on.</summary>
    public class WebBrowser
    {
        public string UGET_CODE = "";
        public string Data_Viewer = "";
        public string ACTIVE_FIELD = "";
    }

    public class WebTextBox : AComponent
    {
        public string UGET_CODE = "";
        public WebBrowser Browser;

        internal override string Input()
        {
            if (Browser == null) return base.Input();
            return base.Input() + " <a class=\"browser\" href=\"" + E(Browser.UGET_CODE) + ".aspx?ACTIVE_FIELD="
                + E(HttpUtility.UrlEncode(Browser.ACTIVE_FIELD)) + "\">&hellip;</a>";
        }
    }

    public class WebMemoBox : AComponent
    {
        internal override string Input()
        {
            return "<textarea name=\"" + E(Name) + "\" cols=\"" + Length + "\" rows=\"3\">" + E(Text) + "</textarea>";
        }
    }

    public class WebDateBox : AComponent
    {
        public string Title = "";

        internal override string Input()
        {
            return Tag("input type=\"text\"", " title=\"" + E(Title) + "\" placeholder=\"yyyy/MM/dd\"");
        }
    }

    public class WebCheckBox : AComponent
    {
        internal override string Input()
        {
            return "<input type=\"checkbox\" name=\"" + E(Name) + "\" value=\"YES\"" + (Text == "YES" ? " checked" : "") + ">";
        }
    }

    public class WebFloatBox : AComponent
    {
        internal override string Input()
        {
            return Tag("input type=\"number\" step=\"any\"", "");
        }
    }

    public class WebHideBox : AComponent
    {
        internal override string Input()
        {
            return Tag("input type=\"hidden\"", "");
        }
    }

    /// <summary>A value shown, not posted.</summary>
    public class WebCaption : AComponent
    {
        internal override string Input()
        {
            return "<span id=\"" + E(Name) + "\">" + E(Text) + "</span>";
        }
    }

    /// <summary>The form: its fields, the captions shown to the authorised, and their dependencies.</summary>
    public class XForm
    {
        public string UID_CODE = "";
        public string DbName = "";
        internal readonly List<AComponent> Objects = new List<AComponent>();
        internal readonly List<AComponent> AuthObjects = new List<AComponent>();

        public void AddObject(AComponent oObject)
        {
            Objects.Add(oObject);
        }

        public void AuthObject(AComponent oObject)
        {
            AuthObjects.Add(oObject);
        }

        /// <summary>Each row (FIELD_NAME, DEPEND_CODE) becomes a data attribute of the named field.</summary>
        public void AddXDepend(List<VContexts> oDepends)
        {
            foreach (VContexts oDepend in oDepends)
            {
                foreach (AComponent oObject in Objects)
                {
                    if (oObject.Name == oDepend["FIELD_NAME"]) oObject.Depend = oDepend["DEPEND_CODE"];
                }
            }
        }
    }

    /// <summary>The lookup's column: a select, hidden when STATUS_CODE is HIDDEN; empty Text takes the first option.</summary>
    public class WebOption
    {
        public string Name = "";
        public string STATUS_CODE = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        private readonly List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();
        private string _Text = "";

        public void Add(string cValue, string cCaption)
        {
            _Options.Add(new KeyValuePair<string, string>(cValue, cCaption));
        }

        public string Text
        {
            get { return _Text == "" && _Options.Count > 0 ? _Options[0].Key : _Text; }
            set { _Text = value ?? ""; }
        }

        internal string Input()
        {
            if (STATUS_CODE == "HIDDEN") return "<input type=\"hidden\" name=\"" + AComponent.E(Name) + "\" value=\"" + AComponent.E(Text) + "\">";
            string cHtml = "<select name=\"" + AComponent.E(Name) + "\">";
            foreach (KeyValuePair<string, string> oOption in _Options)
            {
                cHtml += "<option value=\"" + AComponent.E(oOption.Key) + "\"" + (oOption.Key == Text ? " selected" : "") + ">" + AComponent.E(oOption.Value) + "</option>";
            }
            return cHtml + "</select>";
        }
    }

    /// <summary>The lookup text, posted as Txt_Quick_Data, with its column option.</summary>
    public class WebLookup
    {
        public string Name = "Txt_Quick_Data";
        public string Text = "";
        public string UGET_CODE = "";
        public string DbName = "";
        public StreamContext Trans;
        public WebOption XWebOption = new WebOption();
    }

    /// <summary>Toolbar buttons: rows of ZZBTNS (BTN_CODE, CAPTION).</summary>
    public class WebBTNS
    {
        internal List<VContexts> Buttons = new List<VContexts>();
    }
}
