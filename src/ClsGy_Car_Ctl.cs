/*
 * Saves Gy_Car records from the public oModel. AddNew and ModifyByID each run inside one
 * transaction on oCn and follow the main statement with an update that clears HEndflag on the row
 * named by oModel.HParentID. On any error they roll back and rethrow. The column set carries
 * HFactoryID and has no HDeptID or HProcID. ModifyByID also runs h_p_Gy_UpdateNumber with the new
 * number and HOldNumber, which the caller sets beforehand.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using Pub_Class;
namespace DAL
{ 
	public class ClsGy_Car_Ctl: DBUtility.ClsGy_Base_Ctl
	{
        private ClsCN oCn = new ClsCN();
        public ClsGy_Car_Model oModel = new ClsGy_Car_Model();
        /// <summary>
        /// Must hold the number from before the edit when ModifyByID runs; null is sent as an empty
        /// string plus the trailing dot.
        /// </summary>
        public string HOldNumber;

		#region ==构造函数和析构函数==
        public ClsGy_Car_Ctl()
		{
            MvarItemKey = "Gy_Car";
            MvarReportTitle = "车辆厂家设置";
            oModel = new ClsGy_Car_Model();
		}
        #endregion

        /// <summary>
        /// Doubles single quotes (a'b becomes a''b) and maps null to an empty string, so values can
        /// sit inside quoted SQL literals.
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
                // HFactoryID comes last in both the column list and the value list; flags become 1
                // or 0 and ids go in unquoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HFactoryID)  Values('"
                    + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HName) + "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() +
                    "," + this.oModel.HLevel.ToString() + "," + Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(this.oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(this.oModel.HRemark) + "'," + this.oModel.HFactoryID.ToString() + ")", ref ClsPub.sExeReturnInfo);
               
                // Sets HEndflag=0 on the parent row; if HParentID matches no row, the update has
                // no effect.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ep) { oCn.RollBack(); throw ep; }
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
                    "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() +
                    ",HParentID=" + this.oModel.HParentID.ToString() + ",HFactoryID=" + this.oModel.HFactoryID.ToString() + ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(this.oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(this.oModel.HRemark)+
                    "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Both numbers get a trailing dot, e.g. new A1 and old A0 are sent as 'A1.' and
                // 'A0.'; the call runs after the row update within the same transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ep) { oCn.RollBack(); throw ep; }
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
                // Searches for a non-stopped row numbered sCode other than sItemID; a match
                // returns true and leaves that row's HItemID in oModel.HItemID.
                DataSet DsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode)
                    + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DsTemp.Tables[0].Rows.Count == 0) return false;
                this.oModel.HItemID = Convert.ToInt64(DsTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ep) { throw ep; }
        }

        #endregion 
    }
}
