namespace Pub_Class
{
    /// <summary>
    /// A source-bill line picked in frmHlpBillList, with the IDs as text.
    /// </summary>
    public class BillSelect_A3
    {
        public string BillNo;
        public string BillMainID;
        public string BillSubID;
        public string BillTitle;
        public string BillType;
    }
}
