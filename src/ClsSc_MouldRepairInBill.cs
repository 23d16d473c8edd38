/*
 * Handles the mould repair inbound bill: it loads a saved bill into memory, saves a new one from a
 * handheld device, looks up mould stock data from a scanned barcode, and totals a mould's used
 * life. ShowBill fills the shared header model omodel and the detail list DetailColl from the
 * header and detail tables. AddBill_PDA reads only omodel, and inside one transaction it removes
 * any header with the same HInterID, runs a detail-insert procedure and writes the header again.
 * Every query is built by string concatenation through the base class connection oCn, and text
 * values go through SqlText first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 模具改制入库单
    /// </summary>
    public class ClsSc_MouldRepairInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill. ShowBill fills it from the database and AddBill_PDA reads
        /// it, so a caller must fill or load it before saving.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail lines of the bill in HEntryID order, rebuilt by each ShowBill call. AddBill_PDA
        /// does not read this list.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();

        public ClsSc_MouldRepairInBill()
        {
            // Sets the base bill's main and detail table keys to the same tables the queries below
            // use. The extra sub-keys are left empty.
            this.MvarItemKeySub = "Sc_MouldStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_MouldStockBillMain";
            this.MvarReportTitle = "模具改制入库单";
            // Type and subtype are both 3826, and AddBill_PDA writes these fields, not omodel's,
            // into the new header.
            this.BillType = "3826";  //单据类型
            this.HBillSubType = "3826";   //单据子类型
        }
        ~ClsSc_MouldRepairInBill()
        {
            // Drops the detail list reference when the finalizer runs.
            this.DetailColl = null;
        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, turning
            // a'b into a''b, and turns null into an empty string. Every text value spliced into
            // SQL in this class goes through here.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 计算使用寿命
        /// </summary>
        public long Add1(long HMould)
        {
            try
            {
                // Adds up HUseLife over every detail row of every bill that carries this material
                // ID, so the total covers all repair-in lines for the mould, not only the current
                // bill's.
                DataSet myDs = 
                    ((ClsSqlHelper)this.oCn).RunProcReturn(
                    "Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" +
                    HMould.ToString(), "Sc_MouldStockBillSub");

                if (myDs.Tables[0].Rows.Count == 0)
                {
                    // Zero stands for no returned row.
                    return  0 ;
                }
                // The summed column comes back under the alias sHUseLife and is converted by
                // ClsPub.isLong.
                return ClsPub.isLong(myDs.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (Exception)
            {
                // Any failure returns -1, which keeps a failed query apart from the 0 for no row.
                return -1;
            }
        }

        /// <summary>
        ///  //显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //单据主件
                DataSet myDs1 = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" +
                               lngBillKey.ToString(), "Sc_MouldStockBillMain");

                if (myDs1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
              
                // Copies header columns into omodel. Numeric and date columns go through ClsPub
                // converters, and most text columns are trimmed strings.
                this.omodel.HYear = ClsPub.isLong( myDs1.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(myDs1.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(myDs1.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(myDs1.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = myDs1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(myDs1.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = myDs1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = myDs1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = myDs1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = myDs1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = myDs1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = myDs1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = myDs1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = myDs1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = myDs1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = myDs1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = myDs1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType and HRedBlueFlag are stored as booleans through ClsPub.isBool.
                this.omodel.HCloseType = ClsPub.isBool(myDs1.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = myDs1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = myDs1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HSupID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HWHID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HWHID"]);
                this.omodel.HSCWHID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HSCWHID"]);
                this.omodel.HEmpID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HManagerID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HSecManagerID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HSecManagerID"]);
                this.omodel.HKeeperID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HKeeperID"]);
                this.omodel.HDeptID = ClsPub.isLong(myDs1.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(myDs1.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(myDs1.Tables[0].Rows[0]["HInnerBillNo"]);
                this.omodel.HRedBlueFlag = ClsPub.isBool(myDs1.Tables[0].Rows[0]["HRedBlueFlag"]);
                //单据明细
                DataSet myDs = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + 
                                                                    lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
                // Clearing first stops a second ShowBill call from appending to lines left from an
                // earlier bill.
                this.DetailColl.Clear();
                for (int i = 0; i < myDs.Tables[0].Rows.Count; i++)
                {
                    // Builds one detail model per row and copies each column through the matching
                    // ClsPub converter. Quantities use doubles, prices, money and life figures use
                    // singles, and IDs use longs.
                    ClsSc_MouldStockBillSub myMod = new ClsSc_MouldStockBillSub();
                    myMod.HInterID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HInterID"]);
                    myMod.HEntryID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HEntryID"]);
                    myMod.HSourceInterID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSourceInterID"]);
                    myMod.HSourceEntryID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    myMod.HSourceBillType = myDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    myMod.HSourceBillNo = myDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    myMod.HRelationQty = ClsPub.isDoule(myDs.Tables[0].Rows[i]["HRelationQty"]);
                    myMod.HRelationMoney = ClsPub.isDoule(myDs.Tables[0].Rows[i]["HRelationMoney"]);
                    myMod.HCloseMan = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HCloseMan"]);
                    myMod.HCloseType = ClsPub.isBool(myDs.Tables[0].Rows[i]["HCloseType"]);
                    myMod.HEntryCloseDate = ClsPub.isDate(myDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    myMod.HRemark = myDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    myMod.HMaterID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HMaterID"]);
                    myMod.HPropertyID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HPropertyID"]);
                    myMod.HSecUnitID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSecUnitID"]);
                    myMod.HSecUnitRate = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HSecUnitRate"]);
                    myMod.HUnitID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HUnitID"]);
                    myMod.HQtyMust = ClsPub.isDoule(myDs.Tables[0].Rows[i]["HQtyMust"]);
                    myMod.HQty = ClsPub.isDoule(myDs.Tables[0].Rows[i]["HQty"]);
                    myMod.HPrice = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HPrice"]);

                    myMod.HMoney = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HMoney"]);
                    myMod.HWHID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HWHID"]);
                    myMod.HSCWHID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSCWHID"]);
                    myMod.HSPID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSPID"]);
                    myMod.HSCSPID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSCSPID"]);
                    myMod.HSPGroupID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSPGroupID"]);
                    myMod.HBatchNo = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HBatchNo"]);
                    // The life columns (design, leave, use, new and now life) are carried as-is
                    // from the row. No life value is computed here.
                    myMod.HDesignLife = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HDesignLife"]);
                    myMod.HLeaveLife = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HLeaveLife"]);
                    myMod.HUseLife = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HUseLife"]);
                    myMod.HNewLifeQty = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HNewLifeQty"]);
                    myMod.HNewModel = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HNewModel"]);
                    myMod.HLastProdModel = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HLastProdModel"]);
                    myMod.HWallThickness = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HWallThickness"]);
                    myMod.HHardness = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HHardness"]);
                    myMod.HDiameter = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HDiameter"]);
                    myMod.HQtyRel = ClsPub.isDoule(myDs.Tables[0].Rows[i]["HQtyRel"]);
                    myMod.HMouldType = ClsPub.isLong(myDs.Tables[0].Rows[i]["HMouldType"]);
                    myMod.HInitModel = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HInitModel"]);
                    myMod.HInitDesignLife = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HInitDesignLife"]);
                    myMod.HLifeUnitID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HLifeUnitID"]);
                    myMod.HBackFlag = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HBackFlag"]);
                    myMod.HNowModel = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HNowModel"]);
                    myMod.HNowLife = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HNowLife"]);
                    this.DetailColl.Add(myMod);
                }
                // Only a success sets this message. An empty detail set still counts as success.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The error text is put in sReturn before the exception is thrown again, so the
                // caller gets both.
                sReturn = ex.Message;
                throw ex;
            }

        }

        /// <summary>
        /// 新增单据
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            // Runs three statements on one transaction. First it deletes the header with this
            // HInterID, so saving the same ID again replaces the header instead of adding a second
            // one. Then it calls h_p_Sc_MouldRepairInBillSub_Insert with the ID and bill number.
            // Last it inserts the new header. HDate is the server's current date cut to yyyy-mm-dd
            // by convert style 120 into varchar(10), and HMakeDate is the full getdate(), so
            // omodel.HDate and omodel.HMakeDate are not used.
            try
            {
                ((ClsSqlHelper)this.oCn).BeginTran();
                ((ClsSqlHelper)this.oCn).RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + this.omodel.HInterID.ToString());
                ((ClsSqlHelper)this.oCn).RunProc("EXEC h_p_Sc_MouldRepairInBillSub_Insert " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'");
                ((ClsSqlHelper)this.oCn).RunProc("Insert Into Sc_MouldStockBillMain " +
                         "  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID," +
                         "HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) " +
                         " values('" + this.BillType + "','" + this.HBillSubType + "'," + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) +
                         "',convert(varchar(10),getdate(),120), " + this.omodel.HYear.ToString() + "," + this.omodel.HPeriod.ToString() + ",'" + SqlText(this.omodel.HRemark) + "'," +
                         "'" + SqlText(this.omodel.HMaker) + "',getdate(), " + this.omodel.HSupID.ToString() + "," + this.omodel.HWHID.ToString() + "," + this.omodel.HSCWHID.ToString() + "," +
                         this.omodel.HEmpID.ToString() + "," + this.omodel.HManagerID.ToString() + "," + this.omodel.HSecManagerID.ToString() + ", " + this.omodel.HKeeperID.ToString() + "," +
                         this.omodel.HDeptID.ToString() + ",'" + SqlText(this.omodel.HExplanation) + "','" + SqlText(this.omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(this.omodel.HRedBlueFlag) + ") ");

                // The success message is set before Commit. If Commit throws, the catch below
                // overwrites it with the error text.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                // On any failure the message is kept and the transaction opened at the start is
                // rolled back, after which the exception is thrown again.
                sReturn = ex.Message;
                ((ClsSqlHelper)this.oCn).RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 根据条码或者扫码机等编码器扫描字符获取模具相应信息
        /// </summary>
        public ClsSc_MouldStockBillSub get_MouldProdInInfoByBarCode(string sBarCode)
        {
            try
            {
                // A new model is created for each call, so fields not set below keep their default
                // values.
                ClsSc_MouldStockBillSub omod = new ClsSc_MouldStockBillSub();
                // The barcode is passed as a quoted literal to h_p_Sc_MouldProdInInfoByBarCode,
                // and the shared ClsPub.sExeReturnInfo is passed by ref to the helper.
                DataSet myDs = ((ClsSqlHelper)this.oCn).RunProcReturn("exec h_p_Sc_MouldProdInInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // A null data set and an empty first table both give null, so null alone does not
                // tell a missing barcode from a failed query.
                if (myDs == null)
                {
                    return null;
                }
                if (myDs.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // Only the first row is used. Its HAmount column goes into HMoney, and only price,
                // quantity, batch number and material ID are copied besides.
                omod.HMoney = ClsPub.isSingle(myDs.Tables[0].Rows[0]["HAmount"]);
                omod.HPrice = ClsPub.isSingle(myDs.Tables[0].Rows[0]["HPrice"]);
                omod.HQty = ClsPub.isDoule(myDs.Tables[0].Rows[0]["HQty"]);
                // The batch number uses plain ToString() with no trimming, unlike the text fields
                // in ShowBill.
                omod.HBatchNo = myDs.Tables[0].Rows[0]["HBatchNo"].ToString();
                omod.HMaterID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HMaterID"]);
                return omod;
            }
            catch (Exception ex)
            {
                // Failures are appended to the static ClsPub.sExeReturnInfo instead of replacing
                // it, and null is returned. Callers check that shared text to see why a lookup
                // returned nothing.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }
    }
}
