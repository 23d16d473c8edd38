/*
 * Holds one row as public fields that name a bill type, table, field, base table and display field
 * as strings; nothing here checks that these names exist.
 */
namespace Model
{
    /// <summary>
    /// 字段对应表主表
    /// </summary>
    public class ClsOA_FieldToChangeMain
    {
        public long HItemID;
        public bool HStopflag;
        public string HRemark;
        public string HBillType;
        public string HBillName;
        public string HText;
        public string HTableName;
        public string HType;
        public string HFieldName;
        public string HBaseTable;
        public string HShowFieldName;
    }
}
