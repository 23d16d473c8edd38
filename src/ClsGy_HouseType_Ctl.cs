/*
 * Writes house type records to the Gy_HouseType table from the fields of oModel, including the
 * HArea value. AddNew and ModifyByID each open a transaction on oCn, run their statements, and
 * commit, or roll back and rethrow when any statement throws. Both end by setting HEndflag to 0 on
 * the row whose HItemID equals oModel.HParentID. ModifyByID also calls h_p_Gy_UpdateNumber with
 * the new number and HOldNumber, so HOldNumber must be filled first. HavParentCode reports whether
 * another active row holds a given number.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;


namespace DAL
{
	///<summary>
	///户型设置项目控制
	///</summary> 
	public class ClsGy_HouseType_Ctl:ClsGy_Base_Ctl
	{
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_HouseType_Model oModel = new ClsGy_HouseType_Model();
        /// <summary>
        /// Holds the number before editing. It is read only by ModifyByID, in the
        /// h_p_Gy_UpdateNumber call.
        /// </summary>
        public string HOldNumber;


        public ClsGy_HouseType_Ctl()
        {
            MvarItemKey = "Gy_HouseType";
            MvarReportTitle = "户型设置";
            oModel = new ClsGy_HouseType_Model();
        }

        private static string SqlStr(object oValue)
        {
            // Doubles each single quote so text fits inside a quoted SQL literal; for example, a'b
            // becomes a''b.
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
                // Values match the column list position by position. Text is quoted after SqlStr,
                // the flags become 1 or 0, and HArea, HParentID and HLevel go in as bare numbers
                // through ToString.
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
                            + "HArea"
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
                            + oModel.HArea.ToString () 
                            + ")";
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
                // This runs inside the same transaction after the insert, so a failure here also
                // rolls back the new row. With HParentID 3 only the row with HItemID 3 is touched;
                // if none exists, nothing changes.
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
				// BeginTran comes first, so the update, the number call and the parent update
				// commit or roll back together.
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
                            + "HArea=" + oModel.HArea.ToString() + ","
                            + "HRemark= '" + SqlStr(oModel.HRemark) + "'"
                        + " Where HItemID=" + sItemID; 
				oCn.RunProc(sSql,ref ClsPub.sExeReturnInfo);
                // A dot is appended to both numbers: new number 02 and HOldNumber 01 are passed as
                // '02.' and '01.'. The call follows the row update, so the row already holds the
                // new number.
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
                // Only rows with HStopflag=0 are searched. The row with HItemID sItemID is
                // excluded so that an edited record does not collide with itself.
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey 
                        + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID
                    , MvarItemKey , ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // The first matching row's HItemID is copied into oModel.HItemID before
                    // returning true, replacing whatever ID the model held.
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
