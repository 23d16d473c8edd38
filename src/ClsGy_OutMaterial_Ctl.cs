/*
 * Saves records of the tree-shaped Gy_OutMaterial table from the public oModel and checks codes
 * for duplicates. AddNew and ModifyByID run their statements in one transaction on oCn and roll
 * back before rethrowing. Both set HEndflag to 0 on the parent so it no longer counts as a leaf.
 * ModifyByID expects HOldNumber to hold the code as it was before editing, since
 * h_p_Gy_UpdateNumber receives both codes.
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
    /// 包面材质
    /// </summary>
    public class ClsGy_OutMaterial_Ctl : ClsGy_Base_Ctl
    {
        //事务
        private ClsCN oCn = new ClsCN();
        public ClsGy_OutMaterial_Model oModel = new ClsGy_OutMaterial_Model();
        public string HOldNumber;
        public ClsGy_OutMaterial_Ctl()
        {
            MvarItemKey = "Gy_OutMaterial";
            MvarReportTitle = "包面材质";
            this.oModel = new ClsGy_OutMaterial_Model();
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
                // Text goes through SqlStr, flags become 1 or 0, and parent and level are written
                // as bare numbers.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", out ClsPub.sExeReturnInfo);
                // Same transaction as the insert, so the parent flag changes only if the new row
                // is saved. HParentID 0 only matches a row whose HItemID is 0.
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
                // Rewrites every editable column of the row with sItemID, including parent and
                // level.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)+ ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), out ClsPub.sExeReturnInfo);
                // Codes are sent with a trailing dot, e.g. new 05 and old 03 as '05.' and '03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", out ClsPub.sExeReturnInfo);
                // Only the current parent is cleared; a former parent keeps its flag.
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
                // Ignores stopped rows and the row being edited, so keeping a record's own code is
                // not a duplicate.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, out ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0) return false;
                // On a hit, the duplicate's ID replaces oModel.HItemID.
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
