/*
 * Reads one hx_changebill row by item ID into the public omodel for the net-weight screen.
 * GetInfoByID returns false on zero rows; otherwise it passes the DataSet to GetInfo, which builds
 * a new model from the first row. SQLName lists bill ID, material ID and net weight under Chinese
 * aliases, ordered by HItemID.
 */
using System;
using System.Linq;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// 净重设置类
    /// </summary>
    public class ClsGy_NetWeight_View : ClsGy_Base_View
    {
        //容器
        public ClsGy_NetWeight_Model omodel = new ClsGy_NetWeight_Model();
        //事务
        private ClsCN oCn = new ClsCN();

        //new实例
        public ClsGy_NetWeight_View()
        {
            MvarReportTitle = "净重设置";   //报表标题
            MvarItemKey = "hx_changebill";     //ItemKey
            SQLName = "Select HItemID,HInterID BOM,HMaterID 物料,hpieceqty 净重 from hx_changebill Order by HItemID ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        //根据HItemID来取表结构样本
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, out ClsPub.sExeReturnInfo);

                // On false, omodel keeps its earlier values.
                if (DS.Tables[0].Rows.Count == 0) return false;  //如数据不存在则退出
                return GetInfo(DS);

            }

            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Reads row 0 only and maps hpieceqty to HQty. A fresh model replaces the old one, so no
        /// earlier values carry over.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_NetWeight_Model();
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["hpieceqty"]);

                return true;
            }

            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
