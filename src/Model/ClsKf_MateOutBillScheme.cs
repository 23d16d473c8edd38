/*
 * Holds one record per entry and item as public fields with no logic. It has material, process,
 * warehouse, group, quantity, bar code and source-bill links, with the same field set as
 * ClsKf_ICStockBillScheme.
 */
using System;

namespace Model
{
    public class ClsKf_MateOutBillScheme
    {
        public long HInterID;
        public long HEntryID;
        public long HItemID;
        public string HBillType;
        public long HMaterID;
        public long HProcID;
        /// <summary>
        /// HWhID differs in case from HWHID elsewhere, and C# treats the two as distinct names.
        /// </summary>
        public long HWhID;
        public long HGroupID;
        public double HQty;
        public string HBarCode;
        public string HAddr;
        public string HMaker;
        /// <summary>
        /// Here HMakeDate is a DateTime, unlike the string HMakeDate on the headers.
        /// </summary>
        public DateTime HMakeDate;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public long HSourceItemID;
    }
}
