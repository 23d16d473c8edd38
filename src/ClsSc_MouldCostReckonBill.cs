/*
 * Loads one mould cost reckoning bill from the database into memory: a header row goes into omodel
 * and four detail tables go into four typed lists. The constructor only sets fixed names, a title
 * and a bill type string; ShowBill does all the reading. ShowBill reads the header by HInterID and
 * stops with false if no row exists. It then reloads each detail list in turn: material, pay,
 * entrust and money. The header model and the lists are shared instance state that each ShowBill
 * call overwrites, so callers should read them only after a call returns true.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Model;
using Pub_Class;
using System.Data;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Database access goes through oCn, which comes from ClsXt_BaseBill and which ShowBill casts
    /// to ClsSqlHelper before every query.
    /// </summary>
    public class ClsSc_MouldCostReckonBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 主表
        /// </summary>
        public Model.ClsSc_MouldCostReckonBillMain omodel = new ClsSc_MouldCostReckonBillMain();
        /// <summary>
        /// 材料费
        /// </summary>
        public List<Model.ClsSc_MouldCostReckonBillSub_Mater> DetailColl_Mater = new List<Model.ClsSc_MouldCostReckonBillSub_Mater>();
        /// <summary>
        /// 制件成本_工资制
        /// </summary>
        public List<Model.ClsSc_MouldCostReckonBillSub_Pay> DetailColl_Pay = new List<Model.ClsSc_MouldCostReckonBillSub_Pay>();
        /// <summary>
        /// 制件成本_计件制
        /// </summary>
        public List<Model.ClsSc_MouldCostReckonBillSub_Entrust> DetailColl_Entrust = new List<Model.ClsSc_MouldCostReckonBillSub_Entrust>();
        /// <summary>
        /// 杂费
        /// </summary>
        public List<Model.ClsSc_MouldCostReckonBillSub_Money> DetailColl_Money = new List<Model.ClsSc_MouldCostReckonBillSub_Money>();
        /// <summary>
        /// The four MvarItemKeySub names match the four detail tables in the same order as the
        /// lists above (Mater, Pay, Entrust, Money), and MvarItemKey names the header table.
        /// </summary>
        public ClsSc_MouldCostReckonBill()
        {
            //收生明细序列号名称
            this.MvarItemKeySub = "Sc_MouldCostReckonBillSub_Mater";
            this.MvarItemKeySub2 = "Sc_MouldCostReckonBillSub_Pay";
            this.MvarItemKeySub3 = "Sc_MouldCostReckonBillSub_Entrust";
            this.MvarItemKeySub4 = "Sc_MouldCostReckonBillSub_Money";
            //收主表序列号名称
            this.MvarItemKey = "Sc_MouldCostReckonBillMain";

            // BillType is stored as a string here, and ShowBill never compares it with the
            // HBillType it loads.
            this.MvarReportTitle = "模具成本核算";
            this.BillType = "3813";
        }
        /// <summary>
        /// Runs when the garbage collector finalizes the object and drops its references to the
        /// four detail lists; omodel is left as it is.
        /// </summary>
        ~ClsSc_MouldCostReckonBill()
        {
            DetailColl_Mater = null;
            DetailColl_Pay = null;
            DetailColl_Entrust = null;
            DetailColl_Money = null;
        }
      
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // A missing header is the only case that returns false. Any other error sets sReturn
            // to the exception message and then rethrows, so callers must handle both a false
            // result and an exception.
            try
            {
                // The key is a long turned into digits with ToString, so the WHERE clause always
                // compares HInterID with a plain number.
                DataSet rstMain = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_MouldCostReckonBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldCostReckonBillMain");
                // On this early return neither omodel nor any detail list is reset, so they still
                // hold whatever the previous successful call loaded.
                if (rstMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first returned row is read, so the code relies on HInterID matching one
                // header row at most. Numeric, date and bool columns go through the ClsPub
                // converters, while text columns use ToString().Trim(), which turns a database
                // null into an empty string.
                omodel.HYear = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HPeriod"]);

                omodel.HBillType = ClsPub.isStrNull(rstMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(rstMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(rstMain.Tables[0].Rows[0]["HDate"]);
                // HBillNo, and the other text fields read with ToString().Trim(), lose any leading
                // or trailing spaces they had in the database.
                omodel.HBillNo = rstMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(rstMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = rstMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();



                // The audit dates from HBackDate through HDeleteDate are kept as trimmed text,
                // unlike HDate, which goes through isDate. A null date column therefore becomes an
                // empty string, not a date value.
                omodel.HBackDate = rstMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = rstMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = rstMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = rstMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = rstMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = rstMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim(); ;
                omodel.HUpDateDate = rstMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim(); ;
                omodel.HUpDater = rstMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = rstMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = rstMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(rstMain.Tables[0].Rows[0]["HCloseType"]);

                omodel.HDeleteDate = rstMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = rstMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMouldID = ClsPub.isLong(rstMain.Tables[0].Rows[0]["HMouldID"]);
                // The money totals are taken as stored. Nothing here adds them up from the detail
                // lines, so HMaterMoney can differ from the sum of the HMoney values in
                // DetailColl_Mater if the stored data disagrees.
                omodel.HStdMoney = ClsPub.isDoule(rstMain.Tables[0].Rows[0]["HStdMoney"]);
                omodel.HMaterMoney = ClsPub.isDoule(rstMain.Tables[0].Rows[0]["HMaterMoney"]);
                omodel.HPayMoney = ClsPub.isDoule(rstMain.Tables[0].Rows[0]["HPayMoney"]);
                omodel.HEntrustMoney = ClsPub.isDoule(rstMain.Tables[0].Rows[0]["HEntrustMoney"]);

                omodel.HItemMoney = ClsPub.isDoule(rstMain.Tables[0].Rows[0]["HItemMoney"]);

                omodel.HExplanation = rstMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();


                omodel.HInnerBillNo = rstMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();


                // Each detail query is ordered by HEntryID, so list positions follow entry order.
                // For example, rows stored with entry IDs 3, 1, 2 load as 1, 2, 3, with index 0
                // holding entry 1.
                DataSet rst = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_MouldCostReckonBillSub_Mater Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldCostReckonBillSub_Mater");

                // The list is cleared before it is refilled so that loading a second bill does not
                // append to the first. A bill with no material rows leaves an empty list.
                DetailColl_Mater.Clear();
                // If this or a later detail query throws, the header and any lists already
                // refilled hold the new bill while the rest still hold the previous one.
                for (int i = 0; i < rst.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldCostReckonBillSub_Mater oRow = new Model.ClsSc_MouldCostReckonBillSub_Mater();
                    oRow.HInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HInterID"]);
                    oRow.HEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HEntryID"]);
                    oRow.HSourceInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceInterID"]);
                    oRow.HSourceEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceEntryID"]);
                    oRow.HSourceBillType = rst.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oRow.HSourceBillNo = rst.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oRow.HRelationQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationQty"]);
                    oRow.HRelationMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationMoney"]);
                    oRow.HCloseMan = ClsPub.isStrNull(rst.Tables[0].Rows[i]["HCloseMan"]);
                    oRow.HCloseType = ClsPub.isBool(rst.Tables[0].Rows[i]["HCloseType"]);
                    oRow.HEntryCloseDate = ClsPub.isDate(rst.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oRow.HRemark = rst.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    oRow.HMaterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HMaterID"]);
                    oRow.HUnitID = ClsPub.isLong(rst.Tables[0].Rows[i]["HUnitID"]);
                    oRow.HQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HQty"]);
                    oRow.HPrice = ClsPub.isDoule(rst.Tables[0].Rows[i]["HPrice"]);
                    oRow.HMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HMoney"]);




                    // Rows are added in query order, which keeps the HEntryID ordering described
                    // above.
                    this.DetailColl_Mater.Add(oRow);
                }

                // Pay rows carry the same columns as material rows and also HProcID.
                rst = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_MouldCostReckonBillSub_Pay Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldCostReckonBillSub_Pay");

                // The list is cleared for the same reason as the material list, so it holds only
                // rows of the bill being loaded.
                DetailColl_Pay.Clear();
                for (int i = 0; i < rst.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldCostReckonBillSub_Pay oRow = new Model.ClsSc_MouldCostReckonBillSub_Pay();
                    oRow.HInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HInterID"]);
                    oRow.HEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HEntryID"]);
                    oRow.HSourceInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceInterID"]);
                    oRow.HSourceEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceEntryID"]);
                    oRow.HSourceBillType = rst.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oRow.HSourceBillNo = rst.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oRow.HRelationQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationQty"]);
                    oRow.HRelationMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationMoney"]);
                    oRow.HCloseMan = ClsPub.isStrNull(rst.Tables[0].Rows[i]["HCloseMan"]);
                    oRow.HCloseType = ClsPub.isBool(rst.Tables[0].Rows[i]["HCloseType"]);
                    oRow.HEntryCloseDate = ClsPub.isDate(rst.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oRow.HRemark = rst.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    oRow.HMaterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HMaterID"]);
                    oRow.HUnitID = ClsPub.isLong(rst.Tables[0].Rows[i]["HUnitID"]);
                    oRow.HQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HQty"]);
                    oRow.HPrice = ClsPub.isDoule(rst.Tables[0].Rows[i]["HPrice"]);
                    oRow.HMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HMoney"]);
                    oRow.HProcID = ClsPub.isLong(rst.Tables[0].Rows[i]["HProcID"]);



                    this.DetailColl_Pay.Add(oRow);
                }

                // Entrust rows read exactly the same columns as pay rows, including HProcID.
                rst = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_MouldCostReckonBillSub_Entrust Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldCostReckonBillSub_Entrust");

                // The list is cleared before it is refilled, so an entrust table with no rows for
                // this HInterID leaves it empty.
                DetailColl_Entrust.Clear();
                for (int i = 0; i < rst.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldCostReckonBillSub_Entrust oRow = new Model.ClsSc_MouldCostReckonBillSub_Entrust();
                    oRow.HInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HInterID"]);
                    oRow.HEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HEntryID"]);
                    oRow.HSourceInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceInterID"]);
                    oRow.HSourceEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceEntryID"]);
                    oRow.HSourceBillType = rst.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oRow.HSourceBillNo = rst.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oRow.HRelationQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationQty"]);
                    oRow.HRelationMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationMoney"]);
                    oRow.HCloseMan = ClsPub.isStrNull(rst.Tables[0].Rows[i]["HCloseMan"]);
                    oRow.HCloseType = ClsPub.isBool(rst.Tables[0].Rows[i]["HCloseType"]);
                    oRow.HEntryCloseDate = ClsPub.isDate(rst.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oRow.HRemark = rst.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    oRow.HMaterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HMaterID"]);
                    oRow.HUnitID = ClsPub.isLong(rst.Tables[0].Rows[i]["HUnitID"]);
                    oRow.HQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HQty"]);
                    oRow.HPrice = ClsPub.isDoule(rst.Tables[0].Rows[i]["HPrice"]);
                    oRow.HMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HMoney"]);
                    oRow.HProcID = ClsPub.isLong(rst.Tables[0].Rows[i]["HProcID"]);

                    this.DetailColl_Entrust.Add(oRow);
                }


                // Money rows have no material, unit or process columns. They carry HItMoneyID with
                // quantity, price and amount.
                rst = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_MouldCostReckonBillSub_Money Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldCostReckonBillSub_Money");

                // The list is cleared before it is refilled, matching the other three lists.
                DetailColl_Money.Clear();
                for (int i = 0; i < rst.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldCostReckonBillSub_Money oRow = new Model.ClsSc_MouldCostReckonBillSub_Money();
                    oRow.HInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HInterID"]);
                    oRow.HEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HEntryID"]);
                    oRow.HSourceInterID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceInterID"]);
                    oRow.HSourceEntryID = ClsPub.isLong(rst.Tables[0].Rows[i]["HSourceEntryID"]);
                    oRow.HSourceBillType = rst.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oRow.HSourceBillNo = rst.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oRow.HRelationQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationQty"]);
                    oRow.HRelationMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HRelationMoney"]);
                    oRow.HCloseMan = ClsPub.isStrNull(rst.Tables[0].Rows[i]["HCloseMan"]);
                    oRow.HCloseType = ClsPub.isBool(rst.Tables[0].Rows[i]["HCloseType"]);
                    oRow.HEntryCloseDate = ClsPub.isDate(rst.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oRow.HRemark = rst.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    // HQty, HPrice and HMoney are copied as stored; this code does not check that
                    // HMoney equals HQty times HPrice.
                    oRow.HItMoneyID = ClsPub.isLong(rst.Tables[0].Rows[i]["HItMoneyID"]);
                    oRow.HQty = ClsPub.isDoule(rst.Tables[0].Rows[i]["HQty"]);
                    oRow.HPrice = ClsPub.isDoule(rst.Tables[0].Rows[i]["HPrice"]);
                    oRow.HMoney = ClsPub.isDoule(rst.Tables[0].Rows[i]["HMoney"]);





                    this.DetailColl_Money.Add(oRow);
                }


                // This is reached only after the header and all four detail tables have loaded
                // without an exception.
                sReturn = "显示单据成功！";
                return (true);

            }

            catch (Exception ex)
            {
                // Because sReturn is a ref parameter, the caller's variable already holds the
                // message when the exception reaches it.
                sReturn = ex.Message;
                throw ex;
            }
        }


    }
}
