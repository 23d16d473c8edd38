/*
 * Holds one detail row of IDs, batch number and close data as public fields; unlike the in and out
 * detail classes, it has no quantity, money or relation fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 虚仓调拨单明细
    /// </summary>
    public class ClsKf_VirtualStockMoveBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public long HWHID;
        public long HSCWHID;
        public long HSPID;
        public long HSCSPID;
        public long HSPGroupID;
        /// <summary>
        /// The only detail class here that has both HSPGroupID and HSCSPGroupID.
        /// </summary>
        public long HSCSPGroupID;
        public string HBatchNo;
    }
}
