/*
 * Holds one source bill setting as plain public fields: tree placement values sit beside text
 * fields for a view name, report title, condition, ordering and key column.
 */
namespace Model
{
    /// <summary>
    /// 源单设置
    /// </summary>
    public class ClsXt_BillSourceSet_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public bool HRedBlueFlag;
        public string HSourceBillType;
        public string HSourceBillTypeName;
        public string HViewName;
        public string HReportTitle;
        /// <summary>
        /// Condition and ordering are raw text, and nothing here checks their content.
        /// </summary>
        public string HCondtion;
        public string HOrderSql;
        public string HKeyCol;
        public long HItemID;
    }
}
