/*
 * Loads one customer-file record from the h_v_Crm_CustomerFileList view into omodel for the shared
 * view base. The constructor sets the title, the view name and the list query. GetInfoByID selects
 * the rows whose HMainID matches and passes them to GetInfo, which copies the first row into a new
 * model.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL 
{
    //客户档案基础资料维护_视图类
    public class ClsCrm_CustomerFile_View : ClsGy_Base_View
    {
       ClsCN oCn=new ClsCN();
        //Model
        public ClsCrm_CustomerFileMain  omodel = new ClsCrm_CustomerFileMain();
        //构造函数
        public ClsCrm_CustomerFile_View()
        {
            MvarReportTitle = "客户档案设置";

            MvarItemKey = "h_v_Crm_CustomerFileList";

            // List query; its rows come back in ascending HMainID order.
            SQLName = "Select HMainID,HCusID,客户名称,客户简称,客户分类 from h_v_Crm_CustomerFileList Order by HMainID ";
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
                DataSet oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HMainID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false and leaves the previous omodel as it was.
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDS);
               
            }
            catch (Exception ex)
            { throw ex; }
        }
        //填充实体
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model replaces the old one, so any field not read below keeps its default.
                // Only HMainID and the 姓名 column are copied, and only from the first row.
                omodel = new ClsCrm_CustomerFileMain();
                omodel.HInterID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HMainID"]);
                omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["姓名"]);
                return true;
            }
            catch (Exception ex)
            { throw ex; }
        }
    }
}
