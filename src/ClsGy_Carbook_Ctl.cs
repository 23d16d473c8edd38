/*
 * Writes rows of the Gy_Carbook table from the public oModel, which the caller fills first, and
 * checks whether a number is already used. AddNew and ModifyByID each run in one transaction on
 * the private oCn and also clear HEndflag on the row whose HItemID is oModel.HParentID. ModifyByID
 * also sends the new number and HOldNumber to the h_p_Gy_UpdateNumber procedure, so HOldNumber
 * must be set to the number the record had before the edit.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
	public class ClsGy_Carbook_Ctl : DBUtility.ClsGy_Base_Ctl
	{
		#region 私有变量区
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		public Model.ClsGy_Carbook_Model oModel =new Model.ClsGy_Carbook_Model();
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
		public ClsGy_Carbook_Ctl()
		{
			MvarItemKey="Gy_Carbook";
			MvarReportTitle="车辆厂家设置";
			oModel=new Model.ClsGy_Carbook_Model();
		}

		/// <summary>
		/// 函数名称：SqlText(string sValue)
		/// 描述: 转义SQL字符串中的单引号
		/// 参数:sValue 字符串值
		/// 返回：转义后的字符串
		/// </summary>
		private static string SqlText(string sValue)
		{
			// Doubles every single quote so the text fits inside a quoted SQL literal, so ab'c
			// becomes ab''c; null stays null and is joined into the statement as empty text.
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
				// The two flags go in as 1 or 0, and HBuyDate goes in as its short date text,
				// which is formatted by the current culture.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,"+
					"HModel,HColor,HBuyDate)  "+
					"Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+
					"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+
					Convert.ToString((oModel.HEndFlag==true? 1:0))+","+Convert.ToString((oModel.HStopflag==true? 1:0))+",'"+SqlText(oModel.HRemark)+
					"','"+SqlText(oModel.HModel)+"','"+SqlText(oModel.HColor)+"','"+oModel.HBuyDate.ToShortDateString()+"')",ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);
				// Commit runs only after both statements succeed; any failure rolls both back and
				// rethrows, so this method never returns false.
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
		/// 修改时间：2013.5.10
		/// </summary>
		public override bool ModifyByID(Int64 sItemID)
		{
			try
			{
				oCn.BeginTran();

                // Unlike AddNew, HBuyDate is written here with DateTime.ToString, which includes
                // the time part.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) +
					"',HHelpCode='"+SqlText(oModel.HHelpCode)+"',HLevel="+oModel.HLevel.ToString()+",HParentID="+oModel.HParentID.ToString()+",HModel='"+SqlText(oModel.HModel)+
					"',HColor='"+SqlText(oModel.HColor)+"',HBuyDate='"+oModel.HBuyDate.ToString()+"',HEndflag="+Convert.ToString((oModel.HEndFlag==true? 1:0))+",HStopflag="+
					Convert.ToString((oModel.HStopflag==true? 1:0))+",HRemark= '"+SqlText(oModel.HRemark)+"' Where HItemID="+sItemID.ToString(),ref ClsPub.sExeReturnInfo);

				// Each number gets a trailing dot: HNumber 01.02 and HOldNumber 01.01 reach the
				// procedure as '01.02.' and '01.01.', and a null HOldNumber arrives as '.'.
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
				DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID.ToString(),MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)	return false;
				// A match overwrites oModel.HItemID with the other row's ID, so after a true
				// result that field no longer names the record being edited.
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
