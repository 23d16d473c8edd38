/*
 * Writes stock-place records to the Gy_StockPlace table from the public oModel, including the
 * HSPGroupID group link and the HStandard flag. AddNew and ModifyByID each open a transaction on
 * the private oCn. They write the row, set HEndflag=0 on the row named by HParentID, then commit.
 * On any exception they roll back and rethrow. ModifyByID also runs h_p_Gy_UpdateNumber with the
 * new number and HOldNumber, so the caller sets HOldNumber to the pre-edit number first.
 * HavParentCode finds another active place that already uses a number.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockPlace_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_StockPlace_Model oModel = new ClsGy_StockPlace_Model();
        public string HOldNumber;

        public ClsGy_StockPlace_Ctl()
        {
            MvarItemKey = "Gy_StockPlace";
            MvarReportTitle = "仓位设置";
            oModel = new ClsGy_StockPlace_Model();
        }

        /// <summary>
        /// Doubles each single quote, e.g. A'1 becomes A''1, so the value stays inside its quotes;
        /// a null becomes an empty string when concatenated.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HRemark comes before HSPGroupID and HStandard here, so the value list must keep
                // that order; HStandard is written unquoted from ClsPub.BoolToString, while the
                // other flags use 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HSPGroupID,HStandard)  Values('" + SqlText(oModel.HNumber) + "','" + 
                    SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + 
                    Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + 
                    oModel.HSPGroupID.ToString() + "," + ClsPub.BoolToString(oModel.HStandard) + ")", ref ClsPub.sExeReturnInfo);
                //将父节点下的结束标志为改为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolling back before rethrowing keeps the insert and the parent update together:
                // neither is kept when one fails.
                oCn.RollBack();
                throw (ex);
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The target row comes from sItemID; HSPGroupID and HStandard are written
                // alongside the shared fields.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + 
                    oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + "," + "HSPGroupID=" + oModel.HSPGroupID.ToString() + ",HStandard=" + ClsPub.BoolToString(oModel.HStandard) + 
                    ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + 
                    SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // A trailing dot is added to both numbers, e.g. new P02 and old P01 become 'P02.'
                // and 'P01.'; a null HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                //将父节点下的结束标志为改为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only active places count, and the record's own ID is excluded; e.g. checking P01
                // for item 7 while item 3 holds P01 returns true.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result means the number is free; on a match, oModel.HItemID takes the
                // other row's ID (3 in the example above).
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                //如果找到，则记录相关数据信息
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}
