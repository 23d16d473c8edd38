/*
 * Looks up inspection-plan records in Gy_QCCheckProjectMain for the shared view base. The
 * constructor sets the web view name, the list query and the three parts of a drop-down query.
 * GetInfoByID and GetInfoByNumber each select the rows matching HinterID or HBillNo and pass the
 * DataSet to GetInfo, which copies the first row into a new omodel. A lookup that finds no row
 * returns false and leaves omodel as it was.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    //检验方案档案_视图类
    public class ClsGy_QCCheckProject_View:ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        //Model
        public Model.ClsGy_QCCheckProjectMain omodel = new Model.ClsGy_QCCheckProjectMain();
        //构造函数
        public ClsGy_QCCheckProject_View()
        {
		 //继承 的方法
         this.ViewNameForWeb = "h_v_Gy_QCCheckProject_ForWeb";
	 
		 //本类新增的属性
		 MvarReportTitle ="检验方案";
         MvarItemKey = "Gy_QCCheckProjectMain";
         // HinterID is returned under the alias HItemID, the same key column name the other list
         // queries here use.
         SQLName = "Select HinterID HItemID,HBillNo 检验方案代码,HName 方案名称 from Gy_QCCheckProjectMain     Order by HinterID ";
         
         // The drop-down query is kept in three parts: at most 30 rows, only plans with
         // HStopflag=0, ordered by code. If the parts are joined end to end, their leading spaces
         // keep the keywords apart.
         SQLNameForDown = " Select top 30 HinterID HItemID,HBillNo 检验方案代码,HName 方案名称 from Gy_QCCheckProjectMain ";
         SQLOrderForDown = "  Order by HBillNo ";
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
                DataSet oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HinterID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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
                // Single quotes in the code are doubled before it goes into the literal, and a
                // null code is searched as an empty one.
                DataSet oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HBillNo='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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
                omodel = new Model.ClsGy_QCCheckProjectMain();
                // Convert.ToInt64 throws on a NULL key, and that exception reaches the caller. The
                // code and name are trimmed.
                omodel.HInterID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            { throw ex; }
        }
    }
}
