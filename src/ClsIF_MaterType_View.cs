/*
 * Reads material-type records from h_v_IF_MaterType into a ClsGy_MaterType_Model. The constructor
 * sets only the title, the view name and SQLName; no SQLList or drop-down pieces are assigned
 * here. GetInfoByID and GetInfoByNumber query the view through oCn and return false on an empty
 * result. Otherwise they delegate to GetInfo, which builds a fresh omodel from the first row and
 * returns true.
 */
using System;
using Model;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsIF_MaterType_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Replaced on each successful GetInfo, so callers must read it after the lookup returns
        /// true.
        /// </summary>
        public ClsGy_MaterType_Model omodel = new ClsGy_MaterType_Model();
        ClsCN oCn = new ClsCN();

        public ClsIF_MaterType_View()
        {
            MvarReportTitle = "物料分类设置";
            MvarItemKey = "h_v_IF_MaterType";
            // There is no HStopflag filter here, so stopped types are listed too, ordered by
            // HNumber rather than HItemID.
            SQLName = "Select HItemID,HNumber 物料分类代码,HName 物料分类名称 from h_v_IF_MaterType  Order by HNumber ";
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
                // The id goes in as a quoted literal, e.g. 7 gives HItemID='7'.
                strSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey,ref ClsPub.sExeReturnInfo);

                // An empty first table means no match. False is returned and omodel keeps its
                // previous value.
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
                // Doubling single quotes keeps a number like A'B inside the literal as 'A''B'.
                // Null becomes an empty string.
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


                // A new model is built so no field from an earlier lookup carries over.
                omodel = new ClsGy_MaterType_Model();
                // Convert.ToInt64 throws on DBNull. The Trim calls strip padding, so "MT01  " is
                // stored as "MT01".
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // The remaining columns go through the ClsPub helpers instead of Convert and
                // ToString.
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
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
