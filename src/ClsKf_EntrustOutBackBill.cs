/*
 * Loads and saves the header and detail rows of bill type "1238" in the Kf_ICStockBillMain and
 * Kf_ICStockBillSub tables, building on the ClsXt_BaseBill base and its oCn connection. ShowBill
 * fills omodel and DetailColl from the database. ShowBill_Scheme fills DetailSubColl from the
 * Kf_ICStockBillSub_WMS barcode rows that carry this bill type. AddBill_PDA_NoSource writes a bill
 * from omodel and then runs a fixed chain of stored procedures inside one transaction: it inserts
 * the details, inserts the header, marks the bill checked, and runs the ERP insert, relate, check
 * and stock-update procedures. Any failure rolls the whole chain back.
 */
using System;
using System.Collections.Generic;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;

namespace DAL
{
    public class ClsKf_EntrustOutBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model. ShowBill fills it, and AddBill_PDA_NoSource reads its fields as its only
        /// input.
        /// </summary>
        public ClsKf_ICStockBillMain omodel = new ClsKf_ICStockBillMain();
        /// <summary>
        /// Detail lines that ShowBill rebuilds from Kf_ICStockBillSub.
        /// </summary>
        public List<ClsKf_ICStockBillSub> DetailColl = new List<ClsKf_ICStockBillSub>();
        /// <summary>
        /// Barcode rows that ShowBill_Scheme rebuilds from Kf_ICStockBillSub_WMS.
        /// </summary>
        public List<ClsKf_ICStockBillScheme> DetailSubColl = new List<ClsKf_ICStockBillScheme>();

        /// <summary>
        /// Sets the table keys and the bill type the base class works with. BillType is used both
        /// in the ShowBill_Scheme filter and in the header insert.
        /// </summary>
        public ClsKf_EntrustOutBackBill()
            : base()
        {
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "委外退料单";

            BillType = "1238";  //单据类型
            HBillSubType = "1238";  //单据子类型
        }

        #region "InItClass"
        /// <summary>
        /// Drops only the DetailColl reference. omodel and DetailSubColl are left as they are.
        /// </summary>
        ~ClsKf_EntrustOutBackBill()
        {
            DetailColl = null;

        }
        #endregion


        #region public method
        //显示单据******************************************************
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // When the header is missing the method returns before DetailColl is cleared, so
                // the detail list still holds whatever an earlier call loaded.
                if (ds.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                // Numeric, date and flag columns go through the ClsPub converters. Most text
                // columns are read with ToString().Trim(), which turns DBNull into an empty
                // string.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates such as the back, check, make, update, close and delete dates are
                // kept as trimmed text, not converted to dates.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);

                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);


                //*************************************************
                DataSet ds2 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    // This local omodel hides the header field of the same name, so inside the
                    // loop every assignment goes to the new detail object and never to the header.
                    ClsKf_ICStockBillSub omodel = new ClsKf_ICStockBillSub();
                    omodel.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    omodel.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    omodel.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    omodel.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    omodel.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    omodel.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodel.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);
                    omodel.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);
                    // The unit rate is read as a single-precision value, while the quantities,
                    // prices and amounts are read as doubles.
                    omodel.HSecUnitRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodel.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    omodel.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);

                    omodel.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    omodel.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    omodel.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);
                    omodel.HSCWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCWHID"]);
                    omodel.HSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPID"]);
                    omodel.HSCSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCSPID"]);
                    omodel.HSPGroupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPGroupID"]);
                    omodel.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);

                    omodel.HPOOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodel.HPOOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodel.HPOOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodel.HSeOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel.HSeOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(omodel);
                }


                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception ex)
            {
                // The message is stored for the caller before the exception is rethrown, so
                // callers that catch it can still read sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }
        //显示方案子件。
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            // The nolock hint lets the query read rows from other transactions that have not yet
            // committed.
            try
            {
                // Rows are matched on both HInterID and this class's BillType, so barcode rows
                // saved under the same HInterID by another bill type are left out.
                DataSet ds2 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");
                DetailSubColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ICStockBillScheme omodel = new ClsKf_ICStockBillScheme();

                    // Each column is turned into text before it is converted, so a DBNull enters
                    // the converter as an empty string.
                    omodel.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"].ToString());
                    omodel.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodel.HItemID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HItemID"].ToString());
                    omodel.HBillType = ds2.Tables[0].Rows[i]["HBillType"].ToString();
                    omodel.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodel.HProcID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcID"].ToString());
                    omodel.HWhID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWhID"].ToString());
                    omodel.HGroupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HGroupID"].ToString());

                    omodel.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"].ToString());
                    omodel.HBarCode = ds2.Tables[0].Rows[i]["HBarCode"].ToString();
                    omodel.HAddr = ds2.Tables[0].Rows[i]["HAddr"].ToString();
                    omodel.HMaker = ds2.Tables[0].Rows[i]["HMaker"].ToString();
                    omodel.HMakeDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HMakeDate"].ToString());
                    omodel.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    omodel.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    omodel.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    omodel.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString();

                    omodel.HSourceItemID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(omodel);
                }

                // A result with no rows still counts as success and leaves DetailSubColl empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                sReturn = exp.Message;
                throw exp;
            }
        }

        //新增单据****************************************************************
        public bool AddBill_PDA_NoSource(ref string sReturn)
        {
            try
            {
                string mErrString = "";
                int nYear = 0, nPeriod = 0;

                // If the date falls outside an allowed year and period, the method returns false
                // before any transaction is opened.
                if (Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref nYear, ref nPeriod, ref mErrString) == false)
                {
                    sReturn = mErrString;
                    return false;
                }
                // The year and period are written into omodel before the transaction starts, so
                // they stay on the model even if a later step fails.
                omodel.HYear = nYear;
                omodel.HPeriod = nPeriod;


                oCn.BeginTran();

                // Deleting any header with this HInterID lets a save of an existing ID replace the
                // header instead of adding a duplicate.
                oCn.RunProc("Delete From Kf_ICStockBillMain where HInterID=" + omodel.HInterID.ToString());

                // The detail procedure runs before the header insert and receives only the ID and
                // bill number, so the details are built on the server, not from DetailColl.
                oCn.RunProc("EXEC h_p_Kf_EntrustOutBackBillSub_Insert_NoSource " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // HDate is formatted with the invariant culture, so the literal is always
                // yyyy-MM-dd whatever the thread culture is. HMakeDate takes the server date
                // through style 120, which is also yyyy-mm-dd.
                oCn.RunProc("Insert Into Kf_ICStockBillMain" +
                    "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType" +
                    ",HYear,HPeriod,HRemark,HMaker,HMakeDate" +
                    ",HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID" +
                    ",HExplanation,HInnerBillNo,HRedBlueFlag)" +
                    "  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "'," +
                    omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120)," +
                    omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," +
                    omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + "," +
                    "'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                // Sets HBillStatus to 2 straight after the insert and records the maker as
                // checker, so the bill is saved already checked.
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());
                // The five ERP procedures run in this fixed order inside the open transaction:
                // insert, update related data, check, update stock, update order stock. Each later
                // step works on the result of the earlier ones.
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustOutBackBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustOutBackBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustOutBackBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustOutBackBill_UpdateStock " + omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustOutBackBill_UpdateOrderStock " + omodel.HInterID.ToString());

                // sReturn is set before Commit runs, so if the commit fails the catch block
                // overwrites it with the error message.
                sReturn = "新增单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The rollback undoes the delete, the inserts, the status update and every
                // procedure call that has already run.
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Doubles single quotes and turns null into an empty string before a value is placed
        /// inside a quoted literal. For example, a'b becomes a''b.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
}
