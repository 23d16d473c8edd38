/*
 * Reads production-type records from the h_v_IF_WorkType view for the shared view base. The
 * constructor sets the title, the view name, a name list, an all-columns list and the three parts
 * of a drop-down query. GetInfoByID matches on HItemID and GetInfoByNumber on HNumber. Both hand
 * the result to GetInfo, which fills a new omodel from the first row, including its tree and
 * status fields. A lookup with no match returns false and leaves omodel unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    //生产类型设置_视图类
    public class ClsIF_WorkType_View : ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        //Model
        public ClsGy_WorkType_Model omodel = new ClsGy_WorkType_Model();
        //构造函数
        public ClsIF_WorkType_View()
        {
            MvarReportTitle = "生产类型设置";
            MvarItemKey = "h_v_IF_WorkType";

            // This name list shows only rows with HStopflag=0 and sorts them by HItemID, while the
            // drop-down parts below sort by HNumber.
            SQLName = "Select HItemID,HNumber 生产类型代码,HName 生产类型 from h_v_IF_WorkType where HStopflag=0 Order by HItemID ";
            SQLList = "Select * from " + MvarItemKey + " ";

            SQLNameForDown = " Select top 30 HItemID,HNumber 生产类型代码,HName 生产类型 from h_v_IF_WorkType ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        //Dispose方法

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        //根据ID从数据库获取实体
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is compared as a quoted string, which SQL Server converts to the
                // column's type.
                DataSet oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDS);
            }
            catch (Exception ex)
            { throw ex; }
        }
        //根据编码从数据库获取实体
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Single quotes in the code are doubled so the value stays inside its literal;
                // null becomes an empty code.
                DataSet oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDS);
            }
            catch (Exception ex)
            { throw ex; }
        }
        //填充实体
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model is built on each call. The key uses Convert.ToInt64, which throws on
                // NULL, while the tree fields HParentID, HLevel and HEndFlag, the stop flag and
                // the remark go through the ClsPub helpers.
                omodel = new ClsGy_WorkType_Model();
                omodel.HItemID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                return true;
            }
            catch (Exception ex)
            { throw ex; }
        }
    }
}
