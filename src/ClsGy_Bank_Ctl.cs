/*
 * Writes bank records to table Gy_Bank. AddNew inserts the values held in oModel, ModifyByID
 * overwrites an existing row, and HavParentCode checks whether an active row with a given code
 * exists. The caller fills oModel before calling, and for ModifyByID also HOldNumber. Both write
 * methods run their statements inside one BeginTran/Commit pair on the private oCn helper and call
 * RollBack before rethrowing any exception. After each insert or update, the parent row named by
 * HParentID gets HEndflag set to 0.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// ClsGy_Bank_Ctl 的摘要描述
    /// 功能：插入、更新
    /// </summary>
    public class ClsGy_Bank_Ctl:DBUtility.ClsGy_Base_Ctl
	{
        /// <summary>
        /// Each instance holds its own helper, so the transaction begun in a method runs on this
        /// object's oCn only.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		//要查询的类信息
        public string HOldNumber;
        /// <summary>
        /// Input for AddNew and ModifyByID; HavParentCode also writes the found row's HItemID back
        /// into it.
        /// </summary>
        public Model.ClsGy_Bank_Model oModel = new Model.ClsGy_Bank_Model();
		public ClsGy_Bank_Ctl()
		{
            MvarItemKey = "Gy_Bank";
            MvarReportTitle="银行设置";
            oModel = new Model.ClsGy_Bank_Model();
		}
        //插入新的信息
        public override bool AddNew()
        {
            try
            {
                
                oCn.BeginTran();
                // Booleans are written as 1 or 0 and IDs go in unquoted. HItemID is not in the
                // column list, so the table supplies it.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HBankNo,HBankNoName)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "','" + SqlStr(oModel.HBankNo) + "','" + SqlStr(oModel.HBankNoName) + "')", ref ClsPub.sExeReturnInfo);
                // Marks the parent as no longer an end node now that it has a child. With
                // HParentID 0 it touches only a row whose HItemID is 0, if one exists.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Undoes whatever part of the insert and parent update already ran, before the
                // exception goes back to the caller.
                oCn.RollBack();
                throw ex;
            }
        }
        //保存修改的信息
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every listed column is overwritten from oModel, so fields the caller left at
                // their defaults replace the stored values.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HBankNo='" + SqlStr(oModel.HBankNo) + "',HBankNoName='" + SqlStr(oModel.HBankNoName) + "',HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString() + "", ref ClsPub.sExeReturnInfo);
                // Both codes get a trailing dot: new code 0102 and old code 0101 are passed as
                // '0102.' and '0101.'. If HOldNumber was never set it is null, and that argument
                // becomes just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the row update, so a newly chosen parent is also marked as having
                // children.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 判断父编码是否存在
        /// </summary>
        /// <returns>true,false</returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // The row with sItemID is excluded so an item is not matched against its own code;
                // stopped rows are skipped.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString() + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Example: sCode 01 and sItemID 5, with active row 3 coded 01, returns true
                    // and leaves oModel.HItemID at 3, replacing whatever ID it held before.
                    oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string s)
        {
            // Doubles each single quote so the value cannot end its quoted literal early. Null
            // passes through and concatenates as an empty string.
            return s == null ? null : s.Replace("'", "''");
        }
    }	
}
