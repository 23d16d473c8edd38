/*
 * Saves agent rows to the Gy_Agent table from the public oModel, whose HOfficeID is stored
 * alongside the tree columns HParentID, HLevel and HEndFlag. AddNew inserts a row and ModifyByID
 * rewrites one by HItemID. Both run between BeginTran and Commit on oCn, roll back and rethrow on
 * any exception, and finish by setting HEndflag to 0 on the parent row. HavParentCode checks
 * whether another active row already uses a number.
 */
using Pub_Class;
using DBUtility;
using SQLHelper; 
using System;

namespace DAL
{ 
	public class ClsGy_Agent_Ctl:ClsGy_Base_Ctl
	{
		private SQLHelper.ClsCN  oCn=new SQLHelper.ClsCN();

		public  Model.ClsGy_Agent_Model oModel=new Model.ClsGy_Agent_Model();
		/// <summary>
		/// Previous number of the edited row. ModifyByID passes it to h_p_Gy_UpdateNumber, so set
		/// it before calling.
		/// </summary>
		public string HOldNumber;
		public ClsGy_Agent_Ctl()
		{
			MvarItemKey="Gy_Agent";
			MvarReportTitle="代理商设置";
			oModel =new Model.ClsGy_Agent_Model();
	   
		}
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// The new row's HItemID is not read back. Only the parent row is touched
				// afterwards, matched by HItemID equal to oModel.HParentID, and no row changes if
				// none matches.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID" +
					",HLevel,HEndFlag,HStopflag,HRemark,HOfficeID) "+
					" Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+
					"," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "" +
					"," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HOfficeID.ToString() + ")", ref  ClsPub.sExeReturnInfo);


								//--修改父结点的末结点标志
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString()+" ",ref  ClsPub.sExeReturnInfo);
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
				// After this update, the stored procedure receives the new and old numbers each
				// with a period appended. For example, HNumber 0102 and HOldNumber 0101 are sent
				// as '0102.' and '0101.'.
				oCn.RunProc("Update " + MvarItemKey + " set  " +
					" HNumber='" + SqlText(oModel.HNumber) + "'," +
					" HName='" + SqlText(oModel.HName) + "'," +
					"HShortNumber='" + SqlText(oModel.HShortNumber) + "'," +
					" HHelpCode='" + SqlText(oModel.HHelpCode) + "'," +
					" HLevel=" + oModel.HLevel.ToString() + "," +
					" HParentID=" + oModel.HParentID.ToString() + "," +
					" HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
					" HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + "," +
					"HOfficeID=" + oModel.HOfficeID.ToString() + "," +
					" HRemark= '" + SqlText(oModel.HRemark) + "' " +
					" Where HItemID=" + sItemID.ToString(), ref  ClsPub.sExeReturnInfo);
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
		/// Returns true and stores the found row's HItemID in oModel.HItemID when an active row
		/// other than sItemID has HNumber sCode.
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
