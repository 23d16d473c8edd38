/*
 * Adds, edits, displays, audits, closes and deletes one header row of Sc_StationInBillMain, using
 * the values held in omodel. AddBill, ModifyBill and DeleteBill each run in one transaction on
 * oCn, together with two quantity procedures. ModifyBill and DeleteBill call those procedures with
 * -1 before writing. AddBill and ModifyBill write the header, run h_p_MES_StationInBill_QtyCtrl,
 * and call the procedures with 1 only if that check passes. ShowBill loads omodel from the stored
 * row, and AbandonCheck uses it to confirm the bill exists. Messages reach callers through the ref
 * string sReturn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// BillType, HBillSubType, the MvarItemKey fields, oCn and isUse are not declared in this class
    /// and come from ClsXt_BaseBill.
    /// </summary>
    public class ClsSc_StationEntrustInBill : ClsXt_BaseBill 
    {
        /// <summary>
        /// Header values written by AddBill and ModifyBill and filled by ShowBill; callers must
        /// populate it before saving.
        /// </summary>
        public ClsSc_StationEntrustInBillMain omodel = new ClsSc_StationEntrustInBillMain();
        public List<ClsSc_StationEntrustInBillSub> DetailColl = new List<ClsSc_StationEntrustInBillSub>();
        /// <summary>
        /// Only MvarItemKey is read by the methods here, when CheckBill and AbandonCheck build
        /// their UPDATE; the other methods name Sc_StationInBillMain directly, so changing this key
        /// alone does not redirect them.
        /// </summary>
        public ClsSc_StationEntrustInBill()
        {
            this.MvarItemKeySub = "Sc_StationInBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_StationInBillMain";
            this.MvarReportTitle = "委外工序发出表";
            // AddBill passes BillType to ClsPub.CreateBillID. AddBill also writes BillType and
            // HBillSubType into the HBillType and HBillSubType columns, rather than taking them
            // from omodel.
            this.BillType = "3792";
            this.HBillSubType = "3792";
        }
        ~ClsSc_StationEntrustInBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example a'b becomes a''b. Numeric fields are concatenated
        /// with ToString instead.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 删除移库单子表
        public bool DelBillMaterialOut(Int64 HInterID, string HBillNo)
        {
            return false;
        }
        #endregion

        #region 修改保存单据
        /// <summary>
        /// 修改保存单据
        /// </summary>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Every statement up to Commit or RollBack shares this transaction, so a failed
                // quantity check also undoes the -1 calls and the UPDATE.
                oCn.BeginTran();
               

                // Both procedures run here with -1 for the bill and again after the check with 1,
                // matching DeleteBill (-1 only) and AddBill (1 only); keep the pairs matched when
                // changing either side.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + lngBillKey.ToString() + ",-1");
                oCn.RunProc("exec h_p_WW_EntrustWorkOrderRelationQty_In " + lngBillKey.ToString() + ",-1");



                // Rewrites only these columns; source links such as HICMOInterID, HProcExchInterID
                // and the work-order fields keep the values written at insert. Text values pass
                // through SqlStr and numbers through ToString.
                oCn.RunProc("UpDate Sc_StationInBillMain set " +  //单据主表
                    
                 "  HBillNo ='" + SqlStr(omodel.HBillNo) + "'," +
                 "  HRemark ='" + SqlStr(omodel.HRemark) + "'," +
                 "  HUpDater ='" + ClsPub.CurUserName + "'," +
                 "  HUpDateDate =getdate()," +
                 " HInnerBillNo ='" + SqlStr(omodel.HInnerBillNo) + "'," +
                 " HSupID =" + omodel.HSupID.ToString() + "," +
                 " HQty =" + omodel.HQty.ToString() + "," +
                 " HPieceQty =" + omodel.HPieceQty.ToString() + "," +
                 " HPrice =" + omodel.HPrice.ToString() + "," +
                 " HMoney =" + omodel.HMoney.ToString() + "," +
                 " HTaxRate =" + omodel.HTaxRate.ToString() + "," +
                   " HMaterID =" + omodel.HMaterID.ToString() + "," +
                 " HProcID =" + omodel.HProcID.ToString() + "," +
                " HProcNo =" + omodel.HProcNo.ToString() + "," +
                " HOrderProcNO ='" + SqlStr(omodel.HOrderProcNO.ToString()) + "'" +
                 " where HInterID=" + lngBillKey.ToString());

                // The check and the re-apply calls below read omodel.HInterID, not lngBillKey, so
                // the key is copied first.
                omodel.HInterID = lngBillKey;
                foreach (ClsSc_StationEntrustInBillSub sSubModel in this.DetailColl)
                {
                }

                // Runs after the UPDATE inside the same transaction, so the procedure sees the new
                // header values.
                DataSet oDo =  oCn.RunProcReturn("exec h_p_MES_StationInBill_QtyCtrl " + omodel.HInterID.ToString(), "h_p_MES_StationInBill_QtyCtrl");
            // A null result, an empty first table, or HBack equal to "2" each roll back everything
            // since BeginTran and return false.
            if (oDo == null)
            {
                sReturn = "判断数量失败！";
                oCn.RollBack();
                return false;
            }
            if (oDo.Tables[0].Rows.Count == 0)
            {
                sReturn = "判断数量失败！";
                oCn.RollBack();
                return false;
            }
            // For HBack "2" the procedure's HBackRemark text becomes the message returned to the
            // caller.
            if (ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HBack"]) == "2")
            {
                sReturn = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HBackRemark"]);
                oCn.RollBack();
                return false;
            }
            // Reached only when the check passes; calls both quantity procedures with 1 for the
            // edited bill.
            oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + omodel.HInterID.ToString() + ",1");
            oCn.RunProc("exec h_p_WW_EntrustWorkOrderRelationQty_In " + omodel.HInterID.ToString() + ",1");

                // Appends to whatever sReturn already held instead of replacing it.
                sReturn = sReturn + "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The message goes to sReturn and the transaction is rolled back before the
                // exception is rethrown, so callers get both.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        #endregion

        #region 保存新增单据
        /// <summary>
        /// 保存并新增单据
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key comes from ClsPub.CreateBillID, which runs before BeginTran and so
                // sits outside the transaction; its message goes to ClsPub.sExeReturnInfo, not
                // sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // Columns and values are paired by position; a new column needs an entry at the
                // same index in both lists. HDate, HMakeDate, HStationInTime and HBarCodeMakeDate
                // take the server's getdate() rather than omodel values.
                oCn.RunProc("Insert Into Sc_StationInBillMain " +  //单据主表
                 " (" + "HBillType" + "," + "HBillSubType" + "," + "HInterID" + "," + "HBillNo" + "," + "HBillStatus" + "," + "HDate" + "," +
                 "HMaker" + "," + "HMakeDate" + "," + "HYear" + "," + "HPeriod" + "," + "HRemark" +
                  "," + "HInnerBillNo" + "," + "HICMOInterID" + "," + "HICMOBillNo" + "," + "HProcPlanInterID" + "," + "HProcPlanEntryID" + "," + "HProcPlanBillNo" + "," + "HProcExchInterID" + "," +
                 "HProcExchEntryID" + "," + "HProcExchBillNo" + "," + "HMaterID" + "," + "HProcID" + "," + "HICMOQty" + "," + "HPlanQty" + "," + "HStationInTime" + "," +
                 "HSourceID" + "," + "HGroupID" + "," + "HDeptID" + "," + "HEmpID" + "," + "HBarCode" + "," + "HAddr" + "," + "HBarCodeMaker" + "," + "HBarCodeMakeDate" +
                  "," + "HSupID" + "," + "HTaxRate" + "," + "HQty" + "," + "HPrice" + "," + "HMoney" + "," + "HPieceQty" +
                 "," + "HProcNo" + "," + "HOrderProcNO" + "," + "HWWWorkOrderBillNo" + "," + "HWWWorkOrderInterID" + "," + "HWWWorkOrderEntryID" + ")" +
                 "  values" +
                 "('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillStatus.ToString() + ",getdate(),'" + ClsPub.CurUserName + "',getdate()," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "'" +
                 ",'" + SqlStr(omodel.HInnerBillNo) + "'," + omodel.HICMOInterID.ToString() + ",'" + SqlStr(omodel.HICMOBillNo) + "'," + omodel.HProcPlanInterID.ToString() + "," + omodel.HProcPlanEntryID.ToString() + ",'" + SqlStr(omodel.HProcPlanBillNo) + "'," + omodel.HProcExchInterID.ToString() + "," + omodel.HProcExchEntryID.ToString() + ",'" + SqlStr(omodel.HProcExchBillNo) + "'," + omodel.HMaterID.ToString() +
                 "," + omodel.HProcID.ToString() + "," + omodel.HICMOQty.ToString() + "," + omodel.HPlanQty.ToString() + ",getdate()," + omodel.HSourceID.ToString() + "," +
                  omodel.HGroupID.ToString() + "," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",'" + SqlStr(omodel.HBarCode) + "','" + SqlStr(omodel.HAddr) + "','" + SqlStr(omodel.HBarCodeMaker) + "'" +
                 ",getdate()" + "," + omodel.HSupID.ToString() + "," + omodel.HTaxRate.ToString() + "," + omodel.HQty.ToString() + "," + omodel.HPrice.ToString() + "," + omodel.HMoney.ToString() + "," + omodel.HPieceQty.ToString() +
                 "," + omodel.HProcNo.ToString() + ",'" + SqlStr(omodel.HOrderProcNO.ToString()) + "','" + SqlStr(omodel.HWWWorkOrderBillNo.ToString()) + "'," + omodel.HWWWorkOrderInterID.ToString() + "," + omodel.HWWWorkOrderEntryID.ToString() + ") ");
                foreach (ClsSc_StationEntrustInBillSub sSubModel in this.DetailColl)
                {
                }
              
               
                // Same quantity check as in ModifyBill, run after the insert so the new row is
                // included.
                DataSet oDo =  oCn.RunProcReturn("exec h_p_MES_StationInBill_QtyCtrl " + omodel.HInterID.ToString(), "h_p_MES_StationInBill_QtyCtrl");
                if (oDo == null)
                {
                    sReturn = "判断数量失败！";
                    oCn.RollBack();
                    return false;
                }
                if (oDo.Tables[0].Rows.Count == 0)
                {
                    sReturn = "判断数量失败！";
                    oCn.RollBack();
                    return false;
                }
                if (ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HBack"])=="2")
                {
                    sReturn = ClsPub.isStrNull (oDo.Tables[0].Rows[0]["HBackRemark"]);
                    oCn.RollBack();
                    return false;
                }
                // Calls both quantity procedures with 1 only after the check passes; no -1 step
                // runs here because the bill is new.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + omodel.HInterID.ToString()+",1");
                oCn.RunProc("exec h_p_WW_EntrustWorkOrderRelationQty_In " + omodel.HInterID.ToString() + ",1");
                // Appends to whatever sReturn already held instead of replacing it.
                sReturn = sReturn + "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The message goes to sReturn and the transaction is rolled back before the
                // exception is rethrown, so callers get both.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
          
        }
        #endregion

        #region 显示单据
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Runs no transaction. A missing row returns false with a message rather than
                // throwing; any other error is rethrown after its message is put in sReturn.
                DataSet oDo = oCn.RunProcReturn("Select * from Sc_StationInBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_StationInBillMain");
                if (oDo.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Each column is read by name from the first row, so a renamed or missing column
                // throws.
                this.omodel.HInterID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = oDo.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(oDo.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(oDo.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDo.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oDo.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oDo.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HBillType = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HMaker = oDo.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // ToString on a DBNull value yields an empty string, so unset audit names and
                // dates come back as "".
                this.omodel.HMakeDate = oDo.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDo.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDo.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = oDo.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDo.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDo.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDo.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = oDo.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDo.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = oDo.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDo.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();



                // These columns are all listed in the INSERT, but several are not part of
                // ModifyBill's UPDATE.
                this.omodel.HInnerBillNo = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HInnerBillNo"]);
                this.omodel.HSupID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HTaxRate = ClsPub.isDoule(oDo.Tables[0].Rows[0]["HTaxRate"]);
                this.omodel.HQty = ClsPub.isDoule(oDo.Tables[0].Rows[0]["HQty"]);
                this.omodel.HPieceQty = ClsPub.isDoule(oDo.Tables[0].Rows[0]["HPieceQty"]);
                this.omodel.HPrice = ClsPub.isDoule(oDo.Tables[0].Rows[0]["HPrice"]);
                this.omodel.HMoney = ClsPub.isDoule(oDo.Tables[0].Rows[0]["HMoney"]);
                this.omodel.HICMOInterID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HICMOInterID"]); this.omodel.HICMOBillNo = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HICMOBillNo"]);
                this.omodel.HProcPlanInterID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HProcPlanInterID"]);
                this.omodel.HProcPlanEntryID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HProcPlanEntryID"]);
                this.omodel.HProcPlanBillNo = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HProcPlanBillNo"]);
                this.omodel.HProcExchInterID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HProcExchInterID"]);
                this.omodel.HProcExchEntryID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HProcExchEntryID"]);
                this.omodel.HProcExchBillNo = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HProcExchBillNo"]);
                this.omodel.HMaterID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HProcID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HProcID"]);
                this.omodel.HICMOQty = ClsPub.isDoule(oDo.Tables[0].Rows[0]["HICMOQty"]);
                this.omodel.HPlanQty = ClsPub.isDoule(oDo.Tables[0].Rows[0]["HPlanQty"]);
                this.omodel.HStationInTime = ClsPub.isDate(oDo.Tables[0].Rows[0]["HStationInTime"]);
                this.omodel.HSourceID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HSourceID"]);
                this.omodel.HGroupID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HGroupID"]);
                this.omodel.HDeptID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HReportType = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HReportType"]);
                this.omodel.HBarCode = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HBarCode"]);
                this.omodel.HAddr = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HAddr"]);
                this.omodel.HBarCodeMaker = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HBarCodeMaker"]);
                this.omodel.HBarCodeMakeDate = ClsPub.isDate(oDo.Tables[0].Rows[0]["HBarCodeMakeDate"]);
                // HReportType and HSourceName are read here but appear in neither the INSERT nor
                // the UPDATE in this class.
                this.omodel.HSourceName = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HSourceName"]);
                this.omodel.HProcNo = ClsPub.isLong(oDo.Tables[0].Rows[0]["HProcNo"]);
                this.omodel.HOrderProcNO = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HOrderProcNO"]);
                this.omodel.HWWWorkOrderBillNo = ClsPub.isStrNull(oDo.Tables[0].Rows[0]["HWWWorkOrderBillNo"]);
                this.omodel.HWWWorkOrderInterID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HWWWorkOrderInterID"]);
                this.omodel.HWWWorkOrderEntryID = ClsPub.isLong(oDo.Tables[0].Rows[0]["HWWWorkOrderEntryID"]);
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion

        #region 审核单据
        public bool CheckBill(Int64 lngBillKey,ref string sReturn)
        {
            //单据审核
            try
            {
                string  CurUserName =ClsPub.CurUserName;
                // The check date comes from ClsPub.GetServerDate and is stored as a quoted string.
                string sDate = ClsPub.GetServerDate(-1);    //获取服务器时间
                oCn.BeginTran();
                // The table name comes from MvarItemKey, set in the constructor.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + SqlStr(CurUserName) + "',HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());
                // The check procedure runs with 1 here; AbandonCheck runs it with -1 for the same
                // bill.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Check_In " + lngBillKey.ToString()+",1");
                
                sReturn = sReturn + " 审核功能！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Unlike AddBill, ModifyBill and DeleteBill, errors here roll back and return
                // false instead of rethrowing.
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }
        #endregion
         
        #region 取消单据
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            // sReturn is passed to isUse by ref, so any message it sets is what the caller sees
            // when the method returns false here without changing anything.
            if (isUse(lngBillKey, ref sReturn))
            {

                return false;
            }
            try
            {
                 
                // ShowBill serves as an existence check and overwrites omodel with the stored row;
                // its message goes to ClsPub.sExeReturnInfo rather than sReturn.
                if (!ShowBill(lngBillKey, ref ClsPub.sExeReturnInfo))
                {
                    sReturn = "反审核失败，单据未找到!";
                    return false;
                }
                oCn.BeginTran();
                // Clears the checker and sets the check date to null, then reverses the check
                // procedure with -1 in the same transaction.
                oCn.RunProc(" Update " + MvarItemKey + "  set HChecker='',HCheckDate=null Where HInterID=" + lngBillKey.ToString());
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Check_In " + lngBillKey.ToString() + ",-1");
                sReturn = sReturn + " 反审核功能！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Errors roll back and return false with the message instead of rethrowing.
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }
        #endregion

        #region 删除单据校验
        public bool DeleteCheck(Int64 HInterID,string HType,ref string sReturn)
        {
             // HType is escaped with SqlStr. The first cell of the first row is the procedure's
             // verdict: "OK" allows the action, and any other text is returned as the refusal
             // message.
             DataSet oDoDo = oCn.RunProcReturn("exec h_p_Sc_StationDelete "+HInterID.ToString()+",'"+SqlStr(HType)+"'", "h_p_Sc_StationDelete");

             if (ClsPub.isStrNull(oDoDo.Tables[0].Rows[0][0].ToString()) != "OK")
             {
                 sReturn = ClsPub.isStrNull(oDoDo.Tables[0].Rows[0][0].ToString());
                 return false;
             }
            return true;
        }
        #endregion

        #region 删除单据
        public bool DeleteBill(Int64 HInterID, Int64 HProcExchInterID, Int64 HProcExchEntryID, ref string sReturn)
        {
            try
            {

                // This method does not call DeleteCheck.
                oCn.BeginTran();
                
                // Calls both quantity procedures with -1 before the DELETE, in the same
                // transaction; the header row is removed only if both complete.
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_In " + HInterID.ToString() + ",-1");
                oCn.RunProc("exec h_p_WW_EntrustWorkOrderRelationQty_In " + HInterID.ToString() + ",-1");
                oCn.RunProc("delete Sc_StationInBillMain   where HInterID=" + HInterID.ToString());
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
        #endregion

        #region 检测生产订单部门对应基本权限
        public bool CheckCenterIDByUser(Int64 HCenterID)
        {
            DataSet oDo;
            // Returns true when MES_CenterIDByUser has a row pairing ClsPub.CurUserID with
            // HCenterID; a null result or no rows returns false.
            oDo = oCn.RunProcReturn("select 1 from MES_CenterIDByUser where HUserID='" + ClsPub.CurUserID + "' and HCenterID=" + HCenterID.ToString(), "h_p_Sc_StationDelete");
            if (oDo == null || oDo.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 关闭单据
        public bool CloseBill(Int64 HInterID)
        {
            
            // Runs outside any transaction and returns true whatever the UPDATE affects; it sets
            // HCloseType to 2 and stamps the closer and the server time.
            oCn.RunProc("update Sc_StationInBillMain set HCloseMan='" + ClsPub.CurUserName + "',HCloseDate=getdate(),HCloseType=2    where HInterID=" + HInterID.ToString());
            return true;
        }

        #endregion

        #region 取消关闭单据
        public bool CancelClose(Int64 HInterID)
        {
            
            // Undoes CloseBill by storing an empty closer, a null close date and HCloseType 0; it
            // also returns true whatever the UPDATE affects.
            oCn.RunProc("update Sc_StationInBillMain set HCloseMan='" + string.Empty + "',HCloseDate=null,HCloseType=0    where HInterID=" + HInterID.ToString());
            return true;
        }
        #endregion

        #region 数据是否转制造费用
        public bool CheckIsKP(Int64 HInterID, ref string sReturn)
        {
            // Uses the same convention as DeleteCheck: "OK" in the first cell means true, and any
            // other text is returned in sReturn with false.
            DataSet oDoDo = oCn.RunProcReturn("exec h_p_Sc_StationInBill_CheckIsKP " + HInterID.ToString(), "h_p_Sc_StationCheckIsKP");

            if (ClsPub.isStrNull(oDoDo.Tables[0].Rows[0][0].ToString()) != "OK")
            {
                sReturn = ClsPub.isStrNull(oDoDo.Tables[0].Rows[0][0].ToString());
                return false;
            }
            return true;
        }
        #endregion
    }
}
