/*
 * Saves quality judgement result records in the Gy_QCResult table, where records form a tree
 * through HParentID. A caller fills oModel, and sets HOldNumber before an edit, then calls AddNew
 * or ModifyByID. Each of these builds SQL text from oModel and runs it on oCn inside one
 * transaction, committing on success or rolling back and rethrowing on an exception. HavParentCode
 * finds another active record with a given number and stores its id in oModel.HItemID.
 */
using Model; // 引用 Model 層來處理傳遞的對象
using System;
using System.Windows.Forms;

namespace DAL
{
    #region "操作质检判定结果"

    public class ClsGy_QCResult_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Per-instance connection helper. Every BeginTran, Commit and RollBack in this class runs
        /// on it, so statements within one method share a transaction.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Number before the edit. ModifyByID sends it to h_p_Gy_UpdateNumber, so it must be set
        /// first; when null it reaches SQL as '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_QCResult_Model oModel = new ClsGy_QCResult_Model();

        public ClsGy_QCResult_Ctl()
        {
            // Table name used by every statement this class builds.
            MvarItemKey = "Gy_QCResult";
            MvarReportTitle = "品质判定结果";
            oModel = new ClsGy_QCResult_Model();
        }

        private static string SqlStr(string sValue)
        {
            // Turns each ' into '' so the text can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b. A null input returns null, which concatenation renders as an empty
            // literal.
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
                // The insert and the parent-flag update commit together or not at all. Flags
                // become 1 or 0, and HParentID and HLevel are concatenated unquoted.
                oCn.BeginTran();
                //插入记录

                oCn.RunProc(" Insert into " + MvarItemKey + "  " +
                    " (HNumber,HName,HHelpCode,HShortNumber, " +
                    " HParentID,HLevel,HEndFlag,HStopflag ,HRemark) " +
                    " Values(" +
                    "'" + SqlStr(this.oModel.HNumber) + "'" + "," +
                    "'" + SqlStr(this.oModel.HName) + "'" + "," +
                    "'" + SqlStr(this.oModel.HHelpCode) + "'" + "," +
                    "'" + SqlStr(this.oModel.HShortNumber) + "'" + "," +
                    "" + this.oModel.HParentID + "" + "," +
                    "" + this.oModel.HLevel + "" + "," +
                    "" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + "" + "," +
                    "" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + "" + "," +
                    "'" + SqlStr(this.oModel.HRemark) + "'" + "" + ")", ref Pub_Class.ClsPub.sExeReturnInfo);

                //修改上级资料的末级标志
                oCn.RunProc(" Update " + MvarItemKey + " set HEndflag=0 " +
                    " where HItemID=" + oModel.HParentID + "", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Before this commit, the row whose HItemID equals oModel.HParentID gets
                // HEndflag=0. When no row has that id, the update affects nothing.
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                // Rethrows the caught exception after rollback, so a return of true only happens
                // when no statement threw.
                throw (e);
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // Order inside the transaction: overwrite all columns of row sItemID, then call
                // h_p_Gy_UpdateNumber with the table name, the new number plus a dot and the old
                // number plus a dot (e.g. '02.' and '01.'), then clear HEndflag on the current
                // parent.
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
                // Rollback discards whatever part of the three statements had completed.
                oCn.RollBack();
                throw (e);
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Matches active rows (HStopflag=0) with number sCode, leaving out row sItemID.
                // For example, checking code 03 for row 4 while row 11 is active with 03 returns a
                // hit on row 11.
                System.Data.DataSet D = oCn.RunProcReturn(" Select * from " + MvarItemKey +
                    " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID <>" + sItemID, this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (D.Tables[0].Rows.Count == 0)
                    return false;
                // The found row's id replaces oModel.HItemID. Callers that go on using oModel
                // after a true result see the other record's id.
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
