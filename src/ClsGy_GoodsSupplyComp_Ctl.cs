/*
 * Writes rows of the Gy_GoodsSupplyComp table, whose name the constructor puts in MvarItemKey so
 * every statement here targets it. A caller fills oModel, and also HOldNumber before an edit, then
 * calls AddNew or ModifyByID. Each of these builds SQL text from the model's fields and runs its
 * statements through oCn inside one transaction. It then either commits and returns true, or rolls
 * back and rethrows, so false is never returned. HavParentCode looks up an active row by number
 * and leaves that row's id in oModel.HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_GoodsSupplyComp_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection helper owned by this instance; BeginTran, RunProc, Commit and RollBack all go
        /// through it, so the statements of one call share its transaction.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public string HOldNumber;
        public Model.ClsGy_GoodsSupplyComp_Model oModel = new Model.ClsGy_GoodsSupplyComp_Model();

        /// <summary>
        /// Doubles each apostrophe so the value stays inside its quoted SQL literal, e.g. O'Hara
        /// becomes O''Hara; null is returned as is and then concatenates as empty text, giving ''.
        /// </summary>
        private string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)" +
                            " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row whose HItemID equals the new row's HParentID, so the
                // parent is no longer marked as an end node; if no row has that id, nothing
                // changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) +
                            "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                            "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() +
                            ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                            ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                            ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Sends the table key and the new and old numbers, each with a dot appended, to
                // h_p_Gy_UpdateNumber; e.g. 01.02 replacing 01.01 goes as '01.02.','01.01.'.
                // HOldNumber must be set before this call, since a null one is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 判断一个父节点编号是否正确
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Ignores stopped rows and excludes sItemID, so a record never finds itself; on a
                // match, the first row's HItemID overwrites oModel.HItemID before true is
                // returned.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public ClsGy_GoodsSupplyComp_Ctl()
        {
            MvarItemKey = "Gy_GoodsSupplyComp";
            MvarReportTitle = "货代公司设置";
            oModel = new Model.ClsGy_GoodsSupplyComp_Model();
        }
    }
}
