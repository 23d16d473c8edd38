/*
 * HValue is typed object, so value types stored in it are boxed.
 */
namespace Model
{
    public class ClsGy_SelfEntryValue
    {
        public long HInterID;
        public long HEntryID;
        public string HSQLColumnName;
        public string HCaption;
        public object HValue;
    }
}
