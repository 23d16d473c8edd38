/*
 * Saves and loads cost-item records in the Gy_CostItem table by building SQL text from a model
 * object. A caller fills oModel, and also HOldNumber before an edit, then calls AddNew or
 * ModifyByID. Each of these runs its statements in one transaction on the instance's own
 * connection, and rolls back and rethrows on any error. HavParentCode looks for another active row
 * that already uses a given number. The view class fetches one row by ID or by number, copies it
 * into a new omodel through GetInfo, and offers a listing query in SQLName.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Gy_CostItem_CTL 的摘要说明【成本项目设置】访问数据库,对表进行操作.继承且实现ClsGy_Base_Ctl
    /// </summary>
    public class ClsGy_CostItem_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// The number the record had before the edit. ModifyByID passes it to h_p_Gy_UpdateNumber,
        /// so it must be set before that call.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Connection helper owned by this instance. BeginTran, the statements, and Commit or
        /// RollBack all run on it inside one method.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Gy_CostItem_Model 成本项目 的对象.
        /// </summary>
        public Model.ClsGy_CostItem_Model oModel = new ClsGy_CostItem_Model();
        #region Init


        /// <summary>
        /// MvarItemKey is used as the table name in every statement below, so it must match the
        /// database table.
        /// </summary>
        public ClsGy_CostItem_Ctl()
        {
            MvarItemKey = "Gy_CostItem";
            MvarReportTitle = "成本项目设置";
            oModel = new ClsGy_CostItem_Model();
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, and turns
        /// null into an empty string. For example, O'Neil becomes O''Neil.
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
                // Flags are written as 1 or 0, numbers go in unquoted, and text goes through
                // SqlStr. For example, HEndFlag true and HStopflag false put ",1,0" into the
                // values list.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HAccountID,HCostType,HCostObj) "
                         + " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) +
                          "','" + SqlStr(oModel.HShortNumber) +
                           "'," + oModel.HParentID.ToString() +
                           "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                           "," + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +
                           ",'" + SqlStr(oModel.HRemark) +"'," + oModel.HAccountID.ToString() +"," +
                             "'" + SqlStr(oModel.HCostType) +"'," +
                             "'" + SqlStr(oModel.HCostObj) +"'" + ")", ref ClsPub.sExeReturnInfo);
                // A parent that gains a child is no longer a leaf, so its HEndflag is cleared.
                // With HParentID 5 this runs "Update Gy_CostItem set HEndflag=0 where HItemID=5".
                // It is in the same transaction, so the insert and the flag change commit
                // together.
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
                // Overwrites every editable column of row sItemID from oModel, HParentID and
                // HLevel included, so moving a record under a new parent is also saved here.
                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" +
                                 SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +
                    ",HAccountID=" + oModel.HAccountID.ToString()  +
                    ",HCostType='" + SqlStr(oModel.HCostType) +
                    "',HCostObj='" + SqlStr(oModel.HCostObj) +
                    "',HRemark= '" + SqlStr(oModel.HRemark) +
                    "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Each number gets a trailing dot before it is passed. A new number "0102" and an
                // old one "0101" become '0102.' and '0101.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'"
                     , ref   ClsPub.sExeReturnInfo);

                // Clears the leaf flag of the parent, which may be a new one, just as AddNew does.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();   return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }
        /// <summary>
        /// Returns true when another active row (HStopflag=0) already uses sCode. The
        /// HItemID&lt;&gt; test keeps the record being edited from matching itself. On a match, the
        /// found ID overwrites oModel.HItemID. Stopped rows are ignored.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0" +
                    " and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }


    }
    /// <summary>
    /// Gy_CostItem_View的摘要说明,成本项目查询服务，数据层,主要实现【成本项目】查询时一些特殊功能
    ///</summary>
    public class ClsGy_CostItem_View : DBUtility.ClsGy_Base_View
    {

        /// <summary>
        /// This connection is separate from the control class's, and the reads here take no
        /// transaction.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Gy_CostItem_Model 成本项目 的对象.
        /// </summary>
        public Model.ClsGy_CostItem_Model omodel = new ClsGy_CostItem_Model();

        #region Init
        /// <summary>
        /// Gy_CostItem_View的自定义初始化方法
        /// </summary>
        public ClsGy_CostItem_View()
        {
            MvarReportTitle = "成本项目设置";
            MvarItemKey = "Gy_CostItem";
            // Listing query kept in SQLName. It returns only active rows, ordered by ID, and gives
            // display names to the number and name columns.
            SQLName = "Select HItemID,HNumber 成本项目代码,HName 成本项目 from Gy_CostItem where HStopflag=0 Order by HItemID ";
        }

        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
            // Only suppresses finalization. Nothing is released here.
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
                // If no row matches, the method returns false and omodel keeps its earlier
                // contents.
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
                // Quotes are doubled inline, the same way SqlStr does it. If several rows share
                // the number, only the first row returned is loaded.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// GetInfo 根据传来的dataSet返回所有成本项目对象信息
        /// <para>omodel 中 【成本项目】 所有信息.</para>
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // omodel is replaced rather than reused, so a reference to the earlier model still
                // holds the old values. Only row 0 is read, and an empty table makes Rows[0]
                // throw, which is why both callers check the row count first.
                omodel = new ClsGy_CostItem_Model();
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
                // HMakeTime is loaded here although neither write method sets it. The next three
                // fields match the extra columns that AddNew and ModifyByID write for this table.
                omodel.HMakeTime = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
                omodel.HAccountID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAccountID"]);
                omodel.HCostType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCostType"]);
                omodel.HCostObj = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCostObj"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }
        #endregion

    }
}
