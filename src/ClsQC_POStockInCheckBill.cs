/*
 * Loads and approves one incoming-material inspection bill, kept as a header row in
 * QC_POStockInCheckBillMain and detail rows in QC_POStockInCheckBillSub, both keyed by HInterID.
 * The constructor sets the table names, bill type and report title on the inherited base-bill
 * fields. ShowBill copies the header row into omodel and rebuilds DetailColl from the detail rows.
 * CheckBill writes the current user and a server date onto the header table named by MvarItemKey.
 * The two methods are independent: approving needs no prior load and does not refresh omodel.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsQC_POStockInCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently loaded bill; ShowBill overwrites its fields in place instead
        /// of creating a new object, so callers holding this reference see the new values.
        /// </summary>
        public ClsQC_POStockInCheckBillMain omodel = new ClsQC_POStockInCheckBillMain();
        /// <summary>
        /// Detail lines of the loaded bill in HEntryID order; each successful ShowBill clears and
        /// refills it, and a not-found lookup leaves it as it was.
        /// </summary>
        public List<ClsQC_POStockInCheckBillSub> DetailColl = new List<ClsQC_POStockInCheckBillSub>();

        public ClsQC_POStockInCheckBill()
            : base()
        {
            // Table names used by the SQL below: MvarItemKey is the header table CheckBill updates
            // and MvarItemKeySub the detail table; the other detail keys stay empty because
            // ShowBill reads only one detail table.
            MvarItemKeySub = "QC_POStockInCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "QC_POStockInCheckBillMain";
            MvarReportTitle = "来料检验单";
            BillType = "7503";
            HBillSubType = "7503";
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so DetailColl is never null
        /// while ShowBill or CheckBill can still be called on this instance.
        /// </summary>
        ~ClsQC_POStockInCheckBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true after filling omodel and DetailColl when a header with HInterID equal to
        /// lngBillKey exists, and false with a not-found message when none does; because sReturn is
        /// passed by ref, the caller's variable already holds the exception message when the catch
        /// rethrows.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // lngBillKey is an Int64, so its text is only digits and an optional minus sign;
                // for key 1001 the filter reads Where HInterID=1001.
                DataSet dsM = oCn.RunProcReturn("Select * from QC_POStockInCheckBillMain Where HInterID=" + lngBillKey.ToString(), "QC_POStockInCheckBillMain");

                // Returns before touching omodel or DetailColl, so a failed lookup keeps the
                // previously loaded bill in place.
                if (dsM.Tables[0].Rows.Count == 0)
                {
                    sReturn = ("单据未找到！");
                    return false;
                }
                //单据头
                omodel.HInterID=((ClsPub.isLong(dsM.Tables[0].Rows[0]["HInterID"])));
                // Columns read with ToString().Trim() give an empty string for a database NULL,
                // since DBNull.ToString returns empty; a NULL HChecker, for example, yields "".
                omodel.HBillNo = (dsM.Tables[0].Rows[0]["HBillNo"].ToString().Trim());
                omodel.HDate=(ClsPub.isDate(dsM.Tables[0].Rows[0]["HDate"]));
                omodel.HYear=(ClsPub.isLong(dsM.Tables[0].Rows[0]["HYear"]));
                omodel.HPeriod=(ClsPub.isLong(dsM.Tables[0].Rows[0]["HPeriod"]));
                omodel.HCheckItemNowID=(ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNowID"]));
                omodel.HCheckItemNextID=(ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNextID"]));
                omodel.HCheckFlowID=(ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckFlowID"]));
                omodel.HRemark = (dsM.Tables[0].Rows[0]["HRemark"].ToString().Trim());
                omodel.HBillStatus=(ClsPub.isInt(dsM.Tables[0].Rows[0]["HBillStatus"]));
                omodel.HBillType=(ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillType"]));
                omodel.HBillSubType=(ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillSubType"]));
                omodel.HMaker = (dsM.Tables[0].Rows[0]["HMaker"].ToString().Trim());
                omodel.HMakeDate = (dsM.Tables[0].Rows[0]["HMakeDate"].ToString().Trim());
                omodel.HUpDateDate = (dsM.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim());
                omodel.HUpDater = (dsM.Tables[0].Rows[0]["HUpDater"].ToString().Trim());
                omodel.HBackDate = (dsM.Tables[0].Rows[0]["HBackDate"].ToString().Trim());
                omodel.HBacker = (dsM.Tables[0].Rows[0]["HBacker"].ToString().Trim());
                omodel.HCheckDate = (dsM.Tables[0].Rows[0]["HCheckDate"].ToString().Trim());
                omodel.HChecker = (dsM.Tables[0].Rows[0]["HChecker"].ToString().Trim());
                omodel.HCloseDate = (dsM.Tables[0].Rows[0]["HCloseDate"].ToString().Trim());
                omodel.HCloseMan = (dsM.Tables[0].Rows[0]["HCloseMan"].ToString().Trim());
                omodel.HDeleteDate = (dsM.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim());
                omodel.HDeleteMan = (dsM.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim());

               

                // A column missing from the table makes the DataRow indexer throw, which reaches
                // the catch with omodel already partly overwritten.
                omodel.HSupID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HSupID"]);
                omodel.HMaterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HMaterID"]);
                omodel.HInStockQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HCheckQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckQty"]);
                omodel.HRightQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HRightQty"]);
                omodel.HBadQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HBadQty"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(dsM.Tables[0].Rows[0]["HFirstCheckEmp"]);
                omodel.HCheckerResult = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HCheckerResult"]);
                omodel.HSteelStoveNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HSteelStoveNo"]);
                omodel.HSteelCompReport = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HSteelCompReport"]);
                omodel.HAspect = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HAspect"]);
                omodel.HSize = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HSize"]);



                // The detail query runs only after the header is found; ordering by HEntryID makes
                // DetailColl's index order follow entry numbers, so entries stored as 3, 1, 2 load
                // as 1, 2, 3.
                DataSet dsS = oCn.RunProcReturn("Select * from QC_POStockInCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "QC_POStockInCheckBillSub");
                //显示单据表体
                DetailColl.Clear();
                // Each row becomes a new detail object, so no object is shared with an earlier
                // load; zero detail rows leave an empty list and the method still returns true.
                for (int i = 0; i < dsS.Tables[0].Rows.Count; i++)
                {
                    ClsQC_POStockInCheckBillSub oDetail = new ClsQC_POStockInCheckBillSub();
                    oDetail.HInterID =( ClsPub.isLong(dsS.Tables[0].Rows[i]["HInterID"]));
                    oDetail.HBillNo_bak =( ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HBillNo_bak"]));
                    oDetail.HEntryID=(ClsPub.isLong(dsS.Tables[0].Rows[i]["HEntryID"]));
                    oDetail.HCloseMan=(ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HCloseMan"]));
                    oDetail.HEntryCloseDate=(ClsPub.isDate(dsS.Tables[0].Rows[i]["HEntryCloseDate"]));
                    oDetail.HCloseType=(ClsPub.isBool(dsS.Tables[0].Rows[i]["HCloseType"]));
                    oDetail.HRemark = (dsS.Tables[0].Rows[i]["HRemark"].ToString().Trim());
                    oDetail.HSourceInterID=(ClsPub.isLong(dsS.Tables[0].Rows[i]["HSourceInterID"]));
                    oDetail.HSourceEntryID=(ClsPub.isLong(dsS.Tables[0].Rows[i]["HSourceEntryID"]));
                    oDetail.HSourceBillType = (dsS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim());
                    oDetail.HSourceBillNo = (dsS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim());
                    oDetail.HRelationQty=(ClsPub.isDoule(dsS.Tables[0].Rows[i]["HRelationQty"]));
                    oDetail.HRelationMoney=(ClsPub.isDoule(dsS.Tables[0].Rows[i]["HRelationMoney"]));
             

                    oDetail.HQCCheckClassID=(ClsPub.isLong(dsS.Tables[0].Rows[i]["HQCCheckClassID"]));
                    oDetail.HQCCheckItemID=(ClsPub.isLong(dsS.Tables[0].Rows[i]["HQCCheckItemID"]));
                    oDetail.HQCStd=(ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HQCStd"]));
                    oDetail.HQCRelValue=(ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HQCRelValue"]));
                    oDetail.HResult=(ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HResult"]));
                    oDetail.HProcCheckEmp=(ClsPub.isLong(dsS.Tables[0].Rows[i]["HProcCheckEmp"]));
                    oDetail.HProcCheckTime=(ClsPub.isDate(dsS.Tables[0].Rows[i]["HProcCheckTime"]));
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before rethrowing so a caller that catches the exception
                // can still read it from sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }
        //审核单据
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            // Writes the current user name and the string from ClsPub.GetServerDate(-1) into
            // HChecker and HCheckDate of the header row, then returns true with an empty sReturn;
            // on any error it stores the message and rethrows.
            try
            {
                string sCurUserName = ClsPub.CurUserName;//获取当前用户
                string StrDate = ClsPub.GetServerDate(-1);


                // Single quotes are doubled so a value such as ab'c becomes ab''c inside the SQL
                // literal, and a null name or date becomes an empty literal; the table comes from
                // MvarItemKey, here QC_POStockInCheckBillMain.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + (sCurUserName ?? "").Replace("'", "''") + "',HCheckDate='" + (StrDate ?? "").Replace("'", "''") + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";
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
