/*
 * Writes rows of the Gy_SellTool table from the public oModel field, which the caller fills before
 * each call: AddNew inserts, ModifyByID updates the row with a given ID, and HavParentCode reports
 * whether another active row already uses a number. Both writes send their statements in one
 * transaction on this instance's ClsCN and then set HEndflag to 0 on the row whose ID is
 * oModel.HParentID. A failure rolls back and reaches the caller as an exception.
 */
using Model;
using Pub_Class;
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using System.Data.SqlClient;
using SQLHelper;

namespace DAL
{
	public class ClsGy_SellTool_Ctl:ClsGy_Base_Ctl
	{
        #region 自定义字段
        ClsCN oCn = new ClsCN();
        public ClsGy_SellTool_Model oModel = new ClsGy_SellTool_Model();
        /// <summary>
        /// Must hold the number the record had before editing when ModifyByID runs, because it is
        /// sent to h_p_Gy_UpdateNumber as the old number; if null, the procedure receives only '.'.
        /// </summary>
        public string HOldNumber;
        #endregion

        #region 自定义函数


        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_SellTool_Ctl()
        {
            MvarItemKey = "Gy_SellTool";
            MvarReportTitle = "营销工具设置";
            oModel = new ClsGy_SellTool_Model();
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Each single quote is doubled to keep the value inside its literal, e.g. it's becomes
            // it''s; null passes through and concatenates as empty, so the column receives ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            // The insert and the parent update share the transaction, so a throw from either is
            // undone by RollBack; true is returned only after Commit. Numbers are written
            // unquoted, and the flags are written as 1 or 0.
            try
            {
                //开始事务
                oCn.BeginTran();
                //执行语句
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                    + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString()
                    + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0)
                    + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                //更新父级为非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                //提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 修改数据通过ID
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            // All three statements share one transaction. The procedure is given the new number
            // and then HOldNumber, each with a trailing dot: new 0203 and old 0201 are sent as
            // '0203.' and '0201.'. Afterwards, the parent named by the current oModel.HParentID
            // has HEndflag cleared.
            try
            {
                //开始事务
                oCn.BeginTran();
                //执行语句
                oCn.RunProc(@"Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                //处理编号调用存储过程，如果更新父级下的是末级，则变为非末级
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                //更新父级为非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                //提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// 当前编号代码是否存在
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Only rows with HStopflag 0 count, and the row with ID sItemID is skipped, so a
                // record never conflicts with its own number. With 05 held by ID 3, checking 05
                // for ID 3 gives false and for ID 8 gives true. A match copies the first row's ID
                // into oModel.HItemID.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
