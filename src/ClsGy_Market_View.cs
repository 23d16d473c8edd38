/*
 * Loads one row of the Gy_Market table into the public omodel field and gives the base view the
 * query it uses for lookup lists. GetInfoByID and GetInfoByNumber each query the table through the
 * class's own oCn connection. When at least one row comes back, they pass the DataSet to GetInfo,
 * which copies the first row into a new model. A false result leaves the previous omodel in place.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{ 
	public  class ClsGy_Market_View:ClsGy_Base_View 
	{  
		/// <summary>
		/// Replaced by a new instance on each successful load, so a reference taken earlier keeps
		/// the old values.
		/// </summary>
		public Model.ClsGy_Market_Model omodel=new Model.ClsGy_Market_Model();
        ClsCN oCn = new ClsCN();

		public ClsGy_Market_View()
		{
            MvarReportTitle = "商城专柜设置";
            MvarItemKey = "Gy_Market";
            // The column aliases become the list headings, and stopped rows are filtered out here
            // but not by GetInfoByID or GetInfoByNumber.
            SQLName = "Select HItemID,HNumber 商城专柜代码,HName 商城专柜 from Gy_Market where HStopflag=0 Order by HItemID ";
		}

        public new void Dispose()
        {
            // Only suppresses finalization; the new modifier hides the base Dispose, so a call
            // through a base-typed reference runs the base version.
            System.GC.SuppressFinalize(this);
          }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sExeReturnInfo is passed by ref, so the call can leave a status text in that
                // shared static field.
                DataSet LoadDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" +
                                                   sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Returning early matters because GetInfo indexes Rows[0], which would throw on an
                // empty table.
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
                // Null becomes an empty string and each single quote is doubled, so a number
                // written O'B is sent as 'O''B'.
                DataSet LoadDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" +
                                                   (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (LoadDs.Tables[0].Rows.Count == 0) return false;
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
                // A fresh model means any column not copied below takes the model's default rather
                // than a value from the previous record.
                omodel = new ClsGy_Market_Model();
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
                omodel.HOfficeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOfficeID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

	}
}
