/*
 * Loads area records from the h_v_IF_Area view into a ClsGy_AreaSet_Model. The constructor sets
 * the base class's title, view name and queries. GetInfoByID and GetInfoByNumber each build a
 * Select * against MvarItemKey, run it through oCn, and pass any non-empty result to GetInfo.
 * GetInfo replaces omodel with a new model filled from the first row. Callers read omodel after a
 * true return; a false return leaves the earlier omodel untouched.
 */
using System;
using Model;using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsIF_Area_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by each successful GetInfo rather than updated, so a reference taken earlier
        /// keeps the old values.
        /// </summary>
        public ClsGy_AreaSet_Model omodel = new ClsGy_AreaSet_Model();
        ClsCN oCn = new ClsCN();
        public ClsIF_Area_View()
        {
            MvarReportTitle = "区域设置";
            MvarItemKey = "h_v_IF_Area";
            SQLName = "Select HItemID,HNumber 区域代码,HName 区域 from h_v_IF_Area where HStopflag=0 Order by HItemID ";
            // Built from MvarItemKey, so it must stay after that assignment or it would not use
            // the view name set here.
            SQLList = "Select * from " + MvarItemKey + " ";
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
                // The numeric id is written as a quoted literal: 42 gives Where HItemID='42'.
                strSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);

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
                // Single quotes are doubled, so A'1 becomes 'A''1'. A null number searches for
                // HNumber=''.
                strSQL = "Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);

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
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_AreaSet_Model();
                // Convert.ToInt64 throws on a DBNull id. ToString().Trim() turns a DBNull name
                // into an empty string and " A01 " into "A01".
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
