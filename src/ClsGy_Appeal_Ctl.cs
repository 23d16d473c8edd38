/*
 * Saves Gy_Appeal rows from the public oModel using only the number, name, codes, tree columns,
 * flags and remark. AddNew and ModifyByID run between BeginTran and Commit on oCn and roll back
 * and rethrow on any exception. Both end by setting HEndflag to 0 on the row given by HParentID.
 * HavParentCode looks for another active row using a number.
 */
using Pub_Class;
using DBUtility;
using SQLHelper; 
using System;

namespace DAL
{ 
	public class ClsGy_Appeal_Ctl:ClsGy_Base_Ctl
	{
		private SQLHelper.ClsCN  oCn=new SQLHelper.ClsCN();

		public  Model.ClsGy_Appeal_Model oModel=new Model.ClsGy_Appeal_Model();
		public string HOldNumber;
		public ClsGy_Appeal_Ctl()
		{
			MvarItemKey="Gy_Appeal";
			MvarReportTitle="投诉项目设置";
			oModel =new Model.ClsGy_Appeal_Model();
	   
		}
		/// <summary>
		/// Escapes text for a quoted SQL literal by doubling single quotes; null input yields an
		/// empty string rather than an exception.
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
				// HEndFlag and HStopflag become 1 or 0; HParentID and HLevel are written unquoted
				// as their ToString text.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID"+
					",HLevel,HEndFlag,HStopflag,HRemark) "+
					" Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+
					","+oModel.HLevel.ToString()+","+Convert.ToString(oModel.HEndFlag?1:0)+""+
					","+Convert.ToString(oModel.HStopflag?1:0)+",'"+SqlText(oModel.HRemark)+"')",ref  ClsPub.sExeReturnInfo);


			//修改父结点的末结点标志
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
				// Also rewrites HParentID, so when a row gets a new parent, the new parent's end
				// flag is cleared below. The previous parent's flag is not changed in this method.
				oCn.RunProc("Update "+MvarItemKey+" set  "+
					" HNumber='"+SqlText(oModel.HNumber)+"',"+
					" HName='"+SqlText(oModel.HName)+"',"+
					"HShortNumber='"+SqlText(oModel.HShortNumber)+"',"+
					" HHelpCode='"+SqlText(oModel.HHelpCode)+"',"+
					" HLevel="+oModel.HLevel.ToString()+","+
					" HParentID="+oModel.HParentID.ToString()+","+
					" HEndflag="+ Convert.ToString(oModel.HEndFlag?1:0)+","+
					" HStopflag="+ Convert.ToString(oModel.HStopflag?1:0)+","+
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
					/// Skips rows whose HStopflag is not 0 and the row sItemID itself. A match
					/// overwrites oModel.HItemID with the found id.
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
