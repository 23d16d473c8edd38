/*
 * Reads auxiliary-property records from h_v_IF_Property into a ClsGy_Property_Model. The
 * constructor sets the title, the view name, SQLName and the drop-down select, where and order
 * pieces. Lookup by id or by number runs a Select * through oCn; a non-empty result goes to
 * GetInfo, which rebuilds omodel from the first row including HPropertyTypeID. Read omodel only
 * after a true return.
 */
using System;
using Model;using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsIF_Property_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo replaces this on each success, so it holds only the most recent row.
        /// </summary>
        public ClsGy_Property_Model omodel = new ClsGy_Property_Model();
        ClsCN oCn = new ClsCN();

        public ClsIF_Property_View()
        {
            MvarReportTitle = "辅助属性设置";
            MvarItemKey = "h_v_IF_Property";
            // Filters out stopped rows but has no Order by, so the row order is left to the
            // database.
            SQLName = "Select HItemID,HNumber 辅助属性代码,HName 辅助属性 from h_v_IF_Property where HStopflag=0  ";

            // Capped at 30 rows, with the where and order clauses held in separate strings that
            // begin with spaces.
            SQLNameForDown = " Select top 30 HItemID,HNumber 辅助属性代码,HName 辅助属性 from h_v_IF_Property ";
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
                // The id is quoted as text, e.g. 8 gives HItemID='8'.
                strSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey,ref ClsPub.sExeReturnInfo);

                // No row returns false; omodel keeps whatever it held before.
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
                // Quotes are doubled, so a'b becomes 'a''b'; a null number becomes an empty
                // string.
                strSQL = "Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Only the first row returned is used if several share the number.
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
                omodel = new ClsGy_Property_Model();
                // Convert.ToInt64 throws on a DBNull id; the Trim calls remove padding from number
                // and name.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                // The property type column must exist in h_v_IF_Property, or the row indexer
                // throws ArgumentException.
                omodel.HPropertyTypeID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HPropertyTypeID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
