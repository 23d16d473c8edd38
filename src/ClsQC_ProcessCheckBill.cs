/*
 * Loads and approves one process inspection bill, stored as a header row in
 * QC_ProcessCheckBillMain and detail rows in QC_ProcessCheckBillSub, both keyed by HInterID. The
 * constructor fixes table names, bill type and report title on the inherited base-bill fields.
 * ShowBill overwrites omodel from the header row and rebuilds DetailColl from the ordered detail
 * rows. CheckBill writes the current user and a server date onto the header table named by
 * MvarItemKey. CheckBill does not depend on a prior ShowBill and does not reload the model
 * afterwards.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsQC_ProcessCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last loaded bill; ShowBill assigns into this same object, so earlier
        /// references to it see the new values.
        /// </summary>
        public ClsQC_ProcessCheckBillMain omodel = new ClsQC_ProcessCheckBillMain();
        /// <summary>
        /// Detail lines in HEntryID order, rebuilt by each ShowBill that finds its header and left
        /// untouched when the bill is missing.
        /// </summary>
        public List<ClsQC_ProcessCheckBillSub> DetailColl = new List<ClsQC_ProcessCheckBillSub>();
        public ClsQC_ProcessCheckBill()
            : base()
        {
            // The detail table name below must match the table ShowBill queries; only this one
            // detail table is used, so the other detail keys are empty.
            MvarItemKeySub = "QC_ProcessCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // MvarItemKey is also the table CheckBill updates, so changing it redirects approvals.
            MvarItemKey = "QC_ProcessCheckBillMain";
            MvarReportTitle = "工序检验单";
            BillType = "7507";
            HBillSubType = "7507";
        }

        /// <summary>
        /// Only reached during garbage collection, after which the instance can no longer be used,
        /// so ShowBill never sees a null DetailColl.
        /// </summary>
        ~ClsQC_ProcessCheckBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Gives true with omodel and DetailColl filled when lngBillKey matches a header row, and
        /// false with a not-found message otherwise; errors set sReturn, which the caller can read
        /// through the ref parameter, and are then rethrown.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // The key is an Int64, so only digits and a minus sign enter the SQL; key 2001
                // yields Where HInterID=2001.
                DataSet dsM = oCn.RunProcReturn("Select * from QC_ProcessCheckBillMain Where HInterID=" + lngBillKey.ToString(), "QC_ProcessCheckBill");

                // Leaving here before any assignment keeps omodel and DetailColl exactly as the
                // last successful load set them.
                if (dsM.Tables[0].Rows.Count == 0)
                {
                    sReturn = ("单据未找到！");
                    return false;
                }


                //单据头
                omodel.HInterID = (ClsPub.isLong(dsM.Tables[0].Rows[0]["HInterID"]));
                // Values taken through ToString().Trim() become "" for a database NULL, because
                // DBNull.ToString returns an empty string; surrounding spaces are also removed, so
                // " B01 " is stored as "B01".
                omodel.HBillNo = (dsM.Tables[0].Rows[0]["HBillNo"].ToString().Trim());
                omodel.HDate = (ClsPub.isDate(dsM.Tables[0].Rows[0]["HDate"]));
                omodel.HYear = (ClsPub.isLong(dsM.Tables[0].Rows[0]["HYear"]));
                omodel.HPeriod = (ClsPub.isLong(dsM.Tables[0].Rows[0]["HPeriod"]));
                omodel.HCheckItemNowID = (ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNowID"]));
                omodel.HCheckItemNextID = (ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNextID"]));
                omodel.HCheckFlowID = (ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckFlowID"]));
                omodel.HRemark = (dsM.Tables[0].Rows[0]["HRemark"].ToString().Trim());
                omodel.HBillStatus = (ClsPub.isInt(dsM.Tables[0].Rows[0]["HBillStatus"]));
                omodel.HBillType = (ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillType"]));
                omodel.HBillSubType = (ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillSubType"]));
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
                
                // The columns from here on exist only in this bill's header table; if one is
                // absent the DataRow indexer throws, and the catch is reached with omodel partly
                // updated.
                omodel.HICMOInterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HProcExchInterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HProcExchBillNo"]);
                omodel.HMaterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HMaterID"]);
                omodel.HProcID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HProcID"]);
                omodel.HSourceID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HSourceID"]);
                omodel.HEmpID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HEmpID"]);
                omodel.HInStockQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HCheckQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckQty"]);
                omodel.HRightQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HRightQty"]);
                omodel.HBadQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HBadQty"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(dsM.Tables[0].Rows[0]["HFirstCheckEmp"]);
                omodel.HCheckerResult = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HCheckerResult"]);
                omodel.HBarCode = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBarCode"]);
                omodel.HLBatchNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HLBatchNo"]);
                omodel.HCusID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCusID"]);
                omodel.HSortBillNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HSortBillNo"]);
                omodel.HContrctBatchNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HContrctBatchNo"]);
                omodel.HProdAreaID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HProdAreaID"]);
                omodel.HProdTypeID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HProdTypeID"]);
                omodel.HProdStoveNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HProdStoveNo"]);
                omodel.HRecipeID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HRecipeID"]);
                omodel.HDiameter1 = ClsPub.isLong(dsM.Tables[0].Rows[0]["HDiameter1"]);
                omodel.HDiameter2 = ClsPub.isLong(dsM.Tables[0].Rows[0]["HDiameter2"]);
                omodel.HRoutingInterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HRoutingInterID"]);
                omodel.HDrawingDireID = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HDrawingDireID"]);
                omodel.HPackTypeID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HPackTypeID"]);



                // Queried only after the header exists; ORDER BY HEntryID means DetailColl[0]
                // holds the lowest entry number, e.g. entries 5 and 2 load as 2 then 5.
                DataSet dsS = oCn.RunProcReturn("Select * from QC_ProcessCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "QC_ProcessCheckBillSub");
                // Clearing here, after the header has been read, means a not-found bill never
                // empties the list, while a found one never mixes old and new lines.
                DetailColl.Clear();
                // A fresh detail object per row keeps each load independent; no rows gives an
                // empty list and ShowBill still reports success.
                for (int i = 0; i < dsS.Tables[0].Rows.Count; i++)
                {
                    ClsQC_ProcessCheckBillSub oDetail = new ClsQC_ProcessCheckBillSub();
                    oDetail.HInterID = (ClsPub.isLong(dsS.Tables[0].Rows[i]["HInterID"]));
                    oDetail.HEntryID = (ClsPub.isLong(dsS.Tables[0].Rows[i]["HEntryID"]));
                    oDetail.HBillNo_bak = (ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HBillNo_bak"]));
                    oDetail.HCloseMan = (ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HCloseMan"]));
                    oDetail.HEntryCloseDate = (ClsPub.isDate(dsS.Tables[0].Rows[i]["HEntryCloseDate"]));
                    oDetail.HCloseType = (ClsPub.isBool(dsS.Tables[0].Rows[i]["HCloseType"]));
                    oDetail.HRemark = (dsS.Tables[0].Rows[i]["HRemark"].ToString().Trim());
                    oDetail.HSourceInterID = (ClsPub.isLong(dsS.Tables[0].Rows[i]["HSourceInterID"]));
                    oDetail.HSourceEntryID = (ClsPub.isLong(dsS.Tables[0].Rows[i]["HSourceEntryID"]));
                    oDetail.HSourceBillType = (dsS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim());
                    oDetail.HSourceBillNo = (dsS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim());
                    oDetail.HRelationQty = (ClsPub.isDoule(dsS.Tables[0].Rows[i]["HRelationQty"]));
                    oDetail.HRelationMoney = (ClsPub.isDoule(dsS.Tables[0].Rows[i]["HRelationMoney"]));


                    oDetail.HQCCheckClassID = (ClsPub.isLong(dsS.Tables[0].Rows[i]["HQCCheckClassID"]));
                    oDetail.HQCCheckItemID = (ClsPub.isLong(dsS.Tables[0].Rows[i]["HQCCheckItemID"]));
                    oDetail.HQCStd = (ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HQCStd"]));
                    oDetail.HQCRelValue = (ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HQCRelValue"]));
                    oDetail.HResult = (ClsPub.isStrNull(dsS.Tables[0].Rows[i]["HResult"]));
                    oDetail.HProcCheckEmp = (ClsPub.isLong(dsS.Tables[0].Rows[i]["HProcCheckEmp"]));
                    oDetail.HProcCheckTime = (ClsPub.isDate(dsS.Tables[0].Rows[i]["HProcCheckTime"]));


                    DetailColl.Add(oDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Set before rethrow so a caller catching the exception still has the message in
                // its sReturn variable.
                sReturn = ex.Message;
                throw ex;
            }
        }
        //审核单据
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            // Stamps HChecker with the current user name and HCheckDate with the string from
            // ClsPub.GetServerDate(-1) on the header row whose HInterID equals lngBillKey; it
            // returns true with an empty sReturn, or stores the error message and rethrows.
            try
            {

                string sCurUserName = ClsPub.CurUserName;//获取当前用户
                string StrDate = ClsPub.GetServerDate(-1);


                // Quotes are doubled so a value such as ab'c becomes ab''c inside the SQL literal,
                // and the ?? turns a null name or date into an empty literal; the table is
                // QC_ProcessCheckBillMain, taken from MvarItemKey.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + (sCurUserName ?? "").Replace("'", "''") + "',HCheckDate='" + (StrDate ?? "").Replace("'", "''") + "' Where HInterID=" + lngBillKey.ToString());

                // An empty sReturn marks success here, unlike ShowBill, which returns a message
                // text.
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
