namespace Model
{
    /// <summary>
    /// 补扣明细主表
    /// </summary>
    public class ClsPay_OtherMoneyMain
    {
        public long HInterID;
    }
}
