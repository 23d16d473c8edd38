/*
 * Holds one detail row as public fields, adding long building, dorm and house type IDs and string
 * name, company and phone fields to the shared source and close fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 临时入住申请表明细
    /// </summary>
    public class ClsOF_EmpTempRoomRequestBillSub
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
        public long HBuildingID;
        public long HDormID;
        public long HHouseTypeID;
        /// <summary>
        /// HEmpName and HCompName are strings, not IDs, so nothing here ties them to another
        /// record.
        /// </summary>
        public string HEmpName;
        public string HCompName;
        public string HLinkPhone;
    }
}
