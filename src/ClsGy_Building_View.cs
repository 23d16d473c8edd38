/*
 * Loads building records from the Gy_Building table into omodel, looking them up by HItemID or by
 * HNumber. Each lookup runs one SELECT through oCn. If no row matches, it returns false and leaves
 * omodel as it was. Otherwise it hands the DataSet to GetInfo, which builds a new model from the
 * first row. The constructor sets MvarItemKey, which both lookups use as the table name, along
 * with the report title and the SQLName list query.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
	///<summary>
	///楼栋设置项目类
	///</summary> 
	public class ClsGy_Building_View : ClsGy_Base_View
	{
        public ClsGy_Building_Model omodel = new ClsGy_Building_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// 楼号设置
        /// </summary>
        public ClsGy_Building_View()
		{		
			 MvarReportTitle ="楼号设置";	
			 MvarItemKey ="Gy_Building";	      
             // The list shows only rows with HStopflag=0, ordered by HItemID. HNumber and HName
             // are aliased to display headings, while HItemID keeps its own name.
             SQLName ="Select HItemID,HNumber 楼号代码,HName 楼号 from Gy_Building where HStopflag=0 Order by HItemID ";
        }
		
        public void Dispose()
		{
		    // This only suppresses finalization; it releases no connection or other resource.
		    System.GC.SuppressFinalize(this);
		}   

        private static string SqlStr(object oValue)
        {
            // Doubles every single quote so the text can sit inside a quoted SQL literal; for
            // example, a'b becomes a''b.
            return Convert.ToString(oValue).Replace("'", "''");
        }
  
		public override bool GetInfoByID(long sItemID)
        {
      		try
			{
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'"
                    ,MvarItemKey , ref ClsPub.sExeReturnInfo);
                // The row count is checked first because GetInfo reads row 0 without checking and
                // would throw on an empty table.
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);
            }
            catch(Exception   er)
			{
				throw(er);
			}            
         }
                      
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'"
                    , MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);
            }
            catch (Exception er)
            {
                throw (er);
            }
        }

        
        public override bool GetInfo(DataSet  Ds)
        {       
            try
            {
                // A fresh model replaces omodel, so no field from an earlier load survives. Only
                // the first row is read, even when the query returns several.
                omodel = new ClsGy_Building_Model();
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
                omodel.HCollectID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCollectID"]);

                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
      
    }
}
