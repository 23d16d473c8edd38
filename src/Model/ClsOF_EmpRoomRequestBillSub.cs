/*
 * Holds one detail row as public fields, adding a long employee ID, string phone and old address,
 * and long department, building, house type and dorm IDs to the shared source and close fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 员工入住申请表明细
    /// </summary>
    public class ClsOF_EmpRoomRequestBillSub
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
        public string HLinkPhone;
        /// <summary>
        /// HOldAddr is free text, while the location fields below it are long IDs that default to
        /// zero.
        /// </summary>
        public string HOldAddr;
        public long HDeptID;
        public long HBuildingID;
        public long HHouseTypeID;
        public long HDormID;
    }
}
