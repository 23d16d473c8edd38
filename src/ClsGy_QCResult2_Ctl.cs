/*
 * Saves quality-handling opinion records in the Gy_QCResult2 table, where records form a tree
 * through HParentID. A caller fills oModel, and sets HOldNumber before an edit, then calls AddNew
 * or ModifyByID. Each of these builds SQL text from oModel and runs it on oCn inside one
 * transaction. On success it commits; on any exception it rolls back and rethrows. HavParentCode
 * finds another active record with a given number and leaves that record's id in oModel.HItemID.
 */
using Model; // 引用 Model 層來處理傳遞的對象
using System;
using System.Windows.Forms;

namespace DAL
{
    #region "操作質檢處理意見"

    public class ClsGy_QCResult2_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance owns its own connection helper. BeginTran, Commit and RollBack below all
        /// run on it, so every statement of one method shares that transaction.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Number the record had before editing. ModifyByID passes it to the renumbering procedure,
        /// so set it before that call; a null value is sent as '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_QCResult2_Model oModel = new ClsGy_QCResult2_Model();

        public ClsGy_QCResult2_Ctl()
        {
            // MvarItemKey is the table name spliced into every statement in this class.
            MvarItemKey = "Gy_QCResult2";
            MvarReportTitle = "品质处理意见";
            oModel = new ClsGy_QCResult2_Model();
        }

        private static string SqlStr(string sValue)
        {
            // Doubles each single quote so a value fits inside a quoted SQL literal, e.g. it's
            // becomes it''s. Null stays null, and string concatenation then turns it into the
            // empty literal ''.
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
                // The insert and the parent update share this transaction, so when either throws,
                // neither is kept. Booleans are written as 1 or 0, and HParentID and HLevel are
                // written unquoted as numbers.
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
                // The statement above clears HEndflag on the row whose HItemID equals
                // oModel.HParentID. A HParentID that matches no row changes nothing.
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                // The same exception object is rethrown after rollback, so a true result means
                // both statements ran without an exception.
                throw (e);
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // Three statements share this transaction, in this order. First, every column of
                // row sItemID is overwritten from oModel. Next, h_p_Gy_UpdateNumber is called with
                // the table name and the new and old numbers, each with a dot appended (new 01.02
                // and old 01.01 are sent as '01.02.' and '01.01.'). Last, HEndflag is cleared on
                // the parent.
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
                // Rolling back undoes whichever of the three statements had already run before the
                // exception.
                oCn.RollBack();
                throw (e);
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Looks for an active row (HStopflag=0) whose number is sCode, excluding row
                // sItemID itself. For example, editing row 5 with code 01 while row 9 also holds
                // 01 finds row 9.
                System.Data.DataSet D = oCn.RunProcReturn(" Select * from " + MvarItemKey +
                    " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID <>" + sItemID, this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (D.Tables[0].Rows.Count == 0)
                    return false;
                // The first match's id overwrites oModel.HItemID, so after a true result oModel no
                // longer holds the edited record's id.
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
