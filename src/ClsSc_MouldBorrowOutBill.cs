/*
 * Reads and writes mould borrow-out bills: a header row in Sc_MouldStockBillMain plus ordered
 * detail lines in Sc_MouldStockBillSub. ShowBill loads one bill by HInterID into the shared omodel
 * header and DetailColl list, and AddBill_PDA saves the header from omodel inside one transaction.
 * Add1 totals HUseLife for one material, and get_MouldProdOutInfoByBarCode builds a detail-shaped
 * record from a bar code lookup. Every query goes through the inherited oCn connection, and text
 * values pass through SqlStr before they are placed in SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Model;
using Pub_Class;
using System.Data;

namespace DAL
{
    /// <summary>
    /// The bill type codes and table names set here live in fields of the base bill class, so one
    /// instance is tied to this bill kind for its whole life.
    /// </summary>
    public class ClsSc_MouldBorrowOutBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill currently loaded or being saved. ShowBill overwrites it, and
        /// AddBill_PDA reads it, so callers fill it before saving.
        /// </summary>
        public Model.ClsSc_MouldStockBillMain omodel = new Model.ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, in HEntryID order. Only ShowBill fills it; AddBill_PDA
        /// never reads it.
        /// </summary>
        public List<Model.ClsSc_MouldStockBillSub> DetailColl = new List<Model.ClsSc_MouldStockBillSub>();

        /// <summary>
        /// Sets Sc_MouldStockBillMain as the header table and Sc_MouldStockBillSub as the only
        /// detail table; the other three sub-table keys stay empty.
        /// </summary>
        public ClsSc_MouldBorrowOutBill()
        {
            this.MvarItemKeySub = "Sc_MouldStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_MouldStockBillMain";
            this.MvarReportTitle = "模具暂借出库单";

            this.BillType = "3830";//系统模块和单据类型表中对应的单据类型的编号
            this.HBillSubType = "3830";
        }

        ~ClsSc_MouldBorrowOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal: null becomes an empty string and
        /// each quote is doubled, so O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns false with a message when no header row has HInterID equal to lngBillKey. A bill
        /// with no detail rows still succeeds, with DetailColl left empty.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Only the first row is read below, so the code relies on HInterID matching at
                // most one header row.
                DataSet od = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                if (od.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.omodel.HYear = ClsPub.isLong(od.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(od.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(od.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(od.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(od.Tables[0].Rows[0]["HInterID"]);
                // HDate goes through ClsPub.isDate, but the audit dates below (check, make, close,
                // delete) are kept as trimmed strings.
                this.omodel.HDate =ClsPub.isDate(od.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = od.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(od.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(od.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(od.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(od.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = od.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = od.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = od.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = od.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = od.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = od.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = od.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = od.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = od.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = od.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = od.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(od.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = od.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = od.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
               //Sc_MouldStockBillMain******************************
                omodel.HSupID = ClsPub.isLong(od.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(od.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(od.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(od.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(od.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(od.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(od.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(od.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(od.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(od.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(od.Tables[0].Rows[0]["HRedBlueFlag"]);
                //**********************************************

                //Sc_MouldStockBillSub***************************
                DataSet od1 = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
                // The list is cleared first so that loading a second bill on the same instance
                // does not append to the first bill's lines.
                DetailColl.Clear();
                // Each detail row becomes one new model object, added in HEntryID order as sorted
                // by the query.
                for (int i = 0; i < od1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldStockBillSub iClass = new Model.ClsSc_MouldStockBillSub();

                    //xt_BaseBillSub*******************************
                    iClass.HInterID = ClsPub.isLong(od1.Tables[0].Rows[i]["HInterID"]);
                    iClass.HEntryID = ClsPub.isLong(od1.Tables[0].Rows[i]["HEntryID"]);
                    iClass.HSourceInterID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSourceInterID"]);
                    iClass.HSourceEntryID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSourceEntryID"]);
                    iClass.HSourceBillType = od1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    iClass.HSourceBillNo = od1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    iClass.HRelationQty = ClsPub.isDoule(od1.Tables[0].Rows[i]["HRelationQty"]);
                    iClass.HRelationMoney = ClsPub.isDoule(od1.Tables[0].Rows[i]["HRelationMoney"]);
                    iClass.HCloseMan = ClsPub.isStrNull(od1.Tables[0].Rows[i]["HCloseMan"]);
                    iClass.HCloseType = ClsPub.isBool(od1.Tables[0].Rows[i]["HCloseType"]);
                    iClass.HEntryCloseDate = ClsPub.isDate(od1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    iClass.HRemark = od1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //*********************************************
                   


                    //Sc_MouldStockBillSub*************************
                    iClass.HMaterID = ClsPub.isLong(od1.Tables[0].Rows[i]["HMaterID"]);
                    iClass.HPropertyID = ClsPub.isLong(od1.Tables[0].Rows[i]["HPropertyID"]);
                    iClass.HSecUnitID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSecUnitID"]);
                    // Rate, price, money and life values are read as single precision, while
                    // quantities and relation amounts are read as double.
                    iClass.HSecUnitRate = ClsPub.isSingle(od1.Tables[0].Rows[i]["HSecUnitRate"]);
                    iClass.HUnitID = ClsPub.isLong(od1.Tables[0].Rows[i]["HUnitID"]);
                    iClass.HQtyMust = ClsPub.isDoule(od1.Tables[0].Rows[i]["HQtyMust"]);
                    iClass.HQty = ClsPub.isDoule(od1.Tables[0].Rows[i]["HQty"]);
                    iClass.HPrice = ClsPub.isSingle(od1.Tables[0].Rows[i]["HPrice"]);
                    iClass.HMoney = ClsPub.isSingle(od1.Tables[0].Rows[i]["HMoney"]);
                    iClass.HWHID = ClsPub.isLong(od1.Tables[0].Rows[i]["HWHID"]);
                    iClass.HSCWHID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSCWHID"]);
                    iClass.HSPID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSPID"]);
                    iClass.HSCSPID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSCSPID"]);
                    iClass.HSPGroupID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSPGroupID"]);
                    iClass.HBatchNo = ClsPub.isStrNull(od1.Tables[0].Rows[i]["HBatchNo"]);
                    iClass.HDesignLife = ClsPub.isSingle(od1.Tables[0].Rows[i]["HDesignLife"]);
                    iClass.HLeaveLife = ClsPub.isSingle(od1.Tables[0].Rows[i]["HLeaveLife"]);
                    iClass.HUseLife = ClsPub.isSingle(od1.Tables[0].Rows[i]["HUseLife"]);
                    iClass.HMouldType = ClsPub.isLong(od1.Tables[0].Rows[i]["HMouldType"]);
                    iClass.HInitModel = ClsPub.isStrNull(od1.Tables[0].Rows[i]["HInitModel"]);
                    iClass.HInitDesignLife = ClsPub.isSingle(od1.Tables[0].Rows[i]["HInitDesignLife"]);
                    iClass.HLifeUnitID = ClsPub.isLong(od1.Tables[0].Rows[i]["HLifeUnitID"]);
                    iClass.HNowModel = ClsPub.isStrNull(od1.Tables[0].Rows[i]["HNowModel"]);
                    iClass.HNowLife = ClsPub.isSingle(od1.Tables[0].Rows[i]["HNowLife"]);
                    //*********************************************


                    DetailColl.Add(iClass);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored and the exception is still rethrown, so callers get the
                // exception rather than a false result.
                sReturn = ex.Message;
                throw ex;
            }
        }
        /// <summary>
        /// 查询总使用寿命
        /// </summary>
        /// 

        public long  Add1(long HMould)
        {
            try
            {
                // The total covers every Sc_MouldStockBillSub line for this material across all
                // bills, not only the loaded one.
                DataSet od1 = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" +HMould.ToString(), "Sc_MouldStockBillSub");
                // SUM with no GROUP BY always returns one row, so when no line matches, the result
                // comes from ClsPub.isLong applied to a NULL value rather than from this branch.
                if (od1.Tables[0].Rows.Count ==0)
                {
                    return 0;
                }

                // The summed HUseLife values are converted with ClsPub.isLong, so the result is a
                // whole number.
                return ClsPub.isLong(od1.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (Exception)
            {
                // Any failure returns -1, which callers can tell apart from a real total of 0.
                return -1;
            }


        }
        /// <summary>
        /// 新建单据（PDA）（瞬时）
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // The delete, the procedure call and the insert share one transaction, so a
                // failure in any of them undoes all three.
                oCn.BeginTran();

                // Removing the header row with the same HInterID first lets a repeated save with
                // the same key replace the header instead of adding a second row.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // Runs before the header insert, with the bill's HInterID and its quote-doubled
                // HBillNo as arguments.
                oCn.RunProc("EXEC h_p_Sc_MouldBorrowOutBillSub_Insert " + omodel.HInterID.ToString()  + ",'" + SqlStr(omodel.HBillNo) + "'");
                // HDate and HMakeDate both take the server time from getdate() rather than
                // omodel.HDate. The bill type comes from the instance fields rather than omodel,
                // and HMaker is the current user name.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + SqlStr(BillType) + "','" + SqlStr(HBillSubType)+"'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(ClsPub.CurUserName) + "',getdate(), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString()+ "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," +ClsPub.BoolToString(omodel.HRedBlueFlag)+") ");

                // The success text is set before Commit; if Commit throws, the catch replaces it
                // with the exception message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // After the rollback the exception is rethrown, so callers see both the message in
                // sReturn and the exception.
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 获得模具产出信息
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <returns></returns>
        public Model.ClsSc_MouldStockBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            try
            {
                // Only amount, price, quantity, batch, material and bar code are filled; every
                // other field keeps its default value.
                ClsSc_MouldStockBillSub rClass = new ClsSc_MouldStockBillSub();
                // The bar code is passed as a quoted, quote-doubled literal, and the procedure's
                // return text is written into the shared ClsPub.sExeReturnInfo.
                DataSet ods = oCn.RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + SqlStr(sBarCode) + "'", "xt_xtgnb", ref Pub_Class.ClsPub.sExeReturnInfo);
                // A null result means either that the lookup returned nothing or that it failed in
                // the catch below; ClsPub.sExeReturnInfo shows which.
                if (ods == null || ods.Tables[0].Rows.Count == 0)
                { return null; }
                // The procedure's HAmount column becomes HMoney on the returned record.
                rClass.HMoney = ClsPub.isSingle(ods.Tables[0].Rows[0]["HAmount"]);
                rClass.HPrice = ClsPub.isSingle(ods.Tables[0].Rows[0]["HPrice"]);
                rClass.HQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HQty"]);
                // HBarCode is the caller's original bar code, not a value read back from the
                // procedure.
                rClass.HBarCode = sBarCode;
                rClass.HBatchNo = ods.Tables[0].Rows[0]["HBatchNo"].ToString();
                rClass.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);

                return rClass;
            }
            catch (Exception ex)
            {
                // The error is appended rather than assigned, so earlier text in
                // ClsPub.sExeReturnInfo stays in place.
                Pub_Class.ClsPub.sExeReturnInfo += "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }
    }
}
