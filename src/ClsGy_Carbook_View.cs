using System;
using System.Data;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 类ClsGy_Carbook_View的功能简述:
	///     车辆类 继承DBUtility.ClsGy_Base_View类，并重新定义了各种函数
	/// 创建标识: 2013年5月4日 09:16:05
	/// </summary>
	public class ClsGy_Carbook_View : DBUtility.ClsGy_Base_View
	{
		#region 私有变量区
		/// <summary>
		/// Replaced with a new object on every successful GetInfo call.
		/// </summary>
		public  Model.ClsGy_Carbook_Model omodel = new Model.ClsGy_Carbook_Model();
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

		#endregion
		#region 属性变量区
		#endregion

		/// <summary>
		/// 说明：ClsGy_Carbook_View()的构造函数，初始化报表标题，表名，视图，
		/// 
		/// 参数: 
		/// 返回:
		/// </summary>
		public ClsGy_Carbook_View()
		{
            MvarReportTitle = "车辆设置";						//报表标题
			MvarItemKey="Gy_Carbook";						//表名
			// Lists only vehicles with HStopflag=0. The number column is headed as the plate and
			// the name column as the brand.
			SQLName="Select HItemID,HNumber 车牌,HName 品牌 from Gy_Carbook where HStopflag=0 Order by HItemID ";//视图
           
		}

		/// <summary>
		/// 函数名称：Dispose()
		/// 描述: 释放内存
		/// 参数:
		/// 返回：无
		/// </summary>
		public void Dispose()
		{
           // This only suppresses finalization and does not release oCn.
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
			// Doubles single quotes for a quoted SQL literal, so O'Brien becomes O''Brien. A null
			// is returned as null.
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
				// When no row matches, this returns false and omodel keeps its earlier contents.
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
		public override bool GetInfo(DataSet DS)
		{
			try
			{
				omodel=new Model.ClsGy_Carbook_Model();
				// Unlike the other views, this reads columns with Convert and direct casts, so
				// DBNull in HItemID, HParentID, HLevel or the flags throws.
				omodel.HItemID =Convert.ToInt64( DS.Tables[0].Rows[0]["HItemID"]); 
				omodel.HNumber=DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				omodel.HName=DS.Tables[0].Rows[0]["HName"].ToString().Trim();
				omodel.HHelpCode=DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
				omodel.HShortNumber=DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
				omodel.HModel=DS.Tables[0].Rows[0]["HModel"].ToString().Trim();
				omodel.HColor=DS.Tables[0].Rows[0]["HColor"].ToString().Trim();
				// The date goes through a string first, so parsing depends on the current culture.
				// An empty or null HBuyDate leaves the model's default value.
				if (DS.Tables[0].Rows[0]["HBuyDate"].ToString().Trim()!="")
					omodel.HBuyDate=Convert.ToDateTime(DS.Tables[0].Rows[0]["HBuyDate"].ToString().Trim());
				omodel.HParentID=Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=Convert.ToInt64( DS.Tables[0].Rows[0]["HLevel"]);
				// The direct cast requires the column to come back as a bit, that is, bool. Any
				// other type throws InvalidCastException.
				omodel.HEndFlag=(bool)DS.Tables[0].Rows[0]["HEndFlag"];
				omodel.HStopflag=(bool)DS.Tables[0].Rows[0]["HStopflag"];
				omodel.HRemark=DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				return true;
			}
			catch(Exception ex) 
			{
				throw ex;
			}
		}

	}
}
