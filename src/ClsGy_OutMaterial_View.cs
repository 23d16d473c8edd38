/*
 * Loads one Gy_OutMaterial record into the public omodel, looked up by item ID or by code. Each
 * lookup returns false on zero rows; otherwise it passes the DataSet to GetInfo, which replaces
 * omodel with a new instance from the first row, including parent, level and leaf flag. SQLName
 * shows only rows with HStopflag 0, but the lookups also find stopped rows.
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
    ///包面材质类
    /// </summary>
    public class ClsGy_OutMaterial_View : ClsGy_Base_View
    {
        //容器
        public ClsGy_OutMaterial_Model omodel = new ClsGy_OutMaterial_Model();
        //事务
        private ClsCN oCn = new ClsCN();

        //new实例
        public ClsGy_OutMaterial_View()
        {
            MvarReportTitle = "包面材质";   //报表标题
            MvarItemKey = "Gy_OutMaterial";     //ItemKey
            SQLName = "Select HItemID,HNumber 包面材质代码,HName 包面材质名称 from Gy_OutMaterial where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        //SQL字符串转义
        private static string SqlStr(string sValue)
        {
            // Doubles single quotes for a '...' literal; null searches for an empty code.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //根据HItemID来取表结构样本
        public override bool GetInfoByID(long sItemID)
        {
            try
            {


                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, out ClsPub.sExeReturnInfo);

                // On false, omodel keeps the previous load's values.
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


                // If several rows share a code, stopped ones included, the first returned is used.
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
        /// Reads row 0 only and throws if the table is empty; callers check the count first.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_OutMaterial_Model();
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
                return true;
            }

            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
