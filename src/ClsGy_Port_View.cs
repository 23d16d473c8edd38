/*
 * Loads one port row from Gy_Port into the public omodel, by ID or by number. Both lookups run a
 * Select * and return false when nothing comes back. Otherwise they pass the DataSet to GetInfo,
 * which fills a fresh model from the first row through the ClsPub conversion helpers instead of
 * direct casts.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Port_View:DBUtility.ClsGy_Base_View
    {        
        public Model.ClsGy_Port_Model omodel = new Model.ClsGy_Port_Model();
        private ClsCN oCn = new ClsCN();


      
        //析构函数
        public void Dispose()
        {
            // Only suppresses finalization; oCn is not touched.
            GC.SuppressFinalize(this);
        }
        
        //构造函数
        public ClsGy_Port_View()
        {
            MvarReportTitle = "港口设置";
            MvarItemKey = "Gy_Port";
            // The constructor sets only this list query, the title and the key. The query lists
            // non-stopped ports by HItemID, with localized aliases.
            SQLName = "Select HItemID,HNumber 港口代码,HName 港口 from Gy_Port where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is compared as a quoted literal; an empty result returns false before
                // GetInfo is reached.
                DataSet ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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
                // If several rows share the number, the first row returned is loaded.
                DataSet ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Rebuilt on each call, so nothing from a previous lookup is kept.
                omodel = new Model.ClsGy_Port_Model();
                // Every column here goes through ClsPub.isLong, isStrNull or isBool rather than
                // the Convert calls and casts the other views use.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                // HEngName and HCIQNo are the port-specific columns, the same ones ClsGy_Port_Ctl
                // writes.
                omodel.HEngName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEngName"]);
                omodel.HCIQNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCIQNo"]);
                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
