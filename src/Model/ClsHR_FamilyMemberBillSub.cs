/*
 * Holds one detail row: the source, relation and close fields of the other detail classes, then a
 * family member's name, relation, date, contact and address text. Every field after HRemark is a
 * string, so none is parsed or checked here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 家庭成员明细
    /// </summary>
    public class ClsHR_FamilyMemberBillSub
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
        public string HEmpName;
        public string HRelation;
        /// <summary>
        /// HDate here is a string, unlike the DateTime HDate on the header classes in this
        /// namespace.
        /// </summary>
        public string HDate;
        public string HVisage;
        public string HBusiness;
        public string HPostName;
        public string HLinkPhone1;
        public string HLinkPhone2;
        public string HWorkComp;
        public string HCompAddr;
        public string HHomeAddr;
    }
}
