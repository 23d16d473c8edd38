/*
 * Loads one customer-type record from Gy_CusType into omodel and supplies the list query for
 * active rows. GetInfoByID and GetInfoByNumber each run a Select * against the table named by
 * MvarItemKey. Each returns false when the first result table has no rows. Otherwise it passes the
 * DataSet to GetInfo, which rebuilds omodel from the first row, so callers should read omodel only
 * after a true result.
 */
using System;
using System.Data;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// View数据层，检索等都在此进行
    /// </summary>
    public class ClsGy_CusType_View : ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo replaces this instance on every successful read, so a reference taken earlier
        /// keeps the old record's values.
        /// </summary>
        public ClsGy_CusType_Model omodel = new ClsGy_CusType_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_CusType_View()
        {
            ViewNameForWeb = "h_v_Gy_CusType_ForWeb";
            MvarReportTitle = "客户分类设置";
            MvarItemKey = "Gy_CusType";
            // The list shows only rows with HStopflag=0, ordered by HItemID, with the code and
            // name columns given display aliases.
            SQLName = "Select HItemID,HNumber 客户分类代码,HName 客户分类 from Gy_CusType where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()  //显式释放资源
        {
            // Only finalization is suppressed; oCn and omodel are left as they are.
            System.GC.SuppressFinalize(this);
        }
        public override  bool GetInfoByID(Int64 sItemID)    //通过ItemID 取具体单据内容
        {
            DataSet Ds = new DataSet();
            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        public override  bool GetInfoByNumber(String sNumber)    //通过Number 取具体单据内容
        {
            DataSet Ds = new DataSet();
            try
            {
                // A null number is sent as an empty string and single quotes are doubled, so
                // O'Neil becomes O''Neil inside the literal.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // The query does not require HNumber to be unique; if several rows match, GetInfo
                // reads only the first one returned.
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created before any field is read, so an exception partway through
                // leaves omodel as a partly filled instance rather than the previous record.
                omodel = new ClsGy_CusType_Model();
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
            catch (Exception err)
            {
                throw err;
            }
        }

    }

}
