/*
 * Loads one unit-group record from table Gy_UnitGroup into the public omodel field, found either
 * by ID or by code. The constructor supplies the base class with the table key, a title and the
 * query for the active-row list. Both lookups run through the private connection helper and return
 * false when nothing matches. Otherwise they hand the DataSet to GetInfo, which builds a new model
 * from the first row. This class is the read-side partner of the unit-group controller and uses
 * the same table and columns.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;


namespace DAL
{ 
    #region 计量单位组设置视图层(Gy_UnitGroup)

	/// <summary>
	/// 视图层：表Gy_UnitGroup的获取信息操作。
	/// </summary>
    public class ClsGy_UnitGroup_View : DBUtility.ClsGy_Base_View
    {
        #region 变量
           /// <summary>
           /// Filled only by GetInfo. Callers should read it only after a lookup has returned true.
           /// </summary>
           public Model.ClsGy_UnitGroup_Model omodel = new Model.ClsGy_UnitGroup_Model();
           private ClsCN oCn = new ClsCN();
        #endregion

        #region 构造
            public ClsGy_UnitGroup_View()
            {
                MvarReportTitle = "计量单位组设置";
                MvarItemKey = "Gy_UnitGroup";
                // Lists active rows only (HStopflag 0), ordered by HItemID, with display headings
                // on the code and name columns.
                SQLName = "Select HItemID,HNumber 计量单位组代码,HName 计量单位组 from Gy_UnitGroup where HStopflag=0 Order by HItemID ";
            }
            /// <summary>
            /// Releases nothing itself; it only suppresses finalization for this object.
            /// </summary>
            public void Dispose() { GC.SuppressFinalize(this);}
        #endregion
        
        #region 方法

            /// <summary>
            /// 转义SQL字符串中的单引号
            /// </summary>
            private static string SqlStr(string sValue)
            {
                // Turns each ' into '' so a value cannot close the SQL literal early; for example
                // x'y becomes x''y. Null is returned as null.
                return sValue == null ? null : sValue.Replace("'", "''");
            }
         
            /// <summary>
            /// 依据ID，获取对象信息
            /// </summary>
            public override bool GetInfoByID(long sItemID)
            {
                try
                {
                    // The numeric ID is written inside quotes, and the database compares it
                    // against HItemID.
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                    if (Ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return GetInfo(Ds);
                    }
                }
                catch (Exception Err)
                {
                    throw Err;
                }
            }

            /// <summary>
            /// 依据代码，获取对象信息
            /// </summary>
            public override bool GetInfoByNumber(string sNumber)
            {
                try
                {
                    // Matching is exact after quote escaping. If several rows share the code, only
                    // the first is loaded.
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                    if (Ds.Tables[0].Rows.Count == 0)
                    {
                        // A false result leaves omodel holding whatever the previous successful
                        // lookup loaded.
                        return false;
                    }
                    else
                    {
                        return GetInfo(Ds);
                    }
                }
                catch (Exception Err)
                {
                    throw Err;
                }
            }
            
            /// <summary>
            /// 获取对象信息
            /// </summary>
            public override bool GetInfo(DataSet Ds)
            {
                try
                {
                    // Starting from a new instance keeps stale values out. Only row 0 is read, so
                    // any further rows in the DataSet are ignored.
                    omodel = new Model.ClsGy_UnitGroup_Model();
                    omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                    omodel.HNumber =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                    omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                    omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                    omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                    omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                    omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                    omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                    omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                    omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                    
                    return true;
                }
                catch (Exception Err)
                {
                    throw Err;
                }
            }
        #endregion
    }
    #endregion
}
