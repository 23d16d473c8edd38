/*
 * Holds one record as public fields with no behaviour. Flags start as false, strings as null and
 * numbers as 0.
 */
namespace Model
{
    /// <summary>
    /// 工序设置
    /// </summary>
    public class ClsGy_Process_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public bool HTypeFlow;
        public bool HTypeCount;
        /// <summary>
        /// HDeptNumber and HDeptID are assigned separately, and nothing here keeps them consistent.
        /// </summary>
        public string HDeptNumber;
        public long HSNo;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HDeptID;
        public string HBarCode;
        public long HProcessID_K3;
        public string HBillSubType;
        public bool HAutoTrunFlag;
        /// <summary>
        /// HFixPrice and HOverFixPrice are independent doubles, and no relation between them is
        /// enforced.
        /// </summary>
        public double HFixPrice;
        public double HOverFixPrice;
        public long HProcMulID;
        public string HProcCheckNote;
        public long HItemID;
    }
}
