/*
 * Reads one saved bill of type 7810 from OF_ReceiveExpressBillMain and its lines from
 * OF_ReceiveExpressBillSub into the public omodel and DetailColl. The constructor sets the main
 * and sub table names used by the ClsXt_BaseBill base. ShowBill queries both tables by HInterID
 * through the inherited oCn. The header carries sender and receiver contact fields plus a package
 * count, and each line carries a free-text item name and description instead of a material key.
 * Callers should read omodel and DetailColl only after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DBUtility;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;
namespace DAL
{
    public class ClsOF_ReceiveExpressBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last bill shown. It is reused across calls and its fields are overwritten
        /// one by one, so values from an earlier bill stay until the next successful load.
        /// </summary>
        public  ClsOF_ReceiveExpressBillMain omodel =new ClsOF_ReceiveExpressBillMain();
        /// <summary>
        /// Lines of the last bill shown, rebuilt in HEntryID order by each ShowBill call that finds
        /// a header.
        /// </summary>
        public  List<ClsOF_ReceiveExpressBillSub> DetailColl = new List<ClsOF_ReceiveExpressBillSub>();

        public ClsOF_ReceiveExpressBill()
        {
            // One detail table is used, so the three extra sub-table names are set empty; unlike
            // some bills, no web view names are assigned here.
            MvarItemKeySub = "OF_ReceiveExpressBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_ReceiveExpressBillMain";
            MvarReportTitle = "收件单";
            BillType = "7810";
            HBillSubType = "7810";
        }

        ~ClsOF_ReceiveExpressBill() {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so the WHERE clause only ever receives a numeric literal.
                DataSet Ds = oCn.RunProcReturn("Select * from OF_ReceiveExpressBillMain Where HInterID=" + lngBillKey.ToString(), "OF_ReceiveExpressBillMain");
                // A missing header returns false with a message and leaves both omodel and
                // DetailColl as they were.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read. The common status and audit columns come first, with
                // numbers, dates and bools passed through ClsPub converters and most text trimmed.
                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Bill-specific header fields follow. The sender is stored as free text (name,
                // address, phones), while the receiver is a numeric key, HRecerID, plus address
                // and phones.
                omodel.HCompID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCompID"]);
                omodel.HSenderName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSenderName"]);
                omodel.HSendAddr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSendAddr"]);
                omodel.HSenderLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSenderLinkPhone"]);
                omodel.HSenderMobPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSenderMobPhone"]);
                omodel.HRecerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HRecerID"]);
                omodel.HRecAddr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRecAddr"]);
                omodel.HRecerLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRecerLinkPhone"]);
                omodel.HRecerMobPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRecerMobPhone"]);
                // HBagPiece is converted as a Single, not a long, so a fractional count read from
                // the row is kept.
                omodel.HBagPiece = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HBagPiece"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HBagRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBagRemark"]);


                // Lines share the header's HInterID and are sorted by HEntryID. An empty result
                // leaves DetailColl empty, and the call still succeeds.
                DataSet Ds1 = oCn.RunProcReturn("Select * from OF_ReceiveExpressBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_ReceiveExpressBillSub");
                // The list is cleared first so that lines from the previously shown bill do not
                // remain.
                DetailColl.Clear();
                for (int i = 0; i < Ds1.Tables[0].Rows.Count; i++)
                {
                    ClsOF_ReceiveExpressBillSub model = new ClsOF_ReceiveExpressBillSub();
                    model.HInterID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = Ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = Ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(Ds1.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(Ds1.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(Ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = Ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    // Items are described by free text rather than by a material or unit key.
                    model.HItemName = ClsPub.isStrNull(Ds1.Tables[0].Rows[i]["HItemName"]);
                    model.HItemDesc = ClsPub.isStrNull(Ds1.Tables[0].Rows[i]["HItemDesc"]);
                    // Quantity, price and money are read as Single here, where the common relation
                    // fields above use double.
                    model.HQty = ClsPub.isSingle(Ds1.Tables[0].Rows[i]["HQty"]);
                    model.HPrice = ClsPub.isSingle(Ds1.Tables[0].Rows[i]["HPrice"]);
                    model.HMoney = ClsPub.isSingle(Ds1.Tables[0].Rows[i]["HMoney"]);

                    DetailColl.Add(model);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn receives the message before the rethrow, so the caller gets both the
                // text and the exception.
                sReturn = ex.Message;
                throw (ex);
            }
        }
    }
}
