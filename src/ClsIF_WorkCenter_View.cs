/*
 * Reads work-center records from h_v_IF_WorkCenter into a ClsGy_WorkCenter_Model. The constructor
 * sets the title, the view name, SQLName and the drop-down select, where and order pieces; both
 * queries also return HBarCode. GetInfoByID and GetInfoByNumber query through oCn and pass a
 * non-empty result to GetInfo, which replaces omodel with a model built from the first row.
 */
using System;
using Model;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsIF_WorkCenter_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Reassigned by GetInfo on each success, so earlier references keep old values.
        /// </summary>
        public ClsGy_WorkCenter_Model omodel = new ClsGy_WorkCenter_Model();
        ClsCN oCn = new ClsCN();

        public ClsIF_WorkCenter_View()
        {
            MvarReportTitle = "工作中心设置";
            MvarItemKey = "h_v_IF_WorkCenter";
            // Only unstopped rows, ordered by HNumber, with the bar code as a fourth column.
            SQLName = "Select HItemID,HNumber 生产资源代码,HName 生产资源,HBarCode 条形码 from h_v_IF_WorkCenter where HStopflag=0 Order by HNumber ";

            // Returns at most 30 rows. The where and order pieces below are kept separately and
            // begin with spaces.
            SQLNameForDown = " Select top 30 HItemID,HNumber 生产资源代码,HName 生产资源,HBarCode 条形码 from h_v_IF_WorkCenter ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        // 覆盖 Dispose 方法
        public   void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                string strSQL;
                // The id becomes a quoted literal: 12 gives HItemID='12'.
                strSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'";


                DataSet DS = new DataSet();
                // Passes the shared static ClsPub.sExeReturnInfo by ref, so this call may
                // overwrite what another view left there.
                DS = oCn.RunProcReturn(strSQL, MvarItemKey,ref ClsPub.sExeReturnInfo);

                // An empty result returns false and leaves omodel as before.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(DS);
                }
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
                string strSQL;
                // Doubling quotes turns W'1 into 'W''1'; null searches for HNumber=''.
                strSQL = "Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // If several rows share the number, GetInfo takes the first one returned.
                    return GetInfo(DS);
                }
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
                omodel = new ClsGy_WorkCenter_Model();
                // Convert.ToInt64 throws on a DBNull id, while ToString().Trim() yields an empty
                // string for a DBNull number, name or bar code.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Every column named from here must exist in the view, or the indexer throws
                // ArgumentException.
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
