/*
 * Reads organization records from the h_v_Xt_ORGANIZATIONSList view for the shared view base. The
 * constructor sets the title, the view name, a name list, an all-columns list and the three parts
 * of a drop-down query. GetInfoByID matches on HItemID and GetInfoByNumber on HNumber. Both pass
 * any rows found to GetInfo, which builds a new omodel from the first row only, and both return
 * false when nothing matches.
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
    //组织_视图类
    public class ClsIF_ORGANIZATIONS_View : ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        //Model
        public ClsGy_ORGANIZATIONS_Model omodel = new ClsGy_ORGANIZATIONS_Model();
        //构造函数
        public ClsIF_ORGANIZATIONS_View()
        {
            MvarReportTitle = "组织设置";
            MvarItemKey = "h_v_Xt_ORGANIZATIONSList";
            
            // Unlike the drop-down parts below, this name list has no HStopflag filter and no
            // ORDER BY, so stopped organizations are included and the row order is not fixed.
            SQLName = "Select HItemID,HNumber 组织代码,HName 组织 from h_v_Xt_ORGANIZATIONSList ";
            SQLList = "Select * from " + MvarItemKey + " ";
            
            // The drop-down returns at most 30 active organizations, sorted by code once the where
            // and order parts are added.
            SQLNameForDown = " Select top 30 HItemID,HNumber 组织代码,HName 组织 from h_v_Xt_ORGANIZATIONSList ";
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
                // Single quotes in the code are doubled, and a null code is searched as an empty
                // one.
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
                omodel = new ClsGy_ORGANIZATIONS_Model();
                // The key goes through Convert.ToInt64, which throws on NULL, while HStopflag is
                // converted by ClsPub.isBool.
                omodel.HItemID =   System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber =  DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName =  DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag =  ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                return true;
            }
            catch (Exception ex)
            { throw ex; }
        }
    }
}
