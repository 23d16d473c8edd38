/*
 * Loads one industry record from table Gy_Trade and copies its columns into a public model object
 * that callers read afterwards. The constructor sets the base-class values: the table key, a
 * report title, a web view name and the query that lists active rows. GetInfoByID and
 * GetInfoByNumber each run a query through the private connection helper. When at least one row
 * comes back, they pass the DataSet to GetInfo, which rebuilds omodel from the first row. Every
 * query passes the static ClsPub.sExeReturnInfo by reference, so that value is shared with every
 * other data class that does the same.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{ 
    #region 行业设置视图层(Gy_Trade)

	/// <summary>
	/// 视图层：表Gy_Trade的获取信息操作。
	/// </summary>
    public class ClsGy_Trade_View : DBUtility.ClsGy_Base_View
    {
        #region 变量
            /// <summary>
            /// Holds the record from the last successful lookup. A lookup that finds nothing
            /// returns false without calling GetInfo, so the previous record stays here.
            /// </summary>
            public Model.ClsGy_Trade_Model omodel = new Model.ClsGy_Trade_Model();
            private ClsCN oCn = new ClsCN();
        #endregion

        #region 构造
            public ClsGy_Trade_View()
            {
                ViewNameForWeb = "h_v_Gy_Trade_ForWeb";
                MvarReportTitle = "所属行业设置";
                MvarItemKey = "Gy_Trade";
                // Lists only rows whose HStopflag is 0, ordered by HItemID, and gives the code and
                // name columns display headings.
                SQLName = "Select HItemID,HNumber 所属行业代码,HName 所属行业 from Gy_Trade where HStopflag=0 Order by HItemID ";
            }
               
            /// <summary>
            /// Only tells the garbage collector to skip finalization; the connection helper is left
            /// as it is.
            /// </summary>
            public void Dispose() { GC.SuppressFinalize(this);}
        #endregion
        
        #region 方法

            /// <summary>
            /// 转义SQL字符串中的单引号
            /// </summary>
            private static string SqlStr(string sValue)
            {
                // Doubles each single quote so the value can sit inside a quoted SQL literal; for
                // example a'b becomes a''b. Null stays null, and concatenating null into the query
                // gives an empty literal ''.
                return sValue == null ? null : sValue.Replace("'", "''");
            }
         
            /// <summary>
            /// 依据ID，获取对象信息
            /// </summary>
            public override bool GetInfoByID(long sItemID)
            {
                try
                {
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                    // Zero rows means no record has this ID; the caller gets false and omodel is
                    // unchanged.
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
                    // The query does not require the code to be unique, so if several rows share
                    // it, GetInfo uses whichever row the database returns first.
                    DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return GetInfo(ds);
                    }
                }
                catch (Exception Err)
                {
                    // Rethrows unchanged, so the caller sees the same exception the query raised.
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
                    // A new model instance makes sure no field from an earlier lookup carries
                    // over. Each column is read from row 0 through a ClsPub conversion helper
                    // rather than a direct cast.
                    omodel = new Model.ClsGy_Trade_Model();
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
