/*
 * Line record of public fields with no methods. Most quantity, packing and price fields are long,
 * while HProdPrice, HProdMoney, HSellRate and HSellPrice are double.
 */
namespace Model
{
    /// <summary>
    /// 报价单明细
    /// </summary>
    public class ClsXs_SeQuotation_ccjgBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HProdQty;
        public long HRelMaterID;
        /// <summary>
        /// HNetProdPrice is long, so it holds only whole numbers, and an explicit (long) cast of
        /// 12.5 stores 12.
        /// </summary>
        public long HNetProdPrice;
        public long HBigPack;
        public long HColorMidPack;
        public long HWhiteMidPack;
        public long HColorSmlPack;
        public long HWhiteSmlPack;
        public long HPaperCard;
        public long HPlasticBag;
        public long HPlasticCard;
        public long HMantle;
        public long HPlasticShelves;
        /// <summary>
        /// Nothing derives HSellPrice or HProdMoney from HProdPrice, HProdQty or HSellRate; each is
        /// stored exactly as given.
        /// </summary>
        public double HProdPrice;
        public double HProdMoney;
        public double HSellRate;
        public double HSellPrice;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
