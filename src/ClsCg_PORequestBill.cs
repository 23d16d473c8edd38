/*
 * Loads one purchase request bill for display: its header row from Cg_PORequestBillMain and its
 * lines from Cg_PORequestBillSub go into the public omodel and DetailColl. The constructor fills
 * the inherited table keys, report title and bill type code. ShowBill runs the two queries keyed
 * on HInterID and copies each column into the models. When no header matches, both models are left
 * untouched, so they should be read only after ShowBill returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using DBUtility;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsCg_PORequestBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Reused header model. Each successful ShowBill overwrites its fields rather than
        /// replacing the object.
        /// </summary>
        public Model.ClsCg_PORequestBillMain omodel = new Model.ClsCg_PORequestBillMain();
        /// <summary>
        /// One element per Cg_PORequestBillSub row of the loaded bill, rebuilt on each successful
        /// ShowBill.
        /// </summary>
        public List<Model.ClsCg_PORequestBillSub> DetailColl = new List<Model.ClsCg_PORequestBillSub>();

        #region 公共类

        /// <summary>
        /// The main and detail keys equal the tables ShowBill queries. The three empty extra sub
        /// keys mean there is only one detail table. BillType and HBillSubType share one code.
        /// </summary>
        public ClsCg_PORequestBill()
        {
            MvarItemKeySub = "Cg_PORequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Cg_PORequestBillMain";
            MvarReportTitle = "采购申请单";
            BillType = "1101";//单据类型
            HBillSubType = "1101";
	    }
        ~ClsCg_PORequestBill()
        {
            DetailColl = null;
        }

        #endregion


        #region 页面数据绑定
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {	
                // Only the first matching row is used. The long key is placed directly into the
                // SQL text.
                DataSet b = oCn.RunProcReturn("Select * from Cg_PORequestBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_PORequestBillMain");
                // On a miss, the method returns before the detail query, so the previous bill's
                // data stays in omodel and DetailColl.
                if (b.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Date-like audit columns such as HCheckDate and HMakeDate are copied as trimmed
                // strings, which turns NULL into an empty string. HDate goes through isDate
                // instead.
                omodel.HYear = ClsPub.isLong(b.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(b.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(b.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(b.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(b.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(b.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = b.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(b.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(b.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(b.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(b.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = b.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = b.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = b.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = b.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = b.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = b.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = b.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = b.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = b.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = b.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = b.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(b.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = b.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = b.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // These header fields come after the common bill columns. HLinkMan and HLinkPhone
                // are specific to this bill.
                omodel.HEmpID = ClsPub.isLong(b.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(b.Tables[0].Rows[0]["HDeptID"]);
                omodel.HUse = ClsPub.isStrNull(b.Tables[0].Rows[0]["HUse"]);
                omodel.HExplanation = ClsPub.isStrNull(b.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(b.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HSupID = ClsPub.isLong(b.Tables[0].Rows[0]["HSupID"]);
                
                omodel.HAddress = ClsPub.isStrNull(b.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkMan = ClsPub.isStrNull(b.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(b.Tables[0].Rows[0]["HLinkPhone"]);

                // The detail query runs only once the header exists. Without ORDER BY, lines are
                // added in the order the database returns them.
                DataSet c = oCn.RunProcReturn("Select * from Cg_PORequestBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_PORequestBillSub");
                // Clearing prevents lines from an earlier bill from mixing in. Zero detail rows
                // still ends in success with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < c.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCg_PORequestBillSub omodel1 = new Model.ClsCg_PORequestBillSub();
                    omodel1.HInterID = ClsPub.isLong(c.Tables[0].Rows[i]["HInterID"]);
                    omodel1.HEntryID = ClsPub.isLong(c.Tables[0].Rows[i]["HEntryID"]);
                    // The source IDs are converted to long here, while the purchase order bill
                    // reads the same columns as strings.
                    omodel1.HSourceInterID = ClsPub.isLong(c.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel1.HSourceEntryID = ClsPub.isLong(c.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel1.HSourceBillType = c.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel1.HSourceBillNo = c.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel1.HRelationQty = ClsPub.isDoule(c.Tables[0].Rows[i]["HRelationQty"]);
                    omodel1.HRelationMoney = ClsPub.isDoule(c.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel1.HCloseMan = ClsPub.isStrNull(c.Tables[0].Rows[i]["HCloseMan"]);
                    omodel1.HCloseType = ClsPub.isBool(c.Tables[0].Rows[i]["HCloseType"]);
                    omodel1.HEntryCloseDate = ClsPub.isDate(c.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel1.HRemark = c.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel1.HMaterID = ClsPub.isLong(c.Tables[0].Rows[i]["HMaterID"]);
                    omodel1.HUnitID = ClsPub.isLong(c.Tables[0].Rows[i]["HUnitID"]);
                    omodel1.HQty = ClsPub.isDoule(c.Tables[0].Rows[i]["HQty"]);
                    omodel1.HDate = ClsPub.isDate(c.Tables[0].Rows[i]["HDate"]);
                    omodel1.HSeOrderInterID = ClsPub.isLong(c.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel1.HSeOrderEntryID = ClsPub.isLong(c.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodel1.HSeOrderBillNo = ClsPub.isStrNull(c.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    // HPrice and HMoney are copied as stored. Nothing here derives HMoney from
                    // HQty and HPrice.
                    omodel1.HPrice = ClsPub.isDoule(c.Tables[0].Rows[i]["HPrice"]);
                    omodel1.HMoney = ClsPub.isDoule(c.Tables[0].Rows[i]["HMoney"]);
                    // HUseSub is taken with a plain ToString and Trim, so a NULL value becomes an
                    // empty string.
                    omodel1.HUseSub = c.Tables[0].Rows[i]["HUseSub"].ToString().Trim();

                    DetailColl.Add(omodel1);
                }

                // Reached only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // can still read sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }	
}
