namespace Pub_Class
{
    /// <summary>
    /// A source-bill line picked in frmHlpBillList.
    /// </summary>
    public class BillSelect
    {
        public string BillNo;
        public long BillMainID;
        public long BillSubID;
        public string BillTitle;
        public string BillType;
    }
}
