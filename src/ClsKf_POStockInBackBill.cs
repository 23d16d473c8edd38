/*
 * Reads a bill of type 1239 into memory and writes a new one back to the database. ShowBill fills
 * omodel from Kf_ICStockBillMain and DetailColl from Kf_ICStockBillSub. ShowBill_Scheme fills
 * DetailSubColl from the barcode table Kf_ICStockBillSub_WMS. AddBill_PDA_NoSource saves omodel as
 * an already-checked bill in one transaction on the inherited oCn connection, and an inventory
 * quantity check decides whether to commit or roll back. DeleteRelation and AddNewRelation act
 * only on the source type held in omodel, so omodel must be loaded or set before either is called.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 外购退料单1239
    /// </summary>
    public class ClsKf_POStockInBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 单据主表
        /// </summary>
        public ClsKf_ICStockBillMain omodel = new ClsKf_ICStockBillMain();

        /// <summary>
        /// 单据子表
        /// </summary>
        public List<ClsKf_ICStockBillSub> DetailColl = new List<ClsKf_ICStockBillSub>();

        /// <summary>
        /// 单据明细子表
        /// </summary>
        public List<ClsKf_ICStockBillScheme> DetailSubColl = new List<ClsKf_ICStockBillScheme>();

        /// <summary>
        /// 初始化
        /// </summary>
        public ClsKf_POStockInBackBill()
        {
            //单据子表单据体KEY
            MvarItemKeySub = "Kf_ICStockBillSub";
            // Only the first detail body key is named; the second to fourth body keys stay empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            //单据主表单据头KEY
            MvarItemKey = "Kf_ICStockBillMain";

            //单据标题
            MvarReportTitle = "外购退料单";

            //单据类型
            BillType = "1239";//红字

            //子类型
            HBillSubType = "1239";
        }

        /// <summary>
        /// 释放类使用的资源
        /// </summary>
        ~ClsKf_POStockInBackBill()
        {
            // The finalizer only drops the DetailColl reference; omodel and DetailSubColl are left
            // untouched.
            DetailColl = null;

        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Turns null into an empty string and doubles each single quote, so "ab'c" becomes
            // "ab''c" and stays inside its quoted SQL literal; AddBill_PDA_NoSource passes every
            // string it concatenates through here.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据时的删除关联
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void DeleteRelation(ref string sReturn, Int64 lngBillKey)
        {
            try
            {
                // The branch reads omodel.HMainSourceBillType, i.e. whatever ShowBill last loaded
                // or the caller assigned; any other source type, including empty, runs nothing.
                if (omodel.HMainSourceBillType == "退料通知单")
                {
                    // The key is an Int64, so it is appended to the exec text without quotes.
                    oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Back_Del " + lngBillKey.ToString());
                }
                else
                {
                    
                }

                // sReturn is never written by this method, on success or on failure.
                return;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 审核时加入关联
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void AddNewRelation(ref string sReturn, Int64 lngBillKey)
        {
            try
            {
                // Same source-type test as DeleteRelation, so the add and delete procedures run
                // for the same bills.
                if (omodel.HMainSourceBillType == "退料通知单")
                {
                    // Counterpart of the delete procedure; it is called with the same numeric bill
                    // key.
                    oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Back_Add " + lngBillKey.ToString());
                }
                else
                {
                    
                }

                return;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                //单据主表
                DataSet DS_Main = oCn.RunProcReturn("Select * from Kf_ICStockBillMain " +
                    "Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // When no main row matches, the method returns false and leaves omodel and
                // DetailColl holding whatever an earlier load put there.
                if (DS_Main.Tables[0].Rows.Count == 0)//查询单据内码是否存在
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //写入单据到自定义类中
                omodel.HMainSourceBillType = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HYear = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HInterID"]);
                // HDate is converted with isDate, but the audit dates below (check, make, update,
                // close, delete) are kept as trimmed text.
                omodel.HDate = ClsPub.isDate(DS_Main.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS_Main.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS_Main.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HCheckItemNowID"]);

                omodel.HCheckItemNextID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS_Main.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS_Main.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS_Main.Tables[0].Rows[0]["HBacker"].ToString().Trim();

                omodel.HCheckDate = DS_Main.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS_Main.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS_Main.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS_Main.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS_Main.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();

                omodel.HUpDater = DS_Main.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS_Main.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS_Main.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType and HRedBlueFlag go through isBool, so the model carries them as
                // flags rather than raw column values.
                omodel.HCloseType = ClsPub.isBool(DS_Main.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS_Main.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();

                omodel.HDeleteMan = DS_Main.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HEmpID"]);

                omodel.HManagerID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HExplanation"]);

                omodel.HInnerBillNo = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(DS_Main.Tables[0].Rows[0]["HRedBlueFlag"]);


                //单据子表
                DataSet DS_Sub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub " +
                    "Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first makes a reload replace the lines instead of appending to them; a
                // bill with no sub rows leaves DetailColl empty and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < (DS_Sub.Tables[0].Rows.Count); i++)
                {
                    // A new model object is built for each row, so the list entries do not share
                    // state.
                    Model.ClsKf_ICStockBillSub oSubModel = new ClsKf_ICStockBillSub();
                    oSubModel.HInterID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HInterID"]);
                    oSubModel.HEntryID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HEntryID"]);
                    oSubModel.HSourceInterID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSourceInterID"]);
                    oSubModel.HSourceEntryID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSubModel.HSourceBillType = DS_Sub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = DS_Sub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSubModel.HRelationQty = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HRelationQty"]);
                    oSubModel.HRelationMoney = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HRelationMoney"]);
                    oSubModel.HCloseMan = ClsPub.isStrNull(DS_Sub.Tables[0].Rows[i]["HCloseMan"]);
                    oSubModel.HCloseType = ClsPub.isBool(DS_Sub.Tables[0].Rows[i]["HCloseType"]);
                    oSubModel.HEntryCloseDate = ClsPub.isDate(DS_Sub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSubModel.HRemark = DS_Sub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSubModel.HMaterID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HMaterID"]);
                    oSubModel.HPropertyID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HPropertyID"]);
                    oSubModel.HSecUnitID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read with isSingle, while quantities and money
                    // use isDoule.
                    oSubModel.HSecUnitRate = ClsPub.isSingle(DS_Sub.Tables[0].Rows[i]["HSecUnitRate"]);
                    oSubModel.HUnitID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HUnitID"]);
                    oSubModel.HQtyMust = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HQtyMust"]);
                    oSubModel.HQty = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HQty"]);
                    oSubModel.HPrice = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HPrice"]);
                    oSubModel.HMoney = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HMoney"]);
                    oSubModel.HTaxPrice = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HTaxPrice"]);
                    oSubModel.HTaxMoney = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HTaxMoney"]);
                    oSubModel.HOrderPrice = ClsPub.isDoule(DS_Sub.Tables[0].Rows[i]["HOrderPrice"]);
                    oSubModel.HWHID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HWHID"]);
                    oSubModel.HSCWHID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSCWHID"]);
                    oSubModel.HSPID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSPID"]);
                    oSubModel.HSCSPID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSCSPID"]);
                    oSubModel.HSPGroupID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSPGroupID"]);
                    oSubModel.HBatchNo = ClsPub.isStrNull(DS_Sub.Tables[0].Rows[i]["HBatchNo"]);
                    oSubModel.HPOOrderInterID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oSubModel.HPOOrderEntryID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oSubModel.HPOOrderBillNo = ClsPub.isStrNull(DS_Sub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oSubModel.HSeOrderInterID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oSubModel.HSeOrderEntryID = ClsPub.isLong(DS_Sub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oSubModel.HSeOrderBillNo = ClsPub.isStrNull(DS_Sub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(oSubModel);
                }
                // Success is reported only after every sub row has been mapped; any conversion
                // error goes to the catch instead.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // The message is stored in sReturn before rethrowing, so a caller that catches the
                // exception can still read it.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据条码明细
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ShowBill_Scheme(Int64 lngBillKey, ref string sReturn)
        {
            // Barcode rows share Kf_ICStockBillSub_WMS with other bill types, so the query filters
            // on both HInterID and this class's BillType; the nolock hint reads without waiting on
            // locks and may return uncommitted rows.
            try
            {
                //单据方案子表表
                DataSet DS_SubSup = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) " +
                    "Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'",
                    "Kf_ICStockBillSub_WMS");

                // Cleared before filling for the same reason as DetailColl in ShowBill; no rows
                // gives an empty list and a true result.
                DetailSubColl.Clear();
                for (int i = 0; i < (DS_SubSup.Tables[0].Rows.Count); i++)
                {
                    ClsKf_ICStockBillScheme oModelSubSup = new ClsKf_ICStockBillScheme();

                    // Each value is turned into a string first, so DBNull reaches the ClsPub
                    // helper as "" rather than as a DBNull object.
                    oModelSubSup.HInterID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HInterID"].ToString());
                    oModelSubSup.HEntryID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HEntryID"].ToString());
                    oModelSubSup.HItemID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HItemID"].ToString());
                    // HBillType, HBarCode, HAddr, HMaker and the source fields are copied as raw
                    // strings without Trim, unlike the main table fields in ShowBill.
                    oModelSubSup.HBillType = DS_SubSup.Tables[0].Rows[i]["HBillType"].ToString();
                    oModelSubSup.HMaterID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HMaterID"].ToString());
                    oModelSubSup.HProcID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HProcID"].ToString());
                    oModelSubSup.HWhID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HWhID"].ToString());
                    oModelSubSup.HGroupID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HGroupID"].ToString());
                    oModelSubSup.HQty = ClsPub.isDoule(DS_SubSup.Tables[0].Rows[i]["HQty"].ToString());
                    oModelSubSup.HBarCode = DS_SubSup.Tables[0].Rows[i]["HBarCode"].ToString();
                    oModelSubSup.HAddr = DS_SubSup.Tables[0].Rows[i]["HAddr"].ToString();
                    oModelSubSup.HMaker = DS_SubSup.Tables[0].Rows[i]["HMaker"].ToString();
                    oModelSubSup.HMakeDate = ClsPub.isDate(DS_SubSup.Tables[0].Rows[i]["HMakeDate"].ToString());
                    oModelSubSup.HSourceInterID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oModelSubSup.HSourceEntryID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oModelSubSup.HSourceBillType = DS_SubSup.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    oModelSubSup.HSourceBillNo = DS_SubSup.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    oModelSubSup.HSourceItemID = ClsPub.isLong(DS_SubSup.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(oModelSubSup);
                }
                sReturn = "显示单据成功！";
                return true;

            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 新增单据，直接审核
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_NoSource(ref string sReturn)
        {
            // The caller must fill omodel first, including HInterID, HBillNo, HDate, HMaker and
            // HBillerID; this method reads them but does not load them.
            try
            {
                //根据单据日期获取年月
                //--------
                string sBillReturn = "";
                // Both values start at 0 and only change through the ref arguments of
                // Fun_AllowYearPeriod.
                int iYear = 0;
                int iPeriod = 0;

                // When HDate's year and period are refused, the method returns false with that
                // message before any transaction is opened, so nothing is written.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sBillReturn))
                {
                    sReturn = sBillReturn;
                    return false;
                }

                // The derived year and period overwrite any values the caller put in omodel, and
                // are then written into the main row.
                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;
                //--------

                 //开始事务
                oCn.BeginTran();

                //先删除单据
                oCn.RunProc("Delete From Kf_ICStockBillMain where HInterID=" + omodel.HInterID.ToString());

                //子表插入非源单
                oCn.RunProc("EXEC h_p_Kf_POStockInBackBillSub_Insert_NoSource " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                //主表
                oCn.RunProc("Insert Into Kf_ICStockBillMain   " +
                "(HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate," +
                "HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," +
                omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" +
                 SqlStr(omodel.HMainSourceBillType) + "', " +
                omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " +
                omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " +
                omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                //审核
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());
                // Up to here the transaction has deleted any main row with this HInterID, inserted
                // sub lines through the no-source procedure, inserted the main row with HDate
                // formatted invariantly as yyyy-MM-dd, and marked it checked with HBillStatus=2
                // and the maker as checker. The five procedures from here run in the same
                // transaction, so a failure in any of them reaches the catch and rolls back every
                // earlier step.
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBackBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBackBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                // HBillerID is passed to both the insert and the check procedures; ShowBill never
                // loads it, so it must come from the caller.
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBackBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBackBill_UpdateStock " + omodel.HInterID.ToString());
                // This is the last write before the inventory check, so any stock changes made by
                // these procedures are inside what the check can reject.
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBackBill_UpdateOrderStock " + omodel.HInterID.ToString());
                
                
                  //执行库存数量核查脚本
                DataSet DS = oCn.RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");

                // The check procedure's first row decides the outcome: a value of 1 in column 0
                // lets the save continue; anything else, e.g. 0, causes a rollback. An empty
                // result throws at Rows[0] and is rolled back by the catch.
                if (ClsPub.isLong(DS.Tables[0].Rows[0][0]) == 1)
                {

                }
                else
                {
                    // Column 1 of the same row carries the message shown to the caller when the
                    // check fails.
                    sReturn = ClsPub.isStrNull(DS.Tables[0].Rows[0][1]);

                    //事务回滚
                    oCn.RollBack();

                    // This path returns false without throwing, so callers must check the return
                    // value as well as catching exceptions.
                    return false;
                }
                // The success text is set before Commit; if Commit throws, the catch replaces it
                // with the exception message and calls RollBack.
                sReturn = "新增单据成功！";

                //提交事务
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // sReturn gets the exception text first, so it is available to a caller that
                // catches the rethrown exception.
                sReturn = ex.Message;

                //事务回滚
                oCn.RollBack();

                // The exception is rethrown only after RollBack, so no partial bill stays in the
                // open transaction.
                throw ex;
            }
        }

    }
}
