/*
 * Holds one detail row: the source, relation and close fields, then skill name, speciality, card,
 * level, card dates and issuer, all as strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 劳动技能明细
    /// </summary>
    public class ClsHR_WorkSkillBillSub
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
        public string HSkillName;
        public string HSpecial;
        public string HCard;
        public string HLev;
        /// <summary>
        /// HCardDate and HCardEndDate are strings, so nothing here checks that the end follows the
        /// start.
        /// </summary>
        public string HCardDate;
        public string HCardEndDate;
        public string HSendCard;
    }
}
