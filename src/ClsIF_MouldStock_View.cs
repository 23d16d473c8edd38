/*
 * Looks up mould storage locations in h_v_IF_MouldStock and keeps the first matching row in a
 * ClsGy_MouldStock_Model. The constructor sets the title, the view name and SQLName. GetInfoByID
 * and GetInfoByNumber each run a Select * through oCn and call GetInfo when at least one row
 * returns. GetInfo fills only the id, number and name.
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
    /// <summary>
    /// 模具仓库设置
    /// </summary>
    public class ClsIF_MouldStock_View :  DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo swaps this for a new instance on each success, so only the id, number and name
        /// of the latest row are present.
        /// </summary>
        public ClsGy_MouldStock_Model omodel = new ClsGy_MouldStock_Model();
        ClsCN oCn = new ClsCN();
        public ClsIF_MouldStock_View()  
        {
            MvarReportTitle = "仓库设置";
            MvarItemKey = "h_v_IF_MouldStock";
            // Lists only rows with HStopflag=0, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 模具仓位代码,HName 模具仓位名称 from h_v_IF_MouldStock where HStopflag=0 Order by HItemID ";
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
                // The shared static ClsPub.sExeReturnInfo is passed by ref, so this call may
                // overwrite it.
                DS = oCn.RunProcReturn(strSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);

                // No row means false, and omodel is left as it was.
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
                // A number like K'9 is sent as 'K''9'; null searches for an empty number.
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
        public override bool GetInfo(DataSet Ds)
        {
            try
            {


            
                omodel = new ClsGy_MouldStock_Model();
                // All three fields use the ClsPub helpers rather than Convert.ToInt64 and
                // ToString().Trim() as the other views do.
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
               
              
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
