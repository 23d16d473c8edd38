/*
 * Writes employee records to the Gy_Employee table from the fields of oModel. AddNew inserts one
 * row holding every model field, and ModifyByID rewrites the row with a given HItemID. Each runs
 * its statements inside one transaction on oCn, commits when all succeed, and rolls back and
 * rethrows on any exception. After the main statement, both set HEndflag to 0 on the parent row
 * named by oModel.HParentID. Before that, ModifyByID calls h_p_Gy_UpdateNumber with the new number
 * and HOldNumber. HavParentCode looks for another active row with the same number and, on a match,
 * stores that row's HItemID in oModel.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
	///<summary>
	///员工项目控制
	///</summary> 
	public class ClsGy_Employee_Ctl:ClsGy_Base_Ctl
	{
        /// <summary>
        /// All statements of AddNew and ModifyByID run on this one object, between its BeginTran
        /// and its Commit or RollBack.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Holds the values that AddNew and ModifyByID write, so callers fill it before calling
        /// them. HavParentCode may overwrite its HItemID.
        /// </summary>
        public ClsGy_Employee_Model oModel = new ClsGy_Employee_Model();
        /// <summary>
        /// Holds the number the record had before editing. ModifyByID passes it to
        /// h_p_Gy_UpdateNumber, so it must be set before ModifyByID runs.
        /// </summary>
        public string HOldNumber;   
        

        /// <summary>
        /// Sets MvarItemKey to Gy_Employee. The parent updates, the h_p_Gy_UpdateNumber call and
        /// HavParentCode all use it as the table name. The model starts with default values.
        /// </summary>
        public ClsGy_Employee_Ctl()
        {
            MvarItemKey = "Gy_Employee";
            MvarReportTitle = "职员设置";
            oModel = new ClsGy_Employee_Model();
        }

        /// <summary>
        /// Converts a value to text and doubles each single quote, so a'b becomes a''b inside a
        /// quoted literal. Every text and date value below goes through it.
        /// </summary>
        private static string SqlStr(object oValue)
        {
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
                // The table name is written out here, while the parent update below uses
                // MvarItemKey; both are Gy_Employee as set in the constructor. Values follow the
                // column list position by position, so a column added to one list must be added to
                // the other at the same place. Text and date values are quoted after SqlStr, and
                // numbers go in bare through ToString. HEndflag, HStopflag, HInsuranceStatus and
                // HSignStatus go in as 1 or 0. HOverType, HNoBrushFlag, HShiftFlag and
                // HStopwagesFlag go through ClsPub.BoolToString.
                string sSql = "Insert into Gy_Employee"
                            + " (" 
                            + "HNumber,"
                            + "HName,"
                            + "HShortNumber,"
                            + "HEmpRate,"
                            + "HExamRate,"
                            + "HLevel,"
                            + "HParentID,"
                            + "HEndflag,"
                            + "HHighestPay,"
                            + "HOverPayRate,"
                            + "HStopflag,"
                            + "HRemark,"
                            + "HHelpCode,"
                            + "HInsuranceSubsidy,"
                            + "HBirthday,"
                            + "HGradDate,"
                            + "HInsuranceDate,"
                            + "HContractBDate,"
                            + "HContractEDate,"
                            + "HJobCardEDate,"
                            + "HCheckCardEDate,"
                            + "HStayCardEDate,"
                            + "HHealthCardEDate,"
                            + "HAge,"
                            + "HSalaryLev,"
                            + "HContractYear,"
                            + "HInsuranceStatus,"
                            + "HSignStatus,"
                            + "HSex,"
                            + "HMarr,"
                            + "HBlighty,"
                            + "HNation,"
                            + "HBlightyType,"
                            + "HGovStatus,"
                            + "HBloodType,"
                            + "HStature,"
                            + "HAvoird,"
                            + "HKnowLev,"
                            + "HProTitleID,"
                            + "HGradSchool,"
                            + "HEngLev,"
                            + "HCompLev,"
                            + "HSpec,"
                            + "HEmail,"
                            + "HNowAdd,"
                            + "HHomeAdd,"
                            + "HIDCard,"
                            + "HLinkPhone,"
                            + "HMobilePhone,"
                            + "HFax,"
                            + "HOldCompany,"
                            + "HInsuranceNo,"
                            + "HJobCardNo,"
                            + "HArchivesNo,"
                            + "HWorkType,"
                            + "HDimissionReason,"
                            + "HDimissionDate,"
                            + "HInComDate,"
                            + "HSignDate,"
                            + "HRelDate,"
                            + "HPostID,"
                            + "HDormID,"
                            + "HDutyID,"
                            + "HLeftMoneyRate,"
                            + "HEmpType,"
                            + "HPayType,"
                            + "HOverType,"
                            + "HNoBrushFlag,"
                            + "HShiftFlag,"
                            + "HStopwagesFlag,"
                            + "HPostalCode,"
                            + "HBank,"
                            + "HBasePay,"
                            + "HExamLevPostMoney,"
                            + "HBSTDeptID,"
                            + "HOtherDeduct3,"
                            + "HInsurance,"
                            + "HMedicare,"
                            + "HDrydock,"
                            + "HBankAccount,"
                            + "HGroupID,"
                            + "HDeptID,"
                            + "HWorkTypeID," 
                            + "HCTPrjID," 
                            + "HAddress)"
                            + "  Values('"
                            + SqlStr(oModel.HNumber) + "','"
                            + SqlStr(oModel.HName) + "','"
                            + SqlStr(oModel.HShortNumber) + "',"
                            + oModel.HEmpRate.ToString() + ","
                            + oModel.HExamRate.ToString() + ","
                            + oModel.HLevel.ToString() + ","
                            + oModel.HParentID.ToString() + ","
                            + Convert.ToString(oModel.HEndflag ? 1 : 0) + ","
                            + oModel.HHighestPay.ToString() + ","
                            + oModel.HOverPayRate.ToString() + ","
                            + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                            + SqlStr(oModel.HRemark) + "','"
                            + SqlStr(oModel.HHelpCode) + "',"
                            + oModel.HInsuranceSubsidy.ToString() + ","
                            + "'" + SqlStr(oModel.HBirthDay) + "',"
                            + "'" + SqlStr(oModel.HGradDate) + "',"
                            + "'" + SqlStr(oModel.HInsuranceDate) + "',"
                            + "'" + SqlStr(oModel.HContractBDate) + "',"
                            + "'" + SqlStr(oModel.HContractEDate) + "',"
                            + "'" + SqlStr(oModel.HJobCardEDate) + "',"
                            + "'" + SqlStr(oModel.HCheckCardEDate) + "',"
                            + "'" + SqlStr(oModel.HStayCardEDate) + "',"
                            + "'" + SqlStr(oModel.HHealthCardEDate) + "',"
                            + oModel.HAge.ToString() + ","
                            + "'" + SqlStr(oModel.HSalaryLev) + "',"
                            + oModel.HContractYear.ToString() + ","
                            + Convert.ToString(oModel.HInsuranceStatus ? 1 : 0) + ","
                            + Convert.ToString(oModel.HSignStatus ? 1 : 0) + ",'"
                            + SqlStr(oModel.HSex) + "',"
                            + "'" + SqlStr(oModel.HMarr) + "',"
                            + "'" + SqlStr(oModel.HBlighty) + "',"
                            + "'" + SqlStr(oModel.HNation) + "',"
                            + "'" + SqlStr(oModel.HBlightyType) + "',"
                            + "'" + SqlStr(oModel.HGovStatus) + "',"
                            + "'" + SqlStr(oModel.HBloodType) + "',"
                            + "'" + SqlStr(oModel.HStature) + "',"
                            + "'" + SqlStr(oModel.HAvoird) + "',"
                            + "'" + SqlStr(oModel.HKnowLev) + "',"
                            + "'" + SqlStr(oModel.HProTitleID) + "',"
                            + "'" + SqlStr(oModel.HGradSchool) + "',"
                            + "'" + SqlStr(oModel.HEngLev) + "',"
                            + "'" + SqlStr(oModel.HCompLev) + "',"
                            + "'" + SqlStr(oModel.HSpec) + "',"
                            + "'" + SqlStr(oModel.HEmail) + "',"
                            + "'" + SqlStr(oModel.HNowAdd) + "',"
                            + "'" + SqlStr(oModel.HHomeAdd) + "',"
                            + "'" + SqlStr(oModel.HIDCard) + "',"
                            + "'" + SqlStr(oModel.HLinkPhone) + "',"
                            + "'" + SqlStr(oModel.HMobilePhone) + "',"
                            + "'" + SqlStr(oModel.HFax) + "',"
                            + "'" + SqlStr(oModel.HOldCompany) + "',"
                            + "'" + SqlStr(oModel.HInsuranceNo) + "',"
                            + "'" + SqlStr(oModel.HJobCardNo) + "',"
                            + "'" + SqlStr(oModel.HArchivesNo) + "',"
                            + "'" + SqlStr(oModel.HWorkType) + "',"
                            + "'" + SqlStr(oModel.HDimissionReason) + "',"
                            + "'" + SqlStr(oModel.HDimissionDate) + "',"
                            + "'" + SqlStr(oModel.HInComDate) + "',"
                            + "'" + SqlStr(oModel.HSignDate) + "',"
                            + "'" + SqlStr(oModel.HRelDate) + "',"
                            + oModel.HPostID.ToString() + ","
                            + oModel.HDormID.ToString() + ","
                            + oModel.HDutyID.ToString() + ","
                            + oModel.HLeftMoneyRate.ToString() + ","
                            + "'" + SqlStr(oModel.HEmpType) + "',"
                            + "'" + SqlStr(oModel.HPayType) + "',"
                            + ClsPub.BoolToString(oModel.HOverType) + ","
                            + ClsPub.BoolToString(oModel.HNoBrushFlag) + ","
                            + ClsPub.BoolToString(oModel.HShiftFlag) + ","
                            + ClsPub.BoolToString(oModel.HStopwagesFlag) + ","
                            + "'" + SqlStr(oModel.HPostalCode) + "',"
                            + "'" + SqlStr(oModel.HBank) + "',"
                            + oModel.HBasePay.ToString() + ","
                            + oModel.HExamLevPostMoney.ToString() + ","
                            + "'" + SqlStr(oModel.HBSTDeptID) + "',"
                            + oModel.HOtherDeduct3.ToString() + ","
                            + oModel.HInsurance.ToString() + ","
                            + oModel.HMedicare.ToString() + ","
                            + oModel.HDrydock.ToString() + ","
                            + "'" + SqlStr(oModel.HBankAccount) + "',"
                            + oModel.HGroupID.ToString() + ","
                            + oModel.HDeptID.ToString() + ","  
                            + oModel.HWorkTypeID.ToString() + ","
                            + oModel.HCTPrjID.ToString() + ","
                            + "'" + SqlStr(oModel.HAddress) + "')";
                // This uses the RunProc overload without the return-info argument, unlike the
                // parent update, so ClsPub.sExeReturnInfo is not passed for the insert.
                oCn.RunProc(sSql);
                // This runs after the insert and before Commit, so the new row and the parent's
                // HEndflag change are kept or dropped together. With HParentID 7 the statement
                // ends in HItemID=7; if no row has that ID, nothing changes.
                sSql = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString();
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
                // Commit is reached only when both the insert and the parent update have
                // succeeded.
                oCn.Commit();
                
                return true;
            }
            catch (Exception e)
            {
                // RollBack undoes whichever of the two statements already ran before the exception
                // goes back to the caller.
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
            sSql = "";
			try
			{
                // The transaction opens before the Update, so the three statements of ModifyByID
                // are kept or dropped as one.
                oCn.BeginTran();
                // Every listed column is set from oModel, so a field the caller did not load is
                // overwritten with the model's current value. HSignStatus and HSignDate are
                // written by AddNew but not set here, so an edit keeps their stored values.
                // HGroupID, HWorkTypeID, HCTPrjID and HDeptID are written as quoted text here but
                // as bare numbers in AddNew. The four flags that AddNew passes through
                // ClsPub.BoolToString are written here as 1 or 0. The Where clause uses sItemID,
                // not oModel.HItemID.
                sSql = "Update Gy_Employee"  
                        + " set "
                            + " HNumber='" + SqlStr(oModel.HNumber) + "',"
                            + "HName='" + SqlStr(oModel.HName) + "',"
                            + "HShortNumber='" + SqlStr(oModel.HShortNumber) + "',"
                            + "HLevel=" + oModel.HLevel.ToString() + ","                           
                            + "HEmpRate=" + oModel.HEmpRate.ToString() + ","
                            + "HExamRate=" + oModel.HExamRate.ToString() + ","
                            + "HBasePay=" + oModel.HBasePay.ToString () + ","
                            + "HParentID=" + oModel.HParentID.ToString() + ","
                            + "HEndflag=" + Convert.ToString(oModel.HEndflag ? 1 : 0) + ","
                            + "HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ","
                            + "HNoBrushFlag=" + Convert.ToString(oModel.HNoBrushFlag ? 1 : 0) + ","
                            + "HOverType=" + Convert.ToString(oModel.HOverType ? 1 : 0) + ","
                            + "HShiftFlag=" + Convert.ToString(oModel.HShiftFlag ? 1 : 0) + ","
                            + "HStopwagesFlag=" + Convert.ToString(oModel.HStopwagesFlag ? 1 : 0) + ","
                            + "HRemark='" + SqlStr(oModel.HRemark) + "',"
                            + "HEmpType='" + SqlStr(oModel.HEmpType) + "',"
                            + "HPayType='" + SqlStr(oModel.HPayType) + "',"
                            + "HHelpCode='" + SqlStr(oModel.HHelpCode) + "',"
                            + "HAge=" + oModel.HAge.ToString() + ","
                            + "HSalaryLev='" + SqlStr(oModel.HSalaryLev) + "',"
                            + "HContractYear=" + oModel.HContractYear.ToString() + ","
                            + "HInsuranceStatus=" + Convert.ToString(oModel.HInsuranceStatus ? 1 : 0) + ","
                            + "HBirthday='" + SqlStr(oModel.HBirthDay) + "',"
                            + "HGradDate='" + SqlStr(oModel.HGradDate) + "',"
                            + "HInsuranceDate='" + SqlStr(oModel.HInsuranceDate) + "',"
                            + "HContractBDate='" + SqlStr(oModel.HContractBDate) + "',"
                            + "HContractEDate='" + SqlStr(oModel.HContractEDate) + "',"
                            + "HJobCardEDate='" + SqlStr(oModel.HJobCardEDate) + "',"
                            + "HCheckCardEDate='" + SqlStr(oModel.HCheckCardEDate) + "',"
                            + "HStayCardEDate='" + SqlStr(oModel.HStayCardEDate) + "',"
                            + "HHealthCardEDate='" + SqlStr(oModel.HHealthCardEDate) + "',"
                            + "HSex='" + SqlStr(oModel.HSex) + "',"
                            + "HMarr='" + SqlStr(oModel.HMarr) + "',"
                            + "HBlighty='" + SqlStr(oModel.HBlighty) + "',"
                            + "HNation='" + SqlStr(oModel.HNation) + "',"
                            + "HBlightyType='" + SqlStr(oModel.HBlightyType) + "',"
                            + "HGovStatus='" + SqlStr(oModel.HGovStatus) + "',"
                            + "HBloodType='" + SqlStr(oModel.HBloodType) + "',"
                            + "HStature='" + SqlStr(oModel.HStature) + "',"
                            + "HAvoird='" + SqlStr(oModel.HAvoird) + "',"
                            + "HKnowLev='" + SqlStr(oModel.HKnowLev) + "',"
                            + "HProTitleID='" + SqlStr(oModel.HProTitleID) + "',"
                            + "HGradSchool='" + SqlStr(oModel.HGradSchool) + "',"
                            + "HEngLev='" + SqlStr(oModel.HEngLev) + "',"
                            + "HCompLev='" + SqlStr(oModel.HCompLev) + "',"
                            + "HSpec='" + SqlStr(oModel.HSpec) + "',"
                            + "HEmail='" + SqlStr(oModel.HEmail) + "',"
                            + "HNowAdd='" + SqlStr(oModel.HNowAdd) + "',"
                            + "HHomeAdd='" + SqlStr(oModel.HHomeAdd) + "',"
                            + "HIDCard='" + SqlStr(oModel.HIDCard) + "',"
                            + "HPostalCode='" + SqlStr(oModel.HPostalCode) + "',"
                            + "HLinkPhone='" + SqlStr(oModel.HLinkPhone) + "',"
                            + "HMobilePhone='" + SqlStr(oModel.HMobilePhone) + "',"
                            + "HFax='" + SqlStr(oModel.HFax) + "',"
                            + "HOldCompany='" + SqlStr(oModel.HOldCompany) + "',"
                            + "HInsuranceNo='" + SqlStr(oModel.HInsuranceNo) + "',"
                            + "HJobCardNo='" + SqlStr(oModel.HJobCardNo) + "',"
                            + "HArchivesNo='" + SqlStr(oModel.HArchivesNo) + "',"
                            + "HDimissionReason='" + SqlStr(oModel.HDimissionReason) + "',"
                            + "HDimissionDate='" + SqlStr(oModel.HDimissionDate) + "',"
                            + "HRelDate='" + SqlStr(oModel.HRelDate) + "',"
                            + "HInComDate='" + SqlStr(oModel.HInComDate) + "',"
                            + "HPostID =" + oModel.HPostID.ToString() + ","
                            + "HDutyID =" + oModel.HDutyID.ToString() + ","
                            + "HDormID =" + oModel.HDormID.ToString() + ","
                            + "HBank='" + SqlStr(oModel.HBank) + "',"
                            + "HBankAccount='" + SqlStr(oModel.HBankAccount) + "',"
                            + "HGroupID='" + oModel.HGroupID.ToString() + "',"
                            + "HInsurance=" + oModel.HInsurance.ToString() + ","
                            + "HInsuranceSubsidy=" + oModel.HInsuranceSubsidy.ToString() + ","
                            + "HOtherDeduct3=" + oModel.HOtherDeduct3.ToString() + ","
                            + "HMedicare=" + oModel.HMedicare.ToString() + ","
                            + "HDrydock=" + oModel.HDrydock.ToString() + ","
                            + "HWorkType='" + SqlStr(oModel.HWorkType) + "',"
                            + "HWorkTypeID='" + oModel.HWorkTypeID.ToString() + "',"
                            + "HHighestPay=" + oModel.HHighestPay.ToString() + ","
                            + "HOverPayRate=" + oModel.HOverPayRate.ToString() + ","
                            + "HLeftMoneyRate=" + oModel.HLeftMoneyRate.ToString() + ","
                            + "HCTPrjID='" + oModel.HCTPrjID.ToString() + "',"
                            + "HExamLevPostMoney=" + oModel.HExamLevPostMoney.ToString() + ","
                            + "HBSTDeptID='" + SqlStr(oModel.HBSTDeptID) + "',"
                            + "HAddress='" + SqlStr(oModel.HAddress) + "',"
                            + "HDeptID= '" + oModel.HDeptID.ToString() + "'"
                        + " Where HItemID=" + sItemID; 
				// Like the insert in AddNew, this uses the RunProc overload without the
				// return-info argument.
				oCn.RunProc(sSql);
                
                // A trailing dot is added to both numbers: new number 0102 and HOldNumber 0101 are
                // sent as '0102.' and '0101.'. The call runs after the row update, so the row
                // already carries the new number when the procedure runs.
                sSql = "exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'";
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
                // This runs last, so the parent named by the possibly changed HParentID has
                // HEndflag 0 at Commit. If HParentID changed, the former parent row is not updated
                // here.
                sSql = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString();
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);

				// Commit is reached only after all three statements succeed. An exception in any
				// of them goes to the catch instead.
				oCn.Commit();
				return true;
			}
			catch(Exception e)
			{
				// RollBack undoes the row update, the number call and the parent update, whichever
				// of them ran, before the caller sees the exception.
				oCn.RollBack();
				throw(e);
			}            
        }
      

        /// <summary>
        /// Returns true when an active row (HStopflag=0) whose HItemID differs from sItemID already
        /// has HNumber equal to sCode. Returns false when no such row exists.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // sCode goes through SqlStr and is quoted, while sItemID is a long and is appended
                // as plain digits.
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID
                    , MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result means no other active row uses the number; stopped rows and the
                // row sItemID itself are ignored.
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // Only the first match is used. Its HItemID replaces oModel.HItemID, so a
                    // caller reading the model afterwards sees the matched row's ID rather than
                    // its own.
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
