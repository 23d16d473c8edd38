/*
 * Holds one detail row as public fields: equipment number, name and model strings, process, tool
 * and program IDs, and the shared source and relation fields. Nothing checks these values or links
 * them to other records.
 */
namespace Model
{
    /// <summary>
    /// 设备清单明细
    /// </summary>
    public class ClsMI_EquipmentBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public bool HCloseType;
        public string HRemark;
        public string HEquipmentNumber;
        public string HEquipmentName;
        public long HProcID;
        public long HProcID_S;
        public string HEquipmentModel;
        public long HWorkToolID;
        public long HWorkProceID;
    }
}
