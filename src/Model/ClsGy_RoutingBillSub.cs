/*
 * Holds one detail row as public fields with no methods; its long HInterID matches the name and
 * type of the HInterID on ClsGy_RoutingBillMain.
 */
namespace Model
{
    /// <summary>
    /// 工艺路线明细
    /// </summary>
    public class ClsGy_RoutingBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HProcID;
        public long HCenterID;
        /// <summary>
        /// HProcNo and HUnitTime are int while the id fields are long; ClsGy_RoutingBillMain
        /// declares HMainUnitTime as long, so copying that value here needs an explicit cast.
        /// </summary>
        public int HProcNo;
        public int HUnitTime;
        public float HWorkQty;
        public string HRemark;
        public string HTimeUnit;
        public float HReadyTime;
        public float HQueueTime;
        public float HMoveTime;
        /// <summary>
        /// The _S fields sit beside the plain HProcID, HCenterID and HWorkQty; HWorkQty_S is double
        /// while HWorkQty is float, so moving values between them changes precision.
        /// </summary>
        public long HProcID_S;
        public long HCenterID_S;
        public string HMouldNo;
        public string HPackStd;
        public string HPack;
        public string HPutArea;
        public double HWorkQty_S;
        public double HSubStdEmpQty_S;
        public double HChangeMould;
        public double HMyWorkDays;
        public double HMyFixWorkDays;
        public string HCloseMan;
        public bool HCloseType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        /// <summary>
        /// Numeric types are mixed: these relation amounts are double and the prices below are
        /// float, so sums across them widen to double.
        /// </summary>
        public double HRelationQty;
        public double HRelationMoney;
        public float HFixPrice;
        public float HProcPrice;
        public float HBadPrice;
        public float HWasterPrice;
        public bool HStdFlag;
        public float HBeginDayQty;
        public float HBeginFixQty;
        public bool HAutoTrunFlag;
        public float HFixWorkDays;
        public float HTrunWorkDays;
        public float HReadyTimes;
        public float HICMOReadyTimes;
        public float HSubStdEmpQty;
        public float HSubCanUseSourceQty;
        public string HProcType;
        /// <summary>
        /// HPassRate and HSumPassRate are plain floats with no range check, so any value, including
        /// negatives, can be stored.
        /// </summary>
        public float HPassRate;
        public float HSumPassRate;
        public long HSupID;
        public bool HSupFlag;
        public bool HNextProcFlag;
        public bool HFlowProc;
        public string HTechnologyParameter;
        public string HPicNum;
        public string HProcCheckNote;
        public double HOverRate;
    }
}
