namespace Model
{
    /// <summary>
    /// 检具档案明细
    /// </summary>
    public class ClsGy_CheckToolsFileSub
    {
    }
}
