/*
 * Saves records to Gy_Factory from the public oModel, which callers fill first. AddNew inserts a
 * row and ModifyByID rewrites one by id, each inside a transaction on this instance's ClsCN. The
 * transaction commits after the last statement; on an exception it rolls back and the exception is
 * rethrown. Both methods then clear HEndflag on the parent row named by HParentID, and ModifyByID
 * also calls h_p_Gy_UpdateNumber with the new and old numbers. HavParentCode checks for another
 * active row with a given number.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_Factory_Ctl : ClsGy_Base_Ctl
	{
        SQLHelper.ClsCN oCn = new ClsCN();
        /// <summary>
        /// Must hold the number as it was before editing when ModifyByID runs; nothing inside this
        /// class sets it.
        /// </summary>
        public string HOldNumber;    
        public Model.ClsGy_Factory_Model oModel = new ClsGy_Factory_Model();
        public ClsGy_Factory_Ctl()
		{
            MvarItemKey="Gy_Factory";
            MvarReportTitle = "车辆厂家设置";
            oModel = new ClsGy_Factory_Model();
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
                // HItemID is left out of the column list. Flags become 1 or 0, and each text value
                // passes through SqlText.
                oCn.RunProc("Insert into "+MvarItemKey+ "  "
                    
                    + "(HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
					+" Values('"+ SqlText(oModel.HNumber) +"','"
					        + SqlText(oModel.HName) +"','"
                            + SqlText(oModel.HHelpCode) + "','"
                            + SqlText(oModel.HShortNumber) + "',"
                            + oModel.HParentID.ToString() +","
                            + oModel.HLevel.ToString() +","

                            + Convert.ToString(oModel.HEndFlag ? 1 : 0) +","
                            + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                            + SqlText(oModel.HRemark) + "')"
                    , ref ClsPub.sExeReturnInfo);

                // The parent row now has a child, so its end flag is set to 0. An HParentID that
                // matches no row leaves the table unchanged.
                oCn.RunProc("Update "+MvarItemKey+ " set HEndflag=0 where HItemID="+ oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                // Reached only when both statements succeed; an exception in either one rolls both
                // back below.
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
                oCn.RunProc("Update " + MvarItemKey + " set  "
                    + "HNumber='" + SqlText(oModel.HNumber) + "',"
                    + "HName='" + SqlText(oModel.HName) + "',"
                    + "HShortNumber='" + SqlText(oModel.HShortNumber) + "',"
                    + "HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
                    + "HLevel=" + oModel.HLevel.ToString() + ","
                    + "HParentID=" + oModel.HParentID.ToString() + ","
                    + "HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                    + "HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ","
                    + "HRemark= '" + SqlText(oModel.HRemark) + "' "
                    + "Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Runs in the same transaction after the row update, so a failure here also undoes
                // that update. Both numbers get a trailing dot, e.g. '02.' and '01.'.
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
                // Looks for any other active row using number sCode. Passing the edited row's own
                // id keeps it from counting against itself.
                oData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(),MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oData.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Side effect: oModel.HItemID takes the first match's id, which neither AddNew nor
                // ModifyByID reads.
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
