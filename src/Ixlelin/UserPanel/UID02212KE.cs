/*
 * Holds one PNWKTBM work-package record as get/set properties over private backing fields. An
 * AttributeMapping on each data property names its column in table PNWKTBM or VARIABLE. The
 * unmapped properties carry request state: a data status code, activity codes, a Wxf object, six
 * security codes with an integer right, and four audit strings. A public Exceptions list collects
 * the LogisticException objects raised while the record is processed. PK_DATA is not stored: it is
 * rebuilt from PN_WKT_CODE on every read. Every backing field is initialised, so a new instance
 * has no null strings, dates at DateTime.MinValue, a data status of "Unproven" and a right of 50.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// 程式名稱: UID02212KE管理工站表格元件項目(Entity)
	/// 程式說明: WKT
	/// 程式記錄: Create @ 2008/07/07 下午 04:44:53
	/// EntityID: 88153368-BA25-42B8-8E43-338195640A34
	/// </summary>
    public class UID02212KE : EntityObject
    {
        /// <summary>
        /// 网路
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_NET_CODE")]
        public string PN_NET_CODE
        {
            // The backing field starts as an empty string, so a new entity returns "" here, not
            // null, until a value is set.
            get { return this._PN_NET_CODE; }
            set { this._PN_NET_CODE = value; }
        }

        /// <summary>
        /// 网路
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "PN_NET_NAME01")]
        public string PN_NET_NAME01
        {
            // Unlike the code properties around it, this name maps to table VARIABLE, not PNWKTBM;
            // PN_T_NAME01 below does the same beside PN_T_CODE.
            get { return this._PN_NET_NAME01; }
            set { this._PN_NET_NAME01 = value; }
        }

        /// <summary>
        /// 作业站
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_WCZ_CODE")]
        public string PN_WCZ_CODE
        {
            get { return this._PN_WCZ_CODE; }
            set { this._PN_WCZ_CODE = value; }
        }

        /// <summary>
        /// 工作包
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_WKT_CODE")]
        public string PN_WKT_CODE
        {
            // PN_WKT_CODE is the only value PK_DATA reads, and the only value the PICKUP branch of
            // UID02212KUI.OnRetrieve copies into the entity.
            get { return this._PN_WKT_CODE; }
            set { this._PN_WKT_CODE = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_T_CODE")]
        public string PN_T_CODE
        {
            get { return this._PN_T_CODE; }
            set { this._PN_T_CODE = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "PN_T_NAME01")]
        public string PN_T_NAME01
        {
            get { return this._PN_T_NAME01; }
            set { this._PN_T_NAME01 = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_WKT_CONTEXT")]
        public string PN_WKT_CONTEXT
        {
            get { return this._PN_WKT_CONTEXT; }
            set { this._PN_WKT_CONTEXT = value; }
        }

        /// <summary>
        /// 启动日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_ENABLED_DATE")]
        public System.DateTime PN_ENABLED_DATE
        {
            // The four PN_*_DATE properties are non-nullable DateTime values, so an unset date
            // reads as DateTime.MinValue rather than null.
            get { return this._PN_ENABLED_DATE; }
            set { this._PN_ENABLED_DATE = value; }
        }

        /// <summary>
        /// 完工日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_FINISHED_DATE")]
        public System.DateTime PN_FINISHED_DATE
        {
            get { return this._PN_FINISHED_DATE; }
            set { this._PN_FINISHED_DATE = value; }
        }

        /// <summary>
        /// 取消日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_CANCELLED_DATE")]
        public System.DateTime PN_CANCELLED_DATE
        {
            get { return this._PN_CANCELLED_DATE; }
            set { this._PN_CANCELLED_DATE = value; }
        }

        /// <summary>
        /// 预计完工日期
        /// </summary>
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_DEADLINE_DATE")]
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
        [AttributeMapping(TableName = "PNWKTBM",  ColumnName = "PN_WKT_STATUS")]
        public string PN_WKT_STATUS
        {
            get { return this._PN_WKT_STATUS; }
            set { this._PN_WKT_STATUS = value; }
        }

        /// <summary>
        /// 资料状态码
        /// </summary>
        public string DATA_STATUS_CODE
        {
            // Starts as "Unproven"; UID02212KUI.OnRetrieve copies a retrieved entity into its view
            // only when this reads exactly "Verified".
            get { return this._DATA_STATUS_CODE; }
            set { this._DATA_STATUS_CODE = value; }
        }

        /// <summary>
        /// 交易敘述码
        /// </summary>
        public string DATA_ATVT_CODE
        {
            get { return this._DATA_ATVT_CODE; }
            set { this._DATA_ATVT_CODE = value; }
        }

        /// <summary>
        /// 活动码
        /// </summary>
        public string ATVT_CODE
        {
            get { return this._ATVT_CODE; }
            set { this._ATVT_CODE = value; }
        }

        /// <summary>
        /// 第三公共轮入参数
        /// </summary>
        public string P_DATA
        {
            get { return this._P_DATA; }
            set { this._P_DATA = value; }
        }

        /// <summary>
        /// 标准库轮传变量
        /// </summary>
        public Wxf Wxf
        {
            // The backing field is created with new Wxf(), so a new entity never returns null
            // here, but the setter stores whatever it is given, null included.
            get { return this._Wxf; }
            set { this._Wxf = value; }
        }

        /// <summary>
        /// PK_DATA has only a getter and is recomputed on every read, so it always follows the
        /// current PN_WKT_CODE.
        /// </summary>
        public string PK_DATA
        {
            get{  
				// For PN_WKT_CODE "A1" the text passed to Base64Encoder is "PN_WKT_CODE=A1", the
				// same key=value shape that the PICKUP branch of UID02212KUI.OnRetrieve splits on
				// '=' with Base64 decoding turned on.
				return Ixlelin.Framework.Util.ZZGeneral.Base64Encoder("PN_WKT_CODE=" + PN_WKT_CODE);
            }
        }
        

        /// <summary>
        /// 并发控制码
        /// </summary>
        public string USECURITY_CODE1
        {
            // The six USECURITY_CODE properties carry no AttributeMapping and each starts as an
            // empty string.
            get { return this._USECURITY_CODE1; }
            set { this._USECURITY_CODE1 = value; }
        }

        /// <summary>
        /// 部门代码
        /// </summary>
        public string USECURITY_CODE2
        {
            get { return this._USECURITY_CODE2; }
            set { this._USECURITY_CODE2 = value; }
        }

        /// <summary>
        /// 人员代码
        /// </summary>
        public string USECURITY_CODE3
        {
            get { return this._USECURITY_CODE3; }
            set { this._USECURITY_CODE3 = value; }
        }

        /// <summary>
        /// 系统代码
        /// </summary>
        public string USECURITY_CODE4
        {
            get { return this._USECURITY_CODE4; }
            set { this._USECURITY_CODE4 = value; }
        }

        /// <summary>
        /// 动态代码
        /// </summary>
        public string USECURITY_CODE5
        {
            get { return this._USECURITY_CODE5; }
            set { this._USECURITY_CODE5 = value; }
        }

        /// <summary>
        /// 管道代码
        /// </summary>
        public string USECURITY_CODE6
        {
            get { return this._USECURITY_CODE6; }
            set { this._USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// 权限管理
        /// </summary>
        public int USECURITY_RIGHT
        {
            // Unlike the six string codes, this is an int, and it starts at 50 instead of empty or
            // zero.
            get { return this._USECURITY_RIGHT; }
            set { this._USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// 登入日期
        /// </summary>
        public string UZADD_DATE
        {
            // The audit dates are strings, unlike the PN_*_DATE properties, so whatever text is
            // assigned is kept as given, with no date parsing.
            get { return this._UZADD_DATE; }
            set { this._UZADD_DATE = value; }
        }

        /// <summary>
        /// 登入人员
        /// </summary>
        public string UZADD_USER
        {
            get { return this._UZADD_USER; }
            set { this._UZADD_USER = value; }
        }

        /// <summary>
        /// 修改日期
        /// </summary>
        public string UZCHG_DATE
        {
            get { return this._UZCHG_DATE; }
            set { this._UZCHG_DATE = value; }
        }

        /// <summary>
        /// 修改人员
        /// </summary>
        public string UZCHG_USER
        {
            get { return this._UZCHG_USER; }
            set { this._UZCHG_USER = value; }
        }
        
        
        
	//************************
	//*物件欄位設定 *
	//************************
		#region "AMSAttribute"
		//欄位值
		private System.DateTime _PN_ENABLED_DATE     = new System.DateTime();
		/// <summary>
		/// The date fields are initialised with new DateTime(), which equals DateTime.MinValue.
		/// </summary>
		private System.DateTime _PN_FINISHED_DATE    = new System.DateTime();
		private System.DateTime _PN_CANCELLED_DATE   = new System.DateTime();
		private System.DateTime _PN_DEADLINE_DATE    = new System.DateTime();
		/// <summary>
		/// Each string field starts as "", so callers can concatenate or compare these values
		/// without a null check.
		/// </summary>
		private string    _PN_NET_CODE       = "";
		private string    _PN_NET_NAME01     = "";
		private string    _PN_WCZ_CODE       = "";
		private string    _PN_WKT_CODE       = "";
		private string    _PN_T_CODE         = "";
		private string    _PN_T_NAME01       = "";
		private string    _PN_WKT_CONTEXT    = "";
		private string    _PN_APPV_CODE      = "";
		private string    _PN_WKT_STATUS     = "";

		//個物件
		public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();
		private string    _DATA_ATVT_CODE            = "";
		/// <summary>
		/// This initial value differs from "Verified", which is the value UID02212KUI waits for
		/// before it accepts a retrieved entity.
		/// </summary>
		private string    _DATA_STATUS_CODE          = "Unproven";
        private string    _ATVT_CODE                 = "";
        private string    _P_DATA                    = "";
        private Wxf       _Wxf          = new Wxf();
		//安控(權限)資料
		private string   _USECURITY_CODE1  ="";
		private string   _USECURITY_CODE2  ="";
		private string   _USECURITY_CODE3  ="";
		private string   _USECURITY_CODE4  ="";
		private string   _USECURITY_CODE5  ="";
		private string   _USECURITY_CODE6  ="";
		/// <summary>
		/// The starting right of 50 applies to every new instance until a caller assigns another
		/// value.
		/// </summary>
		private int      _USECURITY_RIGHT  =50;

		//輔助資料欄位
		private string   _UZADD_DATE    ="";
		/// <summary>
		/// The four audit fields start empty, and nothing in this class fills them in.
		/// </summary>
		private string   _UZADD_USER    ="";
		private string   _UZCHG_DATE    ="";
		private string   _UZCHG_USER    ="";
		#endregion
	}
}
