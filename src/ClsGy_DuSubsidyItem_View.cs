/*
 * Loads one Gy_DuSubsidyItem record, including its column-definition fields, into omodel and
 * defines the queries used to list and pick active items. GetInfoByID and GetInfoByNumber select
 * every column and return false when the first table is empty. Otherwise they pass the DataSet to
 * GetInfo, which fills a fresh omodel from the first row. Callers read omodel only after a true
 * result.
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
    public class ClsGy_DuSubsidyItem_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on each GetInfo call, so earlier references keep stale
        /// values.
        /// </summary>
        public ClsGy_DuSubsidyItem_Model omodel = new ClsGy_DuSubsidyItem_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_DuSubsidyItem_View()
        {
            MvarReportTitle = "扣补资料设置";
            MvarItemKey = "Gy_DuSubsidyItem";
            // The full list shows only rows with HStopflag=0, ordered by HItemID, with display
            // aliases for code and name.
            SQLName = "Select HItemID,HNumber 扣补资料代码,HName 扣补资料 from Gy_DuSubsidyItem where HStopflag=0 Order by HItemID ";
            // The drop-down query is held as three fragments: a select capped at top 30 rows, a
            // where clause keeping HStopflag=0, and an order by HNumber.
            SQLNameForDown = " Select top 30 HItemID,HNumber 扣补资料代码,HName 扣补资料 from Gy_DuSubsidyItem ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        public void Dispose()  //显式释放资源
        {
            // Only finalization is suppressed; the connection object is not touched.
            System.GC.SuppressFinalize(this);
        }
        public override  bool GetInfoByID(Int64 sItemID)    //通过ItemID 取具体单据内容
        {
            DataSet Ds = new DataSet();
            try
            {
                // The numeric id is written as a quoted literal, e.g. 12 becomes '12'; an empty
                // result returns false and leaves omodel unchanged.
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
                // Null becomes an empty string and quotes are doubled. When several rows share a
                // number, only the first returned row is used.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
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
                // The instance is replaced before any column is read, so an exception midway
                // leaves a partly filled omodel.
                omodel = new ClsGy_DuSubsidyItem_Model();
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

                // HSno is read as long, while HLength uses isInt and HSys and HMustSave use
                // isBool; the other column-definition fields are read as strings.
                omodel.HSno = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSno"]);
                omodel.HType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HType"]);
                omodel.HCaption = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCaption"]);
                omodel.HSQLColumnName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSQLColumnName"]);
                omodel.HDataType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDataType"]);
                omodel.HDefaultValue = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDefaultValue"]);
                omodel.HLength = ClsPub.isInt (Ds.Tables[0].Rows[0]["HLength"]);
                omodel.HSys = ClsPub.isBool (Ds.Tables[0].Rows[0]["HSys"]);
                omodel.HSearch = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSearch"]);
                omodel.HMustSave = ClsPub.isBool (Ds.Tables[0].Rows[0]["HMustSave"]);
                omodel.HSearchTable = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSearchTable"]);
                omodel.HTable = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HTable"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

    }

}
