/*
 * Links a line center ID to a source ID, with HSNo, a bool union flag and two source strings.
 */
namespace Model
{
    /// <summary>
    /// 产线中心关联表明细
    /// </summary>
    public class ClsGy_LineCenterSub
    {
        public long HLineCenterID;
        public long HSourceID;
        public long HSNo;
        public bool HUnionFlag;
        public string HFstSource;
        public string HKeySource;
    }
}
