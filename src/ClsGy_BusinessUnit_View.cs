using System;
using System.Data;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 类ClsGy_BusinessUnit_View的功能简述:
	///     事业部类 继承DBUtility.ClsGy_Base_View类，并重新定义了各种函数
	/// 创建标识: 2013年5月2日 09:16:05
	/// </summary>
	public class ClsGy_BusinessUnit_View : DBUtility.ClsGy_Base_View
	{
		#region 私有变量区
		/// <summary>
		/// Holds the record filled by the last successful GetInfo; a lookup that finds no row
		/// leaves the earlier record in place.
		/// </summary>
		public  Model.ClsGy_BusinessUnit_Model omodel = new Model.ClsGy_BusinessUnit_Model();
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

		#endregion
		#region 属性变量区
		#endregion

		/// <summary>
		/// 说明：ClsGy_BusinessUnit_View()的构造函数，初始化报表标题，表名，视图，
		/// 
		/// 参数: 
		/// 返回:
		/// </summary>
		public ClsGy_BusinessUnit_View()
		{
			MvarReportTitle="事业部设置";						//报表标题
			MvarItemKey="Gy_BusinessUnit";						//表名
			// The list shows only records with HStopflag=0, ordered by HItemID. The Chinese column
			// aliases become the headings shown to the user.
			SQLName="Select HItemID,HNumber 事业部代码,HName 事业部 from Gy_BusinessUnit where HStopflag=0 Order by HItemID ";//视图
           
		}

		/// <summary>
		/// 函数名称：Dispose()
		/// 描述: 释放内存
		/// 参数:
		/// 返回：无
		/// </summary>
		public void Dispose()
		{
           // This only suppresses finalization. It does not release the connection object held by
           // this view.
           GC.SuppressFinalize(this);	
		}

		/// <summary>
		/// 函数名称：SqlText(string sValue)
		/// 描述: 转义SQL字符串中的单引号
		/// 参数:sValue 字符串值
		/// 返回：转义后的字符串
		/// </summary>
		private static string SqlText(string sValue)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, for
			// example O'Brien becomes O''Brien. A null is returned unchanged and then concatenates
			// as an empty string.
			return sValue==null? sValue : sValue.Replace("'","''");
		}


		/// <summary>
		/// 函数名称：GetInfoByID(long sItemID)
		/// 描述: 获取ItemID的数据
        /// 参数:sItemID 对象HItemID
		/// 返回：bool	-true	成功
		///		        -false	失败
		/// </summary>
		public override bool GetInfoByID(Int64 sItemID)
		{
			try
			{
				DataSet DS=new DataSet();
				DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				// When no row matches, this returns false without touching omodel.
				if (DS.Tables[0].Rows.Count==0)	return false;
				return GetInfo(DS);
			}
			catch(Exception ex) 
			{
				throw ex;
			}
		}


		/// <summary>
		/// 函数名称：GetInfoByNumber(string sNumber)
		/// 描述: 根据编码获取各项目的信息
		/// 参数:sNumber 项目编码
		/// 返回：bool	-true	成功
		///		        -false	失败
		/// </summary>
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet DS=new DataSet();
				DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber)+"'",MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)	return false;
				return GetInfo(DS);
			}
			catch(Exception ex) 
			{
				throw ex;
			}
		}

		/// <summary>
		/// 函数名称：GetInfo(DataSet Ds)
		/// 描述: 获取初始化信息,并赋给系统数据MODEL
		/// 参数:DataSet Ds 从Ds中取出数据，作初始化数据
		/// 返回：bool	-true	成功
		///		        -false	失败
		/// </summary>
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				omodel=new Model.ClsGy_BusinessUnit_Model();
				// Only the first row is read. The ClsPub helpers convert each column, including
				// DBNull, to the model's type.
				omodel.HItemID =Pub_Class.ClsPub.isLong( Ds.Tables[0].Rows[0]["HItemID"]); 
				omodel.HNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=Pub_Class.ClsPub.isLong( Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HMakeTime = Pub_Class.ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);

				return true;
			}
			catch(Exception ex) 
			{
				throw ex;
			}
		}

	}
}
