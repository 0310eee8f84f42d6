// Plain stand-in of the maker's sign-in and rights service (a sign-in service, not rebuilt): the
// signed-in sessions, document rights and data rights are read from small tables (ZZLIVE, ZZDOCS_RIGHT,
// ZZDATA_AUTH in stubs/framework.sql); no password, no rule beyond a row's presence.
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>The signed-in sessions: a live block's row of ZZLIVE (LOGON_ID, LOGON_LANG), empty when unknown.</summary>
    public class XLiveManagement
    {
        private static readonly XLiveManagement _Instance = new XLiveManagement();
        public string DbName = "";

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public VContexts this[string cLiveBlock]
        {
            get
            {
                List<VContexts> oRows = VContexts.Rows(new StreamContext(DbName), "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cLiveBlock);
                return oRows.Count > 0 ? oRows[0] : new VContexts();
            }
        }
    }

    /// <summary>A right of a user on a screen: a row of ZZDOCS_RIGHT exists.</summary>
    public class ZZDocsPermission
    {
        public string ZZLiveBlock = "";
        public StreamContext Trans;

        public bool AccessRight(string cUid, string cLogonId, string cRight)
        {
            return VContexts.Rows(Trans, "SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUid, cLogonId, cRight).Count > 0;
        }
    }

    /// <summary>The user's data rights: ACCESS_AUTH is the user's row of ZZDATA_AUTH; the conditions add no rule.</summary>
    public class ZZDataPermission
    {
        public string ZZLiveBlock = "";
        public string ZZLOGON_ID = "";
        public string TABLE_NAME = "";
        public StreamContext Trans;
        public VContexts ACCESS_AUTH = new VContexts();

        public void DataAccessRight()
        {
            List<VContexts> oRows = VContexts.Rows(Trans, "SELECT * FROM ZZDATA_AUTH WHERE LOGON_ID = @p0", ZZLOGON_ID);
            ACCESS_AUTH = oRows.Count > 0 ? oRows[0] : new VContexts();
        }

        public void AccessCondition(Condition oCondition)
        {
        }

        public void UpdateCondition(Condition oCondition)
        {
        }

        public void DeleteCondition(Condition oCondition)
        {
        }
    }
}
