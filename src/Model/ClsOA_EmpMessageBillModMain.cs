/*
 * Holds one row as public fields: a long HItemID, a bool HStopflag defaulting to false, and
 * strings for user, bill types, receivers, message text and send type.
 */
namespace Model
{
    /// <summary>
    /// 个人消息主表
    /// </summary>
    public class ClsOA_EmpMessageBillModMain
    {
        public long HItemID;
        public bool HStopflag;
        public string HRemark;
        public string HUser;
        public string HSendBillType;
        public string HBillType;
        public string HReceiveMan;
        public string HSendMessage;
        public string HSendType;
    }
}
