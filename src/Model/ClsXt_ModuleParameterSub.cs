/*
 * Holds one per-cell parameter row as public fields: a cell name, hide flag, decimal count and
 * edit text, plus HInterID and HEntryID.
 */
namespace Model
{
    /// <summary>
    /// 模块参数设置明细
    /// </summary>
    public class ClsXt_ModuleParameterSub
    {
        public long HEntryID;
        public string HCellName;
        public bool HHideFlag;
        public string HDuiQi;
        public long HDecimal;
        public string HEditFlag;
        public long HInterID;
    }
}
