/*
 * Records station-in (进站) bills as a single header row in Sc_StationInBillMain, using SQL text
 * built by string concatenation and run on the oCn connection inherited from ClsXt_BaseBill. A
 * caller fills the shared omodel and calls AddBill or ModifyBill, or calls ShowBill to load omodel
 * from a stored row. Each write runs in one transaction in a fixed order: write the header, ask
 * h_p_MES_StationInBill_QtyCtrl whether the quantity is allowed, then apply the bill's quantity to
 * the process-exchange relation with h_p_Mes_ProcessExchangeRelationQty_In and a +1 flag.
 * ModifyBill and DeleteBill first reverse the stored effect with -1. CheckBill and AbandonCheck
 * call ShowBill before their transaction, apply or reverse the check-level quantity effect, and
 * stamp or clear the checker fields.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Model;
using DBUtility;
using System.Data;
using Pub_Class;
using System.Data.SqlClient;
using System.Globalization;

namespace DAL
{
    /// <summary>
    /// One instance holds one bill at a time in omodel, so fields left by an earlier ShowBill or
    /// AddBill carry over to later calls unless they are overwritten. The Mvar keys set in the
    /// constructor name the tables that the base class and the check methods work on.
    /// </summary>
    public class ClsSc_StationInBill : ClsXt_BaseBill  //站位汇报
    {
        /// <summary>
        /// Header state shared by every method. ShowBill overwrites it from the database, AddBill
        /// writes the new HInterID into it, and CheckBill and AbandonCheck read its
        /// process-exchange IDs after ShowBill has refilled it.
        /// </summary>
        public ClsSc_StationInBillMain omodel = new ClsSc_StationInBillMain();
        public List<ClsSc_StationInBillSub> DetailColl = new List<ClsSc_StationInBillSub>();

        /// <summary>
        /// MvarItemKey is the header table name that CheckBill and AbandonCheck insert into their
        /// UPDATE text. BillType and HBillSubType go into the HBillType and HBillSubType columns on
        /// insert, and BillType is also the argument to ClsPub.CreateBillID.
        /// </summary>
        public ClsSc_StationInBill()
        {
            this.MvarItemKeySub = "Sc_StationInBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_StationInBillMain";
            this.MvarReportTitle = "进站记录表";
            this.BillType = "3790";
            this.HBillSubType = "3790";
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object; it drops the reference to the
        /// detail list and nothing else.
        /// </summary>
        ~ClsSc_StationInBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Turns a value into text for a quoted SQL literal. Null becomes an empty string, and each
        /// single quote is doubled, so O'Neil becomes O''Neil and still sits inside '...'. Numeric
        /// fields bypass this and are appended with ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Rewrites an existing header inside one transaction. The old row's quantity effect is
        /// reversed first, while the stored values still describe it. Then the row is overwritten,
        /// old relations and sub-rows are removed, the new values are checked, and the effect is
        /// applied again. On any veto the rollback also undoes the reversal, so the relation is
        /// left as it was. An exception puts its message in sReturn, rolls back, and is rethrown to
        /// the caller.
        /// </summary>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // The -1 flag subtracts what this bill previously contributed, based on the row as
                // currently stored.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + lngBillKey.ToString() + ",-1");
                // HSaveBillFlag goes back to 0 (待审核) on every modify, and HUpDateDate comes from
                // the server clock. HStationInTime is formatted with the invariant culture as
                // yyyy-MM-ddTHH:mm:ss, so the text does not depend on the client's locale. HPrice,
                // HMoney and HCenterID are not in this SET list, so their stored values stay as
                // inserted.
                oCn.RunProc("UpDate Sc_StationInBillMain set   HBillNo='" + SqlText(this.omodel.HBillNo) + "',HYear='"
                        + this.omodel.HYear.ToString()
                        + "',HPeriod='" + this.omodel.HPeriod.ToString()
                        + "',HBillStatus='" + this.omodel.HBillStatus.ToString()
                        + "',HRemark='" + SqlText(this.omodel.HRemark)
                        + "',HUpDater='" + SqlText(ClsPub.CurUserName)
                        + "',HUpDateDate=getdate()"
                        + ",HPrintQty=" + this.omodel.HPrintQty.ToString()
                        + ",HSupID=" + this.omodel.HSupID.ToString()
                        + ",HQty=" + this.omodel.HQty.ToString()
                        + ",HPieceQty=" + this.omodel.HPieceQty.ToString()
                        + ",HSourceName='" + SqlText(this.omodel.HSourceName.ToString())
                        + "',HICMOInterID=" + this.omodel.HICMOInterID.ToString()
                        + ",HICMOBillNo='" + SqlText(this.omodel.HICMOBillNo)
                        + "',HProcPlanInterID=" + this.omodel.HProcPlanInterID.ToString()
                        + ",HProcPlanEntryID=" + this.omodel.HProcPlanEntryID.ToString()
                        + ",HProcPlanBillNo='" + SqlText(this.omodel.HProcPlanBillNo)
                        + "',HProcExchInterID=" + this.omodel.HProcExchInterID.ToString()
                        + ",HProcExchEntryID=" + this.omodel.HProcExchEntryID.ToString()
                        + ",HProcExchBillNo='" + SqlText(this.omodel.HProcExchBillNo)
                        + "',HMaterID=" + this.omodel.HMaterID.ToString()
                        + ",HProcID=" + this.omodel.HProcID.ToString()
                        + ",HICMOQty=" + this.omodel.HICMOQty.ToString()
                        + ",HPlanQty=" + this.omodel.HPlanQty.ToString()
                        + ",HStationInTime='" + this.omodel.HStationInTime.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture)
                        + "',HSourceID=" + this.omodel.HSourceID.ToString()
                        + ",HGroupID=" + this.omodel.HGroupID.ToString()
                        + ",HDeptID=" + this.omodel.HDeptID.ToString()
                        + ",HEmpID=" + this.omodel.HEmpID.ToString()
                        + ",HReportType='" + SqlText(this.omodel.HReportType)
                        + "',HBarCode='" + SqlText(this.omodel.HBarCode)
                        + "',HSaveBillFlag=0 " //待审核
                        + ",HAddr='" + SqlText(this.omodel.HAddr)
                        + "',HBarCodeMaker='" + SqlText(this.omodel.HBarCodeMaker)
                        + "',HProcNo='" + this.omodel.HProcNo.ToString()
                        + "',HOrderProcNO='" + SqlText(this.omodel.HOrderProcNO)
                        + "' where HInterID=" + lngBillKey.ToString());
                //删除旧关联单据
                DeleteRelation(ref sReturn, lngBillKey);
                //删除现有的下级单据
                base.DeleteBillSub(lngBillKey);
                // The quantity-control and relation procedures below are keyed on omodel.HInterID,
                // so it must match the row just updated.
                this.omodel.HInterID = lngBillKey;
                foreach (ClsSc_StationInBillSub cls in DetailColl)
                {
                }
                // This runs after the UPDATE inside the same transaction, so the procedure sees
                // the new header values. A null DataSet or an empty first table is treated as a
                // failed check and rolls everything back.
                DataSet dss = oCn.RunProcReturn(" exec h_p_MES_StationInBill_QtyCtrl " + this.omodel.HInterID.ToString(), "h_p_MES_StationInBill_QtyCtrl");
                if (dss == null)
                {
                    sReturn = "判断数量失败！";
                    oCn.RollBack();
                    return false;
                }
                if (dss.Tables[0].Rows.Count == 0)
                {
                    sReturn = "判断数量失败！";
                    oCn.RollBack();
                    return false;
                }
                // An HBack of "2" is a veto, and the procedure's HBackRemark text becomes the
                // message returned to the caller. Any other HBack value lets the save continue.
                if (ClsPub.isStrNull(dss.Tables[0].Rows[0]["HBack"]) == "2")
                {
                    sReturn = ClsPub.isStrNull(dss.Tables[0].Rows[0]["HBackRemark"]);
                    oCn.RollBack();
                    return false;
                }
               
                // Applies the new quantity with +1 only after the veto check has passed, restoring
                // the balance that the earlier -1 removed.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + this.omodel.HInterID.ToString() + ",1");
                // Appends rather than assigns, so any text that DeleteRelation left in sReturn is
                // kept in front of the success message.
                sReturn = sReturn + "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }


        /// <summary>
        /// Inserts a new header and applies its quantity inside one transaction. The same veto
        /// rules as ModifyBill apply, but no -1 reversal is needed because the bill had no prior
        /// effect. HDate, HMakeDate, HStationInTime and HBarCodeMakeDate all take the server's
        /// getdate(), whatever omodel holds. HReportType is not among the inserted columns; only
        /// ModifyBill writes it. An exception sets sReturn, rolls back and is rethrown.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is created before BeginTran and stays in omodel.HInterID even if the
                // insert is later rolled back.
                this.omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // The column list and the values sequence must stay in the same order: 41 columns,
                // 41 values. String columns are wrapped in quotes around SqlText output, and
                // numeric columns are appended bare.
                oCn.RunProc("Insert Into Sc_StationInBillMain (HBillType,HBillSubType,HInterID,HBillNo,HBillStatus,HDate,HMaker,HMakeDate,HYear,HPeriod,HRemark,HICMOInterID,HICMOBillNo,HProcPlanInterID,HProcPlanEntryID,HProcPlanBillNo,HProcExchInterID,HProcExchEntryID,HProcExchBillNo,HMaterID,HProcID,HICMOQty,HPlanQty,HStationInTime,HSourceID,HGroupID,HDeptID,HEmpID,HBarCode,HAddr,HBarCodeMaker,HBarCodeMakeDate,HSupID,HQty,HPrice,HMoney,HPieceQty,HSourceName,HCenterID,HProcNo,HOrderProcNO) " +
                                      "values('"
                                + this.BillType + "'"
                                + ",'" + this.HBillSubType
                                + "'," + this.omodel.HInterID.ToString()
                                + ",'" + SqlText(this.omodel.HBillNo)
                                + "'," + this.omodel.HBillStatus.ToString()
                                + ",getdate()"
                                + ",'" + SqlText(ClsPub.CurUserName) + "'"
                                + ",getdate()"
                                + "," + this.omodel.HYear.ToString()
                                + "," + this.omodel.HPeriod.ToString()
                                + ",'" + SqlText(this.omodel.HRemark)
                                + "'," + this.omodel.HICMOInterID.ToString()
                                + ",'" + SqlText(this.omodel.HICMOBillNo)
                                + "'," + this.omodel.HProcPlanInterID.ToString()
                                + "," + this.omodel.HProcPlanEntryID.ToString()
                                + ",'" + SqlText(this.omodel.HProcPlanBillNo)
                                + "'," + this.omodel.HProcExchInterID.ToString()
                                + "," + this.omodel.HProcExchEntryID.ToString()
                                + ",'" + SqlText(this.omodel.HProcExchBillNo)
                                + "'," + this.omodel.HMaterID.ToString()
                                + "," + this.omodel.HProcID.ToString()
                                + "," + this.omodel.HICMOQty.ToString()
                                + "," + this.omodel.HPlanQty.ToString()
                                + ",getdate()"
                                + "," + this.omodel.HSourceID.ToString()
                                + "," + this.omodel.HGroupID.ToString()
                                + "," + this.omodel.HDeptID.ToString()
                                + "," + this.omodel.HEmpID.ToString()
                                + ",'" + SqlText(this.omodel.HBarCode)
                                + "','" + SqlText(this.omodel.HAddr)
                                + "','" + SqlText(this.omodel.HBarCodeMaker)
                                + "',getdate()"
                                + "," + this.omodel.HSupID.ToString()
                                + "," + this.omodel.HQty.ToString()
                                + "," + this.omodel.HPrice.ToString()
                                + "," + this.omodel.HMoney.ToString()
                                + "," + this.omodel.HPieceQty.ToString()
                                + ",'" + SqlText(this.omodel.HSourceName.ToString())
                                + "'," + this.omodel.HCenterID.ToString()
                                + ",'" + this.omodel.HProcNo.ToString()
                                + "','" + SqlText(this.omodel.HOrderProcNO)
                                + "') ");

                foreach (ClsSc_StationInBillSub cls in DetailColl)
                {
                }

                // Runs after the insert in the same transaction, so the procedure can see the new
                // row. A null or empty result, or HBack "2", rolls back the insert, and the
                // HBackRemark text is returned in the veto case.
                DataSet dss = oCn.RunProcReturn(" exec h_p_MES_StationInBill_QtyCtrl " + this.omodel.HInterID.ToString(), "h_p_MES_StationInBill_QtyCtrl");
                if (dss == null)
                {
                    sReturn = "判断数量失败！";
                    oCn.RollBack();
                    return false;
                }
                if (dss.Tables[0].Rows.Count == 0)
                {
                    sReturn = "判断数量失败！";
                    oCn.RollBack();
                    return false;
                }
                if (ClsPub.isStrNull(dss.Tables[0].Rows[0]["HBack"]) == "2")
                {
                    sReturn = ClsPub.isStrNull(dss.Tables[0].Rows[0]["HBackRemark"]);
                    oCn.RollBack();
                    return false;
                }
                // Adds this bill's quantity to the process-exchange relation only after the
                // quantity check has accepted it.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + this.omodel.HInterID.ToString() + ",1");

                DataSet ds = oCn.RunProcReturn(" select HLastProc,HFstProc from Sc_ProcessExchangeBillMain a   inner join Sc_ProcessExchangeBillSub b on a.HInterID=b.HInterID   Where a.HInterID=" + this.omodel.HProcExchInterID.ToString() + " and b.HEntryID=" + this.omodel.HProcExchEntryID.ToString() + " ", "Sc_ProcessExchangeBillMain");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {

                }
                else
                {
                    if( ClsPub.isStrNull( ds.Tables[0].Rows[0]["HFstProc"] )=="是")
                    {

                    }
                }


                // Assigns rather than appends, so any earlier text in sReturn is replaced, unlike
                // ModifyBill.
                sReturn = "新增单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }




        /// <summary>
        /// Loads one header row by HInterID into omodel, leaving DetailColl untouched. A missing
        /// row returns false with "单据未找到！" and does not throw. Audit dates such as HMakeDate,
        /// HCheckDate and HCloseDate are kept as trimmed strings, so a DB null becomes "". Typed
        /// fields go through ClsPub.isLong, isInt, isDoule and isDate. No transaction is opened; an
        /// exception sets sReturn and is rethrown.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ssheet = oCn.RunProcReturn("Select * from Sc_StationInBillMain Where HInterID=" + lngBillKey.ToString(),
                                                "Sc_StationInBillMain");
                if (ssheet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Every value is read from the first row only; HInterID is the key, so at most one
                // row is expected.
                this.omodel.HInterID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = ssheet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(ssheet.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ssheet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(ssheet.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HBillType = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HMaker = ssheet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ssheet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ssheet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ssheet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = ssheet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ssheet.Tables[0].Rows[0]["HBacker"].ToString().Trim();

                this.omodel.HCheckDate = ssheet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ssheet.Tables[0].Rows[0]["HChecker"].ToString().Trim();

                this.omodel.HCloseDate = ssheet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ssheet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = ssheet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ssheet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                this.omodel.HSupID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HQty = ClsPub.isDoule(ssheet.Tables[0].Rows[0]["HQty"]);
                this.omodel.HPieceQty = ClsPub.isDoule(ssheet.Tables[0].Rows[0]["HPieceQty"]);
                this.omodel.HSourceName = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HSourceName"]);
                this.omodel.HPrice = ClsPub.isDoule(ssheet.Tables[0].Rows[0]["HPrice"]);
                this.omodel.HMoney = ClsPub.isDoule(ssheet.Tables[0].Rows[0]["HMoney"]);
                this.omodel.HICMOInterID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HICMOInterID"]);
                this.omodel.HICMOBillNo = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HICMOBillNo"]);
                this.omodel.HProcPlanInterID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HProcPlanInterID"]);
                this.omodel.HProcPlanEntryID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HProcPlanEntryID"]);
                this.omodel.HProcPlanBillNo = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HProcPlanBillNo"]);
                this.omodel.HProcExchInterID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HProcExchInterID"]);
                this.omodel.HProcExchEntryID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HProcExchEntryID"]);
                this.omodel.HProcExchBillNo = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HProcExchBillNo"]);
                this.omodel.HMaterID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HProcID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HProcID"]);
                this.omodel.HICMOQty = ClsPub.isDoule(ssheet.Tables[0].Rows[0]["HICMOQty"]);
                this.omodel.HPlanQty = ClsPub.isDoule(ssheet.Tables[0].Rows[0]["HPlanQty"]);
                // HStationInTime is loaded as a date; ModifyBill later writes it back from this
                // field, while AddBill ignores it.
                this.omodel.HStationInTime = ClsPub.isDate(ssheet.Tables[0].Rows[0]["HStationInTime"]);
                this.omodel.HSourceID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HSourceID"]);
                this.omodel.HGroupID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HGroupID"]);
                this.omodel.HDeptID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HReportType = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HReportType"]);
                this.omodel.HBarCode = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HBarCode"]);
                this.omodel.HAddr = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HAddr"]);
                this.omodel.HBarCodeMaker = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HBarCodeMaker"]);
                this.omodel.HBarCodeMakeDate = ClsPub.isDate(ssheet.Tables[0].Rows[0]["HBarCodeMakeDate"]);
                this.omodel.HCenterID = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HCenterID"]);
                this.omodel.HProcNo = ClsPub.isLong(ssheet.Tables[0].Rows[0]["HProcNo"]);
                this.omodel.HOrderProcNO = ClsPub.isStrNull(ssheet.Tables[0].Rows[0]["HOrderProcNO"]);
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw Err;
            }
        }



        //---------------------------------------------------------
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The checker name and server date are captured first; the date text from
                // GetServerDate(-1) is written as a string into HCheckDate.
                string CheckerName = ClsPub.CurUserName;
                string CheckDate = ClsPub.GetServerDate(-1);
                // Refreshes omodel so its process-exchange IDs belong to this bill. ShowBill's own
                // message goes to ClsPub.sExeReturnInfo, not to sReturn.
                if (!ShowBill(lngBillKey, ref ClsPub.sExeReturnInfo))
                {
                    sReturn = "审核失败，单据未找到!";
                    return false;
                }

                oCn.BeginTran();
                // MvarItemKey resolves to Sc_StationInBillMain, so the header row is stamped with
                // the checker and check date.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + SqlText(CheckerName)
                    + "',HCheckDate='" + SqlText(CheckDate)
                    + "' Where HInterID=" + lngBillKey.ToString());
                // The +1 flag applies the check-level quantity effect. AbandonCheck reverses it
                // with -1, so the two must stay paired.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Check_In " + lngBillKey.ToString() + ",1");


                DataSet ds = oCn.RunProcReturn(" select HLastProc,HFstProc from Sc_ProcessExchangeBillMain a   inner join Sc_ProcessExchangeBillSub b on a.HInterID=b.HInterID   Where a.HInterID=" + this.omodel.HProcExchInterID.ToString() + " and b.HEntryID=" + this.omodel.HProcExchEntryID.ToString() + " ", "Sc_ProcessExchangeBillMain");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {

                }
                else
                {
                    if( ClsPub.isStrNull( ds.Tables[0].Rows[0]["HFstProc"] )=="是")
                    {

                    }
                }

                // Appends to whatever the caller passed in. Unlike AddBill and ModifyBill,
                // failures here return false after rollback instead of rethrowing.
                sReturn = sReturn + " 审核功能！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                return false;
            }
        }

        //---------------------------------------------------------
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            // isUse runs before any loading or transaction; when it reports the bill as in use,
            // the method returns false with whatever isUse put in sReturn.
            if (isUse(lngBillKey, ref sReturn))
            {
                return false;
            }
            try
            {
                // Reloads omodel so the process-exchange lookup below uses this bill's IDs.
                if (!ShowBill(lngBillKey, ref ClsPub.sExeReturnInfo))
                {
                    sReturn = "反审核失败，单据未找到!";
                    return false;
                }
                oCn.BeginTran();
                // Clears the checker to an empty string and HCheckDate to NULL, the state a bill
                // had before CheckBill ran.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='',HCheckDate=null Where HInterID=" + lngBillKey.ToString());
                // The -1 flag undoes the +1 that CheckBill applied for this same bill ID.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Check_In " + lngBillKey.ToString() + ",-1");

                DataSet ds = oCn.RunProcReturn(" select HLastProc,HFstProc from Sc_ProcessExchangeBillMain a   inner join Sc_ProcessExchangeBillSub b on a.HInterID=b.HInterID   Where a.HInterID=" + this.omodel.HProcExchInterID.ToString() + " and b.HEntryID=" + this.omodel.HProcExchEntryID.ToString() + " ", "Sc_ProcessExchangeBillMain");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {

                }
                else
                {
                    if( ClsPub.isStrNull( ds.Tables[0].Rows[0]["HFstProc"] )=="是")
                    {

                    }
                }

                // Appends the result text; an exception instead sets sReturn to the error, rolls
                // back and returns false.
                sReturn = sReturn + " 反审核功能！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Asks h_p_Sc_StationDelete whether the bill may be deleted for the given HType. Only the
        /// exact text "OK" in the first column of the first row allows it. Any other value is
        /// returned in sReturn as the reason. No transaction is opened.
        /// </summary>
        public bool DeleteCheck(Int64 HInterID, string HType, ref string sReturn)
        {
            DataSet ds = oCn.RunProcReturn(" exec h_p_Sc_StationDelete " + HInterID.ToString() + ",'" + SqlText(HType) + "'", "h_p_Sc_StationDelete");

            if (ClsPub.isStrNull(ds.Tables[0].Rows[0][0]) != "OK")
            {
                sReturn = ClsPub.isStrNull(ds.Tables[0].Rows[0][0]);
                return false;
            }

            return true;

        }



        /// <summary>
        /// Removes the bill's quantity effect with -1 and then deletes the header row in one
        /// transaction, so a failed delete also restores the quantity. DeleteCheck is not called
        /// here. An exception sets sReturn, rolls back and is rethrown.
        /// </summary>
        public bool DeleteBill(Int64 HInterID, Int64 HProcExchInterID, Int64 HProcExchEntryID, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + HInterID.ToString() + ",-1");

                oCn.RunProc("delete Sc_StationInBillMain "
                 + " where HInterID=" + HInterID.ToString());
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }

        /// <summary>
        /// Returns true only when MES_CenterIDByUser has at least one row pairing the current user
        /// ID with the given center ID. A null DataSet or zero rows yields false.
        /// </summary>
        public bool CheckCenterIDByUser(Int64 HCenterID)
        {
            DataSet ds = oCn.RunProcReturn(" select 1 from MES_CenterIDByUser where HUserID='" + SqlText(ClsPub.CurUserID) + "' and HCenterID=" + HCenterID.ToString(), "h_p_Sc_StationDelete");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            return true;
        }



        public string TestWebs()
        {

            return "";
        }

        public bool DelBillMaterialOut(Int64 HInterID, string HBillNo)
        {
            return false;
        }




    }
}
