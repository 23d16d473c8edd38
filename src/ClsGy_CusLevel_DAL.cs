/*
 * Saves and loads customer-level records in the Gy_CusLevel table. To save, a caller fills oModel,
 * and HOldNumber when editing, then calls AddNew or ModifyByID. Each of these sends its statements
 * through one connection inside a transaction, commits at the end, or rolls back and rethrows.
 * HavParentCode reports whether some other active row already holds a number and remembers its ID
 * in oModel. The view class reads a single row by ID or number into a new omodel and supplies a
 * listing query through SQLName.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Gy_CusLevel_CTL 的摘要说明【客户等级设置】访问数据库,对表进行操作.继承且实现ClsGy_Base_Ctl
    /// </summary>
    public class ClsGy_CusLevel_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Holds the number before editing, for the renumbering call inside ModifyByID.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Connection used by the save methods. The transaction starts and ends on it within a
        /// single call.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Gy_CusLevel_Model 客户等级 的对象.
        /// </summary>
        public Model.ClsGy_CusLevel_Model oModel = new ClsGy_CusLevel_Model();
        #region Init


        /// <summary>
        /// The table name in MvarItemKey is spliced into each SQL string, and oModel starts out
        /// empty.
        /// </summary>
        public ClsGy_CusLevel_Ctl()
        {
            MvarItemKey = "Gy_CusLevel";
            MvarReportTitle = "客户等级设置";
            oModel = new ClsGy_CusLevel_Model();
        }
        #endregion

        /// <summary>
        /// Escapes text for a quoted SQL literal by doubling quotes, and maps null to an empty
        /// string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Insert order must match the column list: number, name, help code, short number,
                // parent, level, end flag, stop flag, remark. Flags are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                         + " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) +
                          "','" + SqlStr(oModel.HShortNumber) +
                           "'," + oModel.HParentID.ToString() +
                           "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                           "," + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +
                           ",'" + SqlStr(oModel.HRemark)
                   + "')", ref ClsPub.sExeReturnInfo);

                // With a parent ID of 7, row 7 gets HEndflag=0, so it stops counting as a leaf.
                // This happens inside the same transaction as the insert.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();   return true;
            }
            catch (Exception ex) { oCn.RollBack(); throw ex; }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Rewrites all saved columns of row sItemID, moving it under oModel.HParentID at
                // level oModel.HLevel.
                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" +
                                 SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +
                    ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // The new and old numbers are each followed by a dot, so "03" and "02" are sent as
                // '03.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref   ClsPub.sExeReturnInfo);
                // After the edit, the parent recorded in oModel loses its leaf flag.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();   return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }

        /// <summary>
        /// Checks for a number clash. Another row with HStopflag=0 and number sCode makes it return
        /// true and puts that row's ID into oModel.HItemID. Passing the record's own ID in sItemID
        /// keeps it from counting as a clash with itself.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0" +
                    " and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(),
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }

                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


    }
    /// <summary>
    /// Gy_CusLevel_View的摘要说明,客户等级查询服务，数据层,主要实现【客户等级】查询时一些特殊功能
    ///</summary>
    public class ClsGy_CusLevel_View : DBUtility.ClsGy_Base_View
    {

        /// <summary>
        /// Read-only connection for lookups, separate from the control class's.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Gy_CusLevel_Model 客户等级 的对象.
        /// </summary>
        public Model.ClsGy_CusLevel_Model omodel = new ClsGy_CusLevel_Model();

        #region Init
        /// <summary>
        /// Gy_CusLevel_View的自定义初始化方法
        /// </summary>
        public ClsGy_CusLevel_View()
        {
            MvarReportTitle = "客户等级设置";
            MvarItemKey = "Gy_CusLevel";
            // Listing SQL for active levels, ordered by ID and shown as code and level name.
            SQLName = "Select HItemID,HNumber 客户等级代码,HName 客户等级 from Gy_CusLevel where HStopflag=0 Order by HItemID ";
        }

        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
            // Only suppresses finalization.
            GC.SuppressFinalize(this);
        }
        #endregion
        #region GetInfo
        /// <summary>
        /// GetInfoByID 通过内码获取所有信息.
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false for an unknown ID and leaves omodel untouched; otherwise GetInfo
                // loads the row.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// GetInfoByNumber 通过代码获取所有信息.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Number lookup with quotes doubled. When several rows match, GetInfo takes the
                // first.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// GetInfo 根据传来的dataSet返回所有客户等级对象信息
        /// <para>omodel 中 【客户等级】 所有信息.</para>
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model replaces omodel each time, and only the first row's columns are
                // copied. An empty table makes Rows[0] throw, so callers check the count before
                // calling.
                omodel = new ClsGy_CusLevel_Model();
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
            catch (Exception e) { throw e; }
        }
        #endregion

    }
}
