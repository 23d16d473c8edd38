/*
 * Loads bad-reason records from h_v_IF_BadReason into a ClsGy_BadReason_Model. The constructor
 * fills the base class's title, view name, list query and the separate select, where and order
 * pieces used for the drop-down. Lookup by id or by number queries the view through oCn and, when
 * a row comes back, calls GetInfo. GetInfo swaps omodel for a new model built from the first row,
 * so omodel is only meaningful after a true return.
 */
using System;
using Model;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsIF_BadReason_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last row GetInfo read. It is reassigned, not mutated, on each success.
        /// </summary>
        public ClsGy_BadReason_Model omodel = new ClsGy_BadReason_Model();
        ClsCN oCn = new ClsCN();

        public ClsIF_BadReason_View()
        {
            MvarReportTitle = "不良原因设置";
            MvarItemKey = "h_v_IF_BadReason";
            SQLName = "Select HItemID,HNumber 不良原因代码,HName 不良原因 from h_v_IF_BadReason where HStopflag=0 Order by HItemID ";
            SQLList = "Select * from " + MvarItemKey + " ";
            // The select has no clause of its own and returns at most 30 rows. The where and order
            // strings below start with spaces and are kept apart from it.
            SQLNameForDown = " Select top 30 HItemID,HNumber 不良原因代码,HName 不良原因  from h_v_IF_BadReason  ";
            SQLOrderForDown = "  Order by HNumber ";
            // Unlike SQLName, this also requires HEndFlag<>0, so the drop-down can omit rows that
            // the full list shows.
            SQLWhereForDown = "  where   HStopflag=0 and HEndFlag<>0  ";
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
                strSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'";


                DataSet DS = new DataSet();
                // ClsPub.sExeReturnInfo is a static field passed by ref, so the call can write
                // into it, and every view class here writes to that same field.
                DS = oCn.RunProcReturn(strSQL, MvarItemKey,ref ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // GetInfo reads only row 0, so if several rows match, the first one returned
                    // wins.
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
                // Quotes are doubled before embedding: x'y becomes 'x''y'. A null number matches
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
                omodel = new ClsGy_BadReason_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Every column named from here down must exist in the view; the DataRow indexer
                // throws ArgumentException for a missing column name.
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HProcID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HProcID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
