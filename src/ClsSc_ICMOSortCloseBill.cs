/*
 * Records daily-plan closures for a date and department as rows of Sc_ICMOSortCloseBillMain.
 * AddBill(date, dept) replaces every row for that pair with the models in DetailColl in one
 * transaction. ModifyBill updates one row by HInterID and then calls DeleteRelation in the same
 * transaction. ShowBill loads one row into omodel. On any error, each method stores the message in
 * sReturn, the transactional ones roll back, and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 日计划结案
    /// </summary>
    public class ClsSc_ICMOSortCloseBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Single-row state: ShowBill fills it and ModifyBill writes it back.
        /// </summary>
        public Model.ClsSc_ICMOSortCloseBillMain omodel = new Model.ClsSc_ICMOSortCloseBillMain();
        /// <summary>
        /// Holds header models rather than sub rows. AddBill turns each element into its own row of
        /// the main table.
        /// </summary>
        public List<Model.ClsSc_ICMOSortCloseBillMain> DetailColl = new List<Model.ClsSc_ICMOSortCloseBillMain>();

        public ClsSc_ICMOSortCloseBill()
        {
            MvarItemKeySub = "Sc_ICMOSortCloseBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey=	"Sc_ICMOSortCloseBillMain";
            MvarReportTitle = "日计划结案";
            BillType = "3733";
        }

        ~ClsSc_ICMOSortCloseBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes so the value fits a '...' literal, for example a'b becomes a''b. A
        /// null value concatenates as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// 修改主表信息
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回消息</param>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The update and DeleteRelation commit or roll back together.
                oCn.BeginTran();
                 
                //修改主表信息
                oCn.RunProc("UpDate Sc_ICMOSortCloseBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "'" +
                     ",HDeptID=" + omodel.HDeptID +
                     ",HDate='" + omodel.HDate + "'" +
                     ",HYear='" + omodel.HYear + "'" +
                     ",HPeriod='" + omodel.HPeriod + "'" +
                     ",HRemark='" + SqlText(omodel.HRemark) + "'" +
                     ",HUpDater='" + SqlText(omodel.HUpDater) + "'" +
                     ",HUpDateDate='" + SqlText(omodel.HUpDateDate) + "'" +
                     " where HInterID=" + lngBillKey);

                //先删除所有的关联关系
                DeleteRelation(ref sReturn, lngBillKey);

                // Replaces any message DeleteRelation set.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
               
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public  bool AddBill(DateTime HDate,long HDeptID, ref String sReturn)
        {
            try
            {
                // The delete and all inserts form one unit: if any insert fails, the deleted rows
                // come back on rollback.
                oCn.BeginTran();

                // Clears the existing set first, so the save acts as a replace. For example, three
                // stored rows for the date and department plus two list items leave two rows. An
                // empty DetailColl just clears the set.
                oCn.RunProc("delete Sc_ICMOSortCloseBillMain where HDate='" + HDate + "' and HDeptID=" + HDeptID);
                //插入主表
                foreach (Model.ClsSc_ICMOSortCloseBillMain main in DetailColl)
                {
                    // Each row uses its own item's HDate and HDeptID, not the method arguments.
                    // Items must carry the same values to land in the set that was cleared. The
                    // maker fields come from each item.
                    oCn.RunProc("Insert into Sc_ICMOSortCloseBillMain  (HBillType,HDate,HDeptID,HSourceID,HRemark,HMaker,HMakeDate) values('" + SqlText(main.HBillType) + "','" + main.HDate + "'," + main.HDeptID + "," + main.HSourceID + ",'" + SqlText(main.HRemark) + "','" + SqlText(main.HMaker) + "','" + SqlText(main.HMakeDate)  + "') ");
                }

                sReturn = "保存单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }

        }


        /// <summary>
        /// 显示单据信息
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回消息</param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                //显示主表
                DataSet dstemp = oCn.RunProcReturn("Select * from Sc_ICMOSortCloseBillMain Where HInterID=" + lngBillKey, "Sc_ICMOSortCloseBillMain");
                // Returns false only when no row matches. Other errors are rethrown.
                if (dstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is read. Text audit fields become empty strings when the
                // column is DBNull.
                omodel.HInterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = dstemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = dstemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaker = dstemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dstemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dstemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dstemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dstemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dstemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dstemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dstemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dstemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dstemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dstemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dstemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
