/*
 * Holds one detail row as public fields with no behaviour. Most timing, quantity and price fields
 * are float, which keeps about seven significant digits.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具工艺路线明细
    /// </summary>
    public class ClsGy_MouldRoutingBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HProcNo;
        public long HProcID;
        public long HCenterID;
        /// <summary>
        /// HTimeUnit is a free string, while HUnitTime is a long, so only whole numbers fit
        /// HUnitTime.
        /// </summary>
        public string HTimeUnit;
        public long HUnitTime;
        public float HWorkQty;
        public float HSubStdEmpQty;
        public float HSubCanUseSourceQty;
        public float HMyWorkDays;
        public float HMyFixWorkDays;
        /// <summary>
        /// The price fields are float. For example, 0.1f widened to double reads
        /// 0.10000000149011612, so these values are not exact decimals.
        /// </summary>
        public float HFixPrice;
        public float HProcPrice;
        public float HBadPrice;
        public float HWasterPrice;
        /// <summary>
        /// HStdFlag and HAutoTrunFlag are bools that start as false.
        /// </summary>
        public bool HStdFlag;
        public float HReadyTime;
        public float HQueueTime;
        public float HMoveTime;
        public float HBeginDayQty;
        public float HBeginFixQty;
        public float HFixWorkDays;
        public float HTrunWorkDays;
        public float HReadyTimes;
        public float HICMOReadyTimes;
        public bool HAutoTrunFlag;
    }
}
