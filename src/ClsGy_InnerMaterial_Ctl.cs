/*
 * Writes rows of the Gy_InnerMaterial table, which the constructor sets as MvarItemKey. AddNew
 * inserts the model's fields and then marks the parent row as having children. ModifyByID
 * overwrites a row, runs the renumbering procedure with the new and old numbers, and repeats the
 * parent update. Both work inside one oCn transaction that commits and returns true, or rolls back
 * and rethrows. HavParentCode finds another active row with a given number and stores its id in
 * oModel.HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_InnerMaterial_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Instance-owned connection helper; each write method opens, commits or rolls back its own
        /// transaction on it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public string HOldNumber;
        public Model.ClsGy_InnerMaterial_Model oModel=new Model.ClsGy_InnerMaterial_Model();

        /// <summary>
        /// Doubles single quotes so text cannot close its SQL literal early, e.g. a'b becomes a''b;
        /// null passes through and is written as ''.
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
                // Sets HEndflag=0 on the row named by HParentID within the same transaction, so
                // the insert and the parent flag change commit or roll back together.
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
                // HOldNumber must hold the number the row had before the edit; both numbers are
                // passed with a trailing dot, e.g. '02.' and '01.' for a change from 01 to 02.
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
                // Only active rows other than sItemID count; on a match, the first row's HItemID
                // is written into oModel.HItemID before true is returned.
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


       /// <summary>
       /// Points every statement here at Gy_InnerMaterial, sets the report title and starts with an
       /// empty model.
       /// </summary>
       public  ClsGy_InnerMaterial_Ctl()
        {
            MvarItemKey = "Gy_InnerMaterial";
            MvarReportTitle = "填充材质";
            oModel = new Model.ClsGy_InnerMaterial_Model();
        }
    }
}
