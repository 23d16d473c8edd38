/*
 * Writes warehouse records to table Gy_Warehouse, whose rows form a tree through HParentID and
 * HEndFlag. Each warehouse also stores HEmpID, an address and a phone number. Callers fill oModel,
 * and set HOldNumber before editing, then call AddNew or ModifyByID. Each method runs every
 * statement inside one transaction on the private connection helper, commits on success, and rolls
 * back then rethrows on any exception. After the write, the parent row has HEndflag cleared to
 * mark it as having children. HavParentCode tells whether another active warehouse already uses a
 * code, and copies that warehouse's ID into oModel.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{ 
    #region 仓库设置控制层(Gy_Warehouse)

	/// <summary>
	/// 控制层：表Gy_Warehouse的插入、修改和获取信息操作。
	/// </summary>
    public class ClsGy_Warehouse_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region 变量
            /// <summary>
            /// The warehouse code before the edit. It is sent to h_p_Gy_UpdateNumber, so it must be
            /// set before ModifyByID runs.
            /// </summary>
            public string HOldNumber;
            private ClsCN oCn = new ClsCN();
            public Model.ClsGy_Warehouse_Model oModel = new Model.ClsGy_Warehouse_Model();
         #endregion
        
        #region 构造
            public ClsGy_Warehouse_Ctl()
            {
                MvarItemKey = "Gy_Warehouse";
                MvarReportTitle = "仓库设置";
                // Gives the controller an empty model; callers fill it before writing.
                oModel = new Model.ClsGy_Warehouse_Model();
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

                    // HItemID is omitted so the database supplies it. HEmpID goes in as an
                    // unquoted number, while the address and phone are quoted through SqlStr.
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEmpID,HAddress,HPhone)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," + oModel.HEmpID.ToString() + ",'" + SqlStr(oModel.HAddress) + "','" + SqlStr(oModel.HPhone) + "')", ref ClsPub.sExeReturnInfo);
                    // Part of the same transaction, so the new warehouse and its parent's flag
                    // change commit together. If no row has this parent ID, nothing changes.
                    oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                    oCn.Commit();

                    return true;
                }
                catch (Exception Err)
                {
                    // Any failure in either statement undoes both before the exception is
                    // rethrown.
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


                    // Overwrites every editable column of the row with ID sItemID from oModel,
                    // including HEmpID, HAddress and HPhone.
                    oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HEmpID=" + oModel.HEmpID.ToString() + ",HAddress='" + SqlStr(oModel.HAddress) + "',HPhone='" + SqlStr(oModel.HPhone) + "',HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                    // Sends the table name with the new and old codes, each followed by a dot, to
                    // the stored procedure inside the open transaction.
                    oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                    // Runs after the edit, so whichever parent the warehouse now has is marked as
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
                    // Skips the warehouse's own row (sItemID) and stopped rows, so only a
                    // different active warehouse counts as a match.
                    DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                    if (Ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        // On a match, oModel.HItemID is replaced by the found warehouse's ID. For
                        // example, code "W01" held by active row 4 while checking row 9 returns
                        // true and sets oModel.HItemID to 4.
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
