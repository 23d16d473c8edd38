/*
 * Holds name, caption, type text, display number and length values as public fields with no
 * checks.
 */
namespace Model
{
    public class ClsGy_SelfEntry
    {
        public string HSQLColumnName;
        public string HCaption;
        public string HDataType;
        public int HDisplayNo;
        public long HLength;
        public long HSno;
        public string HType;
    }
}
