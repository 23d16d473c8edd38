/*
 * Handles one outsourced work order bill, whose header table is WW_EntrustWorkOrderBillMain and
 * whose detail table is WW_EntrustWorkOrderBillSub. ShowBill reads the header into omodel and the
 * detail rows into DetailColl. DeleteBill removes the bill inside one transaction on the inherited
 * oCn connection: it runs DeleteRelation and a stored procedure, then the base child-table
 * deletes, and deletes the main row last. Set_PrintQty adds one to the stored print count in its
 * own transaction. Any failure writes the message to sReturn where one is passed, rolls back where
 * a transaction is open, and rethrows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    /// <summary>
    /// 委外加工单
    /// </summary>
    public class ClsWW_EntrustWorkOrderBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 构造函数 程序中一直使用变量
        /// </summary>
        public ClsWW_EntrustWorkOrderBill():base()
        {
            
            // Only the first child key is filled, and it names the detail table that ShowBill
            // reads.
            MvarItemKeySub = "WW_EntrustWorkOrderBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "WW_EntrustWorkOrderBillMain";
            MvarReportTitle = "委外加工单";
            // Bill type and bill sub-type share one code.
            BillType = "1602";
            HBillSubType = "1602";
        }
        /// <summary>
        /// 单据主表
        /// </summary>
        public ClsWW_EntrustWorkOrderBillMain omodel = new ClsWW_EntrustWorkOrderBillMain();
        /// <summary>
        /// 单据明细
        /// </summary>
        public List<ClsWW_EntrustWorkOrderBillSub> DetailColl = new List<ClsWW_EntrustWorkOrderBillSub>();
        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsWW_EntrustWorkOrderBill()
        {

            // Finalizer; clears only the detail list reference.
            DetailColl = null;
        }
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回删除信息</param>
        /// <returns>成功否</returns>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The transaction opens before the first step, so the relation cleanup, the stored
                // procedure and every table delete commit together or roll back together.
                oCn.BeginTran();
                // Relation cleanup runs first, while the bill rows still exist. Its return value
                // is not checked; only an exception stops the delete.
                DeleteRelation(ref sReturn, lngBillKey);
                // The bill key is appended as digits to call the stored procedure. It runs inside
                // the same transaction, before any bill rows are deleted.
                oCn.RunProc("exec h_p_WW_EntrustWorkOrderToProcExch_Del " + lngBillKey);
                // Child tables are deleted before the main row, all four in turn.
                base.DeleteBillSub(lngBillKey);
                base.DeleteBillSub2(lngBillKey);
                base.DeleteBillSub3(lngBillKey);
                base.DeleteBillSub4(lngBillKey);
                base.DeleteBillMain(lngBillKey);
                // The success message is set before Commit. If Commit throws, the catch block
                // overwrites it with the exception message.
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                // Rolling back undoes every step after BeginTran, including the stored procedure's
                // work.
                oCn.RollBack();
                throw E;
            }

        }
        /// <summary>
        /// 调出单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回调出信息</param>
        /// <returns>成功否</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header is looked up by HInterID. Zero rows returns false and leaves omodel
                // and DetailColl as they were.
                DataSet Rs = oCn.RunProcReturn(string.Format("Select * from WW_EntrustWorkOrderBillMain Where HInterID={0}", lngBillKey), "WW_EntrustWorkOrderBillMain");
                if (Rs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 一般信息
                // Only the first matching row is read into omodel.
                omodel.HYear = Rs.Tables[0].Rows[0]["HYear"].isLong();
                omodel.HPeriod = Rs.Tables[0].Rows[0]["HPeriod"].isLong();
                omodel.HBillType = Rs.Tables[0].Rows[0]["HBillType"].isStrNull();
                omodel.HBillSubType = Rs.Tables[0].Rows[0]["HBillSubType"].isStrNull();
                omodel.HInterID = Rs.Tables[0].Rows[0]["HInterID"].isLong();
                omodel.HDate = Rs.Tables[0].Rows[0]["HDate"].isDate();
                omodel.HBillNo = Rs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Rs.Tables[0].Rows[0]["HBillStatus"].isInt();
                omodel.HCheckItemNowID = Rs.Tables[0].Rows[0]["HCheckItemNowID"].isLong();
                omodel.HCheckItemNextID = Rs.Tables[0].Rows[0]["HCheckItemNextID"].isLong();
                omodel.HCheckFlowID = Rs.Tables[0].Rows[0]["HCheckFlowID"].isLong();
                omodel.HRemark = Rs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit date columns are kept as trimmed text, while HDate goes through isDate.
                omodel.HBackDate = Rs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Rs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Rs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Rs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Rs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Rs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Rs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Rs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Rs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Rs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Rs.Tables[0].Rows[0]["HCloseType"].isBool();
                omodel.HDeleteDate = Rs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Rs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = Rs.Tables[0].Rows[0]["HDeptID"].isLong();
                omodel.HSupID = Rs.Tables[0].Rows[0]["HSupID"].isLong();
                omodel.HOrderProcNO = Rs.Tables[0].Rows[0]["HOrderProcNO"].isStrNull();
                #endregion
                Rs = oCn.RunProcReturn(string.Format("Select * from WW_EntrustWorkOrderBillSub Where HInterID={0}", lngBillKey), "WW_EntrustWorkOrderBillSub");
                // Clearing before the loop makes DetailColl reflect only the bill just loaded.
                DetailColl.Clear();
                // No matching detail rows leaves the list empty; there is no ORDER BY, so rows
                // keep the database's order.
                for (int i = 0; i <= Rs.Tables[0].Rows.Count - 1; i++)
                {
                    ClsWW_EntrustWorkOrderBillSub dt = new ClsWW_EntrustWorkOrderBillSub();
                    #region 一般信息
                    dt.HInterID = Rs.Tables[0].Rows[i]["HInterID"].isLong();
                    dt.HEntryID = Rs.Tables[0].Rows[i]["HEntryID"].isLong();
                    dt.HSourceInterID = Rs.Tables[0].Rows[i]["HSourceInterID"].isLong();
                    dt.HSourceEntryID = Rs.Tables[0].Rows[i]["HSourceEntryID"].isLong();
                    dt.HSourceBillType = Rs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    dt.HSourceBillNo = Rs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    dt.HRelationQty = Rs.Tables[0].Rows[i]["HRelationQty"].isDoule();
                    dt.HRelationMoney = Rs.Tables[0].Rows[i]["HRelationMoney"].isDoule();
                    dt.HCloseMan = Rs.Tables[0].Rows[i]["HCloseMan"].isStrNull();
                    dt.HCloseType = Rs.Tables[0].Rows[i]["HCloseType"].isBool();
                    dt.HEntryCloseDate = Rs.Tables[0].Rows[i]["HEntryCloseDate"].isDate();
                    dt.HRemark = Rs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // The work-order-specific columns start here: order number, material text,
                    // quantities, process, entrust type, next process, price, out and in
                    // quantities and dates, and process flow.
                    dt.HOrderBillNo = Rs.Tables[0].Rows[i]["HOrderBillNo"].isStrNull();
                    dt.HLeftMater = Rs.Tables[0].Rows[i]["HLeftMater"].isStrNull();
                    dt.HMaterLenModel = Rs.Tables[0].Rows[i]["HMaterLenModel"].isStrNull();
                    dt.HMaterQty = Rs.Tables[0].Rows[i]["HMaterQty"].isDoule();
                    dt.HMaterID = Rs.Tables[0].Rows[i]["HMaterID"].isLong();
                    dt.HProcID = Rs.Tables[0].Rows[i]["HProcID"].isLong();
                    dt.HQty = Rs.Tables[0].Rows[i]["HQty"].isDoule();
                    dt.HEntrustType = Rs.Tables[0].Rows[i]["HEntrustType"].isStrNull();
                    dt.HNextProcName = Rs.Tables[0].Rows[i]["HNextProcName"].isStrNull();
                    dt.HPrice = Rs.Tables[0].Rows[i]["HPrice"].isDoule();
                    // HOutQty and HInQty are read as stored; nothing here checks them against
                    // HQty.
                    dt.HOutQty = Rs.Tables[0].Rows[i]["HOutQty"].isDoule();
                    dt.HInQty = Rs.Tables[0].Rows[i]["HInQty"].isDoule();
                    dt.HInDate = Rs.Tables[0].Rows[i]["HInDate"].isDate();
                    dt.HBackSupDate = Rs.Tables[0].Rows[i]["HBackSupDate"].isDate();
                    dt.HWorkProcFlow = Rs.Tables[0].Rows[i]["HWorkProcFlow"].isStrNull();
                    #endregion
                    DetailColl.Add(dt);
                }
                // Reached only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                throw E;
            }
        }
        /// <summary>
        /// 设置打印次数
        /// </summary>
        /// <param name="sInterID">内码数组</param>
        /// <returns></returns>
        public bool Set_PrintQty(long sInterID)
        {
            try
            {
                // A transaction wraps the single update, so a failure is rolled back in the catch
                // block.
                oCn.BeginTran();
                // isnull(HPrintQty,0)+1 turns a null count into 1 and, for example, 3 into 4. The
                // return info goes to the static ClsPub.sExeReturnInfo field. If no row matches,
                // nothing changes and the method still returns true.
                oCn.RunProc("update WW_EntrustWorkOrderBillMain set HPrintQty=isnull(HPrintQty,0)+1 where HInterID=" + sInterID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                // Rolls back the open transaction before the exception is rethrown to the caller.
                oCn.RollBack();
                throw E;
            }
        }
    }
}
