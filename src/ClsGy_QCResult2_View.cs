/*
 * Reads quality-handling opinion records of the Gy_QCResult2 table into omodel. GetInfoByID and
 * GetInfoByNumber each query by one key. When at least one row comes back, they pass the DataSet
 * to GetInfo, which replaces omodel with a new instance filled from the first row. With no rows
 * they return false and leave omodel as it was. The constructor sets the table name and the
 * active-record list query kept in SQLName.
 */
using Model; // 引用 Model 層來處理傳遞的對象
using System;

namespace DAL
{
    #region "品质处理意见"

    public class ClsGy_QCResult2_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Each view instance uses its own connection helper.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Holds the last record read. Each successful GetInfo swaps in a new object, so references
        /// taken earlier keep the old values.
        /// </summary>
        public ClsGy_QCResult2_Model omodel = new ClsGy_QCResult2_Model();

        #region "生成操作类实例方法"

        /// <summary>
        /// 功能: 构造() 加载默认参数
        /// 日期:2006年3月22日 修改
        /// </summary>
        public ClsGy_QCResult2_View()
        {
            MvarReportTitle = "品质处理意见";
            this.MvarItemKey = "Gy_QCResult2";
            // The list query returns only rows with HStopflag=0, ordered by HItemID, with HNumber
            // and HName under Chinese captions.
            this.SQLName = "Select HItemID,HNumber 品质处理代码,HName 品质处理意见 from Gy_QCResult2 where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Nothing is released here; the call only tells the runtime not to run a finalizer for
            // this object.
            GC.SuppressFinalize(this);
        }
        #endregion

        private static string SqlStr(string sValue)
        {
            // Doubles single quotes for use inside a quoted SQL literal; null stays null.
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
                // The numeric id is written inside a quoted literal, e.g. 7 becomes HItemID='7'.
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
                // Stopped rows are included here, unlike the list query. If several rows share the
                // number, GetInfo uses only the first.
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
                // A fresh model is created first, so no field from an earlier read survives.
                // Rows[0] relies on the caller having already found at least one row, and every
                // column named below must be present in the DataSet.
                omodel = new ClsGy_QCResult2_Model();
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
    }


    #endregion
}
