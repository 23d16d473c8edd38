/*
 * Holds one service record as public fields; HBeginDate and HEndDate are DateTime values, and
 * HUseTime is a double stored on its own.
 */
using System;

namespace Model
{
    /// <summary>
    /// 服务记录单主表
    /// </summary>
    public class ClsCrm_CusServiceBillMain
    {
        public DateTime HDate;
        public string HConText;
        /// <summary>
        /// HManager and HManagerNumber, like HCusID and HCusNumber, are assigned separately.
        /// </summary>
        public long HManager;
        public string HManagerNumber;
        public long HCusID;
        public string HCusNumber;
        public long HLinkManID;
        public string HServiceType;
        public string HServiceWay;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        /// <summary>
        /// Nothing here computes HUseTime from HBeginDate and HEndDate; a service from 9:00 to
        /// 11:30 still has HUseTime 0 until a caller writes 2.5 or another value.
        /// </summary>
        public double HUseTime;
        public string HServiceStatus;
        public string HServiceContent;
        public string HCusFeedback;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
