/*
 * Holds seven public fields, six strings and the long HInterID, with no behaviour; the strings
 * start null.
 */
namespace Model
{
    public class ClsProduct_Base
    {
        public string kname;
        public string pname;
        public string ptuhao;
        public string jixing;
        public string pcolour;
        public string qita;
        public long HInterID;
    }
}
