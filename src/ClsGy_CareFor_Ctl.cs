/*
 * Writes rows of the Gy_CareFor table from the public oModel and tests whether a number is taken.
 * AddNew and ModifyByID each wrap their statements in one oCn transaction, and both clear HEndflag
 * on the row named by oModel.HParentID after the main write. Before calling ModifyByID, the caller
 * must put the record's previous number in HOldNumber, because it is passed to h_p_Gy_UpdateNumber
 * together with the new one.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
	public class ClsGy_CareFor_Ctl : DBUtility.ClsGy_Base_Ctl
	{
		#region 私有变量区
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		public Model.ClsGy_CareFor_Model oModel=new Model.ClsGy_CareFor_Model();
		#endregion
		#region 属性变量区
		public string HOldNumber;
		#endregion



		/// <summary>
		/// 说明：构造函数
		/// 
		/// 参数: 
		/// 返回:
		/// </summary>
		public ClsGy_CareFor_Ctl()
		{
			MvarItemKey="Gy_CareFor";
			MvarReportTitle="关怀项目设置";
			// Replaces the model made by the field initializer; every statement later reads
			// MvarItemKey as its table name.
			oModel=new Model.ClsGy_CareFor_Model();
		}

		/// <summary>
		/// 函数名称：SqlText(string sValue)
		/// 描述: 转义SQL字符串中的单引号
		/// 参数:sValue 字符串值
		/// 返回：转义后的字符串
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue==null? sValue : sValue.Replace("'","''");
		}

		/// <summary>
		/// 函数名称：AddNew()
		/// 描述: 新增加函数，向数据库新增一条记录
		/// 参数:无
		/// 返回：bool	-true	成功
		///		        -false	失败
		/// </summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// HParentID and HLevel go in unquoted as numbers, text fields go through SqlText,
				// and the booleans become 1 or 0.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  "+
					"Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+
					"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+
					Convert.ToString((oModel.HEndFlag==true? 1:0))+","+Convert.ToString((oModel.HStopflag==true? 1:0))+",'"+SqlText(oModel.HRemark)+
					"')",ref Pub_Class.ClsPub.sExeReturnInfo);
				// Runs after the insert in the same transaction, so a failed insert leaves the
				// parent row unchanged.
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.Commit();
				return  true;
				
			}
			catch (Exception ex)
			{
				oCn.RollBack();
				throw ex;
			}
		}

		/// <summary>
		/// 函数名称：ModifyByID(long sItemID)
		/// 描述: 修改数据库中的数据
		/// 参数:sItemID 对象数据，必须要初始化
		/// 返回：bool	-true	成功
		///		        -false	失败
		/// 修改时间：2013.4.10
		/// </summary>
		public override bool ModifyByID(Int64 sItemID)
		{
			try
			{
				oCn.BeginTran();
				
				// The row is chosen by the sItemID argument, not by oModel.HItemID.
				oCn.RunProc("Update "+MvarItemKey+" set  HNumber='"+SqlText(oModel.HNumber)+"',HName='"+SqlText(oModel.HName)+"',HShortNumber='"+SqlText(oModel.HShortNumber)+
					"',HHelpCode='"+SqlText(oModel.HHelpCode)+"',HLevel="+oModel.HLevel.ToString()+
					",HParentID="+oModel.HParentID.ToString()+",HEndflag="
					+Convert.ToString((oModel.HEndFlag==true? 1:0))+",HStopflag="
					+Convert.ToString((oModel.HStopflag==true? 1:0))+",HRemark= '"
					+SqlText(oModel.HRemark)+"' Where HItemID="+sItemID.ToString(),ref ClsPub.sExeReturnInfo);
				// Runs after the row update inside the same transaction, so an error from the
				// procedure rolls back the update as well.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'",ref Pub_Class.ClsPub.sExeReturnInfo);
				
				
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);
				
				
				
				oCn.Commit();
				return true;
				
			}
			catch (Exception ex)
			{
				oCn.RollBack();
				throw ex;
			}
		}
		/// <summary>
		/// 函数名称：HavParentCode(string sCode,Int64 sItemID)
		/// 描述: 检查编码是否已被其他项目使用
		/// 参数:sCode 编码
		///      sItemID 当前项目HItemID
		/// 返回：bool	-true	存在
		///		        -false	不存在
		/// </summary>
		public override bool HavParentCode(string sCode,Int64 sItemID)
		{
			try
			{
				System.Data.DataSet DS = new DataSet();
				// Excludes stopped rows and the row sItemID itself, so a record keeping its own
				// number is not reported.
				DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID.ToString(),MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)	return false;
				// A match also overwrites oModel.HItemID with the other row's ID.
				oModel.HItemID=Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]) ;
				return true;    
				
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}


	}
}
