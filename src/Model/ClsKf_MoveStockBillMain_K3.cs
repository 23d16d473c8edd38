/*
 * Bundles nine public fields into one mutable record with no constructor or methods, so every
 * field keeps its type default until assigned.
 */
using System;

namespace Model
{
    public class ClsKf_MoveStockBillMain_K3
    {
        public long HInterID;
        public string HBillNo;
        public string HBillType;
        public DateTime HDate;
        public long HSecManagerID;
        public long HKeeperID;
        public long HBillerID;
        public long HDeptID;
        public long HEmpID;
    }
}
