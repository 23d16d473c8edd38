/*
 * Reads purchase-style records from h_v_IF_PoStockStyle into a ClsGy_PoStockStyle_Model. The
 * constructor sets the base class's title, view name, full list query and the drop-down select,
 * where and order pieces. GetInfoByID and GetInfoByNumber query the view through oCn and call
 * GetInfo when a row comes back. GetInfo replaces omodel with a model built from row 0, so omodel
 * reflects only the last successful lookup.
 */
using System;
using DAL;
using Model;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsIF_PoStockStyle_View :  DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last row read; it is reassigned, not mutated, by GetInfo.
        /// </summary>
        public ClsGy_PoStockStyle_Model omodel = new ClsGy_PoStockStyle_Model();
        ClsCN oCn = new ClsCN();
        public ClsIF_PoStockStyle_View()   
        {
            MvarReportTitle = "采购方式设置";
            MvarItemKey = "h_v_IF_PoStockStyle";
            // Lists only unstopped rows, ordered by HNumber.
            SQLName = "Select HItemID,HNumber 采购方式代码,HName 采购方式 from h_v_IF_PoStockStyle where HStopflag=0 Order by HNumber ";
            // Returns at most 30 rows. The where and order strings below begin with spaces and are
            // kept apart from this select.
            SQLNameForDown = " Select top 30 HItemID,HNumber 采购方式代码,HName 采购方式 from h_v_IF_PoStockStyle ";
            SQLOrderForDown = "  Order by HNumber ";
            // The drop-down uses the same stop filter as SQLName.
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
                // The id is written as a quoted literal: 3 gives HItemID='3'.
                strSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'";


                DataSet DS = new DataSet();
                // Shares the static ClsPub.sExeReturnInfo by ref with every other view here.
                DS = oCn.RunProcReturn(strSQL, MvarItemKey,ref ClsPub.sExeReturnInfo);

                // An empty result returns false and leaves omodel unchanged.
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
                // A number like P'2 becomes 'P''2'; null searches for HNumber=''.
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


                omodel = new ClsGy_PoStockStyle_Model();
                // Convert.ToInt64 throws on a DBNull id. ToString on DBNull gives an empty string,
                // which Trim leaves empty.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Each column named from here on must be present in the view, or the row indexer
                // throws ArgumentException.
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
