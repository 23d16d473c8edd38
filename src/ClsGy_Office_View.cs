/*
 * Loads one office record from Gy_Office into the public omodel, looked up by item ID or by code.
 * Each lookup returns false on zero rows; otherwise GetInfo replaces omodel with a new instance
 * built from the first row. That row includes the tree fields (parent, level, leaf flag) and the
 * HBigAreaID area link. SQLName lists only rows with HStopflag 0, but both lookups also return
 * stopped rows.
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
    /// 办事处设置类
    /// </summary>
    public class ClsGy_Office_View : ClsGy_Base_View
    {
        //容器
        public ClsGy_Office_Model omodel = new ClsGy_Office_Model();
        //事务
        private ClsCN oCn = new ClsCN();

        //new实例
        public ClsGy_Office_View()
        {
            MvarReportTitle = "办事处设置";   //报表标题
            MvarItemKey = "Gy_Office";     //ItemKey
            SQLName = "Select HItemID,HNumber 办事处代码,HName 办事处 from Gy_Office where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        //SQL字符串转义
        private static string SqlStr(string sValue)
        {
            // Doubles single quotes so the code fits a '...' literal; null searches for an empty
            // code.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //根据HItemID来取表结构样本
        public override bool GetInfoByID(long sItemID)
        {
            try
            {


                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, out ClsPub.sExeReturnInfo);

                // On false, omodel is left as the previous load set it.
                if (DS.Tables[0].Rows.Count == 0) return false;  //如数据不存在则退出
                return GetInfo(DS);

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


                // When several rows share a code, stopped ones included, GetInfo uses the first
                // returned.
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
        /// Assumes at least one row; with an empty table, Rows[0] throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_Office_Model();
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);    //代码
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);      //名称

                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);      //短码
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);  //父类ID
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);   //级数
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);   //末级标示
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);   //停用标记
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);    //备注
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);  //助记码
                this.omodel.HBigAreaID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HBigAreaID"]);  //区域
                return true;
            }

            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
