/*
 * Saves and loads customer-importance records in the Gy_CusImport table. The control class turns
 * the fields of oModel into INSERT and UPDATE text. It runs each save as one transaction on its
 * own connection and rolls back and rethrows if any statement fails. Callers set oModel, and
 * HOldNumber for edits, before saving, and can call HavParentCode first to find a clash with
 * another active record's number. The view class loads one row into a new omodel by ID or number
 * and keeps an active-rows listing query in SQLName.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Gy_CusImport_CTL 的摘要说明【客户重要性设置】访问数据库,对表进行操作.继承且实现ClsGy_Base_Ctl
    /// </summary>
    public class ClsGy_CusImport_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// The pre-edit number. ModifyByID sends it with the new number to h_p_Gy_UpdateNumber, so
        /// set it before calling.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Every statement of a save runs on this one connection, so the transaction covers all of
        /// them.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Gy_CusImport_Model 客户重要性 的对象.
        /// </summary>
        public Model.ClsGy_CusImport_Model oModel = new ClsGy_CusImport_Model();
        #region Init


        /// <summary>
        /// The key set here is also the table name that every statement below builds on.
        /// </summary>
        public ClsGy_CusImport_Ctl()
        {
            MvarItemKey = "Gy_CusImport";
            MvarReportTitle = "客户重要性设置";
            oModel = new ClsGy_CusImport_Model();
        }
        #endregion

        /// <summary>
        /// Null becomes an empty string, and each quote is doubled so the text cannot end the SQL
        /// literal early.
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
                // Writes the nine columns of this table. Booleans become 1 or 0, and the parent ID
                // and level go in as bare numbers.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                         + " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) +
                          "','" + SqlStr(oModel.HShortNumber) +
                           "'," + oModel.HParentID.ToString() +
                           "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                           "," + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +
                           ",'" + SqlStr(oModel.HRemark)
                   + "')", ref ClsPub.sExeReturnInfo);
                // Marks the parent as having children by clearing its HEndflag. Because this runs
                // before Commit, a failure here also undoes the insert.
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
                // Updates row sItemID from oModel. The parent and level columns are rewritten too,
                // so a move to another parent is stored by this same statement.
                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" +
                                 SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString((oModel.HEndFlag == true) ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString((oModel.HStopflag == true) ? 1 : 0) +

                    ",HRemark= '" + SqlStr(oModel.HRemark) +
                    "' Where HItemID=" + sItemID.ToString()
                    , ref ClsPub.sExeReturnInfo);

                // Passes the table key and both numbers, each with a dot appended. A new number
                // "A1" and an old one "A0" arrive as 'A1.' and 'A0.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'"
                     , ref   ClsPub.sExeReturnInfo);

                // Clears the leaf flag on the parent now named in oModel.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();   return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }
        /// <summary>
        /// Returns true if a row other than sItemID, with HStopflag=0, has number sCode, and copies
        /// that row's HItemID into oModel.HItemID. Returns false when there is no such row,
        /// including when the only match is stopped.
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
    /// Gy_CusImport_View的摘要说明,客户重要性查询服务，数据层,主要实现【客户重要性】查询时一些特殊功能
    ///</summary>
    public class ClsGy_CusImport_View : DBUtility.ClsGy_Base_View
    {

        /// <summary>
        /// Own connection for reads, so it does not share state with the control class.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Gy_CusImport_Model 客户重要性 的对象.
        /// </summary>
        public Model.ClsGy_CusImport_Model omodel = new ClsGy_CusImport_Model();

        #region Init
        /// <summary>
        /// Gy_CusImport_View的自定义初始化方法
        /// </summary>
        public ClsGy_CusImport_View()
        {
            MvarReportTitle = "客户重要性设置";
            MvarItemKey = "Gy_CusImport";
            // Only active rows appear in this listing, ordered by ID.
            SQLName = "Select HItemID,HNumber 客户重要性代码,HName 客户重要性 from Gy_CusImport where HStopflag=0 Order by HItemID ";
        }

        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
            // Tells the runtime to skip finalization, and releases nothing else.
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
                // Looks up by internal ID. Returns false on no match, otherwise fills omodel
                // through GetInfo.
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
                // Looks up by number after doubling quotes, and a null number searches for an
                // empty one. Only the first row found is used.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// GetInfo 根据传来的dataSet返回所有客户重要性对象信息
        /// <para>omodel 中 【客户重要性】 所有信息.</para>
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Builds a new model from the first row only, so the caller must make sure the
                // table has a row. The ten fields read here are the nine saved columns plus
                // HItemID.
                omodel = new ClsGy_CusImport_Model();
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
