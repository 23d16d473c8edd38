/*
 * Writes measurement-unit records to table Gy_Unit, a tree held together by HParentID and
 * HEndFlag, and also stores each unit's HRate and HStandard. A caller fills oModel, and sets
 * HOldNumber before an edit, then calls AddNew or ModifyByID. Each call wraps its statements in
 * one transaction that commits at the end or rolls back and rethrows on failure. Both methods then
 * clear HEndflag on the parent row to mark it as having children. HavParentCode looks for another
 * active unit with the same code and, on a hit, copies that unit's ID into oModel.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{ 
    #region 计量单位设置控制层(Gy_Unit)

	/// <summary>
	/// 控制层：表Gy_Unit的插入、修改和获取信息操作。
	/// </summary>
    public class ClsGy_Unit_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region 变量
            /// <summary>
            /// Must hold the unit's code from before the edit; ModifyByID sends it to the
            /// number-update procedure along with the new code.
            /// </summary>
            public string HOldNumber;
            private ClsCN oCn = new ClsCN();
            public Model.ClsGy_Unit_Model oModel = new Model.ClsGy_Unit_Model();
         #endregion
        
        #region 构造
            public ClsGy_Unit_Ctl()
            {
                MvarItemKey = "Gy_Unit";
                MvarReportTitle = "计量单位设置";
                // Resets the model so a new controller never carries values from the field
                // initializer into a write.
                oModel = new Model.ClsGy_Unit_Model();
            }
        #endregion
        
        #region 方法

            /// <summary>
            /// 转义SQL字符串中的单引号
            /// </summary>
            private static string SqlStr(string sValue)
            {
                return sValue == null ? null : sValue.Replace("'", "''");
            }

            /// <summary>
            /// 插入信息
            /// </summary>
            public override bool AddNew()
            {
                try
                {
                    oCn.BeginTran();

                    // HRate is written with its default ToString and HStandard through
                    // ClsPub.BoolToString, both unquoted. HEndFlag and HStopflag use the inline 1
                    // or 0 conversion instead. The database assigns HItemID.
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HRate,HStandard)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," + oModel.HRate.ToString() + "," + ClsPub.BoolToString(oModel.HStandard) + ")", ref ClsPub.sExeReturnInfo);
                    // Marks the chosen parent as non-leaf in the same transaction as the insert. A
                    // parent ID that matches no row makes this a no-op.
                    oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                    oCn.Commit();

                    return true;
                }
                catch (Exception Err)
                {
                    // Reverses the insert and the parent update together, so neither one stays on
                    // its own.
                    oCn.RollBack();
                    throw Err;
                }
            }
        
            /// <summary>
            /// 依据ID，修改对象信息
            /// </summary>
            public override bool ModifyByID(long sItemID)
            {
                try
                {
                    oCn.BeginTran();

                    oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRate=" + oModel.HRate.ToString() + ",HStandard=" + ClsPub.BoolToString( oModel.HStandard) + ",HRemark= '" + SqlStr(oModel.HRemark)  + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                    // Both codes get a trailing dot before the call. This step needs HOldNumber to
                    // be set, or the old code passed is just a dot.
                    oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                    // Repeated after the edit so that a unit moved under a new parent still marks
                    // that parent as non-leaf.
                    oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                    
                    oCn.Commit();

                    return true;
                }
                catch (Exception Err)
                {
                    oCn.RollBack();
                    throw Err;
                }
            }
                    
            /// <summary>
            /// 依据编码，是否是父节点
            /// </summary>
            public override bool HavParentCode(string sCode, long sItemID)
            {
                try
                {
                    // A unit never matches itself because sItemID is excluded, and stopped units
                    // are skipped.
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                    if (Ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        // The matching unit's ID replaces oModel.HItemID. For example, code "KG"
                        // already used by active row 12 while editing row 7 returns true and sets
                        // oModel.HItemID to 12.
                        oModel.HItemID =Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                        return true;
                    }

                }
                catch (Exception Err)
                {
                    throw Err;
                }
            }

        #endregion
    }
    #endregion
}
