/*
 * Holds the header of a mould design request bill as public fields with no methods; it carries the
 * same project fields as ClsSc_MouldDesignPlanBillMain except HFileQty.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具设计申请单主表
    /// </summary>
    public class ClsSc_MouldDesignRequestBillMain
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
        /// <summary>
        /// Audit dates are strings rather than DateTime.
        /// </summary>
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
        public long HDeptID;
        public long HManagerID;
        public long HEmpID;
        public long HArtManagerID;
        public string HAdvice;
        /// <summary>
        /// A float like its counterpart in the plan header, keeping about seven significant digits.
        /// </summary>
        public float HProjectMoney;
        /// <summary>
        /// Unset DateTime fields stay DateTime.MinValue, which code reading them has to tell apart
        /// from a real date.
        /// </summary>
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public string HProjectNo;
        public string HProjectName;
        public string HAnalyse;
        public string HKeyAolve;
        public string HPlanResult;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
