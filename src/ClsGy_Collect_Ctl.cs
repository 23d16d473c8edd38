/*
 * Writes collector records to the Gy_Collect table from the fields of oModel. AddNew and
 * ModifyByID each run their statements inside one transaction on oCn. They commit when every
 * statement succeeds and roll back and rethrow on any exception. Both finish by setting HEndflag
 * to 0 on the row whose HItemID equals oModel.HParentID. ModifyByID also passes the new and old
 * numbers to h_p_Gy_UpdateNumber, so callers must set HOldNumber before calling it. HavParentCode
 * checks whether another active row already uses a number.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
	///<summary>
	///采集器项目控制
	///</summary> 
	public class ClsGy_Collect_Ctl:ClsGy_Base_Ctl
	{
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Collect_Model oModel = new ClsGy_Collect_Model();
        /// <summary>
        /// Holds the number the record had before editing. ModifyByID sends it to
        /// h_p_Gy_UpdateNumber, so it has to be set before that call.
        /// </summary>
        public string HOldNumber;    
        

        public ClsGy_Collect_Ctl()
        {
            MvarItemKey = "Gy_Collect";
            MvarReportTitle = "采集器设置";
            oModel = new ClsGy_Collect_Model();
        }

        private static string SqlStr(object oValue)
        {
            // Doubles every single quote so a value fits inside a quoted SQL literal; for example,
            // a'b becomes a''b.
            return Convert.ToString(oValue).Replace("'", "''");
        }

        /// <summary>
        /// 增加新的项目
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Values follow the column list position by position, so a column added to one
                // list needs a value at the same place in the other. Text is quoted after SqlStr,
                // IDs and HLevel go in as bare numbers, and the two flags go in as 1 or 0.
                string sSql = "Insert into " + MvarItemKey
                            + "  (" 
                            + "HNumber,"
                            + "HName,"
                            + "HHelpCode,"
                            + "HShortNumber,"
                            + "HParentID,"
                            + "HLevel,"
                            + "HEndFlag,"
                            + "HStopflag,"
                            + "HRemark,"
                            + "HBuildingID"
                            + ")"

                            + " Values('"
                            + SqlStr(oModel.HNumber) + "','"
                            + SqlStr(oModel.HName) + "','"
                            + SqlStr(oModel.HHelpCode) + "','"
                            + SqlStr(oModel.HShortNumber) + "',"
                            + oModel.HParentID.ToString () + ","
                            + oModel.HLevel.ToString() + ","
                            + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                            + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                            + SqlStr(oModel.HRemark) + "',"
                            + oModel.HBuildingID.ToString() 
                            + ")";
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
                // This runs after the insert and before Commit, so the new row and the parent's
                // HEndflag change are kept or dropped together. With HParentID 7 the statement
                // ends in HItemID=7; if no row has that ID, nothing is updated.
                sSql = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString ();
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw (e);
            }
        }
		
        /// <summary>
        /// 更据曾使用过的项目的主关键字为条件来更改此项目
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long  sItemID)
        {
            string sSql;
			try
			{
				oCn.BeginTran();
                sSql = "Update " + MvarItemKey + " set ";
                sSql = sSql
                            + " HNumber='" + SqlStr(oModel.HNumber) + "',"
                            + "HName='" + SqlStr(oModel.HName) + "',"
                            + "HShortNumber='" + SqlStr(oModel.HShortNumber) + "',"
                            + "HHelpCode='" + SqlStr(oModel.HHelpCode) + "',"
                            + "HLevel=" + oModel.HLevel.ToString() + ","
                            + "HParentID=" + oModel.HParentID.ToString() + ","
                            + "HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                            + "HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ","
                            + "HBuildingID=" + oModel.HBuildingID.ToString() + ","
                            + "HRemark= '" + SqlStr(oModel.HRemark) + "'"
                        + " Where HItemID=" + sItemID; 
				oCn.RunProc(sSql,ref ClsPub.sExeReturnInfo);
                // A trailing dot is added to both numbers: new number 01.02 and old number 01.01
                // are sent as '01.02.' and '01.01.'. The call runs after the row update and before
                // the parent update, all in the same transaction.
                sSql = "exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'";
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);

                sSql = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString();
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception e)
			{
				oCn.RollBack();
				throw(e);
			}            
        }
      
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only rows with HStopflag=0 count. The row whose HItemID is sItemID is excluded,
                // so a record being edited does not match its own number.
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey 
                        + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID
                    , MvarItemKey , ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // Only the first match is used. Its HItemID overwrites oModel.HItemID, so a
                    // caller that reads the model afterwards sees the matched row's ID.
                    oModel.HItemID = Convert.ToInt64(ods.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception er)
            {
                throw (er);
            }
        }
    }
}
