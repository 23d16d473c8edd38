/*
 * Holds one IC card record that links a card number and card ID to an employee ID and HK3UserID.
 * HMakeDate is a DateTime, while HMaker is plain text.
 */
using System;

namespace Model
{
    /// <summary>
    /// IC卡管理设置
    /// </summary>
    public class ClsGy_ICCard_Model
    {
        public string HCardNo;
        public long HCardID;
        public long HEmpID;
        public string HMaker;
        public string HCardType;
        public long HK3UserID;
        public DateTime HMakeDate;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
