/*
 * Records one print event as public fields: type, who printed, when, and HCardID.
 */
using System;

namespace Model
{
    /// <summary>
    /// 打印记录表
    /// </summary>
    public class ClsXt_PrintBill_Model
    {
        public string HPrintType;
        public string HPrintMan;
        public DateTime HPrintDate;
        public long HCardID;
    }
}
