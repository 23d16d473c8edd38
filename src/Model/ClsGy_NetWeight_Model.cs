/*
 * Holds one record of four public fields. HQty is a double and the rest are longs.
 */
namespace Model
{
    /// <summary>
    /// 净重设置
    /// </summary>
    public class ClsGy_NetWeight_Model
    {
        public long HInterID;
        public long HMaterID;
        public double HQty;
        public long HItemID;
    }
}
