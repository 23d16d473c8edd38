/*
 * Holds one detail row as public fields, adding employee and department IDs plus two sets of
 * building, house type and dorm IDs to the shared source and close fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 员工调寝单明细
    /// </summary>
    public class ClsOF_EmpChangeRoomBillSub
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
        public long HDeptID;
        /// <summary>
        /// The HOld fields and the plain HBuildingID, HHouseTypeID and HDormID form two parallel
        /// sets of three long IDs, each zero until set.
        /// </summary>
        public long HOldBuildingID;
        public long HOldHouseTypeID;
        public long HOldDormID;
        public long HBuildingID;
        public long HHouseTypeID;
        public long HDormID;
    }
}
