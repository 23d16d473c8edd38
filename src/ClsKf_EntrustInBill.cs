/*
 * Loads and saves an entrust-processing inbound bill, which is one header row in
 * Kf_ICStockBillMain and its detail rows in Kf_ICStockBillSub, through the inherited oCn
 * connection. ShowBill reads one bill by HInterID into the shared omodel header and the DetailColl
 * list. The two PDA add methods work the other way round: the caller fills omodel first, and the
 * method checks the accounting period, then opens one transaction. Inside it, the method replaces
 * the header, has a stored procedure build the detail rows, and runs a chain of relation, ERP,
 * check and stock procedures. The two add variants differ only in which detail and relation
 * procedures they call, and ByWWOrder also marks the header as checked itself.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Handles bill type 1210. One instance holds one bill at a time, because ShowBill overwrites
    /// omodel and DetailColl, and the add methods read omodel as it stands.
    /// </summary>
    public class ClsKf_EntrustInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header state shared by every method. ShowBill assigns its fields from the database, and
        /// the add methods read HDate, HInterID, HBillNo, HBillerID and the header fields from it.
        /// </summary>
        public Model.ClsKf_EntrustInBillMain omodel = new Model.ClsKf_EntrustInBillMain();
        /// <summary>
        /// Filled only by ShowBill, which clears it first. The add methods never read it, because
        /// their detail rows come from a stored procedure instead.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsKf_EntrustInBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsKf_EntrustInBillSub>();

        #region "构造和析构函数"
         /// <summary>
        /// 构造函数
        /// </summary>
        public ClsKf_EntrustInBill()
        {
            // The detail key is the same table that ShowBill reads detail rows from. The three
            // extra sub keys are left empty.
            base.MvarItemKeySub = "Kf_ICStockBillSub";
            base.MvarItemKeySub2 = "";
            base.MvarItemKeySub3 = "";
            base.MvarItemKeySub4 = "";
            //
            base.MvarItemKey = "Kf_ICStockBillMain";
            base.MvarReportTitle = "委外加工入库单";
            //
            base.BillType = "1210";
            base.HBillSubType = "1210";
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsKf_EntrustInBill()
        {
            //销毁对象
            DetailColl = null;
        }
        #endregion       

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal. For example,
        /// O'Neil becomes O''Neil. A null input comes back as null, and C# string concatenation
        /// then turns it into nothing, so the statement gets an empty literal ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Runs two queries keyed on the same HInterID. If no header row exists, it returns false
        /// with a message, and DetailColl keeps whatever it held before. Zero detail rows still
        /// give true with an empty list. On any exception it sets sReturn and rethrows, so callers
        /// see an exception rather than false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            string sSql;
            DataSet TmpData;
            long lngRow;
            Model.ClsKf_EntrustInBillSub BillDetail;

            try
            {
                //(1)获取单据主件
                sSql = "Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString();
                // The result rows are in table 0 of the returned DataSet, and only row 0 is used
                // for the header.
                TmpData = oCn.RunProcReturn(sSql, "Kf_ICStockBillMain");
                if (TmpData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Typed columns go through the ClsPub converters. The audit and date-like columns
                // below are copied as trimmed strings, and a DBNull becomes an empty string
                // because DBNull.ToString returns "".
                omodel.HYear = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(TmpData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(TmpData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(TmpData.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = TmpData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(TmpData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = TmpData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = TmpData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = TmpData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = TmpData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = TmpData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = TmpData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = TmpData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = TmpData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = TmpData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = TmpData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = TmpData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(TmpData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = TmpData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = TmpData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                
                omodel.HSupID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HEmpID"]);
                // The model property is spelled HMangerID but is read from the column HManagerID.
                // The add methods write it back to that same column.
                omodel.HMangerID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(TmpData.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(TmpData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(TmpData.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(TmpData.Tables[0].Rows[0]["HRedBlueFlag"]);


                //(2)获取单据明细
                sSql = "Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString();
                TmpData = oCn.RunProcReturn(sSql, "Kf_ICStockBillSub");

                // Cleared before the loop so that rows from a previously shown bill are not mixed
                // into this one.
                DetailColl.Clear();
                
                // The counter is a long, so each index is cast to int for DataRowCollection.
                for (lngRow = 0; lngRow < TmpData.Tables[0].Rows.Count; lngRow++)
                {
                    BillDetail = new Model.ClsKf_EntrustInBillSub();
                    BillDetail.HInterID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HInterID"]);
                    BillDetail.HEntryID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HEntryID"]);
                    BillDetail.HSourceInterID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSourceInterID"]);
                    BillDetail.HSourceEntryID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSourceEntryID"]);
                    BillDetail.HSourceBillType = TmpData.Tables[0].Rows[(int)lngRow]["HSourceBillType"].ToString().Trim();
                    BillDetail.HSourceBillNo = TmpData.Tables[0].Rows[(int)lngRow]["HSourceBillNo"].ToString().Trim();
                    BillDetail.HRelationQty = ClsPub.isDoule(TmpData.Tables[0].Rows[(int)lngRow]["HRelationQty"]);
                    BillDetail.HRelationMoney = ClsPub.isDoule(TmpData.Tables[0].Rows[(int)lngRow]["HRelationMoney"]);
                    BillDetail.HCloseMan = ClsPub.isStrNull(TmpData.Tables[0].Rows[(int)lngRow]["HCloseMan"]);
                    BillDetail.HCloseType = ClsPub.isBool(TmpData.Tables[0].Rows[(int)lngRow]["HCloseType"]);
                    BillDetail.HEntryCloseDate = ClsPub.isDate(TmpData.Tables[0].Rows[(int)lngRow]["HEntryCloseDate"]);
                    BillDetail.HRemark = TmpData.Tables[0].Rows[(int)lngRow]["HRemark"].ToString().Trim();

                    BillDetail.HMaterID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HMaterID"]);
                    BillDetail.HPropertyID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HPropertyID"]);
                    BillDetail.HSecUnitID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSecUnitID"]);
                    // The unit rate is converted as a single-precision value, while quantities,
                    // prices and money use the double converter.
                    BillDetail.HSecUnitRate = ClsPub.isSingle(TmpData.Tables[0].Rows[(int)lngRow]["HSecUnitRate"]);
                    BillDetail.HUnitID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HUnitID"]);
                    BillDetail.HQtyMust = ClsPub.isDoule(TmpData.Tables[0].Rows[(int)lngRow]["HQtyMust"]);

                    BillDetail.HQty = ClsPub.isDoule(TmpData.Tables[0].Rows[(int)lngRow]["HQty"]);
                    BillDetail.HPrice = ClsPub.isDoule(TmpData.Tables[0].Rows[(int)lngRow]["HPrice"]);
                    BillDetail.HMoney = ClsPub.isDoule(TmpData.Tables[0].Rows[(int)lngRow]["HMoney"]);
                    BillDetail.HWHID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HWHID"]);
                    BillDetail.HSCWHID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSCWHID"]);
                    BillDetail.HSPID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSPID"]);
                    BillDetail.HSCSPID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSCSPID"]);
                    BillDetail.HSPGroupID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSPGroupID"]);
                    BillDetail.HBatchNo = ClsPub.isStrNull(TmpData.Tables[0].Rows[(int)lngRow]["HBatchNo"]);


                    // Copies links back to a purchase order line and a sales order line. These are
                    // separate from the generic HSource* link fields above.
                    BillDetail.HPOOrderInterID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HPOOrderInterID"]);
                    BillDetail.HPOOrderEntryID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HPOOrderEntryID"]);
                    BillDetail.HPOOrderBillNo = ClsPub.isStrNull(TmpData.Tables[0].Rows[(int)lngRow]["HPOOrderBillNo"]);

                    BillDetail.HSeOrderInterID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSeOrderInterID"]);
                    BillDetail.HSeOrderEntryID = ClsPub.isLong(TmpData.Tables[0].Rows[(int)lngRow]["HSeOrderEntryID"]);
                    BillDetail.HSeOrderBillNo = ClsPub.isStrNull(TmpData.Tables[0].Rows[(int)lngRow]["HSeOrderBillNo"]);

                   
                    DetailColl.Add(BillDetail);
                }
                // The success message is set only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception Err)
            {
                sReturn = Err.Message;
                // sReturn is set before rethrowing, so a caller that catches the exception can
                // still read the message.
                throw Err;
            }
        }
        /// <summary>
        /// Preconditions: omodel must already hold HDate, HInterID, HBillNo, HBillerID and the
        /// header fields. The period check runs before the transaction opens, so a refused date
        /// writes nothing.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            string sSql = "";
            int iYear = 0;
            int iPeriod = 0;
            DataSet TmpData;
            try
            {
                // Derives the year and period from HDate. On refusal, the helper puts its message
                // into sSql, which is handed back through sReturn.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(this.omodel.HDate, ref iYear, ref iPeriod, ref sSql))
                {

                    sReturn = sSql;
                    return false;
                }
                // Stored in omodel so that the header insert writes the same year and period the
                // check approved.
                this.omodel.HYear = iYear;
                this.omodel.HPeriod = iPeriod;
                //数据库操作
                oCn.BeginTran();
                // Removes any existing header with this HInterID first. Re-submitting the same id
                // therefore replaces the header instead of adding a second row with that id.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + this.omodel.HInterID.ToString());
                // The detail rows are built by a stored procedure from the bill's id and number
                // before the header is inserted. The header stores omodel.HDate, which the year
                // and period checked above come from, in HDate, and today's server date in
                // HMakeDate, cut to yyyy-mm-dd by style 120.
                oCn.RunProc("EXEC h_p_Kf_EntrustInBillSub_Insert " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'");
                // Numeric and boolean fields are inlined without quotes, and text fields are
                // quoted after passing through SqlText. HBillerID is not stored in the header; it
                // is passed only to the ERP insert and check procedures.
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID" +
                   ",HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark" +
                   ",HMaker,HMakeDate" +
                   ",HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID" +
                   ",HExplanation,HInnerBillNo,HRedBlueFlag)  " +
                   "values('" + this.BillType + "','" + this.HBillSubType + "'," + this.omodel.HInterID.ToString() +
                   ",'" + SqlText(this.omodel.HBillNo) + "','" + this.omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(this.omodel.HMainSourceBillType) + "'" +
                   ", " + this.omodel.HYear.ToString() + "," + this.omodel.HPeriod.ToString() + ",'" + SqlText(this.omodel.HRemark) + "'" +
                   ",'" + SqlText(this.omodel.HMaker) + "',convert(varchar(10),getdate(),120)" +

                   ", " + this.omodel.HSupID.ToString() + "," + this.omodel.HWHID.ToString() +
                    "," + this.omodel.HSCWHID.ToString() +
                    "," + this.omodel.HEmpID.ToString() + "," + this.omodel.HMangerID.ToString() +
                    "," + this.omodel.HSecManagerID.ToString() + ", " + this.omodel.HKeeperID.ToString() +
                    "," + this.omodel.HDeptID.ToString() +
                   ",'" + SqlText(this.omodel.HExplanation) + "','" + SqlText(this.omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(this.omodel.HRedBlueFlag) + ") ");
                //更新订单关系表
                oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Add " + this.omodel.HInterID.ToString());

                // Runs the ERP steps in a fixed order: insert, update related data, check, update
                // stock, update order stock. They share the transaction, so a failure in any of
                // them also rolls back the header and detail rows written above.
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_Insert " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo)
                                             + "'," + this.omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_UpdateBillRelateData " + this.omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_Check " + this.omodel.HInterID.ToString()
                                             + "," + this.omodel.HBillerID.ToString());
                //保存库存更新数据
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_UpdateStock " + this.omodel.HInterID.ToString());
                //保存订单库存更新数据
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_UpdateOrderStock " + this.omodel.HInterID.ToString());
                // The message is set before Commit. If Commit throws, the catch block overwrites
                // the message with the error and rolls back.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception Err)
            {
                // Rolls back everything since BeginTran, then rethrows, so the caller gets both
                // the message and the exception.
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }

        /// <summary>
        /// Follows the same flow and has the same preconditions as AddBill_PDA. The differences are
        /// the detail and relation procedures, which are the _WWOrder and entrust-order variants,
        /// and a local update that marks the header as checked before the ERP steps run.
        /// </summary>
        public bool AddBill_PDA_ByWWOrder(ref string sReturn)
        {
            string sSql = "";
            int iYear = 0;
            int iPeriod = 0;
            DataSet TmpData;
            try
            {
                // Same period check as AddBill_PDA. A refusal returns false before any transaction
                // opens.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(this.omodel.HDate, ref iYear, ref iPeriod, ref sSql))
                {

                    sReturn = sSql;
                    return false;
                }
                // Keeps the approved year and period in omodel for the header insert.
                this.omodel.HYear = iYear;
                this.omodel.HPeriod = iPeriod;
                //数据库操作
                oCn.BeginTran();
                // Replaces any header already saved under this HInterID inside the transaction.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + this.omodel.HInterID.ToString());
                // Detail rows come from the _WWOrder procedure, which gets the same id and quoted
                // bill number as the plain variant.
                oCn.RunProc("EXEC h_p_Kf_EntrustInBillSub_Insert_WWOrder " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'");
                // This header insert is the same as the one in AddBill_PDA, including the
                // HMakeDate taken from the server date.
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID" +
                   ",HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark" +
                   ",HMaker,HMakeDate" +
                   ",HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID" +
                   ",HExplanation,HInnerBillNo,HRedBlueFlag)  " +
                   "values('" + this.BillType + "','" + this.HBillSubType + "'," + this.omodel.HInterID.ToString() +
                   ",'" + SqlText(this.omodel.HBillNo) + "','" + this.omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(this.omodel.HMainSourceBillType) + "'" +
                   ", " + this.omodel.HYear.ToString() + "," + this.omodel.HPeriod.ToString() + ",'" + SqlText(this.omodel.HRemark) + "'" +
                   ",'" + SqlText(this.omodel.HMaker) + "',convert(varchar(10),getdate(),120)" +

                   ", " + this.omodel.HSupID.ToString() + "," + this.omodel.HWHID.ToString() +
                    "," + this.omodel.HSCWHID.ToString() +
                    "," + this.omodel.HEmpID.ToString() + "," + this.omodel.HMangerID.ToString() +
                    "," + this.omodel.HSecManagerID.ToString() + ", " + this.omodel.HKeeperID.ToString() +
                    "," + this.omodel.HDeptID.ToString() +
                   ",'" + SqlText(this.omodel.HExplanation) + "','" + SqlText(this.omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(this.omodel.HRedBlueFlag) + ") ");
                //更新订单关系表
                oCn.RunProc("exec h_p_Kf_UpDateEntrustOrderRelation_Add " + this.omodel.HInterID.ToString());
                //审核 
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(this.omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());
                //保存数据到ERP
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_Insert " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo)
                                             + "'," + this.omodel.HBillerID.ToString());
                // Only this related-data step uses its _WWOrder variant. The ERP insert, check and
                // stock procedures are shared with AddBill_PDA.
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_UpdateBillRelateData_WWOrder " + this.omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_Check " + this.omodel.HInterID.ToString()
                                             + "," + this.omodel.HBillerID.ToString());
                //保存库存更新数据
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_UpdateStock " + this.omodel.HInterID.ToString());
                //保存订单库存更新数据
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBill_UpdateOrderStock " + this.omodel.HInterID.ToString());
                // The message is set before Commit, so a Commit failure replaces it in the catch
                // block.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception Err)
            {
                // Rolls back the whole transaction, including the local check update, then
                // rethrows.
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }

    }
}
