/*
 * Saves customer-status records in the Gy_CusStatus table by building SQL text from oModel. AddNew
 * and ModifyByID each run their statements as one transaction on the class's connection, rolling
 * back and rethrowing on failure. Both also clear the parent's leaf flag. HavParentCode finds
 * another active record with the same number and stores its ID in oModel.HItemID. Callers set
 * oModel, and HOldNumber for edits, before calling.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Gy_CusStatus_CTL 的摘要说明【客户状态设置】访问数据库,对表进行操作.继承且实现ClsGy_Base_Ctl
    /// </summary>
    public class ClsGy_CusStatus_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// The number before the edit, which ModifyByID hands to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Gy_CusStatus_Model 客户状态 的对象.
        /// </summary>
        public Model.ClsGy_CusStatus_Model oModel = new ClsGy_CusStatus_Model();
        #region Init


        public ClsGy_CusStatus_Ctl()
        {
            MvarItemKey = "Gy_CusStatus";
            MvarReportTitle = "客户状态设置";
            oModel = new ClsGy_CusStatus_Model();
        }
        #endregion

        /// <summary>
        /// Doubles quotes and turns null into an empty string before text is placed between quotes.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                         + " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) +
                          "','" + SqlStr(oModel.HShortNumber) +
                           "'," + oModel.HParentID.ToString() +
                           "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                           "," + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +
                           ",'" + SqlStr(oModel.HRemark)
                   + "')", ref ClsPub.sExeReturnInfo);
                // The parent stops being a leaf. Because this runs before Commit, the insert and
                // this change succeed or fail together.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();   return true;
            }
            catch (Exception ex) { oCn.RollBack(); throw ex; }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites the stored columns of row sItemID, the parent and level included.
                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" +
                                 SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +
                    ",HRemark= '" + SqlStr(oModel.HRemark) +
                    "' Where HItemID=" + sItemID.ToString()
                    , ref ClsPub.sExeReturnInfo);

                // Sends both numbers with a dot appended, for example '05.' as the new number and
                // '04.' as the old one.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'"
                     , ref   ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit(); return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Matches only active rows whose ID differs from sItemID. On a match the found ID
                // overwrites oModel.HItemID.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }
    }
}
