/*
 * Loads and saves production material return bills, whose headers are in Kf_ICStockBillMain, lines
 * in Kf_ICStockBillSub and location rows in Kf_ICStockBillSub_WMS. ShowBill copies one header row
 * into omodel and its lines into DetailColl. ShowBill_Scheme fills DetailSubColl separately, using
 * this class's BillType as a filter. AddBill_PDA_NoSource works the other way: the caller fills
 * omodel first, then one transaction replaces the header, adds lines through a stored procedure,
 * marks the bill checked and runs a chain of ERP procedures. All SQL is built as text and run on
 * the oCn connection inherited from the base bill class.
 */
using System;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DAL
{
    public class ClsKf_MateOutBackBill : DBUtility.ClsXt_BaseBill
    {
        #region 属性

        /// <summary>
        /// Bill header. ShowBill fills it from the database, while AddBill_PDA_NoSource reads it as
        /// input and writes the computed HYear and HPeriod back into it.
        /// </summary>
        public Model.ClsKf_ICStockBillMain omodel = new Model.ClsKf_ICStockBillMain();
        /// <summary>
        /// Bill lines. ShowBill clears and refills this list, but AddBill_PDA_NoSource never reads
        /// it, because its lines come from a stored procedure instead.
        /// </summary>
        public List<Model.ClsKf_ICStockBillSub> DetailColl = new List<Model.ClsKf_ICStockBillSub>();
        /// <summary>
        /// Only ShowBill_Scheme fills this list. ShowBill leaves it alone, so it keeps an earlier
        /// bill's rows until ShowBill_Scheme is called for the new bill.
        /// </summary>
        public List<Model.ClsKf_ICStockBillScheme> DetailSubColl = new List<Model.ClsKf_ICStockBillScheme>();   //库区信息

        #endregion
        public ClsKf_MateOutBackBill()
        {
            // These are the table names handed to the base class. The other three sub-key slots
            // are set to empty strings.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Kf_ICStockBillMain";

            // Title string the base class uses for reports of this bill kind.
            MvarReportTitle = "生产退料单";

            // BillType is written into HBillType when a bill is saved and is also the HBillType
            // filter in ShowBill_Scheme, so changing it changes which location rows load back.
            // HBillSubType is written into the HBillSubType column on save.
            BillType = "1244";
            HBillSubType = "1244";
        }
        ~ClsKf_MateOutBackBill()
        {
            DetailColl = null;
        }

        #region 方法

        /// <summary>
        /// 显示单据  功能描述
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回消息</param>
        /// <returns>成功显示</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet oSet, oSetSub;
            int i;

            try
            {
                // lngBillKey is a long, so only digits are joined into the query text.
                oSet = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");

                // With no row, the method returns false and omodel and DetailColl keep what they
                // held before. If the key somehow matched several rows, only the first would be
                // used.
                if (oSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(oSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oSet.Tables[0].Rows[0]["HPeriod"]);

                omodel.HBillType = ClsPub.isStrNull(oSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oSet.Tables[0].Rows[0]["HDate"]);
                // Text columns are read with ToString().Trim(). A database NULL (DBNull) turns
                // into an empty string, so a missing maker or date comes back as "".
                omodel.HBillNo = oSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(oSet.Tables[0].Rows[0]["HExplanation"]);

                omodel.HInnerBillNo = ClsPub.isStrNull(oSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(oSet.Tables[0].Rows[0]["HRedBlueFlag"]);

                // The query has no ORDER BY, so lines come back in whatever order the database
                // returns them, not sorted by HEntryID.
                oSetSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // The list is cleared first so lines from a bill shown earlier are not mixed with
                // this one. A bill with no lines leaves it empty but still returns true.
                DetailColl.Clear();
                for (i = 0; i < oSetSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_ICStockBillSub oDetail = new Model.ClsKf_ICStockBillSub();
                    oDetail.HInterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = oSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = oSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(oSetSub.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(oSetSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(oSetSub.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(oSetSub.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(oSetSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = oSetSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oDetail.HMaterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HPropertyID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HPropertyID"]);
                    oDetail.HSecUnitID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSecUnitID"]);
                    oDetail.HSecUnitRate = ClsPub.isSingle(oSetSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    oDetail.HUnitID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HQtyMust = ClsPub.isDoule(oSetSub.Tables[0].Rows[i]["HQtyMust"]);
                    oDetail.HQty = ClsPub.isDoule(oSetSub.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(oSetSub.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isDoule(oSetSub.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HWHID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HWHID"]);
                    oDetail.HSCWHID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSCWHID"]);
                    oDetail.HSPID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSPID"]);
                    oDetail.HSCSPID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSCSPID"]);
                    oDetail.HSPGroupID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSPGroupID"]);
                    oDetail.HBatchNo = ClsPub.isStrNull(oSetSub.Tables[0].Rows[i]["HBatchNo"]);
                    oDetail.HPOOrderInterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oDetail.HPOOrderEntryID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oDetail.HPOOrderBillNo = ClsPub.isStrNull(oSetSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oDetail.HSeOrderInterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oDetail.HSeOrderEntryID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oDetail.HSeOrderBillNo = ClsPub.isStrNull(oSetSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                // sReturn is a ref parameter, so the caller's variable keeps this message even
                // though the exception is rethrown and no value is returned.
                sReturn = error.Message;
                throw error;
            }
        }

        /// <summary>
        /// 显示库区信息
        /// </summary>
        /// <param name="lngBillKey">单据主表内码</param>
        /// <param name="sReturn">返回消息</param>
        /// <returns>成功显示</returns>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            DataSet oSetSub;
            int i;

            try
            {
                // The read uses nolock, so it takes no shared locks and can see uncommitted rows.
                // Only rows whose HBillType equals this class's BillType are loaded for the given
                // HInterID.
                oSetSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");
                DetailSubColl.Clear();
                for (i = 0; i < oSetSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_ICStockBillScheme oDetail = new Model.ClsKf_ICStockBillScheme();

                    // Each column is first turned into a string, with DBNull becoming "", and then
                    // passed to the ClsPub conversion helper.
                    oDetail.HInterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HInterID"].ToString());
                    oDetail.HEntryID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HEntryID"].ToString());
                    oDetail.HItemID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HItemID"].ToString());
                    oDetail.HBillType = oSetSub.Tables[0].Rows[i]["HBillType"].ToString();
                    oDetail.HMaterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HMaterID"].ToString());
                    oDetail.HProcID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HProcID"].ToString());
                    oDetail.HWhID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HWhID"].ToString());
                    oDetail.HGroupID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HGroupID"].ToString());
                    oDetail.HQty = ClsPub.isDoule(oSetSub.Tables[0].Rows[i]["HQty"].ToString());
                    oDetail.HBarCode = oSetSub.Tables[0].Rows[i]["HBarCode"].ToString();
                    oDetail.HAddr = oSetSub.Tables[0].Rows[i]["HAddr"].ToString();
                    oDetail.HMaker = oSetSub.Tables[0].Rows[i]["HMaker"].ToString();
                    oDetail.HMakeDate = ClsPub.isDate(oSetSub.Tables[0].Rows[i]["HMakeDate"].ToString());

                    oDetail.HSourceInterID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oDetail.HSourceEntryID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oDetail.HSourceBillType = oSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    oDetail.HSourceBillNo = oSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    oDetail.HSourceItemID = ClsPub.isLong(oSetSub.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(oDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }
        }

        #endregion
       #region PDA

        /// <summary>
        /// PDA新增
        /// </summary>
        /// <param name="sReturn">返回值</param>
        /// <returns>是否成功</returns>
        public bool AddBill_PDA_NoSource(ref string sReturn)
        {
            string sMsg;
            int iYear, iPeriod;

            try
            {
                // These start empty or zero and are filled through ref by the period check below.
                sMsg = "";
                iYear = 0;
                iPeriod = 0;
                // The period check runs before any transaction starts, so a date it rejects
                // returns false with nothing written. On success, iYear and iPeriod hold the
                // accounting year and period for omodel.HDate.
                if (DBUtility.Xt_BaseBillFun.Fun_AllowYearPeriod(this.omodel.HDate, ref iYear, ref iPeriod, ref sMsg) == false)
                {
                    sReturn = sMsg;
                    return false;
                }
                this.omodel.HYear = iYear;
                this.omodel.HPeriod = iPeriod;

                // Everything from here to Commit is one transaction. The header is first deleted
                // by HInterID, so saving the same HInterID again replaces it instead of
                // duplicating it. Only the main table is cleared here; the line table is touched
                // only through the h_p_Kf_MateOutBackBillSub_Insert_NoSource call, which runs
                // before the header insert and receives HInterID and the bill number. The header
                // insert leaves HBillStatus out because the next update sets it.
                this.oCn.BeginTran();
                //更新单据
                this.oCn.RunProc("Delete From Kf_ICStockBillMain where HInterID=" + this.omodel.HInterID.ToString());
                //明细表数据
                this.oCn.RunProc("EXEC h_p_Kf_MateOutBackBillSub_Insert_NoSource " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'");

                #region 不带参
                // HDate is omodel.HDate, which HYear and HPeriod were worked out from. HMakeDate
                // comes from the server clock; style 120 cut to 10 characters keeps only
                // yyyy-mm-dd, so a slip made at 23:50 is stored with that day's date and no time.
                this.oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod," +
                    "HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID," +
                    "HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'," +
                    "'" + this.omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(this.omodel.HMainSourceBillType) + "', " + this.omodel.HYear.ToString() + "," + this.omodel.HPeriod.ToString() + ",'" + SqlText(this.omodel.HRemark) + "'," +
                    "'" + SqlText(this.omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + this.omodel.HSupID.ToString() + "," + this.omodel.HWHID.ToString() + "," + this.omodel.HSCWHID.ToString() + "," +
                               this.omodel.HEmpID.ToString() + "," + this.omodel.HManagerID.ToString() + "," + this.omodel.HSecManagerID.ToString() + ", " + this.omodel.HKeeperID.ToString() + "," +
                               this.omodel.HDeptID.ToString() + ",'" + SqlText(this.omodel.HExplanation) + "','" + SqlText(this.omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(this.omodel.HRedBlueFlag) + ") ");

                #endregion

                // The maker is recorded as the checker with the server's current day and
                // HBillStatus 2. The bill is stored as already checked inside the same
                // transaction, with no separate check step.
                this.oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(this.omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + this.omodel.HInterID.ToString());

                // The ERP procedures run in this order: insert, update source relations, check,
                // update stock, then update order stock. Each takes HInterID. The insert and check
                // calls also take omodel.HBillerID, which this method never sets, so the caller
                // must fill it.
                this.oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBackBill_Insert " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'," + this.omodel.HBillerID.ToString());
                //更新单据来源关系表
                this.oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBackBill_UpdateBillRelateData " + this.omodel.HInterID.ToString());

                //审核 
                this.oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBackBill_Check " + this.omodel.HInterID.ToString() + "," + this.omodel.HBillerID.ToString());
                //更新相关后置信息   
                this.oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBackBill_UpdateStock " + this.omodel.HInterID.ToString());    //更新库存
                // Both stock updates run last, after the check. If either throws, the rollback
                // also undoes the header, the lines and every earlier ERP step.
                this.oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBackBill_UpdateOrderStock " + this.omodel.HInterID.ToString());     //更新订单库存

                // sReturn is set before Commit. If Commit itself throws, the catch block replaces
                // the message with the error text.
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;

                // Database failures are rolled back and rethrown rather than returned as false. A
                // false return comes only from the period check.
                this.oCn.RollBack();
                throw error;
            }
        }

        /// <summary>
        /// Doubles each single quote so a value fits inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. Null is returned unchanged, and joining null into a C# string
        /// adds nothing, so a null field is written as the empty literal ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
        #endregion
    }
}
