/*
 * Saves check-item rows of the Gy_DotCheck table from the public oModel, which the caller fills
 * beforehand. Each write runs inside an oCn transaction: it commits after every statement
 * succeeds, or it rolls back and rethrows. Each write then clears HEndflag on the row named by
 * HParentID. HavParentCode reports whether another active row uses a given number and, if so, puts
 * that row's ID in oModel.HItemID.
 */
using System;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_DotCheck_Ctl :DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_DotCheck_Model oModel = new Model.ClsGy_DotCheck_Model();
        /// <summary>
        /// Holds the number as it was before editing. It must be set before ModifyByID, which hands
        /// it to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        public ClsGy_DotCheck_Ctl()
        {
            MvarItemKey = "Gy_DotCheck";
            MvarReportTitle = "点检项目设置";
            oModel = new Model.ClsGy_DotCheck_Model();
        }
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so a'b is sent as a''b. A null value is returned as null
            // and then becomes an empty string when concatenated.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 增加新的数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HItemID is not written, so the table provides it. Boolean flags become 0 or 1
                // through Convert.ToInt32.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                    + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'"
                    + "," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToInt32(oModel.HEndFlag) + "," + Convert.ToInt32(oModel.HStopflag)
                    + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Clears the parent's end flag within the same transaction. It affects no row when
                // no row has that ID.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e1)
            {
                oCn.RollBack();
                throw e1;
            }
        }
        /// <summary>
        /// 根据ID修改信息
        /// </summary>
        /// <param name="sItemID">ID值</param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Updates the row selected by the sItemID argument, regardless of oModel.HItemID.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToInt32(oModel.HEndFlag) + ",HStopflag=" + Convert.ToInt32(oModel.HStopflag) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Called after the row update and before commit. It passes the table name and both
                // numbers with a trailing dot, so a null HOldNumber arrives as ".".
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e1)
            {
                oCn.RollBack();
                throw e1;

            }
        }
        /// <summary>
        /// 判断是否存在同一个父编号,如存在更改内存中的值
        /// </summary>
        /// <param name="sCode">编号</param>
        /// <param name="sItemID">内码</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // Side effect: oModel.HItemID now holds the first matching row's ID instead of
                // whatever the caller had stored there.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
    }
}
