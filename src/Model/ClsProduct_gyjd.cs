/*
 * Holds fourteen string fields, strg1 to strg14, with no behaviour; every one starts null, so
 * readers should check for null before using the text.
 */
namespace Model
{
    public class ClsProduct_gyjd
    {
        public string strg1;
        public string strg2;
        public string strg3;
        public string strg4;
        public string strg5;
        public string strg6;
        public string strg7;
        public string strg8;
        public string strg9;
        public string strg10;
        public string strg11;
        public string strg12;
        public string strg13;
        public string strg14;
    }
}
