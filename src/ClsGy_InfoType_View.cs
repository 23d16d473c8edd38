/*
 * Loads info types from Gy_InfoType into omodel for the shared view base class. GetInfoByID and
 * GetInfoByNumber each send one query through this instance's ClsCN. They return false when
 * nothing matches; otherwise they pass the DataSet to GetInfo, which fills a new omodel from the
 * first row. Callers read omodel only after a true return.
 */
using System;
using System.Data;
using System.Windows.Forms;

using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
	public class ClsGy_InfoType_View: ClsGy_Base_View
	{
		/// <summary>
		/// Holds the last loaded row; each successful lookup replaces the reference.
		/// </summary>
		public ClsGy_InfoType_Model omodel=new ClsGy_InfoType_Model();

		#region 公共方法
		public  ClsGy_InfoType_View()
		{	
			MvarReportTitle="情报类型";
			MvarItemKey="Gy_InfoType";//和数据库里面的表名相同

			// The list excludes stopped rows, but the lookups below do not, so a stopped type can
			// still be loaded by ID or number.
			SQLName = "Select HItemID,HNumber 情报代码,HName 情报名称 from Gy_InfoType " 
				+" where HStopflag=0 Order by HItemID ";//最常用的视图里面的SQL模板
		}

		private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		public void Dispose()
		{
			// Only tells the runtime not to finalize this instance.
			GC.SuppressFinalize(this);
		}

		private static string SqlText(string sValue)
		{
			// Null is turned into an empty string and each single quote is doubled, e.g. it's
			// becomes it''s.
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

        public override bool GetInfoByID(long sItemID)
        {
            //功能描述：通过ID来获取一个数据集
            try
            {
                // The ID is sent as a quoted literal. ClsPub.sExeReturnInfo is a static field that
                // all callers share by ref.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            //功能描述：通过Number来获取一个数据集
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Only zero rows counts as not found; if several rows match, GetInfo reads the
                // first.
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// A new object is created, so any reference to the previous omodel keeps its old
				// values.
				omodel=new ClsGy_InfoType_Model();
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
