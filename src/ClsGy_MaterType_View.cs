/*
 * Reads rows of Gy_MaterType into the public omodel field and gives the base view the SQL text for
 * its lists and drop-down lookup. GetInfoByID and GetInfoByNumber query the table through the
 * class's own connection. When a row is found, they hand the DataSet to GetInfo, which copies the
 * first row into a new model. The drop-down query is stored in three pieces: select, where and
 * order.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{ 
	public  class ClsGy_MaterType_View:ClsGy_Base_View 
	{  
		/// <summary>
		/// Replaced by a new instance on each successful GetInfo, and left as it was when a lookup
		/// finds nothing.
		/// </summary>
		public Model.ClsGy_MaterType_Model omodel=new Model.ClsGy_MaterType_Model();
        ClsCN oCn = new ClsCN();

		public ClsGy_MaterType_View()
		{
			MvarReportTitle="物料分类设置";
			MvarItemKey="Gy_MaterType";
            SQLName = "Select HItemID,HNumber 物料分类代码,HName 物料分类 from Gy_MaterType where HStopflag=0 Order by HItemID ";
            // Unlike SQLName, this query has no HStopflag filter, so stopped rows are listed too.
            SQLList = "Select * from " + MvarItemKey +" ";
            // top 30 caps the drop-down at 30 rows; its filter and ordering are held in the next
            // two fields.
            SQLNameForDown = " Select top 30 HItemID,HNumber 物料分类代码,HName 物料分类 from Gy_MaterType ";
            // Orders by HNumber, whereas SQLName orders by HItemID.
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
		}
		
        public new void Dispose()
        {
            // Hides rather than overrides the base Dispose, and only suppresses finalization.
            System.GC.SuppressFinalize(this);
          }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is written inside quotes, and the status text goes to the shared
                // ClsPub.sExeReturnInfo.
                DataSet LoadDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" +
                                                   sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Stopping here keeps GetInfo from indexing Rows[0] on an empty result.
                if (LoadDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(LoadDs);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public override   bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Null becomes an empty string and quotes are doubled, so the number is matched
                // literally.
                DataSet LoadDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" +
                                                   (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (LoadDs.Tables[0].Rows.Count == 0) return false;
                // If several rows share the number, only the first returned row is loaded.
                return GetInfo(LoadDs);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public override   bool GetInfo(DataSet Ds) 
        {
            try
            {
                // Building a new model first keeps values of the previous record from leaking into
                // fields not set below.
                omodel = new ClsGy_MaterType_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // Every column read above must exist in the result, or the access throws and the
                // catch rethrows it.
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
	}
}
