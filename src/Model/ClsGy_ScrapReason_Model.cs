/*
 * Holds the common fields plus both HDeptID and HDeptNumber; they are separate fields, so nothing
 * here keeps them in step.
 */
namespace Model
{
    /// <summary>
    /// 报废原因设置
    /// </summary>
    public class ClsGy_ScrapReason_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HDeptID;
        public string HDeptNumber;
        public long HProcID;
        public string HBarCode;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
