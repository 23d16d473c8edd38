/*
 * Loads one mould record from the h_v_Gy_Mould view into the public omodel, looked up by item ID
 * or by number. It also fills life figures and a stocked warehouse and location into that same
 * model. Both lookups return false on zero rows; otherwise they pass the DataSet to GetInfo, which
 * replaces omodel with a new instance. So GetMouldLife and get_StockAndSPInfoByMould must run
 * after the record is loaded, or the next load discards their fields. Every query writes its
 * status text into the shared static ClsPub.sExeReturnInfo.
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
    /// 模具设置类
    /// </summary>
    public class ClsGy_Mould_View :ClsGy_Base_View
    {
        //容器
        public ClsGy_Mould_Model omodel = new ClsGy_Mould_Model();
        //事务
        private ClsCN oCn = new ClsCN();

        //new实例
        public ClsGy_Mould_View()
        {
            MvarReportTitle = "模具设置";   //报表标题
            MvarItemKey = "h_v_Gy_Mould";     //ItemKey
            // SQLName is the pick-list query with Chinese display aliases, sorted by code. SQLList
            // is built from MvarItemKey at construction, so it uses the key set on the line above.
            SQLName = "Select HItemID,HNumber 模具代码,HName 模具名称,HModel 模具规格 from h_v_Gy_Mould  Order by HNumber ";
            SQLList = "Select * from " + MvarItemKey + " ";
        }
        public void Dispose()
        {
            // Only suppresses finalization; oCn is not touched.
            GC.SuppressFinalize(this);
        }

        //SQL字符串转义
        private static string SqlStr(string sValue)
        {
            // Doubles each single quote so the text can sit inside a '...' literal, e.g. a'b
            // becomes a''b; null turns into an empty literal.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //根据HItemID来取表结构样本
        public override bool GetInfoByID(long sItemID)
        {
            try
            {


                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, out ClsPub.sExeReturnInfo);

                // On false, omodel keeps whatever the previous load left in it.
                if (DS.Tables[0].Rows.Count == 0) return false;  //如数据不存在则退出
                return  GetInfo(DS);

            }

            catch (Exception ex)
            {

                throw ex;
            }
        }
        //根据代码来取表结构样本
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {


                // The number goes through SqlStr. If several rows share it, GetInfo takes the
                // first one returned.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, out ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0) return false;  //如数据不存在则退出
                return GetInfo(DS);

            }

            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Reads only row 0 of the first table, so callers must check the row count first. The
        /// fresh model also drops any life or stock values set earlier.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_Mould_Model();
                omodel.HItemID = ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);    //代码
                omodel.HhgNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HhgNumber"]);    //海关报备号
                omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);      //名称

                omodel.HModel = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HModel"]);      //规格
                omodel.HHelpCode = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HHelpCode"]);  //助记码
                omodel.HPhaseFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HPhaseFlag"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);    //备注
                omodel.HBarCode = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBarCode"]);    //条码

                omodel.HProcID = ClsPub.isLong(DS.Tables[0].Rows[0]["HProcID"]); //工序ID
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);   //停用标记
                return true;
            }

            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 获取模具寿命
        /// </summary>
        public Boolean GetMouldLife(Int64 HMouldID)
        {
            DataSet DS;
            try
            {
                // HMouldID is matched against HMaterID. The three values come from columns with
                // Chinese labels for design, used and remaining life, so renaming those view
                // columns breaks this.
                DS = oCn.RunProcReturn("Select * from h_v_Sc_MouldProdCheckStockBillList  Where HMaterID=" + HMouldID.ToString(), MvarItemKey, out ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0) return false;  //如数据不存在则退出
                // Updates the current omodel in place, adding to what GetInfo loaded.
                this.omodel.HDesignLife = ClsPub.isLong(DS.Tables[0].Rows[0]["设计寿命"]);
                this.omodel.HUseLife = ClsPub.isLong(DS.Tables[0].Rows[0]["使用寿命"]);
                this.omodel.HLeaveLife = ClsPub.isLong(DS.Tables[0].Rows[0]["剩余寿命"]);

                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        
        }

        /// <summary>
        /// 根据模具取仓库，库位
        /// </summary>
        public Boolean get_StockAndSPInfoByMould(Int64 sHMould, double HQty)
        {
            DataSet DS;
            try
            {

                // Keeps rows whose on-hand stock is at least HQty, e.g. HQty 3 keeps stock of 3 or
                // more; the first such row wins.
                DS = oCn.RunProcReturn("select * from h_v_KF_ICInventoryList_Mould where hmaterid=" + sHMould.ToString() + " and 即时库存>=" + HQty.ToString(), "xt_xtgnb", out ClsPub.sExeReturnInfo);

                // This lookup also returns false for a null DataSet.
                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                this.omodel.HWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWHID"]);
                this.omodel.HSPID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSPID"]);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

    }
}
