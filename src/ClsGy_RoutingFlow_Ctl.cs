/*
 * Saves routing flow records in the Gy_RoutingFlow table, where records form a tree through
 * HParentID. A caller fills oModel, and HOldNumber before an edit, then calls AddNew or
 * ModifyByID. Each of these turns oModel into SQL text run on oCn in one transaction, committing
 * on success or rolling back and rethrowing on any exception. HavParentCode checks whether another
 * active record already uses a number and stores that record's id in oModel.HItemID.
 */
using Model; // 引用 Model 层來處理傳遞的對象
using System;
using System.Windows.Forms;

namespace DAL
{
    #region "操作主数据工艺流设置"

    public class ClsGy_RoutingFlow_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection helper owned by this instance; the transactions opened below live on it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Record number before editing, required by the renumbering call in ModifyByID. If left
        /// null, it is sent as '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_RoutingFlow_Model oModel = new ClsGy_RoutingFlow_Model();

        public ClsGy_RoutingFlow_Ctl()
        {
            // MvarItemKey names the table for every statement built here.
            MvarItemKey = "Gy_RoutingFlow";
            MvarReportTitle = "工艺流设置";
            oModel = new ClsGy_RoutingFlow_Model();
        }

        private static string SqlStr(string sValue)
        {
            // Doubles single quotes so text can go inside a quoted SQL literal, e.g. x'y becomes
            // x''y. Null returns null and ends up as the literal ''.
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
                // The insert and the parent update are one unit: an exception in either rolls both
                // back. Bools are stored as 1 or 0, and the numeric fields are unquoted.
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
                // The preceding update sets HEndflag=0 on the row with HItemID equal to
                // oModel.HParentID. A nonexistent parent id updates no row.
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                // Rethrown after rollback; reaching return true means no statement threw.
                throw (e);
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // Runs three statements in order. It overwrites row sItemID with every oModel
                // column. It then calls h_p_Gy_UpdateNumber with the table name, the new number
                // and the old number, each with a trailing dot (new 1.2 and old 1.1 are sent as
                // '1.2.' and '1.1.'). Last, it clears HEndflag on the parent now in oModel.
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
                // Undoes any statement of this edit that had already run.
                oCn.RollBack();
                throw (e);
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Finds active rows numbered sCode other than row sItemID. For example, row 2 and
                // row 6 both active with code A1: checking A1 for row 2 finds row 6.
                System.Data.DataSet D = oCn.RunProcReturn(" Select * from " + MvarItemKey +
                    " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID <>" + sItemID, this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (D.Tables[0].Rows.Count == 0)
                    return false;
                // The first match's id is written into oModel.HItemID, replacing whatever id
                // oModel held.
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
