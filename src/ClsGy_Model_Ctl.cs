/*
 * Writes rows of the Gy_Model table, whose records form a tree through HParentID, for the base
 * control framework. The caller fills the public oModel before calling AddNew or ModifyByID, and
 * ModifyByID also needs HOldNumber set to the number the row held before the edit. Both methods
 * run every statement on the one ClsCN inside a transaction, and roll back and rethrow on any
 * exception. HavParentCode reports whether another active row already uses a number and leaves
 * that row's id in oModel.HItemID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
using Pub_Control;

namespace DAL
{
	public class ClsGy_Model_Ctl:ClsGy_Base_Ctl
	{
		private ClsCN oCn=new ClsCN();
		public Model.ClsGy_Model_Model oModel=new Model.ClsGy_Model_Model();
		public string HOldNumber;
		public ClsGy_Model_Ctl()
		{
			this.MvarItemKey="Gy_Model";
			this.MvarReportTitle="规格型号设置";
			oModel=new Model.ClsGy_Model_Model();
		}
		public override bool AddNew()
		{
			try
			{                
                oCn.BeginTran();				
                // Each text field gets a "" prefix so that a null becomes an empty string, and its
                // single quotes are doubled so the value stays inside the SQL literal. HEndFlag
                // and HStopflag are written as 1 or 0.
                oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+(""+oModel.HNumber).Replace("'","''")+"','"+(""+oModel.HName).Replace("'","''")+"','"+(""+oModel.HHelpCode).Replace("'","''")+"','"+(""+oModel.HShortNumber).Replace("'","''")+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+Convert.ToString(oModel.HEndFlag?1:0)+","+Convert.ToString(oModel.HStopflag?1:0)+",'"+(""+oModel.HRemark).Replace("'","''")+"')",ref ClsPub.sExeReturnInfo);
				//更新上级节点状态
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
                // The commit comes after the parent update, so the insert and the parent flag
                // change succeed or roll back together. A HParentID that matches no row changes
                // nothing.
                oCn.Commit();
                return true;
            }
			catch(Exception e)
			{
				oCn.RollBack();
				throw e;
			}
		}
		public override bool ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
                oCn.RunProc("Update "+MvarItemKey+" set  HNumber='"+(""+oModel.HNumber).Replace("'","''")+"',HName='"+(""+oModel.HName).Replace("'","''")+
					"',HShortNumber='"+(""+oModel.HShortNumber).Replace("'","''")+"',HHelpCode='"+(""+oModel.HHelpCode).Replace("'","''")+"',HLevel="+oModel.HLevel.ToString()+
					",HParentID="+oModel.HParentID.ToString()+ ",HEndflag="+Convert.ToString(oModel.HEndFlag?1:0)+
					",HStopflag="+Convert.ToString(oModel.HStopflag?1:0)+",HRemark= '"+(""+oModel.HRemark).Replace("'","''")+
					"' Where HItemID="+sItemID.ToString(),ref ClsPub.sExeReturnInfo);
                // A dot is appended to both numbers, so a new number 01.02 and an old number 01.01
                // are passed as '01.02.' and '01.01.'. A null HOldNumber is passed as just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+(""+oModel.HNumber).Replace("'","''")+".','"+(""+HOldNumber).Replace("'","''")+".'",ref ClsPub.sExeReturnInfo);
                //更新上级节点状态
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
				oCn.Commit();
                return true;
			}
			catch(Exception e)
			{
				oCn.RollBack();
				throw e;
			}
		}
		public override bool HavParentCode(string sCode,long sItemID)
		{
			//查询是否存在此编号
			try
			{
                // Passing the edited row's own HItemID keeps that row out of the match, and rows
                // with HStopflag set are ignored. If several rows match, the first row's id
                // overwrites oModel.HItemID.
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+(""+sCode).Replace("'","''")+"' and HItemID<>"+sItemID.ToString(),MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count==0)
				{return false;}
				else
				{
					oModel.HItemID=Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
					return true;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		

	}
}
