/*
 * Loads one measurement unit from table Gy_Unit into the public omodel field, found by ID, code or
 * name. Besides the table key, title and web view name, the constructor stores query pieces the
 * base class uses for the active-unit list and for short "new" and "down" lookups. Each lookup
 * runs a query through the private connection helper and returns false when no row matches.
 * Otherwise it hands the DataSet to GetInfo, which builds a new model from the first row,
 * including the unit's rate and standard flag. Exceptions are rethrown to the caller unchanged.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;


namespace DAL
{ 
    #region 计量单位设置视图层(Gy_Unit)

	/// <summary>
	/// 视图层：表Gy_Unit的获取信息操作。
	/// </summary>
    public class ClsGy_Unit_View : DBUtility.ClsGy_Base_View
    {
        #region 变量
           /// <summary>
           /// Holds the unit from the last successful lookup. Lookups that find nothing leave it as
           /// it was.
           /// </summary>
           public Model.ClsGy_Unit_Model omodel = new Model.ClsGy_Unit_Model();
           private ClsCN oCn = new ClsCN();
        #endregion
        #region 构造
            public ClsGy_Unit_View()
            {
                ViewNameForWeb = "h_v_Gy_Unit_ForWeb";
                MvarReportTitle = "计量单位设置";
                MvarItemKey = "Gy_Unit";
                // Full list of active units ordered by HItemID, with headed code and name columns.
                SQLName = "Select HItemID,HNumber 计量单位代码,HName 计量单位 from Gy_Unit where HStopflag=0 Order by HItemID ";
                // The ForNew and ForDown values are stored as separate select, where and order
                // pieces. Each piece limits the result to 30 active units ordered by code; this
                // class only stores them.
                SQLNameForNew = " Select top 30 HItemID,HNumber 计量单位代码,HName 计量单位 from Gy_Unit ";
                SQLOrderForNew = "  Order by HNumber ";
                SQLWhereForNew = "   where HStopflag=0 ";
                SQLNameForDown = " Select top 30 HItemID,HNumber 计量单位代码,HName 计量单位 from Gy_Unit ";
                SQLOrderForDown = "  Order by HNumber ";
                SQLWhereForDown = "  where HStopflag=0  ";
             }
            /// <summary>
            /// Only suppresses finalization; nothing is released here.
            /// </summary>
            public void Dispose() { GC.SuppressFinalize(this); }
        #endregion
        
        #region 方法

            /// <summary>
            /// 转义SQL字符串中的单引号
            /// </summary>
            private static string SqlStr(string sValue)
            {
                // Makes a value usable inside a quoted SQL literal by doubling quotes; for example
                // m's becomes m''s. Null passes through as null.
                return sValue == null ? null : sValue.Replace("'", "''");
            }
         
            /// <summary>
            /// 依据ID，获取对象信息
            /// </summary>
            public override bool GetInfoByID(long sItemID)
            {
                try
                {
                    // Returns false when no unit has this ID; otherwise GetInfo fills omodel.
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
                    // An exact code match. If several units share the code, GetInfo loads the
                    // first row returned.
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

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
            /// 依据名称，获取对象信息
            /// </summary>
            public override bool GetInfoByName(string sName)
            {
                try
                {
                    // An exact name match after quote escaping. If several units share a name, the
                    // first row returned is the one loaded.
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlStr(sName) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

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
            /// 获取对象信息
            /// </summary>
            public override bool GetInfo(DataSet Ds)
            {
                try
                {
                    // A new instance drops values from any earlier lookup. Every column comes from
                    // row 0 only.
                    omodel = new Model.ClsGy_Unit_Model();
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
                    // HRate is read through the single-precision helper, and HStandard through the
                    // same bool helper used for the flag columns.
                    omodel.HRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HRate"]);
                    omodel.HStandard = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStandard"]);                    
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
