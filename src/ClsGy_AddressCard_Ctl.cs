/*
 * Saves address-card rows to the Gy_AddressCard table from the public oModel, building SQL text
 * from its fields. AddNew and ModifyByID run their statements between BeginTran and Commit on the
 * class's own oCn. On any exception they call RollBack and rethrow. Both then set HEndflag to 0 on
 * the row named by HParentID. ModifyByID also reads HOldNumber, which the caller sets beforehand.
 * HavParentCode finds another active row with a given number.
 */
using Pub_Class;
using DBUtility;
using SQLHelper; 
using System;

namespace DAL
{ 
	public class ClsGy_AddressCard_Ctl:ClsGy_Base_Ctl
	{
		private SQLHelper.ClsCN  oCn=new SQLHelper.ClsCN();

		public  Model.ClsGy_AddressCard_Model oModel=new Model.ClsGy_AddressCard_Model();
		/// <summary>
		/// Number the row had before editing. Assign it before ModifyByID, since a null value is
		/// sent as an empty string plus a period.
		/// </summary>
		public string HOldNumber;
		public ClsGy_AddressCard_Ctl()
		{
			MvarItemKey="Gy_AddressCard";
			MvarReportTitle="地址卡设置";
			oModel =new Model.ClsGy_AddressCard_Model();
	   
		}
		/// <summary>
		/// Doubles each single quote so the text can sit inside a quoted SQL literal, so O'Neil
		/// becomes O''Neil. Null becomes an empty string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// Text fields go through SqlText, ids and level are written unquoted, and the two
				// booleans are written as 1 or 0.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID"+
					",HMaterID,HMaterNumber,HMaterDesc,HCardNo,HDescription,HMaker"+
					",HMakeDate,HVersionNum,HAreaID,HLevel,HEndFlag"+
					",HStopflag,HRemark,HUseFlag) "+
					" Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+
					","+oModel.HMaterID.ToString()+",'"+SqlText(oModel.HMaterNumber)+"','"+SqlText(oModel.HMaterDesc)+"','"+SqlText(oModel.HCardNo)+"','"+SqlText(oModel.HDescription)+"','"+SqlText(oModel.HMaker)+"'"+
					",'"+oModel.HMakeDate.ToString()+"','"+SqlText(oModel.HVersionNum)+"',"+oModel.HAreaID.ToString()+","+oModel.HLevel.ToString()+","+Convert.ToString(oModel.HEndFlag?1:0)+""+
					","+Convert.ToString(oModel.HStopflag?1:0)+",'"+SqlText(oModel.HRemark)+"','"+SqlText(oModel.HUseFlag)+"')",ref  ClsPub.sExeReturnInfo);


			//修改父结点的末结点标志
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString()+" ",ref  ClsPub.sExeReturnInfo);
				// Success is reported only by returning true here; failures reach the caller as
				// the rethrown exception.
				oCn.Commit();
				return true;

			}
			catch(Exception ex)
			{		
				oCn.RollBack();
				throw ex;
			}
		}
		public override bool ModifyByID(long sItemID)
		{
		 
			try
			{		 
				oCn.BeginTran();
				oCn.RunProc("Update "+MvarItemKey+" set  "+
					" HNumber='"+SqlText(oModel.HNumber)+"',"+
					" HName='"+SqlText(oModel.HName)+"',"+
					"HShortNumber='"+SqlText(oModel.HShortNumber)+"',"+
					" HHelpCode='"+SqlText(oModel.HHelpCode)+"',"+
					" HLevel="+oModel.HLevel.ToString()+","+
					" HParentID="+oModel.HParentID.ToString()+","+
					" HAreaID="+oModel.HAreaID.ToString()+","+
					" HCardNo='"+SqlText(oModel.HCardNo)+"',"+
					"HDescription='"+SqlText(oModel.HDescription)+"',"+ 
					"HMaterID="+oModel.HMaterID.ToString()+","+
					"HMaterNumber='"+SqlText(oModel.HMaterNumber)+"',"+
					"HMaterDesc='"+SqlText(oModel.HMaterDesc)+"',"+ 
					" HMaker='"+SqlText(oModel.HMaker)+"',"+
					" HMakeDate='"+oModel.HMakeDate.ToString()+"',"+
					" HVersionNum='"+SqlText(oModel.HVersionNum)+"',"+
					" HEndflag="+ Convert.ToString(oModel.HEndFlag?1:0)+","+
					" HStopflag="+ Convert.ToString(oModel.HStopflag?1:0)+","+
					" HUseFlag='"+SqlText(oModel.HUseFlag)+"', "+
					" HRemark= '"+SqlText(oModel.HRemark)+ "' "+
					" Where HItemID="+sItemID.ToString(),ref  ClsPub.sExeReturnInfo);
				//		//--修改下级编号
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'"
					,ref  ClsPub.sExeReturnInfo);
				//		//--修改父结点的末结点标志
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString()+" "
					,ref  ClsPub.sExeReturnInfo);

				oCn.Commit();
				return true;
			}
			catch(Exception ex)
			{		
				oCn.RollBack();
				throw ex;  
			}
		}
		/// <summary>
		/// Searches for a row with HStopflag 0 whose HNumber equals sCode, leaving out the row
		/// sItemID. On a hit it writes that row's HItemID into oModel.HItemID, overwriting whatever
		/// the model held, and returns true.
		/// </summary>
		public override bool HavParentCode(string sCode,long sItemID)
		{
			try
			{
				System.Data.DataSet DS=new System.Data.DataSet();
				DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID.ToString()+"" ,MvarItemKey,ref  ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)
				{
					return false;
				}
				else
				{
					this.oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
					return true;
				}
			}
			catch(Exception ex)
			{throw ex;}
		}
	}
}
