/*
 * Writes unit-group records to table Gy_UnitGroup, whose rows form a tree through HParentID,
 * HLevel and HEndFlag. Callers fill oModel, and set HOldNumber before an edit, then call AddNew or
 * ModifyByID. Each of these runs its statements in one transaction on the private connection
 * helper. It commits only after every statement succeeds, and on any exception it rolls back and
 * rethrows. After each write, the row named by HParentID gets HEndflag set to 0, which marks that
 * parent as having children. HavParentCode checks whether another active row already uses a given
 * code.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{ 
    #region 计量单位组设置控制层(Gy_UnitGroup)

	/// <summary>
	/// 控制层：表Gy_UnitGroup的插入、修改和获取信息操作。
	/// </summary>
    public class ClsGy_UnitGroup_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region 变量
            /// <summary>
            /// The record's code before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so
            /// the caller must set it before that call.
            /// </summary>
            public string HOldNumber;
            private ClsCN oCn = new ClsCN();
            public Model.ClsGy_UnitGroup_Model oModel = new Model.ClsGy_UnitGroup_Model();
         #endregion
        
        #region 构造
            public ClsGy_UnitGroup_Ctl()
            {
                MvarItemKey = "Gy_UnitGroup";
                MvarReportTitle = "计量单位组设置";
                // Replaces the instance created by the field initializer, so each controller
                // starts with an empty model.
                oModel = new Model.ClsGy_UnitGroup_Model();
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

                    // HItemID is not in the column list, so the database supplies it. Booleans are
                    // written as 1 or 0, numbers go in unquoted, and text goes through SqlStr.
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                    // Runs inside the same transaction, so the child row and its parent's flag
                    // change are committed together. If HParentID matches no row, this update
                    // changes nothing and the insert still commits.
                    oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                    oCn.Commit();

                    return true;
                }
                catch (Exception Err)
                {
                    // Undoes both statements before the exception reaches the caller.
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


                    oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                    // Appends a trailing dot to both the new and the old code, then passes them
                    // with the table name to the stored procedure. This runs after the row update
                    // and before the commit.
                    oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                    // Runs after the edit, so a parent picked during the edit is also marked as
                    // non-leaf.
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
                    // Excluding sItemID stops a record from matching its own code during an edit.
                    // Rows with HStopflag 1 are ignored.
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                    if (Ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        // On a match, oModel.HItemID is overwritten with the matching row's ID.
                        // For example, sCode "01" with sItemID 5, where active row 3 has code
                        // "01", returns true and leaves oModel.HItemID at 3.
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
