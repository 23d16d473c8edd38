/*
 * Persists scrap reason records in Gy_ScrapReason from the public oModel, which also carries
 * HDeptID, HDeptNumber, HProcID and a bar code. AddNew inserts and ModifyByID updates by id. Each
 * runs several statements inside one transaction on this instance's ClsCN and commits at the end;
 * on any exception it rolls back and rethrows. After either write the parent row named by
 * HParentID gets HEndflag=0, and ModifyByID also passes the new and old numbers to
 * h_p_Gy_UpdateNumber. HavParentCode reports whether another active row already uses a number.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_ScrapReason_Ctl : ClsGy_Base_Ctl
	{
        SQLHelper.ClsCN oCn = new ClsCN();
        /// <summary>
        /// The caller sets this to the pre-edit number; a null value reaches the procedure as '.'.
        /// </summary>
        public string HOldNumber;    
        public Model.ClsGy_ScrapReason_Model oModel = new ClsGy_ScrapReason_Model();
        public ClsGy_ScrapReason_Ctl()
		{
            MvarItemKey="Gy_ScrapReason";
            MvarReportTitle = "报废原因设置";
            oModel = new ClsGy_ScrapReason_Model();
		}
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        ////////////////////
        //
        //增加新记录
        //
        ////////////////////
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Ids are written as bare numbers, and HDeptNumber and HBarCode as quoted text.
                // The insert supplies no HItemID.
                oCn.RunProc("Insert into "+MvarItemKey+ "  "
                    
                    + "(HNumber,HName,HHelpCode,HShortNumber,HParentID,HDeptID,HDeptNumber,HProcID,HBarCode" +
                    ",HLevel,HEndFlag,HStopflag,HRemark) "
					+" Values('"+ SqlText(oModel.HNumber) +"','"
					        + SqlText(oModel.HName) +"','"
                            + SqlText(oModel.HHelpCode) + "','"
                            + SqlText(oModel.HShortNumber) + "',"
                            + oModel.HParentID.ToString() + ","
                            + oModel.HDeptID.ToString() +",'"
                            + SqlText(oModel.HDeptNumber) +"',"
                            + oModel.HProcID.ToString() +",'"
                            + SqlText(oModel.HBarCode) + "',"

                            + oModel.HLevel.ToString() + ","

                            + Convert.ToString(oModel.HEndFlag ? 1 : 0) +","
                            + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                            + SqlText(oModel.HRemark) + "')"
                    , ref ClsPub.sExeReturnInfo);

                // The inserted row sits under HParentID, so that row's end flag is cleared. With
                // no matching HItemID, the update touches nothing.
                oCn.RunProc("Update "+MvarItemKey+ " set HEndflag=0 where HItemID="+ oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        ////////////////////
        //
        //修改原来的记录
        //
        ////////////////////
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every model column except HItemID is rewritten, so oModel must carry the full
                // record; any field left unset overwrites the stored value.
                oCn.RunProc("Update " + MvarItemKey + " set  "
                    + "HNumber='" + SqlText(oModel.HNumber) + "',"
                    + "HName='" + SqlText(oModel.HName) + "',"
                    + "HShortNumber='" + SqlText(oModel.HShortNumber) + "',"
                    + "HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
                    + "HParentID=" + oModel.HParentID.ToString() + ","
                    + "HLevel=" + oModel.HLevel.ToString() + ","
                    + "HDeptID=" + oModel.HDeptID.ToString() + ","
                    + "HProcID=" + oModel.HProcID.ToString() + ","
                    + "HDeptNumber='" + SqlText(oModel.HDeptNumber) + "',"
                    + "HBarCode='" + SqlText(oModel.HBarCode) + "',"
                    + "HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                    + "HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ","
                    + "HRemark= '" + SqlText(oModel.HRemark) + "' "
                    + "Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Runs in the same transaction as the update above. Numbers are suffixed with a
                // dot, e.g. new 03 and old 01 become '03.' and '01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        ////
        //判断是否有儿子节点
        public override bool HavParentCode(string sCode,Int64 sItemID)
        {
            try
            {
                DataSet oData;
                // Only active rows other than sItemID count; e.g. editing row 12 with its own
                // unchanged number returns false.
                oData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(),MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oData.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Stores the first duplicate's id in oModel.HItemID, which AddNew and ModifyByID
                // do not use in their SQL.
                oModel.HItemID = Convert.ToInt64(oData.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
