/*
 * Saves campaign-type records to the Gy_CampaignType table by building SQL text from the public
 * oModel and running it on a private ClsCN connection. The caller fills oModel, sets HOldNumber
 * before an edit, and calls AddNew or ModifyByID. Each wraps its statements in a transaction that
 * either commits and returns true or rolls back and rethrows. HavParentCode looks for another
 * active row with the same number and, if found, stores its id in oModel.HItemID.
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
	public class ClsGy_CampaignType_Ctl:ClsGy_Base_Ctl  
	{

        #region 常见公共 变量

        /// <summary>
        /// Single connection that carries every statement and the transaction calls.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Pre-edit number that ModifyByID hands to h_p_Gy_UpdateNumber; it must be set before that
        /// call, and null goes out as an empty string.
        /// </summary>
        public string HOldNumber;

        #endregion

        /// <summary>
        /// Holds the values AddNew and ModifyByID write; HavParentCode may overwrite its HItemID.
        /// </summary>
        public Model.ClsGy_CampaignType_Model oModel = new Model.ClsGy_CampaignType_Model();

        public ClsGy_CampaignType_Ctl()
		{
            // Used as the table name in every statement.
            this.MvarItemKey = "Gy_CampaignType";

            this.MvarReportTitle = "活动类型";

            oModel = new Model.ClsGy_CampaignType_Model();
			
		}

        private static string SqlText(string sValue)
        {
            // Escapes single quotes by doubling them, e.g. it's becomes it''s; null yields an
            // empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 常见公共功能

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Text goes in quoted after escaping, ids and levels unquoted, and each flag as 1
                // or 0.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString()  + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                // Marks the parent row's HEndflag as 0 within the same transaction as the insert;
                // if HParentID matches no row, nothing changes.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();

                return true;

            }
            catch (Exception err)
            {
                // Rolls back every statement begun in the transaction, then passes the exception
                // up, so this method never returns false.
                oCn.RollBack();
                throw err;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Passes the table key with the new and old numbers, each followed by a period,
                // e.g. '05.' and '03.' for a change from 03 to 05.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                // Runs after the main update, so the flag is cleared on whichever parent the new
                // HParentID names.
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

                // The row with id sItemID is excluded, so saving an unchanged record finds no
                // clash with itself.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                // Keeps only the first match; its id replaces oModel.HItemID.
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
