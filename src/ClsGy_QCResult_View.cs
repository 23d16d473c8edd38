/*
 * Reads quality judgement result records of the Gy_QCResult table into omodel. GetInfoByID and
 * GetInfoByNumber run one query each. When a row is returned, they pass the DataSet to GetInfo,
 * which builds a new omodel from the first row. An empty result gives false and leaves omodel
 * untouched. The constructor fixes the table name and stores the active-record list query in
 * SQLName.
 */
using Model; // 引用 Model 层來處理傳遞的對象
using System;

namespace DAL
{
    #region "质检判定结果"

    public class ClsGy_QCResult_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Connection helper owned by this view instance.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Last record loaded. GetInfo assigns a new object each time rather than updating this one
        /// in place.
        /// </summary>
        public ClsGy_QCResult_Model omodel = new ClsGy_QCResult_Model();

        #region "生成操作类实例方法"

        /// <summary>
        /// 功能: 构造() 加载默认参数
        /// 日期:2006年3月22日 修改
        /// </summary>
        public ClsGy_QCResult_View()
        {
            MvarReportTitle = "品质判定结果";
            this.MvarItemKey = "Gy_QCResult";
            // Lists only active rows (HStopflag=0) by ascending HItemID, showing HNumber and HName
            // under Chinese captions.
            this.SQLName = "Select HItemID,HNumber 品质判定代码,HName 品质判定 from Gy_QCResult where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; no resource, oCn included, is released by this call.
            GC.SuppressFinalize(this);
        }
        #endregion

        private static string SqlStr(string sValue)
        {
            // Escapes single quotes by doubling them; null passes through as null.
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
                // The id is compared as a quoted literal, e.g. 12 becomes HItemID='12'.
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
                // Matches stopped rows too, unlike the list query. With duplicate numbers, only
                // the first returned row is loaded.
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
                // Starts from a new model so nothing from a previous read remains. Rows[0] assumes
                // the callers' row-count check has passed, and each named column must be present.
                omodel = new ClsGy_QCResult_Model();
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
