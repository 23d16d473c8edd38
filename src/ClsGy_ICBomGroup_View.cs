/*
 * Loads BOM groups from Gy_ICBomGroup into omodel, limited throughout to active leaf groups
 * (HStopflag=0 and HEndFlag=1). GetInfoByID and GetInfoByNumber query through this instance's
 * ClsCN and return false when nothing matches. Otherwise they pass the DataSet to GetInfo, which
 * fills a new omodel from the first row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
	public class ClsGy_ICBomGroup_View: ClsGy_Base_View
	{
		public ClsGy_ICBomGroup_Model omodel=new ClsGy_ICBomGroup_Model();
		#region 公共方法
		public  ClsGy_ICBomGroup_View()
		{	
			MvarReportTitle="BOM组";
			MvarItemKey="Gy_ICBomGroup";//和数据库里面的表名相同

			// Uses the same filter as the lookups below, so every group listed here can also be
			// loaded by ID or number, while parent groups and stopped groups cannot.
			SQLName = "Select HItemID,HNumber 代码,HName 名称 from Gy_ICBomGroup " 
				+" where HStopflag=0 and HEndFlag=1"
				+" Order by HItemID ";//最常用的视图里面的SQL模板
				

		}

		private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		public void Dispose()
		{
			// This only tells the runtime to skip finalization.
			GC.SuppressFinalize(this);
		}

		private static string SqlText(string sValue)
		{
			// Null becomes empty and each single quote is doubled, e.g. it's becomes it''s.
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		public override bool GetInfoByID(long sItemID)
		{
			//功能描述：通过ID来获取一个数据集
			try
			{
				// A group that exists but has children or is stopped returns false here, the same
				// as a missing ID.
				DataSet ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where  HStopflag=0 and HEndFlag=1 and HItemID='" +sItemID+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count==0) return false;
				return GetInfo(ds);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		public override bool GetInfoByNumber(string sNumber)
		{
			//功能描述：通过Number来获取一个数据集
			try
			{
				// A code that belongs to a parent group or a stopped group returns false.
				DataSet ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HEndFlag=1 and HNumber='"+SqlText(sNumber)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count==0) return false;
				return GetInfo(ds);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// A new instance is created on each call; extra rows after the first are ignored.
				omodel=new ClsGy_ICBomGroup_Model();
				omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		#endregion
	}
}
