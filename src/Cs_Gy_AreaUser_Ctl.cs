/*
 * Stores, edits and reads rows of the Gy_AreaUser code tree, whose rows carry a code, a name, an
 * address, a parent id, a level, and leaf and stop flags. ClsGy_AreaUser_Ctl writes whatever the
 * caller has put in oModel. AddNew inserts a row and ModifyByID rewrites one by id, and both clear
 * the parent's leaf flag in the same transaction on the instance's ClsCN. ClsGy_AreaUser_View
 * finds one row by id or by code, copies its columns into a new omodel through GetInfo, and
 * exposes a list of active rows through SQLName.
 */
using System;
using System.Data;
using SQLHelper;
using Microsoft.Win32;
using Pub_Class;
using Pub_Control;

using Model;


namespace DAL
{
    /// <summary>
    /// 小区设置数据操作类
    /// </summary>
    public class ClsGy_AreaUser_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection helper private to this instance; BeginTran, Commit and RollBack in the
        /// methods below all act on it.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Must hold the record's code from before the edit when ModifyByID runs, since this class
        /// never assigns it and passes it straight to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        public ClsGy_AreaUser_Model oModel = new ClsGy_AreaUser_Model();
        public ClsGy_AreaUser_Ctl()
        {

            MvarItemKey = "Gy_AreaUser";
            MvarReportTitle = "小区设置";
            oModel = new ClsGy_AreaUser_Model();
        }
        /// <summary>
        /// Escapes text for a quoted SQL literal by doubling single quotes; null gives an empty
        /// string, so the column receives '' rather than NULL.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <returns>成功返回true</returns>
        public override Boolean AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HAddress is appended after HRemark as a quoted text value; HEndFlag true is
                // written as 1 and false as 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HAddress)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "','" + SqlStr(oModel.HAddress) + "')", ref ClsPub.sExeReturnInfo);
                // A parent that gains a child is set to HEndflag=0; when HParentID is 0, only a
                // row with HItemID 0 would be affected.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The insert and the parent update are rolled back as one unit before the
                // exception is rethrown, so the caller sees the failure instead of false.
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 根据ItemID修改一条数据
        /// </summary>
        /// <param name="sItemID">数据库内码</param>
        /// <returns></returns>
        public override Boolean ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HAddress='" + SqlStr(oModel.HAddress) + "',HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString() + "", ref ClsPub.sExeReturnInfo);
                // Appends a dot to both codes; editing code 0103 that used to be 0102 sends
                // '0103.' and '0102.', and a null HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the row's new HParentID is saved, so it is the new parent that gets
                // HEndflag=0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 根据传入的代码判断父代码是否存在,并返回ItemID
        /// </summary>
        /// <param name="sCode">代码</param>
        /// <param name="sItemID">自编码</param>
        /// <returns></returns>
        public override bool HavParentCode(String sCode, Int64 sItemID)
        {
            try
            {
                DataSet sDs;
                // The HItemID<>sItemID condition stops a record from finding itself; stopped rows
                // are ignored, and only the first match's HItemID is stored in oModel.HItemID.
                sDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (sDs.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(sDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

    /// <summary>
    /// 根据查询条数据操作类
    /// </summary>
    public class ClsGy_AreaUser_View : DBUtility.ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        public Model.ClsGy_AreaUser_Model omodel = new Model.ClsGy_AreaUser_Model();
        public ClsGy_AreaUser_View()
        {
            MvarReportTitle = "小区设置";
            MvarItemKey = "Gy_AreaUser";
            // Lists only rows whose HStopflag is 0, in HItemID order, returning the id plus code
            // and name under display captions.
            SQLName = "Select HItemID,HNumber 小区代码,HName 小区 from Gy_AreaUser where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization; the ClsCN field is left as it is.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 根据内码得到一条的相关信息
        /// </summary>
        /// <param name="sItemID">数据库内码</param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet Ds;
                // sItemID is written into the SQL as a quoted value, e.g. HItemID='7'.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 根据代码得到一条的相关信息
        /// </summary>
        /// <param name="sNumber">代码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(String sNumber)
        {
            try
            {
                DataSet Ds;
                // Matches on code alone, with no HStopflag filter, so a stopped row can be
                // returned; GetInfo takes the first row.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 根据传入的Ds返回结果，返回omodel,可供查询调用
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is built on each call, so a reference to an earlier omodel keeps its
                // previous values.
                omodel = new Model.ClsGy_AreaUser_Model();
                // Only row 0 of table 0 is read; an empty table makes Rows[0] throw, which is why
                // both lookups check the row count first.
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
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
