/*
 * Loads one customs invoice bill, a header and its detail lines, from the database into omodel and
 * DetailColl for display. ShowBill reads the header row from Xs_CustomsInvoiceBillMain by
 * HInterID, copies it into omodel, and then reads every Xs_CustomsInvoiceBillSub row with the same
 * HInterID into DetailColl. The constructor sets the inherited keys that name these two tables,
 * their h_v_ views and the report title. Both queries go through oCn, and a caller should read
 * omodel and DetailColl only after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 报关发票
    /// </summary>
    public class ClsXs_CustomsInvoiceBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Holds the header of the last bill loaded; ShowBill assigns its fields in place instead
        /// of creating a new object, so a caller's reference stays valid across loads.
        /// </summary>
        public ClsXs_CustomsInvoiceBillMain omodel = new ClsXs_CustomsInvoiceBillMain();
        /// <summary>
        /// Detail lines of the last loaded bill, one entry per detail row, in the order the query
        /// returns them.
        /// </summary>
        public List<ClsXs_CustomsInvoiceBillSub> DetailColl = new List<ClsXs_CustomsInvoiceBillSub>();
   
        public ClsXs_CustomsInvoiceBill()
        {
            // The main and detail keys match the tables ShowBill queries; the Sub2 to Sub4 keys
            // are blank because only one detail table is read.
            MvarItemKeySub = "Xs_CustomsInvoiceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_CustomsInvoiceBillMain";
            MvarItemKeySubForWeb = "h_v_Xs_CustomsInvoiceBillSub";
            MvarItemKeyForWeb = "h_v_Xs_CustomsInvoiceBillMain";
            MvarReportTitle = "报关发票";
            // This constructor sets no HBillSubType, unlike the pack and split-pack bills, which
            // set it to their BillType.
            BillType = "1471";
        }
        #region 析构函数
        ~ClsXs_CustomsInvoiceBill()
        {
          
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
            
        }
        #endregion

        #region 属性

        #endregion
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
               

                DataSet oDataSet;
                // The key is a long written into the SQL text, so key 1024 gives the condition
                // HInterID=1024.
                oDataSet = oCn.RunProcReturn("Select * from Xs_CustomsInvoiceBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_CustomsInvoiceBillMain");
                // When no header row exists, the method returns false with a message and touches
                // neither omodel nor DetailColl, so they still hold the previous bill; callers
                // must check the result first.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //显示单据主表内容
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                // Only the first returned row is read; any further rows with the same HInterID are
                // ignored.
                omodel.HBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
               
                omodel.HShpper = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HShpper"]);
                omodel.HConsignee = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HConsignee"]);
                omodel.HPortOfLoad = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HPortOfLoad"]);
                omodel.HPortOfDischarge = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HPortOfDischarge"]);
                omodel.HInvoiceNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInvoiceNo"]);
                omodel.HETD = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HETD"]);
                omodel.HLCNO = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HLCNO"]);
                omodel.HBLNO = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBLNO"]);
                omodel.HTearmsPayment = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HTearmsPayment"]);
                omodel.HShipMark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HShipMark"]);
                omodel.HDate2 = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate2"]);
                omodel.HRemark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRemark"]);

                // Audit fields are kept as trimmed text, not parsed values; a database null
                // becomes an empty string because DBNull converts to empty text.
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();






                //显示单据子表内容
                oDataSet = oCn.RunProcReturn("Select * from Xs_CustomsInvoiceBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_CustomsInvoiceBillSub");

                // Clearing first keeps lines of an earlier bill out of the list; a bill with no
                // detail rows still succeeds, with DetailColl empty.
                DetailColl.Clear();
                for (int jj = 0; jj < oDataSet.Tables[0].Rows.Count; jj++)
                {
                    ClsXs_CustomsInvoiceBillSub odetail = new ClsXs_CustomsInvoiceBillSub();
                    // These IDs reach isLong as text, so a null field arrives as an empty string
                    // rather than as DBNull.
                    odetail.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HInterID"].ToString());
                    odetail.HEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HEntryID"].ToString());
                    odetail.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HMaterID"]);
                    odetail.HUnitID = ClsPub.isLong( oDataSet.Tables[0].Rows[jj]["HUnitID"]);
                    odetail.HSPEC = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HSPEC"]);
                    odetail.HDescription = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HDescription"]);
                    odetail.HNetWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HNetWeight"]);
                    odetail.HGrossWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HGrossWeight"]);
                    odetail.HPrice = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HPrice"]);
                    odetail.HMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HMoney"]);

                    odetail.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HSourceInterID"].ToString());
                    odetail.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HSourceEntryID"].ToString());
                    odetail.HSourceBillType = oDataSet.Tables[0].Rows[jj]["HSourceBillType"].ToString().Trim();
                    odetail.HSourceBillNo = oDataSet.Tables[0].Rows[jj]["HSourceBillNo"].ToString().Trim();

                    odetail.HRelationQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HRelationQty"].ToString());
                    odetail.HRelationMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HRelationMoney"].ToString());

                    DetailColl.Add(odetail); 
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is copied to sReturn and the exception is thrown again, so callers
                // receive both; omodel may already be partly overwritten, and DetailColl may be
                // cleared or partly refilled.
                sReturn = ex.Message;
                throw ex;	
            }
          
        }
    }
}
