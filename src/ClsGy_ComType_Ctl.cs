/*
 * Maintains Gy_ComType rows from the fields of oModel. AddNew inserts, ModifyByID updates by ID,
 * and HavParentCode looks for another active row with the same number. Callers set oModel, and for
 * updates HOldNumber, before the call. Writes share one transaction on oCn per call, commit at the
 * end, and on exception roll back and rethrow.
 */
using System;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 数据操作
    /// </summary>
    public class ClsGy_ComType_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Number before the edit, read only by ModifyByID; it must be assigned before that call,
        /// and null is sent as an empty string.
        /// </summary>
        public string HOldNumber;
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
       
        //定义类属性
        public Model.ClsGy_ComType_Model oModel = new Model.ClsGy_ComType_Model();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_ComType_Ctl()
        {
            // Used as the table name throughout this class's SQL.
            MvarItemKey = "Gy_ComType";
            MvarReportTitle = "公司类型设置";
            oModel = new Model.ClsGy_ComType_Model();
        }

        /// <summary>
        /// Returns true after commit; any failure rolls back both statements and is rethrown, so
        /// false is never returned.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  " +
                               "(HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  " +
                               "Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag==true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag==true ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // The row whose HItemID equals HParentID gets HEndflag=0. For example, a new row
                // under parent 3 clears row 3's flag.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "" , ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                oCn.RollBack();
                throw er;
            }

        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Replaces every editable column of row sItemID with oModel's values, flags as 1
                // or 0.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "'," +
                                                         "HName='" + ClsSqlText.Quote(oModel.HName) + "'," +
                                                         "HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "'," +
                                                         "HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "'," +
                                                         "HLevel=" + oModel.HLevel.ToString() + "," +
                                                         "HParentID=" + oModel.HParentID.ToString() + "," +
                                                         "HEndflag=" + Convert.ToString(oModel.HEndFlag==true ? 1 : 0) + "," +
                                                         "HStopflag=" + Convert.ToString(oModel.HStopflag==true ? 1 : 0) + "," +
                                                         "HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' " +
                                                         "Where HItemID=" + sItemID.ToString() , ref ClsPub.sExeReturnInfo);
                // Gives the stored procedure the table name and both numbers with '.' appended, so
                // new '10' and old '11' arrive as '10.' and '11.'. It runs in the same transaction
                // as the update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Uses the HParentID just written, so after a move the new parent's flag is
                // cleared.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                oCn.RollBack();
                throw er;
            }

        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                // Only active rows with number sCode count, and the record sItemID itself is
                // excluded.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString() + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                // When a match exists, its ID is stored into oModel.HItemID, overwriting what was
                // there.
                oModel.HItemID = System.Convert.ToInt64 (ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        
    }
}
