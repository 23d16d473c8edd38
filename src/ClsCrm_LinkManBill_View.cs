/*
 * Reads a single contact from the h_v_Crm_LinkManBillList view into a fresh
 * ClsCrm_LinkManBillMain. GetInfoByID queries the view by HMainID and hands the result to GetInfo,
 * which copies the first row's Chinese-named columns onto the model's fields. SQLName holds the
 * list query for the same view.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;


namespace DAL
{
    public class ClsCrm_LinkManBill_View : DBUtility.ClsGy_Base_View
    {
        public ClsCrm_LinkManBillMain omodel = new ClsCrm_LinkManBillMain();
        /// <summary>
        /// Each view instance keeps its own ClsCN connection object for these lookups.
        /// </summary>
        ClsCN oCn = new ClsCN();
        public ClsCrm_LinkManBill_View()
        {
            //'******************设置本单据常用属性************************/
            MvarReportTitle = "联系人设置";
            MvarItemKey = "h_v_Crm_LinkManBillList";
            // Only five columns are listed here, while GetInfo also reads columns such as 称呼 and
            // 办公电话, so GetInfo needs a result from Select * like the one GetInfoByID runs.
            SQLName = "Select HMainID,HCusID,姓名,客户,负责人 from h_v_Crm_LinkManBillList Order by HMainID ";
        }

        /// <summary>
        /// Only suppresses finalization; it releases nothing itself.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                
                // The numeric ID is wrapped in quotes and compared with HMainID as text; when no
                // row comes back it returns false without touching omodel.
                DataSet DS =oCn.RunProcReturn("Select * from " + MvarItemKey  + " Where HMainID='" + sItemID.ToString() + "'", MvarItemKey ,ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                if (!GetInfo(DS)) return false;                
                return true;

            }
            catch (Exception e)
            {
                throw e ;                
            }
        }

        
        public override bool GetInfo(DataSet Ds)
        {
          
            try
            {
                // Replacing omodel first means fields not read below, such as HBillNo and HDate,
                // take the defaults of a new model rather than keeping earlier values.
                omodel = new ClsCrm_LinkManBillMain();
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMainID"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["姓名"]);
                omodel.HCallName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["称呼"]);
                // The 英文名 column goes into HEngName.
                omodel.HEngName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["英文名"]);
                omodel.HCusID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["办公电话"]);
                omodel.HMovePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["手机"]);
                omodel.HQQ = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["QQ"]);
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["邮箱"]);
                omodel.HFax = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["传真"]);
                omodel.HCusFrom = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["客户来源"]);
                omodel.HFstLinkMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["首要联系人"]);
                omodel.HHomePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["家庭电话"]);
                omodel.HManager = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["负责人"]);
                omodel.HDept = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["部门"]);
                omodel.HLead = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["上级"]);
                return true ;
            }
            catch (Exception e)
            { 
                throw e ;            
            }
        }
    }
}
