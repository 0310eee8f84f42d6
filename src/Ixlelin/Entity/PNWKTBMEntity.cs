/*
 * Holds one row of the PNWKTBM table as twenty-two properties, each tagged with AttributeMapping
 * giving table PNWKTBM and its column, and each reading and writing a matching private field. The
 * class inherits from EntityObject, and the attributes are what code reading them can use to pair
 * columns with properties; the accessors themselves run no queries and make no checks. Strings
 * start empty, dates start at DateTime.MinValue and the rights value starts at zero, so a freshly
 * built object returns no nulls until a caller assigns one. PN_NET_CODE and PN_T_CODE carry the
 * same column names as on PNTCDTMEntity.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// 程式名稱: PNWKTBMEntity 工作包(Entity)
	/// 程式說明: PNWKTBM
	/// </summary>
    public class PNWKTBMEntity : EntityObject
    {
        /// <summary>
        /// 网路
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_NET_CODE")]
        public string PN_NET_CODE
        {
            // Like every accessor in this class, the setter stores the value as given, so null
            // replaces the empty-string default and the getter then returns null.
            get { return this._PN_NET_CODE; }
            set { this._PN_NET_CODE = value; }
        }

        /// <summary>
        /// 作业站
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_WCZ_CODE")]
        public string PN_WCZ_CODE
        {
            get { return this._PN_WCZ_CODE; }
            set { this._PN_WCZ_CODE = value; }
        }

        /// <summary>
        /// 工作包
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_WKT_CODE")]
        public string PN_WKT_CODE
        {
            get { return this._PN_WKT_CODE; }
            set { this._PN_WKT_CODE = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_T_CODE")]
        public string PN_T_CODE
        {
            // The column name PN_T_CODE is shared with PNTCDTMEntity but is mapped here to table
            // PNWKTBM, and each class keeps the value in its own field.
            get { return this._PN_T_CODE; }
            set { this._PN_T_CODE = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_WKT_CONTEXT")]
        public string PN_WKT_CONTEXT
        {
            get { return this._PN_WKT_CONTEXT; }
            set { this._PN_WKT_CONTEXT = value; }
        }

        /// <summary>
        /// 启动日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_ENABLED_DATE")]
        public System.DateTime PN_ENABLED_DATE
        {
            // System.DateTime is a value type, so this property can never be null, and until it is
            // set it returns DateTime.MinValue, the same starting value as the other PN_*_DATE
            // properties.
            get { return this._PN_ENABLED_DATE; }
            set { this._PN_ENABLED_DATE = value; }
        }

        /// <summary>
        /// 完工日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_FINISHED_DATE")]
        public System.DateTime PN_FINISHED_DATE
        {
            get { return this._PN_FINISHED_DATE; }
            set { this._PN_FINISHED_DATE = value; }
        }

        /// <summary>
        /// 取消日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_CANCELLED_DATE")]
        public System.DateTime PN_CANCELLED_DATE
        {
            // The enabled, finished, cancelled and deadline dates are independent fields, and
            // nothing in this class keeps them in any order relative to one another.
            get { return this._PN_CANCELLED_DATE; }
            set { this._PN_CANCELLED_DATE = value; }
        }

        /// <summary>
        /// 预计完工日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_DEADLINE_DATE")]
        public System.DateTime PN_DEADLINE_DATE
        {
            get { return this._PN_DEADLINE_DATE; }
            set { this._PN_DEADLINE_DATE = value; }
        }

        /// <summary>
        /// 审核码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_APPV_CODE")]
        public string PN_APPV_CODE
        {
            get { return this._PN_APPV_CODE; }
            set { this._PN_APPV_CODE = value; }
        }

        /// <summary>
        /// 状态码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "PN_WKT_STATUS")]
        public string PN_WKT_STATUS
        {
            // The status and approval codes are plain strings, and the setters accept any value,
            // including empty or null.
            get { return this._PN_WKT_STATUS; }
            set { this._PN_WKT_STATUS = value; }
        }

        /// <summary>
        /// 登入日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZADD_DATE")]
        public System.DateTime ZADD_DATE
        {
            // ZADD_DATE and ZCHG_DATE are ordinary settable values that this class never stamps
            // itself, so they change only when a caller assigns them.
            get { return this._ZADD_DATE; }
            set { this._ZADD_DATE = value; }
        }

        /// <summary>
        /// 登入人员
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            get { return this._ZADD_USER; }
            set { this._ZADD_USER = value; }
        }

        /// <summary>
        /// 修改日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZCHG_DATE")]
        public System.DateTime ZCHG_DATE
        {
            get { return this._ZCHG_DATE; }
            set { this._ZCHG_DATE = value; }
        }

        /// <summary>
        /// 修改人员
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            get { return this._ZCHG_USER; }
            set { this._ZCHG_USER = value; }
        }

        /// <summary>
        /// 并发控制码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            // Each of the six ZSECURITY_CODE strings maps to its own column, and none is validated
            // against or linked to another here.
            get { return this._ZSECURITY_CODE1; }
            set { this._ZSECURITY_CODE1 = value; }
        }

        /// <summary>
        /// 部门代码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            get { return this._ZSECURITY_CODE2; }
            set { this._ZSECURITY_CODE2 = value; }
        }

        /// <summary>
        /// 人员代码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            get { return this._ZSECURITY_CODE3; }
            set { this._ZSECURITY_CODE3 = value; }
        }

        /// <summary>
        /// 系统代码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            get { return this._ZSECURITY_CODE4; }
            set { this._ZSECURITY_CODE4 = value; }
        }

        /// <summary>
        /// 动态代码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            get { return this._ZSECURITY_CODE5; }
            set { this._ZSECURITY_CODE5 = value; }
        }

        /// <summary>
        /// 管道代码
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            get { return this._ZSECURITY_CODE6; }
            set { this._ZSECURITY_CODE6 = value; }
        }

        /// <summary>
        /// 权限管理
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            // This is the only int property, and its setter accepts any Int32, negative values
            // included.
            get { return this._ZSECURITY_RIGHT; }
            set { this._ZSECURITY_RIGHT = value; }
        }

	//************************
	//*物件欄位設定 *
	//************************
		#region "AMSAttribute"
		//欄位值
		private string           _PN_NET_CODE        = "";
		private string           _PN_WCZ_CODE        = "";
		private string           _PN_WKT_CODE        = "";
		private string           _PN_T_CODE          = "";
		private string           _PN_WKT_CONTEXT     = "";
		/// <summary>
		/// new System.DateTime() yields zero ticks, which equals DateTime.MinValue with Kind
		/// Unspecified, and every other date field below starts the same way.
		/// </summary>
		private System.DateTime  _PN_ENABLED_DATE    = new System.DateTime();
		private System.DateTime  _PN_FINISHED_DATE   = new System.DateTime();
		private System.DateTime  _PN_CANCELLED_DATE  = new System.DateTime();
		private System.DateTime  _PN_DEADLINE_DATE   = new System.DateTime();
		private string           _PN_APPV_CODE       = "";
		private string           _PN_WKT_STATUS      = "";
		private System.DateTime  _ZADD_DATE          = new System.DateTime();
		private string           _ZADD_USER          = "";
		private System.DateTime  _ZCHG_DATE          = new System.DateTime();
		private string           _ZCHG_USER          = "";
		private string           _ZSECURITY_CODE1    = "";
		private string           _ZSECURITY_CODE2    = "";
		private string           _ZSECURITY_CODE3    = "";
		private string           _ZSECURITY_CODE4    = "";
		private string           _ZSECURITY_CODE5    = "";
		private string           _ZSECURITY_CODE6    = "";
		/// <summary>
		/// Zero is already default(int), so this initializer only makes the starting value
		/// explicit.
		/// </summary>
		private int              _ZSECURITY_RIGHT    = 0;
		#endregion
	}
}
