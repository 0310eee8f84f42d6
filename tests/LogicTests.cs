/*
 * Drives UID02212KM's browse, default, add, update, delete, search and verify calls against the
 * seeded rows and asserts on the returned entities, exception lists and row counts. Each helper
 * call builds a new logic object over one shared StreamContext, which Dispose closes after the
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>UID02212KM joined as UID02212KUI.Process joins it, on a fresh database.</summary>
    public class LogicTests : Database, IDisposable
    {
        /// <summary>
        /// Null until _Trans first opens it, so Dispose closes it only if some call used it.
        /// </summary>
        private StreamContext _Context;

        /// <summary>Opened at first use, so that a test can change the data before.</summary>
        private StreamContext _Trans
        {
            get { return _Context ?? (_Context = new StreamContext("UID02212K") { Writeable = true }); }
        }

        public void Dispose()
        {
            if (_Context != null) _Context.Close();
        }

        /// <summary>
        /// Makes a new logic object for each call and runs Initialize on it. cLogonId picks whose
        /// rights apply: "admin" passes, while "viewer" and "nobody" are the refused users below.
        /// </summary>
        private UID02212KM Logic(string cLogonId = "admin")
        {
            UID02212KM oLogic = new UID02212KM { Trans = _Trans, ZZLiveBlock = "DEMO", ZZLOGON_ID = cLogonId };
            oLogic.Initialize();
            return oLogic;
        }

        /// <summary>
        /// The event goes in UDEF_CODE, and the current key and work centre go in the entity, as
        /// the screen passes them.
        /// </summary>
        private UID02212KE Browse(string cEvent, string cCode = "", string cWorkCentre = "")
        {
            return Logic().Retrieves(new XEventArgs { UDEF_CODE = cEvent }, new UID02212KE { PN_WKT_CODE = cCode, PN_WCZ_CODE = cWorkCentre });
        }

        /// <summary>
        /// Joins exceptions as "Name:Logistic" with commas, giving "" when there are none, e.g.
        /// "PN_NET_CODE:DataNotFd,PN_T_CODE:DataNotFd".
        /// </summary>
        private static string Error(UID02212KE oEntity)
        {
            return string.Join(",", oEntity.Exceptions.Select(e => e.Name + ":" + e.Logistic));
        }

        /// <summary>
        /// Net N01 and type T2 form a pair that none of the admin checks below refuse.
        /// </summary>
        private static UID02212KE New(string cCode, string cNet = "N01", string cType = "T2")
        {
            return new UID02212KE { PN_WKT_CODE = cCode, PN_NET_CODE = cNet, PN_T_CODE = cType, PN_WCZ_CODE = "WC03", PN_WKT_CONTEXT = "Pipe survey" };
        }

        [Fact]
        public void BrowseMovesThroughRecordsWithNames()
        {
            UID02212KE oFirst = Browse("FIRST");
            Assert.Equal(new[] { "WK001", "Verified", "北区网路", "巡检", "HQ" },
                new[] { oFirst.PN_WKT_CODE, oFirst.DATA_STATUS_CODE, oFirst.PN_NET_NAME01, oFirst.PN_T_NAME01, oFirst.USECURITY_CODE1 });
            Assert.Equal("2026/01/04 09:00:00", oFirst.UZADD_DATE);
            Assert.Equal("WK003", Browse("NEXT", "WK002").PN_WKT_CODE);
            Assert.Equal("WK001", Browse("PREV", "WK002").PN_WKT_CODE);
            Assert.Equal("WK004", Browse("LAST").PN_WKT_CODE);
            // CANCEL from WK003 is expected to give WK001, the first record, not the one passed
            // in.
            Assert.Equal("WK001", Browse("CANCEL", "WK003").PN_WKT_CODE);
            // With work centre WC02, NEXT from WK003 lands on WK004, so the work centre narrows
            // the records that browsing steps through.
            Assert.Equal("WK004", Browse("NEXT", "WK003", "WC02").PN_WKT_CODE);
        }

        [Fact]
        public void BrowseEndsAreReported()
        {
            Assert.Equal("PN_WKT_CODE:DataEOF", Error(Browse("NEXT", "WK004")));
            Assert.Equal("PN_WKT_CODE:DataBOF", Error(Browse("PREV", "WK001")));
            Assert.Equal("PN_WKT_CODE:DataBlank", Error(Browse("FIRST", "", "WC09")));
            Assert.Equal("PN_WKT_CODE:DataBlank", Error(Browse("LAST", "", "WC09")));
            // An empty event with an unknown key returns no exception, only DATA_STATUS_CODE
            // "Unproven".
            Assert.Equal("Unproven", Browse("", "WK999").DATA_STATUS_CODE);
        }

        [Fact]
        public void BrowseObeysDescendingOrderSetting()
        {
            // Runs before any Logic call, so the setting is already in the file when the lazy
            // context opens; with 'NO', FIRST gives WK004 and NEXT from WK002 gives WK001.
            Scalar("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
            Assert.Equal("WK004", Browse("FIRST").PN_WKT_CODE);
            Assert.Equal("WK001", Browse("NEXT", "WK002").PN_WKT_CODE);
            Assert.Equal("WK003", Browse("PREV", "WK002").PN_WKT_CODE);
        }

        [Fact]
        public void DefaultFillsEmptyValuesAndNames()
        {
            UID02212KE oEntity = Logic().Default(new UID02212KE());
            Assert.Equal(new[] { "N01", "北区网路", "T1", "巡检", "A", "OPEN" },
                new[] { oEntity.PN_NET_CODE, oEntity.PN_NET_NAME01, oEntity.PN_T_CODE, oEntity.PN_T_NAME01, oEntity.PN_APPV_CODE, oEntity.PN_WKT_STATUS });
            Assert.Equal(new DateTime(2026, 1, 1), oEntity.PN_ENABLED_DATE);

            // With N02 given, the code is kept, and both names follow it, including a type name
            // that differs from the empty case.
            UID02212KE oGiven = Logic().Default(new UID02212KE { PN_NET_CODE = "N02" });
            Assert.Equal(new[] { "N02", "南区网路", "安装" }, new[] { oGiven.PN_NET_CODE, oGiven.PN_NET_NAME01, oGiven.PN_T_NAME01 });
        }

        [Fact]
        public void AddNewRefusesUnknownCodesExistingKeyAndNoRight()
        {
            // Under unknown net N09 the type is refused too, and T2 is refused under N02 on the
            // next line, so a type is checked against the given net.
            Assert.Equal("PN_NET_CODE:DataNotFd,PN_T_CODE:DataNotFd", Error(Logic().AddNew(New("WK100", "N09"))));
            Assert.Equal("PN_T_CODE:DataNotFd", Error(Logic().AddNew(New("WK100", "N02", "T2"))));
            // The spaced key " WK001 " still counts as existing.
            Assert.Equal("PN_WKT_CODE:DataExist", Error(Logic().AddNew(New(" WK001 "))));
            Assert.Equal("UID02212K:NotAddnewRight", Error(Logic("viewer").AddNew(New("WK100"))));
            // Four rows remain, so none of the refused adds wrote a row.
            Assert.Equal(4L, Scalar("SELECT COUNT(*) FROM PNWKTBM"));
        }

        [Fact]
        public void UpdateRefusesMissingUnknownAndNoRight()
        {
            Assert.Equal("PN_WKT_CODE:DataMiss", Error(Logic().Update(New(""))));
            Assert.Equal("PN_WKT_CODE:DataNotFd", Error(Logic().Update(New("WK999"))));
            Assert.Equal("UID02212K:NotUpdateRight", Error(Logic("viewer").Update(New("WK002"))));
        }

        [Fact]
        public void DeleteRefusesMissingUnknownAndNoRight()
        {
            Assert.Equal("PN_WKT_CODE:DataMiss", Error(Logic().Delete(new UID02212KE())));
            Assert.Equal("PN_WKT_CODE:DataNotFd", Error(Logic().Delete(new UID02212KE { PN_WKT_CODE = "WK999" })));
            Assert.Equal("UID02212K:NotDeleteRight", Error(Logic("viewer").Delete(new UID02212KE { PN_WKT_CODE = "WK001" })));
        }

        [Fact]
        public void SearchFiltersTheQueryAndKeysEachRow()
        {
            // Eight extra rows bring the table to twelve, so the Top values below have something
            // to limit.
            Scalar("INSERT INTO PNWKTBM (PN_WKT_CODE) VALUES ('WK005'), ('WK006'), ('WK007'), ('WK008'), ('WK009'), ('WK010'), ('WK011'), ('WK012')");
            XEventArgs oArgs = new XEventArgs { Top = 10 };
            // T1/V1 and T2/V2 pair a column with a value; a column may carry its table prefix, and
            // the lowercase "open" still matches rows.
            oArgs.Data["T1"] = "PN_NET_CODE";
            oArgs.Data["V1"] = "N01";
            oArgs.Data["T2"] = "PNWKTBM.PN_WKT_STATUS";
            oArgs.Data["V2"] = "open";
            Wxf oWxf = Logic().Search(oArgs, new UID02212KE()).Wxf;
            Assert.Equal(new[] { "WK001", "WK002" }, oWxf.Rows.Select(r => (string)r["PN_WKT_CODE"]));
            // Each row's key is the Base64 of "column=value" for its key column.
            Assert.Equal(ZZGeneral.Base64Encoder("PN_WKT_CODE=WK002"), oWxf.Keys[1]);
            Assert.Equal(7, oWxf.Columns.Count);

            // With no filters, Top 1 still yields 2 rows and Top 20 yields all 12.
            Assert.Equal(2, Logic().Search(new XEventArgs { Top = 1 }, new UID02212KE()).Wxf.Rows.Count);
            Assert.Equal(12, Logic().Search(new XEventArgs { Top = 20 }, new UID02212KE()).Wxf.Rows.Count);
            Assert.Equal("UID02212K:NotAccessRight", Error(Logic("nobody").Search(oArgs, new UID02212KE())));
        }

        [Fact]
        public void VerifyAndDefaultOverAList()
        {
            // " WK200 " comes back trimmed and clean, while the second entity reports only its
            // unknown net, not its empty type.
            List<UID02212KE> oVerified = Logic().Verify(new List<UID02212KE> { New(" WK200 "), New("WK201", "N09", "") });
            Assert.Equal("WK200", oVerified[0].PN_WKT_CODE);
            Assert.Empty(oVerified[0].Exceptions);
            Assert.Equal("PN_NET_CODE:DataNotFd", Error(oVerified[1]));

            // Each entity in the list is defaulted on its own: the empty one gets N01's name and
            // the other keeps N02's.
            List<UID02212KE> oDefaults = Logic().Default(new List<UID02212KE> { new UID02212KE(), new UID02212KE { PN_NET_CODE = "N02" } });
            Assert.Equal(new[] { "北区网路", "南区网路" }, oDefaults.Select(e => e.PN_NET_NAME01));
        }
    }
}
