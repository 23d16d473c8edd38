/*
 * Saves source-bill settings to Xt_BillSourceSet from the public oModel, by building SQL text and
 * running it on one ClsCN connection. Besides the common tree columns (number, name, parent,
 * level, flags), each row stores a red/blue flag, a source bill type and its name, and the text
 * fields HViewName, HReportTitle, HCondtion, HOrderSql and HKeyCol. AddNew and ModifyByID each run
 * inside a transaction that commits and returns true or rolls back and rethrows. HavParentCode
 * finds another active row with the same number and copies its id into oModel.HItemID.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL 
{
	public class ClsXt_BillSourceSet_Ctl: ClsGy_Base_Ctl  
	{

        #region 常见公共 变量

        /// <summary>
        /// One connection carries every statement and transaction call of this instance.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Number before editing; ModifyByID sends it to h_p_Gy_UpdateNumber, so set it first. Null
        /// is sent as an empty string.
        /// </summary>
        public string HOldNumber;

        #endregion

        /// <summary>
        /// All values AddNew and ModifyByID write come from here; HavParentCode may overwrite
        /// HItemID.
        /// </summary>
        public Model.ClsXt_BillSourceSet_Model oModel = new Model.ClsXt_BillSourceSet_Model();

        public ClsXt_BillSourceSet_Ctl()
		{
            // Spliced into every statement as the table name.
            this.MvarItemKey = "Xt_BillSourceSet";

            this.MvarReportTitle = "源单设置";

            oModel = new Model.ClsXt_BillSourceSet_Model();
			
		}

        private static string SqlText(string sValue)
        {
            // Doubles single quotes so text fits in a quoted SQL literal, e.g. a'b becomes a''b;
            // null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 常见公共功能

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // HRedBlueFlag is written unquoted from ClsPub.BoolToString, the other flags as 1
                // or 0, and each text column escaped and quoted, the stored SQL-like fields
                // included.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HRedBlueFlag,HSourceBillType ,HSourceBillTypeName,HViewName,HReportTitle,HCondtion,HOrderSql,HKeyCol) Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + ClsPub.BoolToString(oModel.HRedBlueFlag) + ",'" + SqlText(oModel.HSourceBillType) + "','" + SqlText(oModel.HSourceBillTypeName) + "','" + SqlText(oModel.HViewName) + "','" + SqlText(oModel.HReportTitle) + "','" + SqlText(oModel.HCondtion) + "','" + SqlText(oModel.HOrderSql) + "','" + SqlText(oModel.HKeyCol) + "')");

                // Clears HEndflag on the parent row within the same transaction as the insert; a
                // HParentID that matches no row changes nothing.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();

                return true;

            }
            catch (Exception err)
            {
                // Rolls back the statements run so far and rethrows, so this method reports
                // failure only by exception.
                oCn.RollBack();
                throw err;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Rewrites every stored column of the row whose id is sItemID, the source-bill
                // fields included.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HRedBlueFlag=" + ClsPub.BoolToString(oModel.HRedBlueFlag) + ",HSourceBillType='" + SqlText(oModel.HSourceBillType) + "',HSourceBillTypeName='" + SqlText(oModel.HSourceBillTypeName) + "',HViewName='" + SqlText(oModel.HViewName) + "',HReportTitle='" + SqlText(oModel.HReportTitle) + "',HCondtion='" + SqlText(oModel.HCondtion) + "',HOrderSql='" + SqlText(oModel.HOrderSql) + "',HKeyCol='" + SqlText(oModel.HKeyCol) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Sends the table key and the new and old numbers, each with a trailing period;
                // e.g. a change from 1 to 2 sends '2.' and '1.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                // Runs after the main update, so the flag is cleared on the parent named by the
                // new HParentID.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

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
        /// 是否有同代码的未禁用项目
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="sItemID"></param>
        /// <returns></returns>

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                // The row with id sItemID is skipped, so a record never clashes with itself.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                // Only the first match counts; its id replaces oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #endregion

    } 
}
