/*
 * Reads production-resource rows from the h_v_IF_Source view into one resource model. Besides the
 * usual reference, maintenance and drop-down queries, the constructor sets SQLNameByRelation, a
 * second reference query on h_v_Sc_GetSource2. GetInfoByID and GetInfoByNumber query by ID or by
 * number. On a hit they call GetInfo to fill omodel from the first row.
 */
using System;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;
namespace DAL
{
    public class ClsIF_Source_View :ClsGy_Base_View
    {
        /// <summary>
        /// Unlike the other views, GetInfo writes into this same instance instead of creating a new
        /// one, so any caller holding it sees each update.
        /// </summary>
        public Model.ClsGy_Source_Model omodel = new Model.ClsGy_Source_Model();
        private ClsCN oCn = new ClsCN(); 

        public ClsIF_Source_View()  //构造函数
        {
            //报表标题
            MvarReportTitle = "生产资源设置";
            //单据用
            MvarItemKey = "h_v_IF_Source";
            //引用时用，返回记录集，需要时扩展内容(后面不能有分组和排序)
            SQLName = "Select HItemID,HNumber 生产资源代码,HName 生产资源 from h_v_IF_Source where HStopflag=0 Order by HItemID ";
            // This query has no HStopflag filter and no order clause of its own.
            SQLNameByRelation = "Select HItemID,HNumber 生产资源代码,HName 生产资源 from h_v_Sc_GetSource2 ";
            //维护时用
            SQLList = "Select top 100 * from " + MvarItemKey + " ";
            //下拉网格中用
            SQLNameForDown = " Select top 30 HItemID,HNumber 生产资源代码,HName 生产资源 from h_v_IF_Source ";
            SQLOrderForDown = "  Order by HNumber ";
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
                // The ID is quoted as text; zero rows returns false before omodel is touched.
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
                // A null number is treated as empty and quotes are doubled, so R'3 is sent as
                // 'R''3'.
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
        /// Every numeric and flag field uses Convert or a direct cast, so a DBNull in a column such
        /// as HParentID or HEndFlag throws to the caller. Because omodel is not recreated, fields
        /// assigned before the failing one already hold the new row's values, and the rest keep the
        /// old ones.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                // The direct (Boolean) cast needs the column to hold a bool; an integer value such
                // as 1 would throw InvalidCastException.
                omodel.HEndFlag = (Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HProcID = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcID"]);
                omodel.HRelationID = Convert.ToInt64(DS.Tables[0].Rows[0]["HRelationID"]);
                omodel.HCenterID = Convert.ToInt64(DS.Tables[0].Rows[0]["HCenterID"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HType = DS.Tables[0].Rows[0]["HType"].ToString().Trim();
                omodel.HEquipFileID_K3 = Convert.ToInt64(DS.Tables[0].Rows[0]["HEquipFileID_K3"]);
                omodel.HGroupID = Convert.ToInt64(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]);  
                omodel.HCenterID = Convert.ToInt64(DS.Tables[0].Rows[0]["HCenterID"]); 
                // The time fields are read as doubles and HClassCount as a long, each with no
                // default for null.
                omodel.HWorkTimes = Convert.ToDouble(DS.Tables[0].Rows[0]["HWorkTimes"]);
                omodel.HMinAdd = Convert.ToDouble(DS.Tables[0].Rows[0]["HMinAdd"]);
                omodel.HClassCount = Convert.ToInt64(DS.Tables[0].Rows[0]["HClassCount"]);
                omodel.HMaxWorkTimes = Convert.ToDouble(DS.Tables[0].Rows[0]["HMaxWorkTimes"]);
                omodel.HOverTimes = Convert.ToDouble(DS.Tables[0].Rows[0]["HOverTimes"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
