/*
 * Saves resident records to the Gy_Dweller table, whose name comes from MvarItemKey set in the
 * constructor. A caller fills the public oModel, and HOldNumber before an edit, then calls AddNew
 * or ModifyByID. Each of these builds SQL text from the model and runs its statements between
 * oCn.BeginTran and oCn.Commit; on any exception it calls oCn.RollBack and rethrows. HavParentCode
 * looks up another non-stopped row by number and writes that row's id into oModel.HItemID, so it
 * changes the same model the save methods read.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Model;
using DBUtility;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 居民设置控制类
    /// </summary>
    public class ClsGy_Dweller_Ctl:ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Holds the number the record had before editing; ModifyByID passes it to
        /// h_p_Gy_UpdateNumber, so set it before that call. If it is left null, SqlText turns it
        /// into an empty string and the procedure receives just '.'.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Declared with new, so it hides the base class's oModel; code that holds this object as a
        /// ClsGy_Base_Ctl sees the base field, not this one.
        /// </summary>
        public new Model.ClsGy_Dweller_Model oModel = new Model.ClsGy_Dweller_Model();

        public ClsGy_Dweller_Ctl()
        {
            MvarItemKey = "Gy_Dweller";
            MvarReportTitle = "居民设置";
            oModel = new Model.ClsGy_Dweller_Model();
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. it's
        /// becomes it''s; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text fields go through SqlText and are quoted, HParentID and HLevel are written
                // as bare numbers, and the two flags become 1 or 0; date-like fields such as
                // HBirthDay are stored as quoted strings taken from the model.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,"
                                 + "HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime,HSex,HIDCard,HBirthDay,"
                                 + "HLinkPhone,HMobilePhone,HEmail,HBank,HBankAccount,HContactDate,HMarr,HHomeAdd,"
                                 + "HNowAdd,HKnowLev,HBlightyType,HGovStatus,HNation,HBlighty,HMadeDate) " +
                                 " Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"
                                 +oModel.HParentID+","+oModel.HLevel+","+Convert.ToString(oModel.HEndFlag == true ? 1 : 0)+","
                                 +Convert.ToString(oModel.HStopflag == true ? 1 : 0)+",'"+SqlText(oModel.HRemark)+"','"+SqlText(oModel.HMakeTime)+"','"
                                 +SqlText(oModel.HSex)+"','"+SqlText(oModel.HIDCard)+"','"+SqlText(oModel.HBirthDay)+"','"+SqlText(oModel.HLinkPhone)+"','"+SqlText(oModel.HMobilePhone)+"','"
                                 +SqlText(oModel.HEmail)+"','"+SqlText(oModel.HBank)+"','"+SqlText(oModel.HBankAccount)+"','"+SqlText(oModel.HContactDate)+"','"
                                 +SqlText(oModel.HMarr)+"','"+SqlText(oModel.HHomeAdd)+"','"+SqlText(oModel.HNowAdd)+"','"+SqlText(oModel.HKnowLev)+"','"
                                 +SqlText(oModel.HBlightyType)+"','"+SqlText(oModel.HGovStatus)+"','"+SqlText(oModel.HNation)+"','"+SqlText(oModel.HBlighty)+"','"+SqlText(oModel.HMadeDate)+"')",
                                 ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row whose HItemID equals the new record's HParentID; if
                // no row has that id, the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,
                                 ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Error)
            {
                oCn.RollBack();
                throw (Error);
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber)
                                 +"',HName='" + SqlText(oModel.HName)+"',HShortNumber='" + SqlText(oModel.HShortNumber)
                                 +"',HHelpCode='" + SqlText(oModel.HHelpCode)+"',HLevel=" + oModel.HLevel
                                 +",HParentID=" + oModel.HParentID+",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0)
                                 +",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0)+",HMakeTime='"+SqlText(oModel.HMakeTime)
                                 +"',HSex='"+SqlText(oModel.HSex)+"',HIDCard='"+SqlText(oModel.HIDCard)+"',HBirthDay='"+SqlText(oModel.HBirthDay)
                                 +"',HLinkPhone='"+SqlText(oModel.HLinkPhone)+"',HMobilePhone='"+SqlText(oModel.HMobilePhone)+"',HEmail='"+SqlText(oModel.HEmail)
                                 +"',HBank='"+SqlText(oModel.HBank)+"',HBankAccount='"+SqlText(oModel.HBankAccount)+"',HContactDate='"+SqlText(oModel.HContactDate)
                                 +"',HMarr='"+SqlText(oModel.HMarr)+"',HHomeAdd='"+SqlText(oModel.HHomeAdd)+"',HNowAdd='"+SqlText(oModel.HNowAdd)
                                 +"',HKnowLev='"+SqlText(oModel.HKnowLev)+"',HBlightyType='"+SqlText(oModel.HBlightyType)
                                 +"',HGovStatus='"+SqlText(oModel.HGovStatus)+"',HNation='"+SqlText(oModel.HNation)
                                 +"',HBlighty='"+SqlText(oModel.HBlighty)+"',HMadeDate='"+SqlText(oModel.HMadeDate)
                                 +"',HRemark= '"+ SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // A dot is appended to both numbers, e.g. HNumber 0102 and HOldNumber 0101 are
                // sent as '0102.' and '0101.'; this runs after the row update, inside the same
                // transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber)+ ".','" + SqlText(HOldNumber) + ".'",ref ClsPub.sExeReturnInfo); //更新子代码
                // Runs after the row update, so a changed HParentID is already saved; only the
                // current parent gets HEndflag=0, and the old parent's flag is left as it was.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Error)
            {
                oCn.RollBack();
                throw (Error);
            }
        }

        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet ds = new DataSet();
                // Excluding sItemID lets an edited record keep its own number. With sCode '01' and
                // sItemID 5, a non-stopped row 3 numbered '01' makes the method return true and
                // sets oModel.HItemID to 3, while a match on row 5 alone returns false. Stopped
                // rows never match.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count <= 0)
                    return false;

                oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Error)
            {
                throw (Error);
            }
        }
    }
}
