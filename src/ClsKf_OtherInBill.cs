/*
 * Loads and saves "other inbound" stock bills (type 1203) against the Kf_ICStockBillMain and
 * Kf_ICStockBillSub tables, plus their WMS scheme lines. ShowBill fills omodel and DetailColl from
 * the header and detail rows, and ShowBill_Scheme fills DetailSubColl; these in-memory collections
 * are the shared state callers read. AddBill_PDA goes the other way: it takes a filled omodel,
 * fixes its accounting year and period, and writes and posts the bill in one transaction. CheckKF
 * hands a bill to a stored procedure for approval or unapproval and turns its one-row reply into a
 * bool and a message. SQL is built by string concatenation, with SqlText quoting text values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
namespace DAL
{
    /// <summary>
    /// The base class supplies the connection oCn and the fields set in the constructor
    /// (MvarItemKey, BillType, HBillSubType and the others).
    /// </summary>
    public class ClsKf_OtherInBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model: ShowBill fills it from the database, and AddBill_PDA reads it, which
        /// requires the caller to fill HInterID, HDate, HBillNo, HBillerID and the other values
        /// first.
        /// </summary>
        public Model.ClsKf_OtherInBillMain omodel = new Model.ClsKf_OtherInBillMain();//主表对象
        /// <summary>
        /// Detail lines, rebuilt on each ShowBill call from Kf_ICStockBillSub.
        /// </summary>
        public List<Model.ClsKf_OtherInBillSub> DetailColl = new List<Model.ClsKf_OtherInBillSub>();//明细对象集合
        /// <summary>
        /// Scheme lines, rebuilt on each ShowBill_Scheme call from Kf_ICStockBillSub_WMS.
        /// </summary>
        public List<Model.ClsKf_OtherInBillScheme> DetailSubColl = new List<Model.ClsKf_OtherInBillScheme>();//方案明细对象集合

        /// <summary>
        /// Sets the table names and bill type. BillType "1203" later filters the WMS scheme rows
        /// and is written into HBillType on insert.
        /// </summary>
        public ClsKf_OtherInBill()
        {
            //初始化参数
            this.MvarItemKeySub = "Kf_ICStockBillSub";//明细表名称
            // Only one detail table is used, so the second to fourth detail keys are left empty.
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Kf_ICStockBillMain";//主单表名称
            this.MvarReportTitle = "其他入库单";//单据中文名称
            this.BillType = "1203";//单据类型
            this.HBillSubType = "1203";//单据子类型
        }
        ~ClsKf_OtherInBill()
        {
            // Drops the reference to the detail list; the header model and scheme list are not
            // touched here.
            DetailColl = null;
        }
        /// <summary>
        /// 赋值对象
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reads the header row with HInterID equal to lngBillKey, then every detail row with
            // the same key. A missing bill returns false, and any database error is rethrown.
            try
            {
                DataSet odata;
                // Only row 0 is read below, so if several header rows shared the key, the others
                // would be ignored.
                odata = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey, "Kf_ICStockBillMain");

                // A missing header returns false before anything is assigned, so omodel and
                // DetailColl keep whatever they held from an earlier call.
                if (odata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and bool columns go through the ClsPub converters. Audit fields
                // such as HCheckDate and HMakeDate are kept as trimmed strings, where
                // DBNull.ToString() gives an empty string.
                omodel.HYear = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(odata.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(odata.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate =  Pub_Class.ClsPub.isDate(odata.Tables[0].Rows[0]["HDate"]);
                // HBillNo is read with ToString().Trim() rather than isStrNull, so a value like "
                // A01 " is stored as "A01".
                omodel.HBillNo = odata.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(odata.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odata.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = odata.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odata.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odata.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odata.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odata.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odata.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odata.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odata.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = odata.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odata.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(odata.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = odata.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odata.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(odata.Tables[0].Rows[0]["HDeptID"]);
                
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(odata.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(odata.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = Pub_Class.ClsPub.isBool(odata.Tables[0].Rows[0]["HRedBlueFlag"]);
                DataSet odata1;
                // The query has no ORDER BY, so DetailColl follows the order in which the database
                // returns the rows, not necessarily HEntryID order.
                odata1 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey, "Kf_ICStockBillSub");

                // Clearing first keeps a repeated ShowBill call from adding the same lines twice.
                // If the bill has no detail rows, the list stays empty and the call still
                // succeeds.
                DetailColl.Clear();
                for (int i = 0; i < odata1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_OtherInBillSub o = new Model.ClsKf_OtherInBillSub();
                    o.HInterID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HInterID"]);
                    o.HEntryID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HEntryID"]);
                    o.HSourceInterID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSourceInterID"]);
                    o.HSourceEntryID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSourceEntryID"]);
                    o.HSourceBillType = odata1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    o.HSourceBillNo = odata1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    o.HRelationQty = Pub_Class.ClsPub.isDoule(odata1.Tables[0].Rows[i]["HRelationQty"]);
                    o.HRelationMoney = Pub_Class.ClsPub.isDoule(odata1.Tables[0].Rows[i]["HRelationMoney"]);
                    o.HCloseMan = Pub_Class.ClsPub.isStrNull(odata1.Tables[0].Rows[i]["HCloseMan"]);
                    o.HCloseType = Pub_Class.ClsPub.isBool(odata1.Tables[0].Rows[i]["HCloseType"]);
                    o.HEntryCloseDate = Pub_Class.ClsPub.isDate(odata1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    o.HRemark = odata1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    o.HMaterID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HMaterID"]);
                    o.HPropertyID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HPropertyID"]); 
                    o.HSecUnitID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read as a single-precision value, unlike the
                    // double quantities and amounts around it.
                    o.HSecUnitRate=Pub_Class.ClsPub.isSingle(odata1.Tables[0].Rows[i]["HSecUnitRate"]); 
                    o.HUnitID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HUnitID"]); 
                    o.HQtyMust=Pub_Class.ClsPub.isDoule(odata1.Tables[0].Rows[i]["HQtyMust"]);
                    o.HQty=Pub_Class.ClsPub.isDoule(odata1.Tables[0].Rows[i]["HQty"]); 
                    o.HPrice=Pub_Class.ClsPub.isDoule(odata1.Tables[0].Rows[i]["HPrice"]);
                    o.HMoney=Pub_Class.ClsPub.isDoule(odata1.Tables[0].Rows[i]["HMoney"]);
                    o.HWHID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HWHID"]); 
                    o.HSCWHID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSCWHID"]);
                    o.HSPID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSPID"]); 
                    o.HSCSPID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSCSPID"]);
                    o.HSPGroupID=Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSPGroupID"]);
                    o.HBatchNo=Pub_Class.ClsPub.isStrNull(odata1.Tables[0].Rows[i]["HBatchNo"]);
                    o.HPOOrderInterID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HPOOrderInterID"]);
                    o.HPOOrderEntryID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    o.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(odata1.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    o.HSeOrderInterID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    o.HSeOrderEntryID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    o.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(odata1.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(o);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored in sReturn and the exception is then rethrown, so a caller
                // that catches it can read both.
                sReturn = ex.Message;
                throw (ex);
            }
        }
        /// <summary>
        /// 显示方案明细
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            // Loads the WMS scheme lines for the bill, matched on both HInterID and this class's
            // BillType. It does not check that the header exists, so an unknown key just leaves
            // DetailSubColl empty and returns true.
            try
            {
                DataSet odata1;
                // The SQL Server with (nolock) hint reads without taking shared locks, so rows
                // from transactions that have not yet committed can appear in the result.
                odata1 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey + " and HBillType='" + BillType +"'", "Kf_ICStockBillSub_WMS");

                // The list is rebuilt from scratch, as DetailColl is in ShowBill.
                DetailSubColl.Clear();
                for (int i = 0; i < odata1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_OtherInBillScheme o = new Model.ClsKf_OtherInBillScheme();
                    // Each column is turned into a string before conversion, so DBNull reaches the
                    // ClsPub helpers as an empty string.
                    o.HInterID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HInterID"].ToString());//单据主键
                    o.HEntryID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HEntryID"].ToString());//单据明细ID
                    o.HItemID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HItemID"].ToString());

                    o.HBillType = odata1.Tables[0].Rows[i]["HBillType"].ToString();
                    o.HMaterID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HMaterID"].ToString());
                    o.HProcID =  Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HProcID"].ToString());
                    o.HWhID =  Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HWhID"].ToString());
                    o.HGroupID =  Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HGroupID"].ToString());
                    o.HQty =  Pub_Class.ClsPub.isDoule(odata1.Tables[0].Rows[i]["HQty"].ToString());
                    // The barcode and address are kept exactly as stored, without trimming.
                    o.HBarCode = odata1.Tables[0].Rows[i]["HBarCode"].ToString();
                    o.HAddr = odata1.Tables[0].Rows[i]["HAddr"].ToString();
                    o.HMaker = (odata1.Tables[0].Rows[i]["HMaker"].ToString());
                    o.HMakeDate = Pub_Class.ClsPub.isDate(odata1.Tables[0].Rows[i]["HMakeDate"].ToString());
                    o.HSourceInterID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    o.HSourceEntryID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    o.HSourceBillType = odata1.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    o.HSourceBillNo = odata1.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    o.HSourceItemID = Pub_Class.ClsPub.isLong(odata1.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(o);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The message is kept in sReturn as in ShowBill, then the exception is rethrown.
                throw ex;
            }
        }
        /// <summary>
        /// PDA新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            string strErrMsg;
            int lngYear, iPeriod;
            try
            {
                // The sequence is: resolve the year and period from HDate, then inside one
                // transaction replace the header, mark it checked, and run the posting procedures
                // in a fixed order.
                strErrMsg = "";
                lngYear = 0;
                iPeriod = 0;
                //读取单据日期的会计年月
                if (DBUtility.Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref lngYear, ref iPeriod, ref strErrMsg) == false)
                {
                    // A date that Fun_AllowYearPeriod rejects returns false with its message,
                    // before any transaction is opened, so nothing is written.
                    sReturn = strErrMsg;
                    return false;
                }
                // The year and period worked out from the bill date overwrite any values the
                // caller set.
                omodel.HYear = lngYear;
                omodel.HPeriod = iPeriod;
                // Every statement from here up to Commit succeeds or is rolled back together by
                // the catch block.
                oCn.BeginTran();
                // An existing header with the same HInterID is deleted, so saving the same bill
                // twice replaces its header instead of adding a second one.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID);
                // This procedure gets the interior ID and bill number before the header row is
                // inserted.
                oCn.RunProc("EXEC h_p_Kf_OtherInBillSub_Insert " + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "'");
                // HDate is omodel.HDate, which HYear and HPeriod were worked out from; HMakeDate
                // uses the server's current date (yyyy-mm-dd).
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', " + omodel.HYear + "," + omodel.HPeriod + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + omodel.HSupID + "," + omodel.HWHID + "," + omodel.HSCWHID + "," + omodel.HEmpID + "," + omodel.HManagerID + "," + omodel.HSecManagerID + ", " + omodel.HKeeperID + "," + omodel.HDeptID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," +Pub_Class.ClsPub.BoolToString(omodel.HRedBlueFlag)+") ");

                // The new bill is saved already checked: the checker is set to the maker, the
                // check date to today, and HBillStatus to 2.
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID);
                // The five procedures below run in this order, each keyed by HInterID, and some
                // also take HBillerID. The stock updates come after the check call.
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherInBill_Insert " + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID);
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherInBill_UpdateBillRelateData " + omodel.HInterID);
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherInBill_Check " + omodel.HInterID + "," + omodel.HBillerID);
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherInBill_UpdateStock " + omodel.HInterID );
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherInBill_UpdateOrderStock " + omodel.HInterID);
                // sReturn is set before Commit, so if Commit throws, the catch block replaces this
                // message with the exception text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rolls back everything written since BeginTran, then rethrows, so the caller sees
                // the failure as an exception and not as false.
                oCn.RollBack();
                throw (ex);
            }
        }
        /// <summary>
        /// 审核入库金蝶重新核算库存
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="iType">1反核2审核</param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            // The stored procedure decides the outcome. It must return a row whose column 0 is a
            // flag and column 1 a message.
            try
            {
                DataSet odata = new DataSet();
                // "gy_czygl" only names the result table inside the DataSet; it is not the table
                // being queried.
                odata = oCn.RunProcReturn("exec  h_p_Kf_ICStockBill_CheckKF  " + lngBillKey + "," + iType, "gy_czygl");

                // With no result rows, the method returns false without setting sReturn, so the
                // caller's earlier text stays in it.
                if (odata == null || odata.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // For example, a reply of ("N", msg) returns false with msg. Any other flag, such
                // as "Y" or an empty value, counts as success and returns true with msg.
                if (Pub_Class.ClsPub.isStrNull(odata.Tables[0].Rows[0][0]) == "N")
                {
                    sReturn = Pub_Class.ClsPub.isStrNull(odata.Tables[0].Rows[0][1]);
                    return false;
                }

                sReturn = Pub_Class.ClsPub.isStrNull(odata.Tables[0].Rows[0][1]);
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // As in the other methods, the error text goes into sReturn before the exception
                // is rethrown.
                throw (ex);
            }
        }
        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, for
            // example a'b becomes a''b. Null becomes an empty string, so null text fields are
            // stored as ''.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
