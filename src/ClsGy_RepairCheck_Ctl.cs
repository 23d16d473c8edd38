/*
 * Saves Gy_RepairCheck rows, using the same pattern as the other edit classes. A caller fills
 * oModel, plus HOldNumber for an edit, then calls AddNew or ModifyByID. Each of these runs its
 * statements in one transaction on this instance's oCn, and on any exception it rolls back and
 * rethrows. Both also set HEndflag to 0 on the row whose HItemID equals the item's HParentID.
 * HavParentCode detects a duplicate number among other non-stopped rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using SQLHelper;//2010/4/27 增加
using Model;//2010/4/27 增加
using Pub_Class;

namespace DAL
{
  public  class ClsGy_RepairCheck_Ctl:ClsGy_Base_Ctl
    {
       public Model.ClsGy_RepairCheck_Model oModel = new Model.ClsGy_RepairCheck_Model();
        public ClsGy_RepairCheck_Ctl()
        {
            // The table name here is spliced into every insert, update and select in this class.
            MvarItemKey = "Gy_RepairCheck";
            MvarReportTitle ="维修验收项目设置";
            oModel = new ClsGy_RepairCheck_Model();
        }

        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the number the item had before editing, which ModifyByID sends along with the new
        /// one. When it is unset, only "." is sent.
        /// </summary>
        public string HOldNumber;

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 维修验收项目保存新增
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                //开始事务
                oCn.BeginTran();
                // HItemID is not in the insert. HEndFlag and HStopflag are written as 1 or 0, so
                // false becomes 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Because this sits in the same transaction, a failed insert also undoes this flag
                // change, and the reverse holds too.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
    

        /// <summary>
        /// 修改维修验收项目保存并且级联修改下级维修验收项目代码
        /// </summary>
        /// <param name="sItemID">维修验收项目内码</param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                //开始事务
                oCn.BeginTran();

                // The update targets sItemID. oModel.HItemID is not used in the where clause.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // For example, new 10 and old 1 go to the procedure as '10.' and '1.'. The update
                // above has already run in this transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// 修改保存时检查非当前条目是否有同样的编码
        /// </summary>
        /// <param name="sCode">维修验收项目代码</param>
        /// <param name="sItemID">维修验收项目内码</param>
        /// <returns>找到返回TRUE，未找到FALSE</returns>
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // The current item and stopped rows are left out of the duplicate check.
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>"+sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (dsTemp.Tables[0].Rows.Count ==0) return false;
                // A match overwrites oModel.HItemID. For example, code 02 checked for item 3 while
                // item 8 holds it returns true and sets the id to 8.
                oModel.HItemID = Convert.ToInt64(dsTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
            
        }

    }
}
