/*
 * Holds one detail row: the source, relation and close fields, then an insurance ID, a book number
 * and three date strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 保险登记明细
    /// </summary>
    public class ClsHR_InsuranceBookBillSub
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
        /// <summary>
        /// HInsuranceID stays 0 when unset; the three dates after HBookNo are strings with no
        /// format enforced.
        /// </summary>
        public long HInsuranceID;
        public string HBookNo;
        public string HBookDate;
        public string HBeginDate;
        public string HEndDate;
    }
}
