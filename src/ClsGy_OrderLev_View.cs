/*
 * Loads one Gy_OrderLev row into omodel, by id or by number, and supplies the list query for
 * active rows. Both lookups return false on an empty result. Otherwise they delegate to GetInfo,
 * which reads only the first row into a fresh omodel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_OrderLev_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_OrderLev_Model omodel = new Model.ClsGy_OrderLev_Model();
        public ClsGy_OrderLev_View()
        {
            MvarReportTitle = "订单等级设置";
            MvarItemKey = "Gy_OrderLev";
            SQLName = "Select HItemID,HNumber 订单等级代码,HName 订单等级 from Gy_OrderLev where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }
                else
                {
                    return GetInfo(Ds);
                }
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
                // There is no HStopflag filter, so stopped rows with this number are matched as
                // well.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ("" + sNumber).Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }
                else
                {
                    return GetInfo(Ds);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                omodel = new ClsGy_OrderLev_Model();
                // Fields are converted directly rather than through the ClsPub helpers. A NULL in
                // HItemID, HParentID, HLevel, HEndFlag, HStopflag or HYX therefore throws, and the
                // catch rethrows it. A NULL text column becomes an empty string through ToString,
                // and all text is trimmed.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767,
                // such as 40000.
                omodel.HYX = Convert.ToInt16(DS.Tables[0].Rows[0]["HYX"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
