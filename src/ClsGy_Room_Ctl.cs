/*
 * Inserts and updates rows of the table named by MvarItemKey from oModel, and checks whether an
 * active row already uses a number. AddNew and ModifyByID each run their statements in one
 * transaction on the shared ClsCN connection. They commit after the last statement and roll back
 * before rethrowing on any exception. Each one ends by setting HEndflag to 0 on the row whose
 * HItemID is oModel.HParentID. Text goes through SqlStr, booleans become 1 or 0, numbers are
 * written with ToString and dates with ToShortDateString.
 */
using System;
using Pub_Class;
using SQLHelper;
using Model;
using System.Data;
using DBUtility;
namespace DAL
{
   public class ClsGy_Room_Ctl:ClsGy_Base_Ctl 
    {
        
        /// <summary>
        /// The number the record had before editing, which ModifyByID passes to
        /// h_p_Gy_UpdateNumber. It must be set before that call, because a null value is sent as an
        /// empty string followed by a period.
        /// </summary>
        public string  HOldNumber; 
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// The caller fills this model before AddNew or ModifyByID. HavParentCode may overwrite its
        /// HItemID.
        /// </summary>
        public ClsGy_Room_Model oModel= new ClsGy_Room_Model();

        public ClsGy_Room_Ctl()
        {
            MvarItemKey = "Gy_Room";
            MvarReportTitle = "业户设置";
            oModel = new ClsGy_Room_Model();
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its SQL literal, and maps null to an
        /// empty string; for example x'y becomes x''y.
        /// </summary>
        private static string SqlStr(string sValue) { return sValue == null ? "" : sValue.Replace("'", "''"); }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();               
                // The column list and the values list must stay in the same order. There are 23
                // columns, so adding a field means editing both lists at matching positions. The
                // three dates use ToShortDateString, which follows the current culture's short
                // date pattern and drops the time part.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HPublic,HBuildingID,HMasterName,HMasterCard,HMasterBirthDay,HAge,HLinkPhone," +
                    "HMobilePhone,HEmail,HType,HContractYear,HContractBDate,HContractEDate,HPayType,HLevel,HEndFlag,HStopflag,HRemark) " +
                    " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) +
                    "'," + oModel.HParentID.ToString() + "," + Convert.ToString(oModel.HPublic == true ? 1 : 0) + "," + oModel.HBuildingID.ToString() +
                    ",'" + SqlStr(oModel.HMasterName) + "','" + SqlStr(oModel.HMasterCard) + "','" + oModel.HMasterBirthDay.ToShortDateString() + 
                    "'," + oModel.HAge.ToString()+",'" + SqlStr(oModel.HLinkPhone) + "','" + SqlStr(oModel.HMobilePhone) + "','" + SqlStr(oModel.HEmail) + "','" + SqlStr(oModel.HType) + "'," + oModel.HContractYear.ToString() + 
                    ",'" + oModel.HContractBDate.ToShortDateString() + "','" + oModel.HContractEDate.ToShortDateString()+ "','" + SqlStr(oModel.HPayType) +
                    "'," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
                    Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Runs in the same transaction as the insert, so a failure here undoes the insert
                // as well. When no row has that HItemID, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }


        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Rewrites every stored column of the row chosen by sItemID, which does not have
                // to equal oModel.HItemID. Fields left at their default values in oModel therefore
                // overwrite what the row held before.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                    "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HBuildingID=" + oModel.HBuildingID.ToString() +
                    ",HMasterName='" + SqlStr(oModel.HMasterName) + "',HMasterCard='" + SqlStr(oModel.HMasterCard) + "',HMasterBirthDay='" + oModel.HMasterBirthDay.ToShortDateString() + "',HAge=" + oModel.HAge.ToString() +
                    ",HLinkPhone='" + SqlStr(oModel.HLinkPhone) + "',HMobilePhone='" + SqlStr(oModel.HMobilePhone) + "',HEmail='" + SqlStr(oModel.HEmail) + "',HType='" + SqlStr(oModel.HType) + "',HContractYear=" + oModel.HContractYear.ToString() + 
                    ",HContractBDate='" + oModel.HContractBDate.ToShortDateString() + "',HContractEDate='" + oModel.HContractEDate.ToShortDateString() + "',HPayType='" + SqlStr(oModel.HPayType) +
                    "',HPublic=" + Convert.ToString(oModel.HPublic == true ? 1 : 0) + ",HLevel=" + oModel.HLevel.ToString() + 
                    ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
     
                // Sends the table key and the new and old numbers, each followed by a period. For
                // example, new number 1001 and old number 1000 give exec h_p_Gy_UpdateNumber
                // 'Gy_Room','1001.','1000.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','"+ SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Only the current parent is updated. If HParentID was changed, the previous
                // parent's HEndflag is left untouched.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Matches only rows with HStopflag 0 and skips the row sItemID, so a record being
                // edited does not clash with itself.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;


                // On a match the found row's ID is written into oModel.HItemID, which changes the
                // model that later calls will save.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }


    }//Class Over
}//NameSpace Over
