/*
 * Holds sixteen string fields, strm1 to strm16, as plain storage with no behaviour; each starts
 * null until assigned, and the class gives no meaning to their order or content.
 */
namespace Model
{
    public class ClsProduct_material
    {
        public string strm1;
        public string strm2;
        public string strm3;
        public string strm4;
        public string strm5;
        public string strm6;
        public string strm7;
        public string strm8;
        public string strm9;
        public string strm10;
        public string strm11;
        public string strm12;
        public string strm13;
        public string strm14;
        public string strm15;
        public string strm16;
    }
}
