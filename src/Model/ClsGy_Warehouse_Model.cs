/*
 * Holds one record in public fields with no behaviour; HUseFlag is a string while HIsStockMgr is a
 * bool.
 */
namespace Model
{
    /// <summary>
    /// 仓库设置
    /// </summary>
    public class ClsGy_Warehouse_Model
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
        public long HEmpID;
        public string HAddress;
        public string HPhone;
        public long HItemID;
        public string HUseFlag;
        public string HBarCode;
        public bool HIsStockMgr;
        /// <summary>
        /// HSPGroupID shares its name with the field on ClsGy_StockPlace_Model; nothing here
        /// enforces a match.
        /// </summary>
        public long HSPGroupID;
    }
}
