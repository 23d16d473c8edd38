/*
 * Two plain data holders with public fields and no methods; other code sets and reads the values
 * directly, with some fields held as string and the rest as float.
 */
using System.Data.SqlClient;
using Pub_Class; 

namespace DAL
{ 
    /// <summary> 
    /// 临时数据表
    /// </summary> 
    public class Cls_ICTLDetail
    {
        public string MainWLDM;
        public string MainWLMC;
        public string MainGGXH;
        public string TLDH;
        /// <summary>
        /// float keeps about seven significant digits, so large or fractional values stored in
        /// these fields can lose precision.
        /// </summary>
        public float FAuxQty;
        public float FqtyPick;
        public string SCRWDH; 
        public string RQ;
        public string WLDM;
        public string WLMC;
        public string GGXH;
        public string JLDW;
        public float YFSL;
        public float JHTLS;
        public float LLS;
        public float WFS;
        public float BLS;
        public float StockAmount;
        public float OrderAmount;
        public float DWYL;
    }

    /// <summary>
    /// 汇总领料明细表
    /// </summary>
    public class Cls_TLDetail
    {
        public string SCRWDH; 
        public string WLDM;
        public string WLMC;
        public string GGXH;
        public float JHTLS;
        public float LLS;
        public float ZLPL;
        public float StockAmount;
    }
  
   
}
