/*
 * Writes rows of the Gy_OrderLev table, whose records form a tree through HParentID. The table
 * differs from the other tree tables here only by the extra integer column HYX. AddNew and
 * ModifyByID build SQL from the public oModel, which the caller fills first, and run every
 * statement on the one ClsCN inside a transaction that is rolled back on failure before the
 * exception is rethrown. ModifyByID also reads HOldNumber, the number before the edit, and
 * HavParentCode reports whether another active row already uses a number.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
using Pub_Control;

namespace DAL
{
    public class ClsGy_OrderLev_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_OrderLev_Model oModel = new Model.ClsGy_OrderLev_Model();
        public string HOldNumber;
        public ClsGy_OrderLev_Ctl()
        {
            this.MvarItemKey = "Gy_OrderLev";
            this.MvarReportTitle = "订单等级设置";
            oModel = new Model.ClsGy_OrderLev_Model();
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HYX is appended unquoted, as a number, at the end of the value list. Text values
                // turn null into an empty string and have their single quotes doubled.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HYX)  Values('" + ("" + oModel.HNumber).Replace("'", "''") + "','" + ("" + oModel.HName).Replace("'", "''") + "','" + ("" + oModel.HHelpCode).Replace("'", "''") + "','" + ("" + oModel.HShortNumber).Replace("'", "''") + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ("" + oModel.HRemark).Replace("'", "''") + "'," + oModel.HYX.ToString() + ")", ref ClsPub.sExeReturnInfo);
                //更新上级节点状态
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // The parent's HEndflag is cleared before the commit, so the insert and the parent
                // change succeed or roll back together. A HParentID that matches no row changes
                // nothing.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ("" + oModel.HNumber).Replace("'", "''") + "',HName='" + ("" + oModel.HName).Replace("'", "''") +
                    "',HShortNumber='" + ("" + oModel.HShortNumber).Replace("'", "''") + "',HHelpCode='" + ("" + oModel.HHelpCode).Replace("'", "''") + "',HLevel=" + oModel.HLevel.ToString() +
                    ",HParentID=" + oModel.HParentID.ToString() +",HYX="+oModel.HYX.ToString()+ ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ("" + oModel.HRemark).Replace("'", "''") +
                    "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // This runs after the row update, in the same transaction. Each number gets a
                // trailing dot, so a new number A1 and an old number A2 are passed as 'A1.' and
                // 'A2.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ("" + oModel.HNumber).Replace("'", "''") + ".','" + ("" + HOldNumber).Replace("'", "''") + ".'", ref ClsPub.sExeReturnInfo);
                //更新上级节点状态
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
        public override bool HavParentCode(string sCode, long sItemID)
        {
            //查询是否存在此编号
            try
            {
                // Stopped rows and the row whose id is sItemID are ignored. On a match, the first
                // id found is written into oModel.HItemID.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ("" + sCode).Replace("'", "''") + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }
                else
                {
                    oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


    }
}
