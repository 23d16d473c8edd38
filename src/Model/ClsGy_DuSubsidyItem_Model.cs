/*
 * Holds one deduction and subsidy item that carries, beyond the code-list fields, metadata for a
 * column. This covers a caption, an SQL column name, a data type, a default value, a length,
 * search settings, table names and the HSys and HMustSave flags.
 */
namespace Model
{
    /// <summary>
    /// 扣补资料设置
    /// </summary>
    public class ClsGy_DuSubsidyItem_Model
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
        public long HSno;
        public string HType;
        public string HCaption;
        public string HSQLColumnName;
        public string HDataType;
        public string HDefaultValue;
        /// <summary>
        /// HLength is an int, while every other numeric field here is a long.
        /// </summary>
        public int HLength;
        public bool HSys;
        public string HSearch;
        public bool HMustSave;
        public string HSearchTable;
        public string HTable;
        public long HItemID;
    }
}
