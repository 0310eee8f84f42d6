/*
 * Runs UID02212KUI through whole requests built in memory and checks the HTML it writes, with
 * Scalar (inherited) used to seed or read the database directly. Page wraps a query string in an
 * HttpContext, makes it current for the handler call and returns what the response wrote. Post
 * scrapes a previous page's fields, overlays the caller's changes and replays them through Page,
 * so each test chains requests as a browser would. Value, Grid and Pickup read a field, the grid's
 * codes and a row's pickup argument back out of the HTML with regular expressions.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Web;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>UID02212KUI as the IHttpHandler that Web.config maps, from requests written here.</summary>
    public class PageTests : Database
    {
        /// <summary>
        /// Mono's System.Web swaps ConfigurationManager's system for one that needs a hosted web root; outside a
        /// host the handler reads this assembly's .config, as before the swap.
        /// </summary>
        static PageTests()
        {
            // Both reflected members are private statics of ConfigurationManager, hence NonPublic
            // with Static.
            BindingFlags oStatic = BindingFlags.NonPublic | BindingFlags.Static;
            // Read before the context below is built, so the system in place before the swap can
            // be put back.
            object oSystem = typeof(ConfigurationManager).GetField("configSystem", oStatic).GetValue(null);
            // The context is discarded; it is constructed only so System.Web does its setup now,
            // once, rather than during a test.
            new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            // If GetField or GetMethod finds nothing, this line throws and the type initializer
            // fails, failing every test in the class.
            typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", oStatic).Invoke(null, new[] { oSystem });
        }

        /// <summary>
        /// The query string goes into the request's query and there is no form body, so posted
        /// fields also travel as query parameters.
        /// </summary>
        private static string Page(string cQuery)
        {
            StringWriter oWriter = new StringWriter();
            // The path matches the page named in the formaction links the handler renders.
            HttpContext oContext = new HttpContext(new HttpRequest("", "http://localhost/UID02212K.aspx", cQuery), new HttpResponse(oWriter));
            // Set as well as passed, so code that reads HttpContext.Current sees the same request.
            HttpContext.Current = oContext;
            try
            {
                new UID02212KUI().ProcessRequest(oContext);
            }
            finally
            {
                // Cleared in finally so a throwing handler leaves no context for the next test;
                // the exception still propagates and fails the test.
                HttpContext.Current = null;
            }
            return oWriter.ToString();
        }

        /// <summary>The page's own fields, changed as a user would, posted back.</summary>
        private static string Post(string cPage, params string[] oChanges)
        {
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            // Only inputs of type text, hidden or number whose attributes appear in exactly this
            // order are kept; checkboxes, selects and reordered attributes are not posted back.
            foreach (Match oMatch in Regex.Matches(cPage, "<input type=\"(?:text|hidden|number)\" name=\"([^\"]*)\" value=\"([^\"]*)\""))
            {
                // Names and values are HTML-decoded to undo the page's encoding; a repeated name
                // keeps its last value.
                oFields[HttpUtility.HtmlDecode(oMatch.Groups[1].Value)] = HttpUtility.HtmlDecode(oMatch.Groups[2].Value);
            }
            // Text stops at the first '<', and unlike inputs the name is not decoded.
            foreach (Match oMatch in Regex.Matches(cPage, "<textarea name=\"([^\"]*)\"[^>]*>([^<]*)</textarea>"))
            {
                oFields[oMatch.Groups[1].Value] = HttpUtility.HtmlDecode(oMatch.Groups[2].Value);
            }
            // Changes come as name, value pairs, e.g. "ZZEventArgs", "NEXT"; they override scraped
            // fields or add new ones, and an odd count throws on the unpaired last name.
            for (int i = 0; i < oChanges.Length; i += 2) oFields[oChanges[i]] = oChanges[i + 1];
            // Each name and value is URL-encoded, so a value such as Pipe "survey" & co reaches
            // the handler intact.
            return Page(string.Join("&", oFields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
        }

        private static string Value(string cPage, string cName)
        {
            // The lazy [^>]*? stays inside the tag after the name; one branch takes an input's
            // value attribute and the other a textarea's text.
            Match oMatch = Regex.Match(cPage, "name=\"" + Regex.Escape(cName) + "\"[^>]*?(?: value=\"([^\"]*)\"|>([^<]*)</textarea>)");
            Assert.True(oMatch.Success, cName + " is not on the page");
            // Only one of the two groups matched, so joining them yields the value, empty when
            // that field is blank.
            return HttpUtility.HtmlDecode(oMatch.Groups[1].Value + oMatch.Groups[2].Value);
        }

        private static string[] Grid(string cPage)
        {
            // Takes the cell right after each row's pickup button, in page order; an empty array
            // when the grid has no rows.
            return Regex.Matches(cPage, "&#9654;</button></td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string Pickup(string cPage, string cCode)
        {
            // Finds the button whose next cell is exactly cCode and takes its ZZEventOpts;
            // HtmlDecode then UrlDecode undo the attribute and URL encoding, giving the Base64
            // text. cCode is used as a pattern unescaped, and no match yields "".
            return HttpUtility.UrlDecode(HttpUtility.HtmlDecode(Regex.Match(cPage, "formaction=\"[^\"]*ZZEventOpts=([^\"]*)\">&#9654;</button></td><td>" + cCode + "<").Groups[1].Value));
        }

        [Fact]
        public void OpenShowsFieldsToolbarLookupGridAndFirstRecord()
        {
            // ZZLiveBlock picks the signed-in block; DEMO, VIEW and NOBODY get different rights in
            // these tests.
            string cPage = Page("ZZLiveBlock=DEMO");
            Assert.Equal(new[] { "WK001", "北区网路", "巡检", "2026/01/05" }, new[] { Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"),
                Value(cPage, "Txt_VARIABLE_PN_NET_NAME01"), Value(cPage, "Txt_VARIABLE_PN_T_NAME01"), Value(cPage, "Txt_PNWKTBM_PN_ENABLED_DATE") });
            Assert.Contains("<th>工作包</th>", cPage);
            Assert.Equal("", Value(cPage, "Txt_CDF_PRIORITY"));
            Assert.Equal(9, Regex.Matches(cPage, "name=\"ZZEventArgs\" value=\"[A-Z]+\">[^&]").Count);
            Assert.Equal("", Value(cPage, "Txt_Quick_Data"));
            Assert.Equal(new[] { "WK001", "WK002", "WK003", "WK004" }, Grid(cPage));
            // The current row's link carries its key Base64-encoded then URL-encoded, with &
            // written as &amp; in the attribute.
            Assert.Contains("<tr class=\"current\"><td><button type=\"submit\" formaction=\"UID02212K.aspx?ZZEventArgs=PICKUP&amp;ZZEventOpts="
                + HttpUtility.UrlEncode(ZZGeneral.Base64Encoder("PN_WKT_CODE=WK001")) + "\"", cPage);
            Assert.Contains("<span id=\"Txt_PNWKTBM_USECURITY_CODE1\">HQ</span>", cPage);
        }

        [Fact]
        public void OpenFollowsLinkWorkCentreAndRights()
        {
            // lnk_ opens the page at the named record instead of the first.
            Assert.Equal("WK003", Value(Page("ZZLiveBlock=DEMO&lnk_PNWKTBM_PN_WKT_CODE=WK003"), "Txt_PNWKTBM_PN_WKT_CODE"));

            // With the panel's work centre set to WC02 the page starts on WK003, and paging with
            // NEXT shows a grid of only WK003 and WK004.
            string cPage = Page("ZZLiveBlock=DEMO&ZZPanel.UID02212J.XPN_WCZ_CODE=WC02");
            Assert.Equal("WK003", Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"));
            Assert.Equal(new[] { "WK003", "WK004" }, Grid(Post(cPage, "ZZEventArgs", "NEXT")));

            string cViewer = Page("ZZLiveBlock=VIEW");
            Assert.Equal("WK001", Value(cViewer, "Txt_PNWKTBM_PN_WKT_CODE"));
            // Without the right, the security-code span is not rendered at all.
            Assert.DoesNotContain("Txt_PNWKTBM_USECURITY_CODE1", cViewer);
            Assert.Contains("<li>UID02212K: NotAccessRight </li>", Page("ZZLiveBlock=NOBODY"));
        }

        [Fact]
        public void LookupMovesRecordAndGrid()
        {
            // LOOKUP filters the grid on Txt_Quick_Data and moves the record to the first match.
            string cPage = Post(Page("ZZLiveBlock=DEMO"), "ZZEventArgs", "LOOKUP", "Txt_Quick_Data", "meter");
            Assert.Equal("WK003", Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"));
            Assert.Equal(new[] { "WK003" }, Grid(cPage));
            Assert.Empty(Grid(Post(cPage, "ZZEventArgs", "LOOKUP", "Txt_Quick_Data", "nowhere")));

            // With this setting at NO, Txt_Quick_Field names one column to search, and the page
            // shows it selected.
            Scalar("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
            cPage = Page("ZZLiveBlock=DEMO&ZZEventArgs=LOOKUP&Txt_Quick_Field=PNWKTBM.PN_WKT_STATUS&Txt_Quick_Data=DONE");
            Assert.Contains("<option value=\"PNWKTBM.PN_WKT_STATUS\" selected>状态码</option>", cPage);
            Assert.Equal("WK004", Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"));
            Assert.Equal(new[] { "WK004" }, Grid(cPage));
        }

        [Fact]
        public void PickupShowsTheGridRow()
        {
            string cPage = Page("ZZLiveBlock=DEMO");
            cPage = Post(cPage, "ZZEventArgs", "PICKUP", "ZZEventOpts", Pickup(cPage, "WK003"));
            Assert.Equal(new[] { "WK003", "南区网路" }, new[] { Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"), Value(cPage, "Txt_VARIABLE_PN_NET_NAME01") });
            Assert.Contains("<tr class=\"current\"><td><button type=\"submit\" formaction=\"UID02212K.aspx?ZZEventArgs=PICKUP&amp;ZZEventOpts="
                + HttpUtility.UrlEncode(ZZGeneral.Base64Encoder("PN_WKT_CODE=WK003")) + "\"", cPage);
        }

        [Fact]
        public void GridShowsAPageAndKeepsIt()
        {
            // Inserts WK010 to WK025, sixteen rows; with the four seeded that is twenty, so the
            // first page shows 15 and the next the last five.
            Scalar("WITH RECURSIVE n(i) AS (SELECT 10 UNION ALL SELECT i + 1 FROM n WHERE i < 25) INSERT INTO PNWKTBM (PN_WKT_CODE) SELECT 'WK0' || i FROM n");
            string cPage = Page("ZZLiveBlock=DEMO");
            Assert.Equal(15, Grid(cPage).Length);
            // Wxf_PAGE counts from zero, so 1 is the second page.
            cPage = Post(cPage, "Wxf_PAGE", "1");
            Assert.Equal(new[] { "WK021", "WK022", "WK023", "WK024", "WK025" }, Grid(cPage));
            // NEXT moves the record from WK001 to WK002 while the grid keeps the posted page of
            // five rows.
            Assert.Equal("WK002", Value(Post(cPage, "ZZEventArgs", "NEXT"), "Txt_PNWKTBM_PN_WKT_CODE"));
            Assert.Equal(5, Grid(Post(cPage, "ZZEventArgs", "NEXT")).Length);
        }

        [Fact]
        public void ActiveTabRestoresLookupOptionStageAndGrid()
        {
            // ACTIVETAB rebuilds the lookup text, column and stage from the ZZPanel.UID02212K
            // values.
            string cPage = Page("ZZLiveBlock=DEMO&ZZEventArgs=ACTIVETAB&Txt_PNWKTBM_PN_WKT_CODE=WK002&ZZPanel.UID02212K.lookup=Valve"
                + "&ZZPanel.UID02212K.column=ZZLOOKUP_ANY_COLUMN&ZZPanel.UID02212K.stage=S2");
            Assert.Equal(new[] { "WK002", "Valve", "ZZLOOKUP_ANY_COLUMN", "S2" }, new[] { Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"),
                Value(cPage, "Txt_Quick_Data"), Value(cPage, "Txt_Quick_Field"), Value(cPage, "ZZVIEW_STAGEU_CODE") });
            Assert.Equal(new[] { "WK002" }, Grid(cPage));
        }

        [Fact]
        public void UserDefinedEventReturnsTheRecordUnchanged()
        {
            // The posted context is echoed back with no error, yet the stored row keeps Valve
            // repair, so this event does not save.
            string cPage = Post(Page("ZZLiveBlock=DEMO&lnk_PNWKTBM_PN_WKT_CODE=WK002"), "ZZEventArgs", "APPROVE|NOW", "Txt_PNWKTBM_PN_WKT_CONTEXT", "Unsaved");
            Assert.Equal(new[] { "WK002", "Unsaved", "维修" }, new[] { Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"), Value(cPage, "Txt_PNWKTBM_PN_WKT_CONTEXT"),
                Value(cPage, "Txt_VARIABLE_PN_T_NAME01") });
            Assert.Contains("<ul class=\"exceptions\"></ul>", cPage);
            Assert.Equal("Valve repair", Scalar("SELECT PN_WKT_CONTEXT FROM PNWKTBM WHERE PN_WKT_CODE = 'WK002'"));
        }

        [Fact]
        public void DefaultThenAddNewSavesTheForm()
        {
            // DEFAULT fills a blank form with default codes, their names and a date.
            string cBlank = Page("ZZLiveBlock=DEMO&IsPostBack=1&ZZEventArgs=DEFAULT");
            Assert.Equal(new[] { "N01", "北区网路", "T1", "巡检", "2026/01/01" }, new[] { Value(cBlank, "Txt_PNWKTBM_PN_NET_CODE"),
                Value(cBlank, "Txt_VARIABLE_PN_NET_NAME01"), Value(cBlank, "Txt_PNWKTBM_PN_T_CODE"), Value(cBlank, "Txt_VARIABLE_PN_T_NAME01"), Value(cBlank, "Txt_PNWKTBM_PN_ENABLED_DATE") });

            // A quote and an ampersand check that the value survives encoding in both the post and
            // the rendered field.
            string cPage = Post(cBlank, "ZZEventArgs", "ADDNEW", "Txt_PNWKTBM_PN_WKT_CODE", "WK100", "Txt_PNWKTBM_PN_T_CODE", "T2", "Txt_PNWKTBM_PN_WKT_CONTEXT", "Pipe \"survey\" & co");
            Assert.Equal(new[] { "WK100", "维修", "Pipe \"survey\" & co", "admin" }, new[] { Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"),
                Value(cPage, "Txt_VARIABLE_PN_T_NAME01"), Value(cPage, "Txt_PNWKTBM_PN_WKT_CONTEXT"), Regex.Match(cPage, "UZADD_USER\">([^<]*)<").Groups[1].Value });
            // The saved row keeps the defaulted network and date, the chosen type, the adding user
            // and the security columns; substr keeps only the date part.
            Assert.Equal("N01|T2|Pipe \"survey\" & co|2026-01-01|admin|HQ|D10|50", Scalar("SELECT PN_NET_CODE || '|' || PN_T_CODE || '|' || PN_WKT_CONTEXT || '|' || substr(PN_ENABLED_DATE, 1, 10)"
                + " || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_CODE2 || '|' || ZSECURITY_RIGHT FROM PNWKTBM WHERE PN_WKT_CODE = 'WK100'"));
            // An unknown type code is reported as an error on the page.
            Assert.Contains("<li>类型: DataNotFd T9</li>", Post(cPage, "ZZEventArgs", "ADDNEW", "Txt_PNWKTBM_PN_WKT_CODE", "WK101", "Txt_PNWKTBM_PN_T_CODE", "T9"));
        }

        [Fact]
        public void UpdateSavesTheChangedForm()
        {
            string cPage = Post(Page("ZZLiveBlock=DEMO&lnk_PNWKTBM_PN_WKT_CODE=WK002"), "ZZEventArgs", "UPDATE", "Txt_PNWKTBM_PN_WKT_CONTEXT", "Valve replaced",
                "Txt_PNWKTBM_PN_FINISHED_DATE", "2026/03/15");
            Assert.Equal(new[] { "Valve replaced", "2026/03/15", "admin" }, new[] { Value(cPage, "Txt_PNWKTBM_PN_WKT_CONTEXT"),
                Value(cPage, "Txt_PNWKTBM_PN_FINISHED_DATE"), Regex.Match(cPage, "UZCHG_USER\">([^<]*)<").Groups[1].Value });
            Assert.Equal("Valve replaced|2026-03-15|admin|admin", Scalar("SELECT PN_WKT_CONTEXT || '|' || substr(PN_FINISHED_DATE, 1, 10) || '|' || ZCHG_USER || '|' || ZADD_USER"
                + " FROM PNWKTBM WHERE PN_WKT_CODE = 'WK002' AND ZCHG_DATE IS NOT NULL"));

            // The trigger aborts any later update, so the second UPDATE shows the database's
            // message.
            Scalar("CREATE TRIGGER PNWKTBM_LOCKED BEFORE UPDATE ON PNWKTBM BEGIN SELECT RAISE(ABORT, 'locked'); END");
            Assert.Matches("<li>UID02212K: [^<]*locked </li>", Post(cPage, "ZZEventArgs", "UPDATE", "Txt_PNWKTBM_PN_WKT_CONTEXT", "Valve checked"));
        }

        [Fact]
        public void DeleteRemovesTheRecordAndShowsTheNext()
        {
            // Deleting WK002 leaves WK003 as the current record.
            string cPage = Post(Page("ZZLiveBlock=DEMO&lnk_PNWKTBM_PN_WKT_CODE=WK002"), "ZZEventArgs", "DELETE");
            Assert.Equal("WK003", Value(cPage, "Txt_PNWKTBM_PN_WKT_CODE"));
            Assert.Equal(new[] { "WK001", "WK003", "WK004" }, Grid(cPage));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM PNWKTBM WHERE PN_WKT_CODE = 'WK002'"));
        }

        [Fact]
        public void SignInWithoutTheRightShowsItsError()
        {
            // VIEW lacks the add right, so the table keeps its four seeded rows.
            string cPage = Post(Page("ZZLiveBlock=VIEW"), "ZZEventArgs", "ADDNEW", "Txt_PNWKTBM_PN_WKT_CODE", "WK100");
            Assert.Contains("<li>UID02212K: NotAddnewRight </li>", cPage);
            Assert.Equal(4L, Scalar("SELECT COUNT(*) FROM PNWKTBM"));
        }
    }
}
