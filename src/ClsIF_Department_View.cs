/*
 * Loads one department record for lookup and selection. The constructor sets the SQL fragments
 * that the base view combines: a list over h_v_IF_Department, a filter on HStopflag, and a shorter
 * query for drop-down lists. Each of the three lookup methods queries the view, returns false if
 * no row matches, and otherwise passes the DataSet to GetInfo. GetInfo builds a new omodel from
 * the first row, so callers should read omodel only after a lookup returns true. After a false
 * result, omodel still holds whatever was loaded before.
 */
using System;
using System.Linq;
using Model;
using System.Windows.Forms;
using Pub_Class;
using System.Data;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 部门切换
    /// </summary>
    public class ClsIF_Department_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the department from the most recent successful lookup; GetInfo replaces it with a
        /// new instance each time.
        /// </summary>
        public ClsGy_Department_Model omodel = new Model.ClsGy_Department_Model();
        /// <summary>
        /// Database helper shared by all three lookup methods.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsIF_Department_View()
        {
            MvarReportTitle = "部门设置";
            MvarItemKey = "h_v_IF_Department";
            // HNumber and HName are aliased to the Chinese captions 部门代码 and 部门, so result columns
            // carry those names rather than the field names.
            SQLName = "Select HItemID,HNumber 部门代码,HName 部门 from h_v_IF_Department ";
            // Keeps only rows whose HStopflag is 0.
            SQLWhere = " where HStopflag=0 ";
            SQLOrder = " Order by HItemID";
            SQLList = "Select * from " + MvarItemKey + " ";
            // The drop-down query returns at most 30 rows and sorts by HNumber, while the main
            // list sorts by HItemID.
            SQLNameForDown = " Select top 30 HItemID,HNumber 部门代码,HName 部门 from h_v_IF_Department ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'",
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is treated as an empty string, and single quotes are doubled, so
                // O'B becomes the literal 'O''B'.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'",
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool GetInfoByIDandOrgID(long sItemID, long HOrgID)
        {
            try
            {
                // Adds a HUSEORGID condition, so the same HItemID under another organisation does
                // not match; both numbers are written unquoted.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID=" + sItemID.ToString() + " and HUSEORGID = " + HOrgID.ToString(),
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A fresh model stops fields of a previously loaded department from carrying over.
                // Only Rows[0] is read, so any further rows are ignored.
                omodel = new ClsGy_Department_Model();

                // Convert.ToInt64 throws if HItemID is DBNull, and that exception is rethrown to
                // the caller.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);    //	HItemID	
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();      //	HNumber	
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();      //	HName	
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);  //	HShortNumber	
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);           //	HParentID	
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);         //	HLevel	
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);            //	HEndFlag	
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);           //	HStopflag	
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();     //	HBarCode	
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);  //	HRemark	

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
