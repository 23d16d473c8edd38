/*
 * Saves Gy_BadReason records from the public oModel. AddNew inserts a row and ModifyByID rewrites
 * one. Each runs as one transaction on oCn and ends with an update that sets HEndflag=0 on the row
 * named by oModel.HParentID. ModifyByID also runs h_p_Gy_UpdateNumber with the new number and
 * HOldNumber, so the caller fills both beforehand. HavParentCode searches for another active row
 * with a given number and leaves the found id in oModel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using Pub_Class;
namespace DAL
{ 
	public class ClsGy_BadReason_Ctl: DBUtility.ClsGy_Base_Ctl
	{
        /// <summary>
        /// Every statement in this class goes through this one instance, so BeginTran, RunProc and
        /// Commit or RollBack within a method act on the same object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_BadReason_Model oModel = new ClsGy_BadReason_Model();
        /// <summary>
        /// Must hold the number from before the edit when ModifyByID runs; if it is null, SqlText
        /// turns it into an empty string, so only the trailing dot is sent.
        /// </summary>
        public string HOldNumber;

		#region ==构造函数和析构函数==
        public ClsGy_BadReason_Ctl()
		{
            // Used as the table name in every statement of this class and as the first argument to
            // h_p_Gy_UpdateNumber.
            MvarItemKey = "Gy_BadReason";
            MvarReportTitle = "不良原因设置";
            oModel = new ClsGy_BadReason_Model();
		}
        #endregion

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 添加一个新记录
        /// <summary>
        /// 执行基础资料档案类型(组)中添加新记录的动作
        /// </summary>
        /// <returns>如果操作成功返回True,不成功返回False</returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Flags are written as 1 or 0 and ids unquoted; the column list and the value list
                // must stay in the same order.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HDeptID,HProcID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"
                    + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HName) + "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() + "," + this.oModel.HDeptID.ToString() +
                    "," + this.oModel.HProcID.ToString() + "," + this.oModel.HLevel.ToString() + "," + Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(this.oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(this.oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
               
                // Clears HEndflag on the parent row now that a row points to it; when no row has
                // HItemID equal to HParentID, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ep)  {  
                // Either statement failing undoes both and rethrows, so the method returns true or
                // throws, never false.
                oCn.RollBack(); 
                throw ep; 
            }
        }
        #endregion

        #region 修改一个记录
        /// <summary>
        /// 执行更新本类记录的方法
        /// </summary>
        /// <param name="sItemID">被更新本类记录主键</param>	
        /// <returns>如果操作成功返回True,不成功返回False</returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) +
                    "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HParentID=" + this.oModel.HParentID.ToString() + ",HLevel=" + this.oModel.HLevel.ToString() +
                    ",HDeptID=" + this.oModel.HDeptID.ToString() + ",HProcID=" + this.oModel.HProcID.ToString() + ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(this.oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(this.oModel.HRemark) +
                    "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Runs after the row update, inside the same transaction; both numbers get a
                // trailing dot, e.g. new 01 and old 02 are sent as '01.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ep) {
                oCn.RollBack();
                throw ep; }
        }
        #endregion

        #region 判断某代码是否存在上级代码
        /// <summary>
        /// 返回True：有某分类的上级分类  False：表示此分类无上级编码
        /// 如果HStopFlag代表此分类停用将直接返回False(即无上级)
        /// 该方法主要用于判断某代码是否已经存在上级代码
        /// </summary>
        /// <param name="sCode">要判断的代码</param>
        /// <param name="sItemID">该档案的主键值</param>
        /// <returns>若成功返回True,若不成功返回False。</returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Matches a non-stopped row whose HNumber equals sCode, excluding the row with
                // HItemID sItemID so a record being edited doesn't match itself.
                DataSet DsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode)
                    + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DsTemp.Tables[0].Rows.Count == 0) return false;
                // On a match, the caller can read the id of the first row found from
                // oModel.HItemID.
                this.oModel.HItemID = Convert.ToInt64(DsTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ep) { throw ep; }
        }

        #endregion 
    }
}
