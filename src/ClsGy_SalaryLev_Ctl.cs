/*
 * Saves salary grade records in the Gy_SalaryLev table. These carry the same tree columns as the
 * other code tables (HNumber, HParentID, HLevel, HEndFlag and so on) plus HPostID and HSalary. A
 * caller fills oModel, and HOldNumber before an edit, then calls AddNew or ModifyByID. Each of
 * these builds SQL from oModel and runs it on oCn in one transaction, committing on success or
 * rolling back and rethrowing on an exception. HavParentCode looks for another active record with
 * a given number and stores its id in oModel.HItemID.
 */
using Model; // 引用 Model 層來處理傳遞的對象
using System;
using System.Windows.Forms;

namespace DAL
{
    #region "操作工资等级"

    public class ClsGy_SalaryLev_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Per-instance connection helper holding the transaction of each write method.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Number before editing. ModifyByID sends it to h_p_Gy_UpdateNumber, so set it beforehand;
        /// when null it goes out as '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_SalaryLev_Model oModel = new ClsGy_SalaryLev_Model();

        public ClsGy_SalaryLev_Ctl()
        {
            // Table name spliced into every statement of this class.
            MvarItemKey = "Gy_SalaryLev";
            MvarReportTitle = "薪资等级设置";
            oModel = new ClsGy_SalaryLev_Model();
        }

        private static string SqlStr(string sValue)
        {
            // Doubles each single quote so text fits a quoted SQL literal, e.g. a'b becomes a''b.
            // Null returns null and concatenates as ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }


        //*********************************************************
        //功能:    新增记录
        //参数:Key-新档记录的代码
        //返回值： L_bool 成功与否
        //日期:2008/03/04 
        //*********************************************************
        public override bool AddNew()
        {
            try
            {
                // Besides the common columns, HPostID and HSalary are appended unquoted in their
                // string form, e.g. HPostID 3 and HSalary 2500 end the values as ,3,2500). The
                // insert and the parent update commit together.
                oCn.BeginTran();
                //插入记录

                oCn.RunProc(" Insert into " + MvarItemKey + "  " +
                    " (HNumber,HName,HHelpCode,HShortNumber, " +
                    " HParentID,HLevel,HEndFlag,HStopflag ,HRemark,HPostID,HSalary) " +
                    " Values(" +
                    "'" + SqlStr(this.oModel.HNumber) + "'" + "," +
                    "'" + SqlStr(this.oModel.HName) + "'" + "," +
                    "'" + SqlStr(this.oModel.HHelpCode) + "'" + "," +
                    "'" + SqlStr(this.oModel.HShortNumber) + "'" + "," +
                    "" + this.oModel.HParentID + "" + "," +
                    "" + this.oModel.HLevel + "" + "," +
                    "" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + "" + "," +
                    "" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + "" + "," +
                    "'" + SqlStr(this.oModel.HRemark) + "'" + "" + "," +
                  this.oModel.HPostID + "" + "," +
                    this.oModel.HSalary + "" + ")", ref Pub_Class.ClsPub.sExeReturnInfo);

                //修改上级资料的末级标志
                oCn.RunProc(" Update " + MvarItemKey + " set HEndflag=0 " +
                    " where HItemID=" + oModel.HParentID + "", ref Pub_Class.ClsPub.sExeReturnInfo);
                // The update before this commit sets HEndflag=0 on the row whose HItemID equals
                // oModel.HParentID. A parent id that matches no row leaves the table unchanged.
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                // Rethrown after rollback, so true is returned only when neither statement threw.
                throw (e);
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // Three steps in one transaction. First, it overwrites row sItemID from oModel,
                // including HPostID and HSalary. Next, it calls h_p_Gy_UpdateNumber with the table
                // name and the new and old numbers, each with a dot appended (e.g. '03.' and
                // '02.'). Last, it clears HEndflag on the parent.
                oCn.BeginTran();

                //更新记录
                oCn.RunProc(" Update " + MvarItemKey + " set  " +
                    " HNumber='" + SqlStr(this.oModel.HNumber) + "'" + "," +
                    " HName='" + SqlStr(this.oModel.HName) + "'" + "," +
                    " HShortNumber='" + SqlStr(this.oModel.HShortNumber) + "'" + "," +
                    " HHelpCode='" + SqlStr(this.oModel.HHelpCode) + "'" + "," +
                    " HLevel=" + this.oModel.HLevel + "" + "," +
                    " HParentID=" + this.oModel.HParentID + "" + "," +
                    " HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + "" + "," +
                    " HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + "" + "," +
                    " HPostID=" + this.oModel.HPostID + "" + "," +
                              " HSalary=" + this.oModel.HSalary + "" + "," +
                    " HRemark= '" + SqlStr(this.oModel.HRemark) + "'" +
                    " Where HItemID=" + sItemID + "", ref Pub_Class.ClsPub.sExeReturnInfo);

                //更新代码顺序
                oCn.RunProc(" exec h_p_Gy_UpdateNumber '" + MvarItemKey + "'," +
                    "'" + SqlStr(this.oModel.HNumber) + ".'" + ",'" + SqlStr(this.HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                //修改上级资料的末级标志
                oCn.RunProc(" Update " + MvarItemKey + " set HEndflag=0 " +
                    " where HItemID=" + oModel.HParentID + "", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                // Rolls back whichever of the three steps had already completed.
                oCn.RollBack();
                throw (e);
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Searches active rows with number sCode, excluding row sItemID. For example,
                // checking code L2 for row 7 while row 8 is active with L2 finds row 8.
                System.Data.DataSet D = oCn.RunProcReturn(" Select * from " + MvarItemKey +
                    " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID <>" + sItemID, this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (D.Tables[0].Rows.Count == 0)
                    return false;
                // Side effect: the matching row's id replaces oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(D.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

    }
    #endregion
}
