/*
 * Loads Gy_Property rows into a ClsGy_Property_Model, including HPropertyTypeID. The constructor
 * sets the table name, a full list query in SQLName, and three separate pieces of a shorter
 * drop-down query. GetInfoByID and GetInfoByNumber query through oCn and return false when nothing
 * matches. Otherwise they defer to GetInfo, which rebuilds omodel from the first row.
 */
using System;
using DBUtility;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;//2010/4/27 增加
using Model;//2010/4/27 增加

namespace DAL
{
    public class ClsGy_Property_View :ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last record found. GetInfo assigns a new object on every call.
        /// </summary>
        public ClsGy_Property_Model omodel = new ClsGy_Property_Model();
        public ClsGy_Property_View()
        {
            MvarReportTitle = "辅助属性设置";
            MvarItemKey = "Gy_Property";
            SQLName = "Select HItemID,HNumber 辅助属性代码,HName 辅助属性 from Gy_Property where HStopflag=0 Order by HItemID ";
            //以下是下接窗体的部分
            SQLNameForDown = " Select top 30 HItemID,HNumber 辅助属性代码,HName 辅助属性 from Gy_Property ";
            // Joined in the order select, where, order, these pieces read as one statement,
            // because each one starts with spaces. That statement caps the list at 30 rows and
            // sorts by HNumber, whereas SQLName sorts by HItemID.
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        ClsCN oCn = new ClsCN();

        private static string SqlText(string sValue)
        {
            // Doubling single quotes keeps the value inside its quoted literal, so x'y becomes
            // x''y. Null gives "".
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据辅助属性内码得到辅助属性基本信息
        /// </summary>
        /// <param name="sItemID">辅助属性ID</param>
        /// <returns>依据ID找到信息返回TRUE,未找到返回FLASE</returns>
        public override Boolean GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                // Returning here is what keeps GetInfo from indexing an empty row collection.
                if (dsTemp.Tables[0].Rows.Count < 1) return false;

                return GetInfo(dsTemp);
            }
            catch (Exception err)
            {

                throw err;
            }
        }

        /// <summary>
        /// 通过编码查找辅助属性内码
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // No HStopflag condition is applied. With duplicate numbers, only the first row
                // returned is used.
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (dsTemp.Tables[0].Rows.Count<1) return false;

                return GetInfo(dsTemp);            
            }
            catch (Exception err)
            {

                throw err;
            }
            
        }

        /// <summary>
        /// 数据集信息取至类中信息
        /// </summary>
        /// <param name="Ds">内存数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_Property_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]); ;
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // HPropertyTypeID is the one column here that the property-type lookup does not
                // read.
                omodel.HPropertyTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPropertyTypeID"]);
                return true;
            }
            catch (Exception err)
            {

                throw err;
            }
        }
    }
}
