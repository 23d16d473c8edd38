/*
 * Saves Gy_PropertyType rows and keeps the HEndflag of the related row in step. Callers fill the
 * public oModel, and for an edit also HOldNumber, before calling AddNew or ModifyByID. Each of
 * these runs its statements in one transaction on the instance's oCn, and on any exception it
 * rolls back and rethrows. After each save, the row whose HItemID equals the item's HParentID gets
 * HEndflag set to 0. HavParentCode looks for another non-stopped row with the same number.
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
  public  class ClsGy_PropertyType_Ctl:ClsGy_Base_Ctl
    {
       public Model.ClsGy_PropertyType_Model oModel = new Model.ClsGy_PropertyType_Model();
        public ClsGy_PropertyType_Ctl()
        {
            // MvarItemKey is the table name that every statement below is built from.
            MvarItemKey = "Gy_PropertyType";
            MvarReportTitle ="辅助属性类别设置";
            oModel = new ClsGy_PropertyType_Model();
        }

        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the number the item had before the edit, and ModifyByID passes it to the
        /// renumbering procedure. If it is left null, SqlText turns it into an empty string, so
        /// only "." is sent.
        /// </summary>
        public string HOldNumber;

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 辅助属性类别保存新增
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                //开始事务
                oCn.BeginTran();
                // HItemID is not in the column list. Booleans are written as 1 or 0, so HEndFlag
                // true becomes 1.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Shares the transaction with the insert, so if either statement fails, the
                // rollback undoes both.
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
        /// 修改辅助属性类别保存并且级联修改下级辅助属性类别代码
        /// </summary>
        /// <param name="sItemID">辅助属性类别内码</param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                //开始事务
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Sends the table name plus the new and old numbers, each with a dot appended. For
                // example, new 02 and old 01 go as '02.' and '01.'. It runs after the row update
                // and inside the same transaction.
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
        /// <param name="sCode">辅助属性类别代码</param>
        /// <param name="sItemID">辅助属性类别内码</param>
        /// <returns>找到返回TRUE，未找到FALSE</returns>
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // Excludes the item itself by HItemID and ignores stopped rows, so a number held
                // only by a stopped row counts as free.
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>"+sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (dsTemp.Tables[0].Rows.Count ==0) return false;
                // The id of the matching row overwrites oModel.HItemID. For example, checking code
                // 01 for item 5 while item 7 holds 01 returns true and leaves 7 in the model.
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
