/*
 * Holds one detail row as public fields with no logic. The DateTime field defaults to
 * DateTime.MinValue and the strings default to null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检验方案明细
    /// </summary>
    public class ClsGy_QCCheckProjectSub
    {
        public long HInterID;
        public long HEntryID;
        public string HBillNo_bak;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HPrjNo;
        public long HQCCheckItemID;
        /// <summary>
        /// HQCStd and HQCStdMax are strings, so any numeric comparison must first be parsed outside
        /// this class.
        /// </summary>
        public string HQCStd;
        public string HQCStdMax;
        public string HQCUnit;
    }
}
