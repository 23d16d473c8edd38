/*
 * Reads employee records from Gy_Employee, either one at a time into omodel or a whole group into
 * oEmpList. GetInfoByID and GetInfoByNumber query MvarItemKey and pass a non-empty result to
 * GetInfo, which builds a new model from the first row and then disposes the DataSet.
 * GetInfoByGroup fills a list of lighter models, each carrying only a few fields, and leaves
 * omodel pointing at the last one. The constructor sets the base class's table key and the query
 * fragments for listing and drop-down lookup. The single-record lookups rethrow errors, while the
 * group lookup turns any error into false.
 */
using System;
using System.Data;
using DBUtility;
using System.Windows.Forms;
using Pub_Class;
using Model;
namespace DAL
{
	
	public class ClsGy_Employee_View : ClsGy_Base_View 
	{
		/// <summary>
		/// Replaced by each GetInfoByGroup call; null until the first call.
		/// </summary>
		public System.Collections.Generic.List<ClsGy_Employee_Model> oEmpList;
		public ClsGy_Employee_Model omodel = new ClsGy_Employee_Model();

		private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		
		public ClsGy_Employee_View()
		{
			ViewNameForWeb="h_v_Gy_Employee_ForWeb";
			MvarReportTitle="职员设置";
			MvarItemKey="Gy_Employee";
			// The full lookup lists active rows only; its ordering is kept separately in SQLOrder
			// rather than inside this text.
			SQLName="Select HItemID,HNumber 职员代码,HName 职员 from Gy_Employee where HStopflag=0 ";
			SQLList="";
			SQLOrder=" Order by HItemID ";
			// The drop-down query caps the result at 30 rows; its WHERE and ORDER BY clauses are
			// held apart in SQLWhereForDown and SQLOrderForDown.
			SQLNameForDown=" Select top 30 HItemID,HNumber 职员代码,HName 职员 from Gy_Employee ";
			SQLOrderForDown="  Order by HNumber ";
			SQLWhereForDown="  where HStopflag=0  ";
		}

		/// <summary>
		/// Only suppresses finalization; oCn, omodel and oEmpList are left as they are.
		/// </summary>
		public void Dispose() 
		{
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Doubles each single quote for use inside a quoted SQL literal; null yields an empty
		/// string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}

		public override bool  GetInfoByID(long sItemID)
		{
			try
			{
				DataSet DS;
				DS =oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				// An empty result returns false without touching omodel, so it keeps whatever the
				// previous lookup left there.
				if (DS.Tables[0].Rows.Count==0){return false;}
				return GetInfo(DS);
			}
			catch(Exception Ex)
			{throw Ex;}


		}

		public override bool  GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet DS;
				DS =oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0){return false;}
				return GetInfo(DS);
			}
			catch(Exception Ex)
			{throw Ex;}
		}

		public bool GetInfoByGroup(long sGroupID)
		{
			// A new list is created on every call, so an empty or failed lookup leaves an empty
			// list rather than the previous group's members.
			oEmpList = new System.Collections.Generic.List<ClsGy_Employee_Model>();
			oEmpList.Clear();
			try
			{
				// Only active employees (HStopFlag=0) of the group are returned, sorted by
				// HNumber, so oEmpList follows that order.
				DataSet DS = oCn.RunProcReturn("Select * from Gy_Employee Where HStopFlag=0 and HGroupID='"+
					sGroupID.ToString()+"' order by HNumber","Gy_Employee");
				if (DS.Tables[0].Rows.Count==0){return false;}
				// Each row gets its own model instance; reusing one would make every list entry
				// the same object. For example, a group of three employees yields three entries,
				// and omodel ends as the third.
				for (int I=0;I<=DS.Tables[0].Rows.Count-1;I++)
				{
					omodel = new ClsGy_Employee_Model();  
					omodel.HItemID=ClsPub.isLong(DS.Tables[0].Rows[I]["HItemID"]);
					omodel .HNumber =ClsPub.isStrNull(DS.Tables[0].Rows[I]["HNumber"]); 
					omodel .HName =ClsPub.isStrNull(DS.Tables[0].Rows[I]["HName"]); 
					omodel .HEmpRate=ClsPub.isDoule(DS.Tables[0].Rows[I]["HEmpRate"]); 
					omodel .HCTPrjID =ClsPub.isLong(DS.Tables[0].Rows[I]["HCTPrjID"]);
					omodel .HWorkTypeID =ClsPub.isLong(DS.Tables[0].Rows[I]["HWorkTypeID"]);
					omodel .HEmpType = ClsPub.isStrNull(DS.Tables[0].Rows[I]["HEmpType"]);
					omodel .HPostID  =ClsPub.isLong(DS.Tables[0].Rows[I]["HPostID"]);
					this.oEmpList.Add(omodel);
				}
				DS.Dispose();
				DS =null;
				return true;
			}
			catch (Exception)
			{
				// Any failure, including a missing column, returns false instead of rethrowing;
				// entries added before the error stay in oEmpList.
				return false;
			}
		}

		/// <summary>
		/// Expects at least one row, and only the first row is read. Rows[0] throws
		/// IndexOutOfRangeException on an empty table, which is why both lookups check the count
		/// first.
		/// </summary>
		public override bool GetInfo(DataSet DS)
		{
			try
			{
				omodel =new ClsGy_Employee_Model();  
				// Fields read by direct cast or Convert throw if the column is DBNull or of
				// another type, so HItemID, HLevel, HParentID and the cast flag columns must be
				// filled. String fields use ToString, which turns DBNull into an empty string.
				omodel.HItemID=System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
				omodel .HNumber =DS.Tables[0].Rows[0]["HNumber"].ToString().Trim(); 
				omodel .HName =DS.Tables[0].Rows[0]["HName"].ToString().Trim(); 
				omodel .HShortNumber =DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim(); 
				// Unboxing with (int) needs the column value to be exactly a 32-bit integer; a
				// bigint or smallint value throws InvalidCastException.
				omodel .HLevel =(int)DS.Tables[0].Rows[0]["HLevel"]; 
				omodel.HEmpRate =ClsPub.isSingle(DS.Tables[0].Rows[0]["HEmpRate"]);
				omodel.HBasePay =ClsPub.isSingle(DS.Tables[0].Rows[0]["HBasePay"]);  
				omodel.HExamRate =ClsPub.isSingle(DS.Tables[0].Rows[0]["HExamRate"]);  
				omodel.HInsurance =ClsPub.isSingle(DS.Tables[0].Rows[0]["HInsurance"]);  
				omodel.HMedicare =ClsPub.isSingle(DS.Tables[0].Rows[0]["HMedicare"]);  
				omodel.HOtherDeduct3 =ClsPub.isSingle(DS.Tables[0].Rows[0]["HOtherDeduct3"]);  
				omodel.HDrydock =ClsPub.isSingle(DS.Tables[0].Rows[0]["HDrydock"]);
				omodel .HParentID =System.Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
				omodel .HEndflag =(bool)DS.Tables[0].Rows[0]["HEndflag"]; 
				omodel .HNoBrushFlag =(bool)DS.Tables[0].Rows[0]["HNoBrushFlag"]; 
				omodel .HStopflag =(bool)DS.Tables[0].Rows[0]["HStopflag"]; 
				omodel .HShiftFlag =(bool)DS.Tables[0].Rows[0]["HShiftFlag"]; 
				omodel .HRemark =DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel .HHelpCode =DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
				omodel .HOverType=(bool)DS.Tables[0].Rows[0]["HOverType"];
				omodel.HStopwagesFlag=(bool)DS.Tables[0].Rows[0]["HStopwagesFlag"];
				// Date columns are kept as trimmed text from ToString, so a datetime value comes
				// out in the current culture's format rather than as a parsed DateTime.
				omodel.HBirthDay=DS.Tables[0].Rows[0]["HBirthDay"].ToString().Trim(); 
				omodel .HGradDate =DS.Tables[0].Rows[0]["HGradDate"].ToString().Trim(); 
				omodel.HInsuranceDate=DS.Tables[0].Rows[0]["HInsuranceDate"].ToString().Trim();
				omodel .HContractBDate =DS.Tables[0].Rows[0]["HContractBDate"].ToString().Trim();
				omodel .HContractEDate =DS.Tables[0].Rows[0]["HContractEDate"].ToString().Trim();
				omodel .HJobCardEDate =DS.Tables[0].Rows[0]["HJobCardEDate"].ToString().Trim();  
				omodel .HCheckCardEDate =DS.Tables[0].Rows[0]["HCheckCardEDate"].ToString().Trim();
				omodel .HStayCardEDate =DS.Tables[0].Rows[0]["HStayCardEDate"].ToString().Trim();
				omodel .HHealthCardEDate =DS.Tables[0].Rows[0]["HHealthCardEDate"].ToString().Trim();
				// These ID and status fields are turned into text with ToString before ClsPub
				// conversion, so the helpers receive strings rather than the raw values.
				omodel.HDutyID =ClsPub.isLong(DS.Tables[0].Rows[0]["HDutyID"].ToString());
				omodel.HDormID =ClsPub.isLong(DS.Tables[0].Rows[0]["HDormID"].ToString());
				omodel.HAge=ClsPub.isLong(DS.Tables[0].Rows[0]["HAge"].ToString());
				omodel.HContractYear =ClsPub.isLong(DS.Tables[0].Rows[0]["HContractYear"].ToString());
				omodel.HInsuranceStatus =ClsPub.isBool(DS.Tables[0].Rows[0]["HInsuranceStatus"].ToString());
				omodel.HSignStatus =ClsPub.isBool(DS.Tables[0].Rows[0]["HSignStatus"].ToString());
				omodel.HEmpType =DS.Tables[0].Rows[0]["HEmpType"].ToString().Trim() ;
				omodel.HPayType =DS.Tables[0].Rows[0]["HPayType"].ToString().Trim() ;
				omodel.HWorkType =DS.Tables[0].Rows[0]["HWorkType"].ToString().Trim() ;
				omodel.HDimissionReason=DS.Tables[0].Rows[0]["HDimissionReason"].ToString().Trim() ;
				omodel.HSalaryLev =DS.Tables[0].Rows[0]["HSalaryLev"].ToString().Trim() ;
				omodel.HMarr =DS.Tables[0].Rows[0]["HMarr"].ToString().Trim() ;
				omodel.HBlighty =DS.Tables[0].Rows[0]["HBlighty"].ToString().Trim() ;
				omodel.HNation =DS.Tables[0].Rows[0]["HNation"].ToString().Trim() ;
				omodel.HBlightyType  =DS.Tables[0].Rows[0]["HBlightyType"].ToString().Trim() ;
				omodel.HGovStatus  =DS.Tables[0].Rows[0]["HGovStatus"].ToString().Trim() ;
				omodel.HBloodType =DS.Tables[0].Rows[0]["HBloodType"].ToString().Trim() ;
				omodel.HStature =DS.Tables[0].Rows[0]["HStature"].ToString().Trim() ;
				omodel.HAvoird  =DS.Tables[0].Rows[0]["HAvoird"].ToString().Trim() ;
				omodel.HKnowLev =DS.Tables[0].Rows[0]["HKnowLev"].ToString().Trim() ;
				omodel.HProTitleID =DS.Tables[0].Rows[0]["HProTitleID"].ToString().Trim() ;
				// DataRow column names are matched without regard to case, so HGraDSchool finds a
				// column spelled HGradSchool.
				omodel.HGradSchool =DS.Tables[0].Rows[0]["HGraDSchool"].ToString().Trim() ;
				omodel.HEngLev =DS.Tables[0].Rows[0]["HEngLev"].ToString().Trim() ;
				omodel.HCompLev =DS.Tables[0].Rows[0]["HCompLev"].ToString().Trim() ;
				omodel.HSpec =DS.Tables[0].Rows[0]["HSpec"].ToString().Trim() ;
				omodel.HNowAdd =DS.Tables[0].Rows[0]["HNowAdd"].ToString().Trim() ;
				omodel.HHomeAdd =DS.Tables[0].Rows[0]["HHomeAdd"].ToString().Trim() ;
				omodel.HOldCompany =DS.Tables[0].Rows[0]["HOldCompany"].ToString().Trim() ;
				omodel.HInsuranceNo =DS.Tables[0].Rows[0]["HInsuranceNo"].ToString().Trim() ;
				omodel.HJobCardNo =DS.Tables[0].Rows[0]["HJobCardNo"].ToString().Trim() ;
				omodel.HArchivesNo =DS.Tables[0].Rows[0]["HArchivesNo"].ToString().Trim() ;
				omodel.HInComDate =DS.Tables[0].Rows[0]["HInComDate"].ToString().Trim() ;
				omodel.HRelDate =DS.Tables[0].Rows[0]["HRelDate"].ToString().Trim() ;
				omodel.HDimissionDate =DS.Tables[0].Rows[0]["HDimissionDate"].ToString().Trim() ;
				omodel.HLinkPhone =DS.Tables[0].Rows[0]["HLinkPhone"].ToString().Trim() ;
				omodel.HSex =DS.Tables[0].Rows[0]["HSex"].ToString().Trim() ;
				omodel.HIDCard =DS.Tables[0].Rows[0]["HIDCard"].ToString().Trim() ;
				omodel.HBirthDay =DS.Tables[0].Rows[0]["HBirthDay"].ToString().Trim() ;
				omodel.HPostID =ClsPub.isLong(DS.Tables[0].Rows[0]["HPostID"].ToString());
				omodel.HMobilePhone =DS.Tables[0].Rows[0]["HMobilePhone"].ToString().Trim() ;
				omodel.HFax =DS.Tables[0].Rows[0]["HFax"].ToString().Trim() ;
				omodel.HPostalCode =DS.Tables[0].Rows[0]["HPostalCode"].ToString().Trim() ;
				omodel.HEmail =DS.Tables[0].Rows[0]["HEmail"].ToString().Trim() ;
				omodel.HBank =DS.Tables[0].Rows[0]["HBank"].ToString().Trim() ;
				omodel.HBankAccount =DS.Tables[0].Rows[0]["HBankAccount"].ToString().Trim() ;
				omodel.HGroupID =ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"].ToString());
				omodel.HDeptID =ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"].ToString());
				omodel.HCTPrjID =ClsPub.isLong(DS.Tables[0].Rows[0]["HCTPrjID"].ToString());
				omodel.HWorkTypeID =ClsPub.isLong(DS.Tables[0].Rows[0]["HWorkTypeID"].ToString());
				omodel.HHighestPay =ClsPub.isSingle(DS.Tables[0].Rows[0]["HHighestPay"]);
				omodel.HOverPayRate =ClsPub.isSingle(DS.Tables[0].Rows[0]["HOverPayRate"]);
				omodel.HLeftMoneyRate =ClsPub.isSingle(DS.Tables[0].Rows[0]["HLeftMoneyRate"]);
				omodel.HInsuranceSubsidy =ClsPub.isSingle(DS.Tables[0].Rows[0]["HInsuranceSubsidy"]);
				omodel.HExamLevPostMoney=ClsPub.isDoule(DS.Tables[0].Rows[0]["HExamLevPostMoney"].ToString());
				omodel.HAddress =DS.Tables[0].Rows[0]["HAddress"].ToString().Trim() ;
				// Disposes the DataSet it was given, which belongs to the caller; setting DS to
				// null only clears the local parameter.
				DS.Dispose();
				DS =null;
				return true;
			}
			catch (Exception e)
			{
				throw e;
			}
		}
	}
}
