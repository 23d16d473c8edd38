/*
 * Holds a header as four public fields with no logic.
 */
namespace Model
{
    /// <summary>
    /// 工艺路线主表
    /// </summary>
    public class ClsK3_RoutingBillMain
    {
        public long HInterID;
        public string HBillNo;
        public string HName;
        public long HMaterID;
    }
}
