/*
 * Holds one row of the PNTCDTM table as three string properties, each tagged with AttributeMapping
 * naming that table and its column so that code reading these attributes can pair columns with
 * properties. Each property passes straight through to a private field that starts as an empty
 * string, so a new object returns "" rather than null for every value.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// 程式名稱: PNTCDTMEntity 类型(Entity)
	/// 程式說明: PNTCDTM
	/// </summary>
    public class PNTCDTMEntity : EntityObject
    {
        /// <summary>
        /// 网路
        /// </summary>
        [AttributeMapping(TableName = "PNTCDTM", ColumnName = "PN_NET_CODE")]
        public string PN_NET_CODE
        {
            // The setter stores its argument unchanged, so assigning null replaces the
            // empty-string default, and the getter then returns null.
            get { return this._PN_NET_CODE; }
            set { this._PN_NET_CODE = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        [AttributeMapping(TableName = "PNTCDTM", ColumnName = "PN_T_CODE")]
        public string PN_T_CODE
        {
            get { return this._PN_T_CODE; }
            set { this._PN_T_CODE = value; }
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        [AttributeMapping(TableName = "PNTCDTM", ColumnName = "PN_T_NAME01")]
        public string PN_T_NAME01
        {
            get { return this._PN_T_NAME01; }
            set { this._PN_T_NAME01 = value; }
        }

	//************************
	//*物件欄位設定 *
	//************************
		#region "AMSAttribute"
		//欄位值
		private string           _PN_NET_CODE        = "";
		private string           _PN_T_CODE          = "";
		private string           _PN_T_NAME01        = "";
		#endregion
	}
}
