namespace Model
{
    /// <summary>
    /// Holds an HInterID and HEntryID pair with a receiver string and a bool read flag.
    /// </summary>
    public class ClsOA_ErrMsgBackBillSub2
    {
        public long HInterID;
        public long HEntryID;
        public string HReceiveMan;
        public bool HReadFlag;
    }
}
