/*
 * Reads, audits, unaudits and deletes one outsourced-process receipt bill, kept as a header row in
 * Sc_StationOutBillMain and line rows in Sc_StationOutBillSub, both keyed by HInterID. ShowBill
 * copies the header into omodel and the lines into DetailColl. CheckBill and AbandonCheck call
 * ShowBill first, because their later query reads the process-exchange keys from omodel. The
 * audit, unaudit and delete steps each run inside one transaction on the inherited oCn connection,
 * so the table updates and the stored-procedure calls commit or roll back together. The guard
 * methods call a stored procedure and pass only when its first returned cell is "OK"; otherwise
 * they hand that cell back as the message.
 */
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 委外工序接收单
    /// </summary>
    public class ClsSc_StationEntrustOutBill : ClsXt_BaseBill     //类名后面放": 基类名 "...多态
    {
        #region 实体变量
        /// <summary>
        /// Holds the header of the bill most recently loaded by ShowBill. A failed lookup returns
        /// before any field is assigned, so the previous bill's values stay in place.
        /// </summary>
        public Model.ClsSc_StationEntrustOutBillMain omodel = new Model.ClsSc_StationEntrustOutBillMain();   //类的实体对象
        /// <summary>
        /// Holds the line rows of the bill loaded by ShowBill, in the order the query returns them.
        /// The list is cleared and refilled on every successful header lookup.
        /// </summary>
        public List<Model.ClsSc_StationEntrustOutBillSub> DetailColl = new List<Model.ClsSc_StationEntrustOutBillSub>();
        public List<Model.ClsSc_StationEntrustOutBillSub_Item> DetailColl1 = new List<Model.ClsSc_StationEntrustOutBillSub_Item>();
        #endregion
        #region 初始化
        /// <summary>
        /// Sets the table names the base class and this class work with. MvarItemKey is spliced
        /// directly into the UPDATE statements in CheckBill and AbandonCheck, so it must name the
        /// same header table that ShowBill reads.
        /// </summary>
        public ClsSc_StationEntrustOutBill()    //类的构造函数
        {
            MvarItemKeySub = "Sc_StationOutBillSub";
            // Only one detail table is named for this bill type, so the other detail-key slots are
            // left as empty strings.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_StationOutBillMain";
            MvarReportTitle = "委外工序接收";
            // BillType and HBillSubType carry the same code for this bill.
            BillType = "3793";
            HBillSubType = "3793";
        }
        ~ClsSc_StationEntrustOutBill()    //类的析构函数
        {
           DetailColl = null;
        }
        #endregion

        #region 单据处理的方法
        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted SQL literal, and
        /// turns null into an empty string. For example, ab'c becomes ab''c. It is applied to the
        /// user name in CheckBill and to HType in DeleteCheck.
        /// </summary>
        private static string SqlQuote(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }
        public bool DelBillProdIn(long HInterID, string HBillNo)
        {
            return false;
        }
        /// <summary>
        /// 公共使用方法、把已经得到的实体类显示相应的窗体内、基类已经用虚方法进行了相应的定义
        /// 2007-07-14 11:41
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The header is looked up first. If no row is found, the method returns false with a
            // message and changes nothing. Otherwise it fills omodel from row 0 and then reloads
            // DetailColl. On any exception it sets sReturn and rethrows, so callers receive the
            // exception rather than a false result.
            try
            {
               
                // lngBillKey is a long, so the concatenated WHERE clause contains only digits.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_StationOutBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_StationOutBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first returned row is read. Text columns are trimmed through
                // ToString().Trim() or passed through ClsPub.isStrNull, and numeric, date and flag
                // columns go through the matching ClsPub converters.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                  omodel.HProcNo = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcNo"]);
                  omodel.HMainSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceInterID"]);
                  omodel.HMainSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillNo"]);
                  omodel.HBadPNL = ClsPub.isDoule(ds.Tables[0].Rows[0]["HBadPNL"]);
                  omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                  omodel.HTaxRate = ClsPub.isDoule(ds.Tables[0].Rows[0]["HTaxRate"]);
                  omodel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                  omodel.HPieceQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPieceQty"]);
                  omodel.HBadCount = ClsPub.isDoule(ds.Tables[0].Rows[0]["HBadCount"]);
                  omodel.HWasterQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HWasterQty"]);
                  omodel.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPrice"]);
                  omodel.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HMoney"]);
                  omodel.HPrice_BHS = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPrice_BHS"]);
                  omodel.HMoney_BHS = ClsPub.isDoule(ds.Tables[0].Rows[0]["HMoney_BHS"]);
                  // HProcExchInterID and HProcExchEntryID, set a few lines below, are the keys
                  // that CheckBill and AbandonCheck later use to query the process-exchange
                  // tables.
                  omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                  omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                  omodel.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcPlanInterID"]);
                  omodel.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcPlanEntryID"]);
                  omodel.HProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProcPlanBillNo"]);
                  omodel.HProcExchInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcExchInterID"]);
                  omodel.HProcExchEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcExchEntryID"]);
                  omodel.HProcExchBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProcExchBillNo"]);
                  omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                  omodel.HProcID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcID"]);
                  omodel.HICMOQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HICMOQty"]);
                  omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPlanQty"]);
                  omodel.HPlanPieceQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPlanPieceQty"]);
                  omodel.HStationOutTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HStationOutTime"]);
                  omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceID"]);
                  omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                  omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                  omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                  omodel.HReportType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReportType"]);
                  omodel.HBarCode = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode"]);
                  omodel.HAddr = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddr"]);
                  omodel.HBarCodeMaker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCodeMaker"]);
                  omodel.HBarCodeMakeDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HBarCodeMakeDate"]);
                  omodel.HSourceName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceName"]);
                    omodel.HOrderProcNO = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOrderProcNO"]);

                    omodel.HWWWorkOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HWWWorkOrderBillNo"]);
                    omodel.HWWWorkOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWWWorkOrderInterID"]);
                    omodel.HWWWorkOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWWWorkOrderEntryID"]);
             

                // The lines are loaded only after the header has been found. A bill with no lines
                // leaves DetailColl empty, and the method still reports success.
                DataSet ds1 = oCn.RunProcReturn("Select * from Sc_StationOutBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_StationOutBillSub");
                // Clearing the list first keeps lines from a previously shown bill from mixing
                // with this bill's lines.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_StationEntrustOutBillSub Mcust = new Model.ClsSc_StationEntrustOutBillSub();
                    Mcust.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    Mcust.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    Mcust.HBillNo_bak = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBillNo_bak"]);
                    Mcust.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    Mcust.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    Mcust.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    Mcust.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    Mcust.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    Mcust.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    Mcust.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    Mcust.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    Mcust.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    Mcust.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    Mcust.HProcID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcID"]);
                    Mcust.HProcNo = ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcNo"]);
                    Mcust.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    Mcust.HEmpID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEmpID"]);
                    Mcust.HSourceID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceID"]);
                    Mcust.HSourceName = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSourceName"]);
                   Mcust.HRelBeginDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HRelBeginDate"]);
                   Mcust.HRelEndDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HRelEndDate"]);
                    Mcust.HTimes = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HTimes"]);
                    Mcust.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    Mcust.HPieceQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPieceQty"]);
                    Mcust.HCheckQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HCheckQty"]);
                    Mcust.HBadCount = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HBadCount"]);
                    Mcust.HWasterQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HWasterQty"]);
                    Mcust.HWasterQty2 = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HWasterQty2"]);
                    Mcust.HWeight = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HWeight"]);
                    Mcust.HPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPrice"]);
                    Mcust.HMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HMoney"]);
                    Mcust.HOtherDeduct = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HOtherDeduct"]);
                    Mcust.HRelPay = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelPay"]);
                    Mcust.HOtherItem1 = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HOtherItem1"]);
                    Mcust.HOtherItem2 = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HOtherItem2"]);
                    Mcust.HCheckEmpID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HCheckEmpID"]);
                    Mcust.HProcPlanInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcPlanInterID"]);
                    Mcust.HProcPlanEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    Mcust.HProcPlanBillNo = ds1.Tables[0].Rows[i]["HProcPlanBillNo"].ToString().Trim();
                    Mcust.HICMOInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HICMOInterID"]);
                    Mcust.HICMOBillNo = ds1.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    Mcust.HWWOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HWWOrderInterID"]);
                    Mcust.HWWOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    Mcust.HWWOrderBillNo = ds1.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    Mcust.HSeOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    Mcust.HSeOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    Mcust.HSeOrderBillNo = ds1.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    Mcust.HProcExchInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcExchInterID"]);
                    Mcust.HProcExchEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcExchEntryID"]);
                    Mcust.HProcExchBillNo = ds1.Tables[0].Rows[i]["HProcExchBillNo"].ToString().Trim();
                    // Each detail row becomes its own new model object, so no entry in the list
                    // shares an instance with another.
                    DetailColl.Add(Mcust);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is recorded before rethrowing. When CheckBill or AbandonCheck make
                // the call, the exception lands in their own catch, which turns it into a false
                // result.
                sReturn = e.Message;
                throw e;
            }
        }
        /// <summary>
        /// Audits a bill. It loads the bill, then in one transaction stamps the current user and
        /// server date as checker and calls the relation-quantity procedure with flag 1. On
        /// success, " 审核功能！" is appended to whatever sReturn already held. On any error, sReturn is
        /// set to the exception message, the transaction is rolled back and false is returned.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUser = ClsPub.CurUserName;
                string sDate = ClsPub.GetServerDate(-1);
                // The load message goes into the shared ClsPub.sExeReturnInfo field, not into
                // sReturn. This step must run before the query below, because that query reads
                // omodel.
                if (!ShowBill(lngBillKey, ref ClsPub.sExeReturnInfo))
                {
                    sReturn = "审核失败，单据未找到!";
                    return false;
                }
                // The UPDATE and the procedure call share this transaction, so a failure in the
                // procedure also undoes the checker stamp.
                oCn.BeginTran();
                // The user name is escaped through SqlQuote. sDate comes from the server date
                // helper and is inserted as it is.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + SqlQuote(sUser) + "',HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());
                // CheckBill calls this procedure with 1, and AbandonCheck calls the same procedure
                // with -1 for the same bill.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Check_Out " + lngBillKey.ToString() + ",1");
                // This query depends on omodel.HProcExchInterID and HProcExchEntryID having been
                // filled by the ShowBill call above.
                DataSet osrcds = oCn.RunProcReturn(" select HLastProc,HFstProc from Sc_ProcessExchangeBillMain a   inner join Sc_ProcessExchangeBillSub b on a.HInterID=b.HInterID   Where a.HInterID=" + omodel.HProcExchInterID.ToString() + " and b.HEntryID=" + omodel.HProcExchEntryID.ToString() + " ", "Sc_ProcessExchangeBillMain");
                sReturn = sReturn + " 审核功能！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }
        /// <summary>
        /// Reverses an audit. If base.isUse reports the bill as in use, it returns false
        /// immediately, and sReturn holds whatever isUse wrote. Otherwise it mirrors CheckBill: it
        /// loads the bill, then in one transaction clears the checker, sets the check date to null
        /// and calls the same procedure with -1.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
           if (base.isUse(lngBillKey, ref sReturn))
           {
               return false;
           }
           try
            {
                // As in CheckBill, the load must come first so that omodel holds this bill's
                // exchange keys for the query below.
                if (!ShowBill(lngBillKey, ref ClsPub.sExeReturnInfo))
                {
                    sReturn = "反审核失败，单据未找到!";
                    return false;
                }
                oCn.BeginTran();
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='',HCheckDate=null Where HInterID=" + lngBillKey.ToString());
                // The -1 flag pairs with the 1 passed in CheckBill.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Check_Out " + lngBillKey.ToString() + ",-1");
                DataSet osrcds = oCn.RunProcReturn(" select HLastProc,HFstProc from Sc_ProcessExchangeBillMain a   inner join Sc_ProcessExchangeBillSub b on a.HInterID=b.HInterID   Where a.HInterID=" + omodel.HProcExchInterID.ToString() + " and b.HEntryID=" + omodel.HProcExchEntryID.ToString() + " ", "Sc_ProcessExchangeBillMain");

                sReturn = sReturn + " 反审核功能！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }
        public bool CheckHaveNoPass(long lngBillKey, ref string sReturn)
        {
            return true;
        }
        /// <summary>
        /// Asks h_p_Sc_StationDelete whether the bill may be deleted, passing the bill key and the
        /// escaped HType. Rows[0][0] is read unconditionally, so the procedure must return at least
        /// one row. "OK" means pass, and any other value becomes the sReturn message.
        /// </summary>
        public bool DeleteCheck(long HInterID, string HType, ref string sReturn)
        {
            DataSet ds = oCn.RunProcReturn("exec h_p_Sc_StationDelete " + HInterID.ToString() + ",'" + SqlQuote(HType) + "'", "h_p_Sc_StationDelete");
            if (ClsPub.isStrNull(ds.Tables[0].Rows[0][0]) != "OK")
            {
                sReturn = ClsPub.isStrNull(ds.Tables[0].Rows[0][0]);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Follows the same pattern with h_p_Sc_StationCheckIsKP. The bill passes only when the
        /// first cell is "OK"; any other text is returned in sReturn.
        /// </summary>
        public bool CheckIsKP(long HInterID, ref string sReturn)
        {
            DataSet ds = oCn.RunProcReturn("exec h_p_Sc_StationCheckIsKP " + HInterID.ToString(), "h_p_Sc_StationCheckIsKP");
            if (ClsPub.isStrNull(ds.Tables[0].Rows[0][0]) != "OK")
            {
                sReturn = ClsPub.isStrNull(ds.Tables[0].Rows[0][0]);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sends the bill key and both quantities to the check procedure. The doubles are formatted
        /// with ToString(), so 12.5 is sent as 12.5. As with the other guards, only a first cell of
        /// "OK" passes, and any other text becomes sReturn.
        /// </summary>
        public bool CheckQty(long HInterID, double HQty, double HPieceQty, ref string sReturn)
        {
            DataSet ds = oCn.RunProcReturn("exec h_p_MES_StationEntrustInBill_NoLot_CheckQty " + HInterID.ToString() + "," + HQty.ToString() + "," + HPieceQty.ToString(), "h_p_MES_StationEntrustInBill_NoLot_CheckQty");
            if (ClsPub.isStrNull(ds.Tables[0].Rows[0][0]) != "OK")
            {
                sReturn = ClsPub.isStrNull(ds.Tables[0].Rows[0][0]);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes a bill in one transaction. It first calls two relation-quantity procedures with
        /// -1 for this HInterID, then deletes the header and its lines. On error it sets sReturn,
        /// rolls back and rethrows, so callers must catch the exception instead of testing for
        /// false.
        /// </summary>
        public bool DeleteBill(long HInterID, long HProcExchInterID, long HProcExchEntryID, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Both -1 calls come before the DELETE statements, so they run while the bill's
                // header and line rows still exist.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Out " + HInterID.ToString() + ",-1");
                oCn.RunProc("exec h_p_WW_EntrustWorkOrderRelationQty_Out " + HInterID.ToString() + ",-1");
                // The header and its lines are removed together in the same transaction, so a
                // failure leaves both in place.
                oCn.RunProc("delete Sc_StationOutBillMain   where HInterID=" + HInterID.ToString());
                oCn.RunProc("delete Sc_StationOutBillSub   where HInterID=" + HInterID.ToString());

                oCn.Commit();               
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Returns true only when MES_CenterIDByUser has a row linking the current user ID to
        /// HCenterID. A null DataSet or an empty result returns false.
        /// </summary>
        public bool CheckCenterIDByUser(long HCenterID)
        {
            DataSet ds = oCn.RunProcReturn("select 1 from MES_CenterIDByUser where HUserID='" + ClsPub.CurUserID + "' and HCenterID=" + HCenterID.ToString(), "h_p_Sc_StationDelete");
            if ((ds == null) || (ds.Tables[0].Rows.Count == 0))
            {
                return false;
            }
            return true;        
        }
        #endregion
    }

}
