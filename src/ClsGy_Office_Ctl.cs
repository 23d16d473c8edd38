/*
 * Saves records of the tree-shaped Gy_Office table from the public oModel and checks codes for
 * duplicates. AddNew and ModifyByID each run their statements in one transaction on oCn, rolling
 * back and rethrowing on any failure. Both clear HEndflag on the parent row, so a node that gains
 * a child stops being a leaf. ModifyByID needs HOldNumber set to the code before the edit, because
 * it hands old and new codes to h_p_Gy_UpdateNumber.
 */
using System;
using System.Linq;
using System.Data;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 办事处设置
    /// </summary>
    public class ClsGy_Office_Ctl : ClsGy_Base_Ctl
    {
        //事务
        private ClsCN oCn = new ClsCN();
        public ClsGy_Office_Model oModel = new ClsGy_Office_Model();
        public string HOldNumber;
        public ClsGy_Office_Ctl()
        {
            MvarItemKey = "Gy_Office";
            MvarReportTitle = "办事处设置";
            this.oModel = new ClsGy_Office_Model();
        }

        //SQL字符串转义
        private static string SqlStr(string sValue)
        {
            // Doubles single quotes for a '...' literal, e.g. a'b becomes a''b; null gives an
            // empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //增加
        public override Boolean AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text fields go through SqlStr, booleans become 1 or 0, and numeric fields are
                // written bare.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HBigAreaID)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," + this.oModel.HBigAreaID.ToString() + ")", out ClsPub.sExeReturnInfo);
                // Runs in the same transaction after the insert. With HParentID 0 it only touches
                // a row whose HItemID is 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), out ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }

            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        //编辑
        public override bool ModifyByID(long sItemID)
        {

            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)+ ",HBigAreaID="+this.oModel.HBigAreaID.ToString()+",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), out ClsPub.sExeReturnInfo);
                // Both codes get a trailing dot, e.g. new 01 and old 02 are sent as '01.' and
                // '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", out ClsPub.sExeReturnInfo);
                // Marks the current parent as non-leaf, which also covers a move to a new parent;
                // the previous parent's flag is left unchanged.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), out ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }

            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }

        }

        //判断编码是否重复
        public override Boolean HavParentCode(string sCode, long sItemID)
        {

            try
            {
                // Skips stopped rows and the row with sItemID, so saving a record with its own
                // code is not a duplicate. Passing an ID no row has checks every active row.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, out ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0) return false;
                // On a hit, the duplicate's ID overwrites oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
      

   
    }

}
