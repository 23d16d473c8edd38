/*
 * Writes currency records to Gy_Currency, a tree of rows linked by HParentID and HLevel that also
 * carry HScale and HExchangeRate. Callers fill oModel, and HOldNumber before an edit, then call
 * AddNew or ModifyByID. Each runs inside one oCn transaction, rolls back on any exception and
 * rethrows. Both set HEndflag=0 on the parent row. HavParentCode finds an active row with a given
 * number, other than one excluded ID, and puts its ID into oModel.HItemID.
 */
using System;
using System.Windows.Forms;
namespace DAL
{
    public class ClsGy_Currency_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();//连接SQLHelper类的的oCn（自定义名称）为对象变量，相当于将SQLHelper类继承下来赋给一个对象
        public Model.ClsGy_Currency_Model oModel = new Model.ClsGy_Currency_Model();
        /// <summary>
        /// Must hold the number from before the edit; ModifyByID sends it as the old value to the
        /// number-update procedure.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Currency_Ctl()//构造函数
        {//初始化
            MvarItemKey = "Gy_Currency";//表名
            MvarReportTitle = "货币设置";//报表标题
            // Re-creates oModel so each controller starts from a blank currency model.
            oModel = new Model.ClsGy_Currency_Model();//切记要初始化对象
        }
        //转义SQL字符串中的单引号
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public override Boolean AddNew()
        {//增加记录到数据库表
            try
            {
                oCn.BeginTran();//打开事务,开启事务，处理紧密连接着的多个SQL语句
                // Besides the common columns, HScale and HExchangeRate are appended unquoted as
                // their ToString text; flags become 1 or 0 and HItemID is not supplied.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HScale,HExchangeRate)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," + oModel.HScale.ToString() + "," + oModel.HExchangeRate.ToString() + ")", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Marks the parent row as having children; with HParentID 0 this only matches a
                // row whose ID is 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();//提交事务

                return true;
            }
            catch (Exception er) { oCn.RollBack(); throw er; }
        }
        public override Boolean ModifyByID(Int64 sItemID)
        {//根据ItemID修改表中数据
            try
            {
                oCn.BeginTran();
                // Rewrites every editable column of row sItemID, including HScale and
                // HExchangeRate, so unset model fields overwrite the stored values with defaults.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HScale=" + oModel.HScale.ToString() + ",HExchangeRate=" + oModel.HExchangeRate.ToString() + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref Pub_Class.ClsPub.sExeReturnInfo);
                //以下是实现级次树的构造做的处理
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Follows the procedure call above, which receives the new and old numbers with a
                // trailing dot; the new parent then loses its leaf flag.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref Pub_Class.ClsPub.sExeReturnInfo);
                // Commits the edit, the number update and the parent flag together; an exception
                // before this point rolls them all back.
                oCn.Commit();
                return true;
            }
            catch (Exception er) { oCn.RollBack(); throw er; }
        }
        public override Boolean HavParentCode(string sCode, Int64 sItemID)
        {//判断父编码是否存在
            try
            {
                // Ignores stopped rows and the row with ID sItemID, so a record cannot be found as
                // its own parent.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Leaves the matched parent's ID in oModel.HItemID, replacing whatever was there.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception er) { throw er; }
        }
    }
}
