/*
 * Writes and reads a stop-work bill in Sc_MESStopWorkBillMain and Sc_MESStopWorkBillSub by
 * building SQL text and running it through the inherited oCn connection. AddBill and ModifyBill
 * take their values from omodel, which a caller or ShowBill fills first. Each writes the header
 * between BeginTran and Commit, rolling back and rethrowing on any exception. ModifyBill also
 * calls DeleteRelation and DeleteBillSub before committing. ShowBill reloads omodel and DetailColl
 * for a bill key, CheckBill stamps the checker and check date, and each string value passes
 * through SqlText before being placed in quotes.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;
using System.Data;


namespace DAL
{
    #region 生产管理-MES管理-停工单
    /// <summary>
    /// Stop-work bill class built on ClsXt_BaseBill. It does not override DeleteRelation, so
    /// ModifyBill calls the base version.
    /// </summary>
    public class ClsSc_MESStopWorkBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header values that AddBill and ModifyBill write and ShowBill fills. Whatever the object
        /// holds at call time is written.
        /// </summary>
        public ClsSc_MESStopWorkBillMain omodel = new ClsSc_MESStopWorkBillMain();
        /// <summary>
        /// Detail entries; ShowBill rebuilds the list with one entry per detail row.
        /// </summary>
        public List<ClsSc_MESStopWorkBillSub> DetailColl = new List<ClsSc_MESStopWorkBillSub>();
        /// <summary>
        /// MvarItemKey names the main table that CheckBill builds its UPDATE on. BillType is also
        /// passed to ClsPub.CreateBillID in AddBill.
        /// </summary>
        public ClsSc_MESStopWorkBill()
        {
            //单据从表关键字
            this.MvarItemKeySub = "Sc_MESStopWorkBillSub";
            //单据副表关键字2
            this.MvarItemKeySub2 = "";
            //单据副表关键字3
            this.MvarItemKeySub3 = "";
            //单据副表关键字4
            this.MvarItemKeySub4 = "";
            //单据主表关键字
            this.MvarItemKey = "Sc_MESStopWorkBillMain";
            //标题
            this.MvarReportTitle = "停工单";
            //单据类型
            this.BillType = "3789";
            //单据子类型
            this.HBillSubType = "3789";
        }

        /// <summary>
        /// Finalizer that drops the reference to the detail list.
        /// </summary>
        ~ClsSc_MESStopWorkBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each apostrophe, so it's
        /// becomes it''s. Null becomes an empty string, giving ''. Callers still add the
        /// surrounding quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The header UPDATE, DeleteRelation and DeleteBillSub all run after BeginTran and
                // before Commit or RollBack on oCn.
                this.oCn.BeginTran();

                #region 主表

                // Rewrites the editable header columns for the key. Text goes through SqlText,
                // most numbers are unquoted, and DateTime values are written with ToString(),
                // whose format follows the current culture and must be one the database accepts.
                // HUpDater takes the current user and HUpDateDate the server clock, whatever
                // omodel holds. HMaker, HMakeDate and HBillType are not in the SET list, so an
                // edit keeps their stored values.
                this.oCn.RunProc("UpDate Sc_MESStopWorkBillMain set "
                    + "   HBillNo='" + SqlText(this.omodel.HBillNo) + "'"
                    + ",HDate='" + this.omodel.HDate.ToString() + "'"
                    + ",HYear='" + this.omodel.HYear.ToString() + "'"
                    + ",HPeriod='" + this.omodel.HPeriod.ToString() + "'"
                    + ",HBillStatus='" + this.omodel.HBillStatus.ToString() + "'"
                    + ",HRemark='" + SqlText(this.omodel.HRemark) + "'"
                    + ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'"
                    + ",HUpDateDate=getdate()"
                    + ",HPrintQty=" + this.omodel.HPrintQty.ToString()
                    + ",HICMOInterID=" + this.omodel.HICMOInterID.ToString()
                    + ",HICMOBillNo='" + SqlText(this.omodel.HICMOBillNo) + "'"
                    + ",HProcPlanInterID=" + this.omodel.HProcPlanInterID.ToString()
                    + ",HProcPlanEntryID=" + this.omodel.HProcPlanEntryID.ToString()
                    + ",HProcPlanBillNo='" + SqlText(this.omodel.HProcPlanBillNo) + "'"
                    + ",HProcExchInterID=" + this.omodel.HProcExchInterID.ToString()
                    + ",HProcExchEntryID=" + this.omodel.HProcExchEntryID.ToString()
                    + ",HProcExchBillNo='" + SqlText(this.omodel.HProcExchBillNo) + "'"
                    + ",HMaterID=" + this.omodel.HMaterID.ToString()
                    + ",HProcID=" + this.omodel.HProcID.ToString()
                    + ",HICMOQty=" + this.omodel.HICMOQty.ToString()
                    + ",HPlanQty=" + this.omodel.HPlanQty.ToString()
                    + ",HStopBeginWorkTime='" + this.omodel.HStopBeginWorkTime.ToString() + "'"
                    + ",HStopEndWorkTime='" + this.omodel.HStopEndWorkTime.ToString() + "'"
                    + ",HSourceID=" + this.omodel.HSourceID.ToString()
                    + ",HGroupID=" + this.omodel.HGroupID.ToString()
                    + ",HDeptID=" + this.omodel.HDeptID.ToString()
                    + ",HEmpID=" + this.omodel.HEmpID.ToString()
                    + ",HStopReason='" + SqlText(this.omodel.HStopReason) + "'"
                    + ",HReportType='" + SqlText(this.omodel.HReportType) + "'"
                    + ",HBarCode='" + SqlText(this.omodel.HBarCode) + "'"
                    + ",HAddr='" + SqlText(this.omodel.HAddr) + "'"
                    + ",HBarCodeMaker='" + SqlText(this.omodel.HBarCodeMaker) + "'"
                    + ",HBarCodeMakeDate='" + this.omodel.HBarCodeMakeDate.ToString() + "'"
                    + " where HInterID=" + lngBillKey.ToString());

                #endregion

                #region   删除原单据关联关系

                // Calls the base-class DeleteRelation, since this class has no override, and
                // passes sReturn through by reference.
                DeleteRelation(ref sReturn, lngBillKey);

                #endregion

                #region   删除原单据体

                // Runs after the header update, within the same try, so a failure here also rolls
                // back the header change.
                this.DeleteBillSub(lngBillKey);

                #endregion    

                // Aligns omodel with the key being edited, because the UPDATE used lngBillKey and
                // not omodel.HInterID.
                omodel.HInterID = lngBillKey;

                #region 写入明细

                foreach (ClsSc_MESStopWorkBillSub fsub in DetailColl)
                {

                }

                #endregion

                sReturn = "修改单据成功！";
                // sReturn is set before Commit, so if Commit throws, the catch replaces the
                // success message with the error.
                this.oCn.Commit();
                return true;
            }
            catch (Exception f)
            {
                sReturn = f.Message;
                // Rolls back after any exception from the update, the deletes or the commit, then
                // rethrows with the message already in sReturn.
                this.oCn.RollBack();
                throw f;
            }
        }
        /// <summary>
        /// 插入单据
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            // CreateBillID runs before BeginTran, so the new ID is taken outside the transaction
            // and stays in omodel even if the insert rolls back. The INSERT writes BillType and
            // HBillSubType from this class rather than from omodel, and HMaker from the current
            // user.
            try
            {
                //生成单据号
                this.omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);

                //开始写入数据库
                this.oCn.BeginTran();

                #region 插入主表           


                // HDate, HMakeDate, HStopBeginWorkTime and HBarCodeMakeDate take the server time
                // from getdate(), so the values of these fields in omodel are ignored on insert.
                // HStopEndWorkTime is written with its time, as in ModifyBill.
                this.oCn.RunProc("Insert Into Sc_MESStopWorkBillMain (HBillType,HBillSubType,HInterID,HBillNo,HBillStatus,HDate,HMaker,"
                                + "HMakeDate,HYear,HPeriod,HRemark,HICMOInterID,HICMOBillNo,HProcPlanInterID,HProcPlanEntryID,HProcPlanBillNo,HProcExchInterID,HProcExchEntryID,HProcExchBillNo,HMaterID,HProcID,HICMOQty,HPlanQty,HStopBeginWorkTime,HStopEndWorkTime,HSourceID,HGroupID,HDeptID,HEmpID,HStopReason,HReportType,HBarCode,HAddr,HBarCodeMaker,HBarCodeMakeDate) "
                                + " values("
                                + "'" + this.BillType + "'"
                                + ",'" + this.HBillSubType + "'"
                                + "," + this.omodel.HInterID.ToString()
                                + ",'" + SqlText(this.omodel.HBillNo) + "'"
                                + "," + this.omodel.HBillStatus.ToString()
                                + ",getdate()"
                                + ",'" + SqlText(ClsPub.CurUserName) + "'"
                                + ",getdate()"
                                + "," + this.omodel.HYear.ToString()
                                + "," + this.omodel.HPeriod.ToString()
                                + ",'" + SqlText(this.omodel.HRemark) + "'"
                                + "," + this.omodel.HICMOInterID.ToString()
                                + ",'" + SqlText(this.omodel.HICMOBillNo) + "'"
                                + "," + this.omodel.HProcPlanInterID.ToString()
                                + "," + this.omodel.HProcPlanEntryID.ToString()
                                + ",'" + SqlText(this.omodel.HProcPlanBillNo) + "'"
                                + "," + this.omodel.HProcExchInterID.ToString()
                                + "," + this.omodel.HProcExchEntryID.ToString()
                                + ",'" + SqlText(this.omodel.HProcExchBillNo) + "'"
                                + "," + this.omodel.HMaterID.ToString()
                                + "," + this.omodel.HProcID.ToString()
                                + "," + this.omodel.HICMOQty.ToString()
                                + "," + this.omodel.HPlanQty.ToString()
                                + ",getdate()"
                                + ",'" + this.omodel.HStopEndWorkTime.ToString() + "'"
                                + "," + this.omodel.HSourceID.ToString()
                                + "," + this.omodel.HGroupID.ToString()
                                + "," + this.omodel.HDeptID.ToString()
                                + "," + this.omodel.HEmpID.ToString()
                                + ",'" + SqlText(this.omodel.HStopReason) + "'"
                                + ",'" + SqlText(this.omodel.HReportType) + "'"
                                + ",'" + SqlText(this.omodel.HBarCode) + "'"
                                + ",'" + SqlText(this.omodel.HAddr) + "'"
                                + ",'" + SqlText(this.omodel.HBarCodeMaker) + "'"
                                + ",getdate()"
                	            + ") ");


                #endregion

                #region 写入明细

                foreach (ClsSc_MESStopWorkBillSub fsub in DetailColl)
                {
                }

                #endregion

                sReturn = "新增单据成功！";

                // Commit ends the transaction begun after the ID was created. If it fails, the
                // catch rolls back and rethrows.
                this.oCn.Commit();

                return true;
            }
            catch (Exception f)
            {
                sReturn = f.Message;
                this.oCn.RollBack();
                throw f;
            }

        }
        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                #region 读取主表信息

                // Header lookup by key. When no row matches, the method returns false with the
                // message and leaves omodel and DetailColl untouched.
                DataSet ds = this.oCn.RunProcReturn("Select * from Sc_MESStopWorkBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MESStopWorkBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Header fields are copied into omodel in place. A column missing from the result
                // makes the DataRow indexer throw, which lands in the catch.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);

                // ToString().Trim() turns a DBNull column into an empty string.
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

                // Audit fields stay trimmed strings, so an unset value reads as empty.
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

                this.omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                this.omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                this.omodel.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcPlanInterID"]);
                this.omodel.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcPlanEntryID"]);
                this.omodel.HProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProcPlanBillNo"]);
                this.omodel.HProcExchInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcExchInterID"]);
                this.omodel.HProcExchEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcExchEntryID"]);
                this.omodel.HProcExchBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProcExchBillNo"]);
                this.omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HProcID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcID"]);
                this.omodel.HICMOQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOQty"]);
                this.omodel.HPlanQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HPlanQty"]);
                // Both stop times, like HDate and HBarCodeMakeDate, are converted with isDate.
                this.omodel.HStopBeginWorkTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HStopBeginWorkTime"]);
                this.omodel.HStopEndWorkTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HStopEndWorkTime"]);
                this.omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceID"]);
                this.omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                this.omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HStopReason = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HStopReason"]);
                this.omodel.HReportType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReportType"]);
                this.omodel.HBarCode = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode"]);
                this.omodel.HAddr = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddr"]);
                this.omodel.HBarCodeMaker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCodeMaker"]);
                this.omodel.HBarCodeMakeDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HBarCodeMakeDate"]);

                #endregion

                #region 读取明细信息到datatable

                // Detail rows for the same key, sorted by HEntryID.
                DataSet dsSub = this.oCn.RunProcReturn("Select * from Sc_MESStopWorkBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MESStopWorkBillSub");

                // Cleared only after the header was found, so a missing bill keeps the earlier
                // list.
                DetailColl.Clear();
                for (int row = 0; row < dsSub.Tables[0].Rows.Count; row++)
                {
                    ClsSc_MESStopWorkBillSub fsub = new ClsSc_MESStopWorkBillSub();
                    // One ClsSc_MESStopWorkBillSub is added per detail row, so DetailColl.Count
                    // matches the number of rows. An empty result leaves the list empty.
                    DetailColl.Add(fsub);
                }

                #endregion

                // Reached only when both queries succeed.
                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception f)
            {
                // The message goes into sReturn before the rethrow; omodel may already be partly
                // overwritten.
                sReturn = f.Message;
                throw f;
            }
        }
        /// <summary>
        /// 单据审核
        /// </summary>
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The checker is the current user name, escaped with SqlText in the UPDATE below.
                string sCurUser = ClsPub.CurUserName;
                // The check date is text from ClsPub.GetServerDate and is placed between quotes
                // unchanged.
                string sCurDate = ClsPub.GetServerDate(-1);

                // Updates the table named by MvarItemKey outside any transaction. RunProc's result
                // is not examined, so the method returns true whenever RunProc does not throw,
                // even if no row has the key.
                this.oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + SqlText(sCurUser) + "',HCheckDate='" + sCurDate + "' Where HInterID=" + lngBillKey.ToString());

                // Success clears sReturn rather than setting a message.
                sReturn = "";
                return true;
            }
            catch (Exception f)
            {
                sReturn = f.Message;
                // On failure the message is placed in sReturn and the exception is rethrown.
                throw f;
            }
        }
    }
    #endregion
}
