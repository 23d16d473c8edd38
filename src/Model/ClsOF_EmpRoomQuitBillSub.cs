/*
 * Holds one detail row as public fields, adding long employee, dorm, department, building and
 * house type IDs and a string phone to the shared source and close fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 退房表明细
    /// </summary>
    public class ClsOF_EmpRoomQuitBillSub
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
        public long HEmpID;
        public long HDormID;
        public long HDeptID;
        public long HBuildingID;
        public long HHouseTypeID;
        /// <summary>
        /// HLinkPhone is a string, so leading zeros and separators are kept as supplied.
        /// </summary>
        public string HLinkPhone;
    }
}
