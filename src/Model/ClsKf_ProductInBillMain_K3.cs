/*
 * Declares eleven public fields and no logic; four of them carry an F prefix rather than H, so
 * names must be matched exactly as declared.
 */
using System;

namespace Model
{
    public class ClsKf_ProductInBillMain_K3
    {
        public long HInterID;
        public string HBillNo;
        public string HBillType;
        public DateTime HDate;
        public long FDeptID;
        public long FFManagerID;
        public long FSManagerID;
        public long HBillerID;
        public long FSelTranType;
        public string HRemark;
        public long HGroupID;
    }
}
