/*
 * Reads process-step rows from the h_v_IF_Process view into a single process model. The
 * constructor fills the inherited title and query fragments, with the maintenance list limited to
 * 100 rows. GetInfoByID and GetInfoByNumber query by ID or by number. On a hit they call GetInfo,
 * which replaces omodel with the first row's values.
 */
using System;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;
namespace DAL
{
    public class ClsIF_Process_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on each successful GetInfo, so earlier references keep the
        /// old values.
        /// </summary>
        public Model.ClsGy_Process_Model omodel = new Model.ClsGy_Process_Model();
        private ClsCN oCn = new ClsCN(); 

        public ClsIF_Process_View()  //构造函数
        {
            //报表标题
            MvarReportTitle = "工序设置";
            //单据用
            MvarItemKey = "h_v_IF_Process";
            //引用时用，返回记录集，需要时扩展内容(后面不能有分组和排序)
            SQLName = "Select HItemID,HNumber 工序代码,HName 工序 from h_v_IF_Process where HStopflag=0   ";
            SQLOrder = " Order by HItemID  ";
            //维护时用
            SQLList = "Select top 100 * from " + MvarItemKey + " ";
            //下拉网格中用
            SQLNameForDown = " Select top 30 HItemID,HNumber 工序代码,HName 工序 from h_v_IF_Process ";
            SQLOrderForDown = "  Order by HNumber ";
            // The drop-down shows at most 30 rows and excludes stopped processes.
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
                // The ID is quoted as text; zero rows returns false, and omodel stays as it was.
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
                // A null number is treated as empty and quotes are doubled, so P'2 is sent as
                // 'P''2'.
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
        /// Only the first row is read. A null HItemID makes Convert.ToInt64 throw to the caller,
        /// while HNumber, HName and HBarCode become empty strings for DBNull.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new Model.ClsGy_Process_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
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
