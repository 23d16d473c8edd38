/*
 * Loads one department row from Gy_Department into the public omodel, looked up by ID or by
 * number. GetInfoByID and GetInfoByNumber each run a Select * and return false when no row comes
 * back. Otherwise they hand the DataSet to GetInfo, which fills a fresh model from the first row.
 * The constructor sets the title, the table key and the list query texts.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Department_View:DBUtility.ClsGy_Base_View
    {        
        public Model.ClsGy_Department_Model omodel = new Model.ClsGy_Department_Model();
        private ClsCN oCn = new ClsCN();


      
        //析构函数
        public void Dispose()
        {
            // Only suppresses finalization; oCn is not touched.
            GC.SuppressFinalize(this);
        }
        
        //构造函数
        public ClsGy_Department_View()
        {
            ViewNameForWeb = "h_v_Gy_Department_ForWeb";

            MvarReportTitle = "部门设置";
            MvarItemKey = "Gy_Department";
            // Lists only rows with HStopflag=0, ordered by HItemID, with the number and name
            // columns given localized aliases.
            SQLName = "Select HItemID,HNumber 部门代码,HName 部门 from Gy_Department where HStopflag=0 Order by HItemID ";

            // Pieces of a list query capped at 30 rows: the select, a filter on HStopflag=0 and an
            // order by HNumber, each kept as its own string.
            SQLNameForDown = " Select top 30 HItemID,HNumber 部门代码,HName 部门 from Gy_Department ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                System.Data.DataSet ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // If several rows share the number, GetInfo takes whichever row comes first.
                System.Data.DataSet ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }       
        
        //获取信息并显示
        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                // A new model is built on each call, so fields from an earlier lookup never carry
                // over.
                omodel = new Model.ClsGy_Department_Model();
                // Convert.ToInt64 and the direct bool casts throw on DBNull, so a NULL in any
                // numeric or flag column ends the call with an exception. String columns read
                // DBNull as an empty string.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (bool)(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = (bool)(DS.Tables[0].Rows[0]["HStopflag"]);                
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HEmpID=Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEntityID=Convert.ToInt64(DS.Tables[0].Rows[0]["HEntityID"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCodeForBase"].ToString().Trim();
                // The row must contain an HUseFlag column, or the indexer throws.
                omodel.HUseFlag = DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
