/*
 * Writes Gy_DuSubsidyItem records, which carry column-definition fields such as HSQLColumnName,
 * HDataType and HLength besides the usual code, name and tree columns. AddNew inserts the row,
 * clears HEndflag on the parent and calls Xt_BaseBillFun.Fun_AddField with the column name, type
 * and length. All of this happens in one transaction on oCn, committed at the end or rolled back
 * and rethrown on failure. ModifyByID updates by id and passes new and old numbers to
 * h_p_Gy_UpdateNumber, and HavParentCode looks for another active row with a given number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsGy_DuSubsidyItem_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Must be set to the pre-edit number before ModifyByID, which sends it with the new number
        /// to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber = "";
        public ClsGy_DuSubsidyItem_Model oModel = new ClsGy_DuSubsidyItem_Model();

        public ClsGy_DuSubsidyItem_Ctl()
            : base()
        {
            MvarItemKey = "Gy_DuSubsidyItem";
            MvarReportTitle = "扣补资料设置";

            oModel = new ClsGy_DuSubsidyItem_Model();
        }

        private static string SqlText(string sValue)
        {
            // Null becomes an empty string and single quotes are doubled, e.g. a'b becomes a''b,
            // keeping the value inside its quoted literal.
            return (sValue ?? "").Replace("'", "''");
        }

        public override bool AddNew()  //单据内容写入库
        {
            try
            {
                oCn.BeginTran();
                // HEndFlag and HStopflag use the 1/0 conditional, while HSys and HMustSave go
                // through ClsPub.BoolToString. HParentID, HLevel, HSno and HLength are unquoted
                // numbers.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HSno,HType,HCaption,HSQLColumnName,HDataType,HDefaultValue,HLength,HSys,HSearch,HMustSave,HSearchTable,HTable)  " +
                                       "Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() +
                                       "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," +
                                       oModel.HSno.ToString() + ",'" + SqlText(oModel.HType) + "','" + SqlText(oModel.HCaption) + "','" + SqlText(oModel.HSQLColumnName) + "','" + SqlText(oModel.HDataType) + "','" + SqlText(oModel.HDefaultValue) + "'," +
                                       oModel.HLength.ToString() + ","+ClsPub.BoolToString(oModel.HSys)+",'" + SqlText(oModel.HSearch) + "'," + ClsPub.BoolToString(oModel.HMustSave) + ",'" + SqlText(oModel.HSearchTable) + "','" + SqlText(oModel.HTable) + "')", ref ClsPub.sExeReturnInfo);
                // Only the row whose HItemID equals HParentID is changed; with no such row,
                // nothing is updated.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                // Fun_AddField receives the same oCn and runs after the insert but before Commit.
                // An exception from it therefore rolls back the inserted row and the parent update
                // as well.
                Xt_BaseBillFun.Fun_AddField(oModel.HSQLColumnName, oModel.HDataType,oModel.HLength.ToString(),oCn);
  
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Reverts every statement since BeginTran, then rethrows so the caller sees the
                // failure.
                oCn.RollBack();
                throw err;
            }
        }
        public override bool ModifyByID(Int64 sItemID)  //按ID修改单据内容
        {
            try
            {
                oCn.BeginTran();

                // Only the code, name, tree, HSno, HType and HRemark columns are rewritten.
                // HCaption, HSQLColumnName, HDataType, HDefaultValue, HLength, HSys, HSearch,
                // HMustSave, HSearchTable and HTable keep their stored values, and Fun_AddField is
                // not called.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) +
                    "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + 
                    ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HSno=" + oModel.HSno.ToString()  + ",HType='" + SqlText(oModel.HType) + 
                    "',HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Each number gets a trailing period, e.g. new 05 and old 06 are passed as 05. and
                // 06.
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
        public override bool HavParentCode(string sCode, Int64 sItemID)   //判定编号是否存在
        {
            DataSet Ds = new DataSet();

            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // A match overwrites oModel.HItemID with the first matching row's id. Excluding
                // sItemID keeps a record from matching its own number.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

    }
}
