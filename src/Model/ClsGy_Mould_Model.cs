/*
 * Holds one record as public fields with no methods. The life fields here are whole-number longs,
 * while the fields with the same names on ClsGy_MouldFileMain are floats.
 */
namespace Model
{
    /// <summary>
    /// 模具设置
    /// </summary>
    public class ClsGy_Mould_Model
    {
        public long HItemID;
        public string HNumber;
        public string HBarCode;
        public string HName;
        public string HHelpCode;
        public bool HStopflag;
        public string HRemark;
        public bool HPhaseFlag;
        public string HhgNumber;
        public long HProcID;
        public long HParentID;
        public string HModel;
        /// <summary>
        /// HDesignLife, HUseLife and HLeaveLife are independent longs. Nothing here derives one
        /// from the others.
        /// </summary>
        public long HDesignLife;
        public long HUseLife;
        public long HLeaveLife;
        public long HWHID;
        public long HSPID;
        public string HPicNo;
    }
}
