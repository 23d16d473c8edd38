/*
 * Fills the public omodel field from one Gy_VirtualStockClass row, looked up by HItemID or by
 * HNumber. Each finder returns false without touching omodel when the query finds nothing.
 * Otherwise it passes the DataSet to GetInfo, which reads the first row through the ClsPub
 * conversion helpers. The constructor sets the table key, title and list query but no
 * ViewNameForWeb.
 */
using System;
using System.Data;


using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;




namespace DAL
{
    //----  表：Gy_VirtualStockClass 类  ----
    //----  描述：显示  ----
    
    public class ClsGy_VirtualStockClass_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the most recently loaded row; each GetInfo call swaps in a new instance.
        /// </summary>
        public ClsGy_VirtualStockClass_Model omodel = new ClsGy_VirtualStockClass_Model();
        private ClsCN oCn = new ClsCN();



        //'类初始化,设置缺省值
        public ClsGy_VirtualStockClass_View()
        {

            MvarReportTitle = "出入库类型设置";
            MvarItemKey = "Gy_VirtualStockClass";

            // Active rows only (HStopflag=0), with code and name under display headings, ordered
            // by HItemID.
            SQLName = "Select HItemID,HNumber 出入库类型代码,HName 出入库类型 from Gy_VirtualStockClass where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }


        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is compared as a quoted literal, and the first matching row is the one
                // loaded.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // SqlText escapes quotes in the number so it stays one literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_VirtualStockClass_Model();
                // Reads row 0 only. Each column goes through ClsPub.isLong, isStrNull or isBool
                // instead of direct casts, so null handling here follows those helpers.
                omodel.HItemID = ClsPub.isLong( Ds.Tables[0].Rows[0]["HItemID"] );
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HName"] );
                omodel.HShortNumber = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong( Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong( Ds.Tables[0].Rows[0]["HLevel"] );
                omodel.HEndFlag = ClsPub.isBool( Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool( Ds.Tables[0].Rows[0]["HStopflag"] );
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }
 

}
