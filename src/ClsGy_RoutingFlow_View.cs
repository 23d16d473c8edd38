/*
 * Reads routing flow records of the Gy_RoutingFlow table. GetInfoByID and GetInfoByNumber query
 * one key, and on a non-empty result hand the DataSet to GetInfo, which builds a new omodel from
 * the first row. An empty result returns false and leaves omodel unchanged. GetList returns all
 * active rows as a DataSet, or null when there are none. The constructor sets the table name and
 * the list query SQLName.
 */
using Model; // 引用 Model 層來處理傳遞的對象
using System;

namespace DAL
{
    #region "主数据工艺流设置"

    public class ClsGy_RoutingFlow_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Connection helper used by every query of this instance.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Latest record loaded. Each GetInfo call replaces the object, so earlier references keep
        /// the old data.
        /// </summary>
        public ClsGy_RoutingFlow_Model omodel = new ClsGy_RoutingFlow_Model();

        #region "生成操作类实例方法"

        /// <summary>
        /// 功能: 构造() 加载默认参数
        /// 日期:2006年3月22日 修改
        /// </summary>
        public ClsGy_RoutingFlow_View()
        {
            MvarReportTitle = "工艺流设置";
            this.MvarItemKey = "Gy_RoutingFlow";
            // Active rows only (HStopflag=0), ordered by HItemID, with HNumber and HName under
            // Chinese captions.
            this.SQLName = "Select HItemID,HNumber 工艺流代码,HName 工艺流 from Gy_RoutingFlow where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Suppresses finalization only; nothing is closed or freed here.
            GC.SuppressFinalize(this);
        }
        #endregion

        private static string SqlStr(string sValue)
        {
            // Doubles single quotes for a quoted SQL literal; null stays null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 按Id获取记录信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is placed in quotes, e.g. 3 produces HItemID='3'.
                System.Data.DataSet D = oCn.RunProcReturn(" Select * from " + MvarItemKey +
                    " Where HItemID='" + sItemID + "'", this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (D.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(D);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        #region" 按某内容检索"

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Includes stopped rows. If the number appears more than once, only the first
                // returned row reaches omodel.
                System.Data.DataSet D = oCn.RunProcReturn(" Select * from " + MvarItemKey +
                    " Where HNumber='" + SqlStr(sNumber) + "'", this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (D.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(D);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        #endregion


        #region" 信息显示 "
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                // A new model is built so no earlier value leaks through. Rows[0] depends on the
                // callers' empty check, and every column below must exist in the result.
                omodel = new ClsGy_RoutingFlow_Model();
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        #endregion

        #region"获取工艺流记录"
        public System.Data.DataSet GetList()
        {
            string SQL;

            try
            {
                // Unlike SQLName, this sorts by HHelpCode, not HItemID, and returns every column
                // of the active rows.
                SQL = " Select * from " + MvarItemKey + " Where HStopflag=0 order by HHelpCode";
                System.Data.DataSet D = oCn.RunProcReturn(SQL, this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);

                // No active rows yields null rather than an empty DataSet, so callers must check
                // for null before reading Tables.
                if (D.Tables[0].Rows.Count == 0)
                    return null;
                return D;
            }

            catch (Exception e)
            {
                throw (e);
            }
        }
        #endregion
    }


    #endregion
}
