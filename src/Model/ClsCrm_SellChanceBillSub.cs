/*
 * Holds one opportunity line as public fields.
 */
namespace Model
{
    /// <summary>
    /// 销售机会明细
    /// </summary>
    public class ClsCrm_SellChanceBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public double HQty;
        public double HPrice;
        /// <summary>
        /// HMoney is stored, not computed: with HQty 3 and HPrice 2.5, HMoney stays whatever was
        /// assigned and is not 7.5 unless set so.
        /// </summary>
        public double HMoney;
        public string HSubDate;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
