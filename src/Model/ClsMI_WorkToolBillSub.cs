/*
 * Holds one tooling detail row as public fields: number, name, model and HVNum strings, process
 * IDs, HEquipmentID, HBom and the shared source and relation fields.
 */
namespace Model
{
    /// <summary>
    /// 治夹具清单明细
    /// </summary>
    public class ClsMI_WorkToolBillSub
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
        public string HWorkToolNumber;
        public string HWorkToolName;
        public long HProcID;
        public long HProcID_S;
        public string HWorkToolModel;
        public string HVNum;
        public long HEquipmentID;
        /// <summary>
        /// A long like the other ID fields.
        /// </summary>
        public long HBom;
    }
}
