/*
 * Reads and writes transfer bills. Each bill has a header row in Kf_ICStockBillMain, detail rows
 * in Kf_ICStockBillSub and barcode rows in Kf_ICStockBillSub_WMS, all reached through the
 * inherited oCn cast to ClsSqlHelper. ShowBill and ShowBill_Scheme load the database into the
 * public omodel, DetailColl and DetailSubColl. The three AddBill_PDA variants work the other way:
 * the caller fills omodel first, then each variant rebuilds the header in one transaction, has a
 * stored procedure create the detail rows, runs further procedures and commits only if a final
 * inventory check passes. CheckStockQty and CheckKF answer through a boolean, and Sub_DelBarCode
 * removes barcode rows. Every statement is built as SQL text, and text values from omodel and the
 * batch number are escaped with SqlText.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DAL;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Transfer bill handler built on the shared base bill class. The constructor fixes the table
    /// keys and bill type, and the public collections carry data between the load methods and the
    /// caller.
    /// </summary>
    public class ClsKf_MoveStockBill : DBUtility.ClsXt_BaseBill
    {

        #region  属性

        /// <summary>
        /// Header of the current bill. ShowBill fills it. The AddBill_PDA methods only read it,
        /// apart from writing HYear and HPeriod, so the caller must set HInterID, HBillNo, HDate,
        /// HMaker, HBillerID and the other header fields before calling them.
        /// </summary>
        public Model.ClsKf_MoveStockBillMain omodel = new Model.ClsKf_MoveStockBillMain();
        /// <summary>
        /// Detail lines filled by ShowBill. The AddBill_PDA methods never read this list, because
        /// their detail rows come from stored procedures keyed by HInterID and HBillNo.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsKf_MoveStockBillSub> DetailColl=new System.Collections.Generic.List<Model.ClsKf_MoveStockBillSub>();

        /// <summary>
        /// Barcode rows for the current bill, filled only by ShowBill_Scheme.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsKf_MoveStockBillScheme> DetailSubColl = new System.Collections.Generic.List<Model.ClsKf_MoveStockBillScheme>();

        #endregion

        #region  构造释放

        /// <summary>
        /// Sets the base-class keys so that the main table is Kf_ICStockBillMain and the detail
        /// table is Kf_ICStockBillSub, leaves the extra sub-table keys empty, and sets BillType and
        /// HBillSubType to the same code. That code is written into new headers and also filters
        /// the WMS rows in ShowBill_Scheme.
        /// </summary>
        public ClsKf_MoveStockBill()
        {
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "调拨单";
            BillType = "1207";
            HBillSubType = "1207";
        }

        /// <summary>
        /// Finalizer that only drops the reference to the detail list. It runs when the garbage
        /// collector reclaims the object, not at any fixed point.
        /// </summary>
        ~ClsKf_MoveStockBill()
        {
            DetailColl = null;
        }

        #endregion

        #region     菜单操作

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal by doubling each apostrophe, so
        /// a batch "A'1" becomes A''1. Convert.ToString turns a null object into an empty string,
        /// so null values become ''.
        /// </summary>
        private static string SqlText(object oValue)
        {
            return Convert.ToString(oValue).Replace("'", "''");
        }

        /// <summary>
        /// 根据单据内码显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet oDataSet = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");

                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is read. Columns go through the ClsPub converters or
                // through ToString().Trim(), which turns a DBNull into an empty string.
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);

                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HAuxClassType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAuxClassType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);

                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                omodel.HSupID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);

                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HAddress = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkMan = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HConveyCompID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HConveyCompID"]);
                omodel.HConveyTypeID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HConveyTypeID"]);
                omodel.HConveyMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HConveyMoney"]);
                omodel.HRedBlueFlag = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HRedBlueFlag"]);
             

                // Detail rows are fetched by the same HInterID. The list is cleared just before
                // filling so that lines from a bill loaded earlier do not mix in.
                DataSet oDataSubSet = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                DetailColl.Clear();

                for (int i = 0; i < oDataSubSet.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_MoveStockBillSub omodelsub = new Model.ClsKf_MoveStockBillSub();

                    omodelsub.HInterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HInterID"]);
                    omodelsub.HEntryID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HEntryID"]);

                    omodelsub.HSourceInterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelsub.HSourceEntryID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelsub.HSourceBillType = oDataSubSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelsub.HSourceBillNo = oDataSubSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    omodelsub.HRelationQty = ClsPub.isDoule(oDataSubSet.Tables[0].Rows[i]["HRelationQty"]);
                    omodelsub.HRelationMoney = ClsPub.isDoule(oDataSubSet.Tables[0].Rows[i]["HRelationMoney"]);

                    omodelsub.HCloseMan = ClsPub.isStrNull(oDataSubSet.Tables[0].Rows[i]["HCloseMan"]);
                    omodelsub.HCloseType = ClsPub.isBool(oDataSubSet.Tables[0].Rows[i]["HCloseType"]);
                    omodelsub.HEntryCloseDate = ClsPub.isDate(oDataSubSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelsub.HRemark = oDataSubSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodelsub.HMaterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HMaterID"]);
                    omodelsub.HPropertyID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HPropertyID"]);
                    omodelsub.HSecUnitID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelsub.HSecUnitRate = ClsPub.isSingle(oDataSubSet.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelsub.HUnitID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HUnitID"]);
                    omodelsub.HQtyMust = ClsPub.isDoule(oDataSubSet.Tables[0].Rows[i]["HQtyMust"]);
                    omodelsub.HQty = ClsPub.isDoule(oDataSubSet.Tables[0].Rows[i]["HQty"]);
                    omodelsub.HPrice = ClsPub.isDoule(oDataSubSet.Tables[0].Rows[i]["HPrice"]);
                    omodelsub.HMoney = ClsPub.isDoule(oDataSubSet.Tables[0].Rows[i]["HMoney"]);
                    omodelsub.HWHID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HWHID"]);
                    omodelsub.HSCWHID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSCWHID"]);
                    omodelsub.HSPID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSPID"]);
                    omodelsub.HSCSPID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSCSPID"]);
                    omodelsub.HPOOrderInterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelsub.HPOOrderEntryID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelsub.HPOOrderBillNo = ClsPub.isStrNull(oDataSubSet.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelsub.HSeOrderInterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelsub.HSeOrderEntryID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelsub.HSeOrderBillNo = ClsPub.isStrNull(oDataSubSet.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodelsub.HBatchNo = ClsPub.isStrNull(oDataSubSet.Tables[0].Rows[i]["HBatchNo"]);
                
                    DetailColl.Add(omodelsub);

                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }

        }

        /// <summary>
        /// Loads the barcode rows of one bill into DetailSubColl, matching both HInterID and the
        /// BillType set in the constructor. Rows of other bill types that share the same ID are
        /// therefore left out. The read uses a nolock hint, so it does not wait on other
        /// transactions' locks and can see uncommitted rows.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet oDataSubSet = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + "Kf_ICStockBillSub_WMS" + "   with (nolock) Where HInterID=" + lngBillKey.ToString()+" and HBillType='"+ BillType +"'", "Kf_ICStockBillSub_WMS");

                DetailSubColl.Clear();

                for (int i = 0; i < oDataSubSet.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_MoveStockBillScheme omodelsub = new Model.ClsKf_MoveStockBillScheme();

                    // Each column is turned into a string before conversion; DBNull becomes an
                    // empty string here.
                    omodelsub.HInterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HInterID"].ToString());
                    omodelsub.HEntryID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodelsub.HItemID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HItemID"].ToString());
                    omodelsub.HBillType = oDataSubSet.Tables[0].Rows[i]["HBillType"].ToString();
                    omodelsub.HMaterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodelsub.HProcID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HProcID"].ToString());
                    omodelsub.HWhID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HWhID"].ToString());
                    omodelsub.HSCWhID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSCWhID"].ToString());
                    omodelsub.HGroupID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HGroupID"].ToString());
                    omodelsub.HQty = ClsPub.isDoule(oDataSubSet.Tables[0].Rows[i]["HQty"].ToString());
                    omodelsub.HBarCode = oDataSubSet.Tables[0].Rows[i]["HBarCode"].ToString();
                    omodelsub.HAddr = oDataSubSet.Tables[0].Rows[i]["HAddr"].ToString();
                    omodelsub.HMaker = oDataSubSet.Tables[0].Rows[i]["HMaker"].ToString();
                    omodelsub.HMakeDate = ClsPub.isDate(oDataSubSet.Tables[0].Rows[i]["HMakeDate"].ToString());
                    omodelsub.HSourceInterID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    omodelsub.HSourceEntryID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    omodelsub.HSourceBillType = oDataSubSet.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    omodelsub.HSourceBillNo = oDataSubSet.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    omodelsub.HSourceItemID = ClsPub.isLong(oDataSubSet.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(omodelsub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }

        }
        /// <summary>
        /// 检查库存数量
        /// </summary>
        /// <param name="HMaterID"></param>
        /// <param name="HWhID"></param>
        /// <param name="sBatchNo"></param>
        /// <returns></returns>
        public bool CheckStockQty(long HMaterID, long HWhID, string sBatchNo)
        {
            try
            {
                // The batch number is the only text input and is escaped with SqlText; the numeric
                // IDs go in as their decimal text.
                DataSet oDataSubSet = ((ClsSqlHelper)oCn).RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID=" + HMaterID.ToString() + " and HWHID=" + HWhID.ToString() + " and 批次='" + SqlText(sBatchNo) + "'", "h_v_KF_ICInventoryList");

                if (oDataSubSet.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                if (ClsPub.isDoule(oDataSubSet.Tables[0].Rows[0][0]) <= 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                string sMsg = "";
                int iYear = 0;
                int iPeriod = 0;
                // Fun_AllowYearPeriod derives the accounting year and period from HDate and may
                // refuse the date. On refusal its message is returned as is.
                if (!DBUtility.Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate,  ref iYear, ref iPeriod, ref sMsg))
                {
                    sReturn = sMsg;
                    return false;
                }

                // These derived values overwrite anything the caller put in omodel and are the
                // ones written into the header insert.
                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;

                ((ClsSqlHelper)oCn).BeginTran();

                ((ClsSqlHelper)oCn).RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Kf_MoveStockBillSub_Insert " + omodel.HInterID.ToString()+",'"+SqlText(omodel.HBillNo)+"'");


                ((ClsSqlHelper)oCn).RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID"
                         + ",HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) " 
                      + " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', "
                      + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), "
                      + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", "
                      + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_UpDateMoveStockPPBomRelation_Add " + omodel.HInterID.ToString());


                ((ClsSqlHelper)oCn).RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //上传金蝶

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_Insert " + omodel.HInterID.ToString()+",'"+SqlText(omodel.HBillNo)+"'," + omodel.HBillerID.ToString());


                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_UpdateBillRelateData " + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_UpdateStock " + omodel.HInterID.ToString()); 

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_UpdateOrderStock " + omodel.HInterID.ToString());

                 //检查当前库存是否在最大值之内，如果有超量的 则撤销本次调整
                DataSet myDsChk = ((ClsSqlHelper)oCn).RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                // The empty branch is the pass case; control falls through to the commit below.
                if (ClsPub.isLong(myDsChk.Tables[0].Rows[0][0]) == 1)       //不能出现负库存
                {
                }
                else 
                {
                    // The message is kept, the transaction is rolled back and the method returns
                    // false, so nothing from this call stays in the database.
                    sReturn = ClsPub.isStrNull(myDsChk.Tables[0].Rows[0][1]);
                    ((ClsSqlHelper)oCn).RollBack();
                    return false;
                }




                // Commit happens only here, after every step and the inventory check have passed.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Rolls back whatever the transaction had done and rethrows, so callers get both
                // the message in sReturn and the exception.
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }


        }



        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_SeOutStock(ref string sReturn)
        {
            try
            {
                string sMsg = "";
                int iYear = 0;
                int iPeriod = 0;
                // Fails before the transaction opens, so a refused date leaves the database
                // untouched.
                if (!DBUtility.Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sMsg))
                {
                    sReturn = sMsg;
                    return false;
                }

                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;

                ((ClsSqlHelper)oCn).BeginTran();

                ((ClsSqlHelper)oCn).RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Kf_MoveStockBillSub_Insert_SeOutStock " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                ((ClsSqlHelper)oCn).RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID"
                         + ",HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "
                      + " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', "
                      + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), "
                      + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", "
                      + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                ((ClsSqlHelper)oCn).RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Add " + omodel.HInterID.ToString());


                ((ClsSqlHelper)oCn).RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //上传金蝶

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_Insert_SeOutStock " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());


                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_UpdateBillRelateData_SeOutStock " + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_UpdateStock " + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_MoveStockBill_UpdateOrderStock " + omodel.HInterID.ToString());

                //检查当前库存是否在最大值之内，如果有超量的 则撤销本次调整
                DataSet myDsChk = ((ClsSqlHelper)oCn).RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                // Column 0 equal to 1 lets the save commit; any other value rolls back and returns
                // column 1 as the message.
                if (ClsPub.isLong(myDsChk.Tables[0].Rows[0][0]) == 1)       //不能出现负库存
                {
                }
                else
                {
                    sReturn = ClsPub.isStrNull(myDsChk.Tables[0].Rows[0][1]);
                    ((ClsSqlHelper)oCn).RollBack();
                    return false;
                }


                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Any failure in the chain rolls back the whole bill and is rethrown after its
                // message is stored.
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }


        }




        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_MoveStockRequest(ref string sReturn)
        {
            try
            {
                string sMsg = "";
                int iYear = 0;
                int iPeriod = 0;
                // Period check before BeginTran, so a refused date leaves nothing to roll back.
                if (!DBUtility.Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sMsg))
                {
                    sReturn = sMsg;
                    return false;
                }

                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;

                ((ClsSqlHelper)oCn).BeginTran();

                ((ClsSqlHelper)oCn).RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Kf_MoveStockBillSub_Insert_MoveStockRequest " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                ((ClsSqlHelper)oCn).RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID"
                         + ",HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "
                      + " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', "
                      + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), "
                      + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", "
                      + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                ((ClsSqlHelper)oCn).RunProc("exec h_p_Kf_UpDateMoveStockRequestRelation_Add " + omodel.HInterID.ToString());


                ((ClsSqlHelper)oCn).RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());


                //检查当前库存是否在最大值之内，如果有超量的 则撤销本次调整
                DataSet myDsChk = ((ClsSqlHelper)oCn).RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                // Only column 0 equal to 1 leads to the commit; other values roll back and return
                // column 1 as the message.
                if (ClsPub.isLong(myDsChk.Tables[0].Rows[0][0]) == 1)       //不能出现负库存
                {
                }
                else
                {
                    sReturn = ClsPub.isStrNull(myDsChk.Tables[0].Rows[0][1]);
                    ((ClsSqlHelper)oCn).RollBack();
                    return false;
                }



                // Reached only when the inventory check passed; the commit follows the message.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Rolls back and rethrows, matching the other save paths.
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }


        }







        /// <summary>
        /// 仓库检查单据换仓库状态
        /// </summary>       
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            try
            {
                DataSet ods = new DataSet();
                // The table name passed here only names the result table; the data comes from the
                // procedure.
                ods = ((ClsSqlHelper)oCn).RunProcReturn("exec  h_p_Kf_ICStockBill_CheckKF  " + lngBillKey.ToString() + "," + iType.ToString(), "gy_czygl");

                if (ods == null || ods.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                if (ClsPub.isStrNull(ods.Tables[0].Rows[0][0]) == "N")
                {
                    sReturn = ClsPub.isStrNull(ods.Tables[0].Rows[0][1]);
                    return false;
                }
                else
                {
                    sReturn = ClsPub.isStrNull(ods.Tables[0].Rows[0][1]);
                    return true;
                }


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }



        /// <summary>
        /// 删除条码明细
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool Sub_DelBarCode(long lngBillKey, ref string sReturn)
        {
             try
             {
                 ((ClsSqlHelper)oCn).RunProc("Delete from Kf_ICStockBillSub_WMS where HitemID= " + lngBillKey.ToString()); 
                
                 return true;

             }
             catch (Exception ex)
             {
                 sReturn = ex.Message;
                 return false;
             }
        }

         #endregion

    }
}
