/*
 * Saves rows of the Gy_PaperSort table, whose records form a tree through HParentID, for the base
 * control framework. The caller fills the public oModel, and also HOldNumber for ModifyByID, then
 * calls AddNew or ModifyByID. Both run their SQL on the shared ClsCN in one transaction, and roll
 * back and rethrow on any exception. HavParentCode tells whether another active row already holds
 * a number.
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
	public class ClsGy_PaperSort_Ctl:ClsGy_Base_Ctl
	{
		private ClsCN oCn=new ClsCN();
		public Model.ClsGy_PaperSort_Model oModel=new Model.ClsGy_PaperSort_Model();
		public string HOldNumber;
		public ClsGy_PaperSort_Ctl()
		{
			this.MvarItemKey="Gy_PaperSort";
			this.MvarReportTitle="证件类别设置";
			oModel=new Model.ClsGy_PaperSort_Model();
		}
		public override bool AddNew()
		{
			try
			{
                oCn.BeginTran();				
                // The "" prefix turns null text into an empty string, and single quotes are
                // doubled inside the literals. HEndFlag and HStopflag go in as 1 or 0.
                oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+(""+oModel.HNumber).Replace("'","''")+"','"+(""+oModel.HName).Replace("'","''")+"','"+(""+oModel.HHelpCode).Replace("'","''")+"','"+(""+oModel.HShortNumber).Replace("'","''")+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+Convert.ToString(oModel.HEndFlag?1:0)+","+Convert.ToString(oModel.HStopflag?1:0)+",'"+(""+oModel.HRemark).Replace("'","''")+"')",ref ClsPub.sExeReturnInfo);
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
                // This passes the table name and the new and old numbers, each with a dot appended
                // (for example '03.' and '02.'), so HOldNumber must already be set. A null
                // HOldNumber gives '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+(""+oModel.HNumber).Replace("'","''")+".','"+(""+HOldNumber).Replace("'","''")+".'",ref ClsPub.sExeReturnInfo);
                //更新上级节点状态
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
				// The commit covers the row update, the number procedure and the parent flag, so a
				// failure in any of them rolls all three back.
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
                // Excluding sItemID keeps a row from clashing with itself. On a match,
                // oModel.HItemID is overwritten with the first matching id.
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
