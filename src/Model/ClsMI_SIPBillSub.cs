/*
 * Holds one file row as public fields: number, name, type, path and version strings, process IDs,
 * the maker's name and a send date, plus source and relation fields. No code checks any of them.
 */
using System;

namespace Model
{
    /// <summary>
    /// SIP清单明细
    /// </summary>
    public class ClsMI_SIPBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public bool HCloseType;
        public string HRemark;
        public string HFileNumber;
        public string HFileName;
        public long HProcID;
        public long HProcID_S;
        public string HFileType;
        public string HMakeUserName;
        /// <summary>
        /// A DateTime, so unset rows read DateTime.MinValue.
        /// </summary>
        public DateTime HSendDate;
        public string HPath;
        public string HVerNum;
    }
}
