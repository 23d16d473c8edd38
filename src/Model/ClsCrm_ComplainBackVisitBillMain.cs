/*
 * Holds one customer return-visit record as public fields with no logic; numbers default to zero,
 * strings to null, HCloseType to false and the DateTime fields to DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户回访记录单主表
    /// </summary>
    public class ClsCrm_ComplainBackVisitBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        /// <summary>
        /// HTime is a separate DateTime from HDate, so setting one leaves the other at its default.
        /// </summary>
        public DateTime HTime;
        public long HCusID;
        public long HWorkCompID;
        public string HComplainTopic;
        public string HComplainType;
        public long HFirstLinkID;
        public string HExplanation;
        public string HComplainEmp;
        public string HGrade;
        public long HVisitEmpID;
        public long HDeptID;
        public string HVisitCourse;
        public string HVisitResult;
        /// <summary>
        /// HUseTimes is a float, while the HUseTime fields on the complaint classes are double, so
        /// a value copied from one of those into this field may lose precision.
        /// </summary>
        public float HUseTimes;
        public string HCusFeedback;
        public string HVisitCheck;
        public string HInnerBillNo;
    }
}
