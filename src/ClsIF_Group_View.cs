/*
 * Reads work-group rows from the h_v_IF_Group view into a single group model. The constructor sets
 * the inherited title and the query fragments for reference, maintenance and drop-down use.
 * GetInfoByID and GetInfoByNumber each run one lookup. When a row is found, they pass the DataSet
 * to GetInfo, which replaces omodel with values from the first row.
 */
using System;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;

namespace DAL
{
    public class ClsIF_Group_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on every successful GetInfo, so it reflects only the latest
        /// lookup.
        /// </summary>
        public Model.ClsGy_Group_Model omodel = new Model.ClsGy_Group_Model();
        private ClsCN oCn = new ClsCN(); 

        public ClsIF_Group_View()  //构造函数
        {
            //报表标题
            MvarReportTitle = "班组设置";
            //单据用
            MvarItemKey = "h_v_IF_Group";
            //引用时用，返回记录集，需要时扩展内容(后面不能有分组和排序)
            SQLName = "Select HItemID,HNumber 班组代码,HName 班组 from h_v_IF_Group where HStopflag=0 ";
            SQLOrder = " Order by HItemID ";
            //维护时用
            SQLList = "Select * from " + MvarItemKey + " ";
            //下拉网格中用
            SQLNameForDown = " Select top 30 HItemID,HNumber 班组代码,HName 班组 from h_v_IF_Group ";
            SQLOrderForDown = "  Order by HNumber ";
            // The drop-down select caps results at 30 rows, and this filter keeps stopped groups
            // out of them.
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        //析购
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 用ID查看明细
        /// </summary>
        /// <param name="sItemID">ID</param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The ID is quoted as text; an ID with no match returns false and leaves omodel
                // unchanged.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 用номер查看明细
        /// </summary>
        /// <param name="sNumber">номер</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Null becomes an empty string and single quotes are doubled before the number
                // goes into the literal, for example X'1 becomes 'X''1'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Only the first row is read. HItemID, HNumber, HName and HBarCode are converted directly,
        /// so a null HItemID throws to the caller, while the other fields go through ClsPub
        /// helpers.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel  = new Model.ClsGy_Group_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel. HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
