/*
 * Writes rows of the Gy_MaterType table from the public oModel field, each write inside a
 * transaction on the class's own connection. AddNew inserts a row and then sets HEndflag to 0 on
 * its parent. ModifyByID updates a row, runs h_p_Gy_UpdateNumber with the new and old numbers, and
 * clears the parent's HEndflag again. Both commit on success, and on any failure they roll back
 * and rethrow. HavParentCode checks whether another active row already uses a number. Callers fill
 * oModel, and for a modify also HOldNumber, before calling.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{ 
	public  class ClsGy_MaterType_Ctl:ClsGy_Base_Ctl 
	{
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Number the row had before editing; ModifyByID sends it to h_p_Gy_UpdateNumber, and if it
        /// is never set an empty string is sent.
        /// </summary>
        public string HOldNumber;
        public Model.ClsGy_MaterType_Model oModel =new Model.ClsGy_MaterType_Model();

		public ClsGy_MaterType_Ctl()
		{
			MvarItemKey = "Gy_MaterType";
			MvarReportTitle = "物料分类设置";
			oModel = new Model.ClsGy_MaterType_Model();
		}

        /// <summary>
        /// Makes any text fit inside a quoted SQL literal: null gives an empty string and ab'c
        /// becomes ab''c.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update share one transaction, so both commit or both
                // roll back.
                oCn.BeginTran();
                // Booleans are written as 1 or 0, numeric fields go in unquoted, and HItemID is
                // not in the column list.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID," +
                            "HLevel,HEndFlag,HStopflag,HRemark) " +
                            " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) +
                            "','" + SqlStr(oModel.HShortNumber) + "'," +
                            oModel.HParentID + "," + oModel.HLevel + "," +
                            Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                            Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) +
                            "')", ref ClsPub.sExeReturnInfo);
                // Sets the parent's HEndflag to 0 after the child exists; with HParentID 0 this
                // matches a row only if one has HItemID 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,
                            ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Undoes whichever statements already ran before the error is passed up.
                oCn.RollBack();
                throw err;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) +
                            "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" +
                            oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" +
                            Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" +
                            Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) +
                            "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // A dot is appended to both numbers, so new number 01 and old number 02 are sent
                // as '01.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) +
                            ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the update so that the row's current parent gets HEndflag 0; the flag
                // of a parent the row moved away from is not changed here.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,
                            ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }

        public override   bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only active rows count, and the row with sItemID is excluded, so a row keeping
                // its own number is not reported; with sItemID 0, no row is excluded unless one
                // has HItemID 0.
                DataSet LoadDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" +
                                                   SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (LoadDs.Tables[0].Rows.Count == 0) return false;
                // When a match is found, its HItemID overwrites oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(LoadDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
	}
}
