/*
 * Stages barcode scans for stock bills in a table keyed by HInterID and HBillType, and answers
 * whether a barcode, pack code or bill has already been recorded. Callers fill the shared oModel
 * and then call an AddNew variant. Several variants first read rows of the same bill whose HQty is
 * 0, take the HQtyMust and source pair (HSourceInterID, HSourceEntryID) those rows carry, resolve
 * the scan's HQty, and insert the scan with HQtyMust set to 0. Methods that write through a new
 * ClsCN wrap the work in a transaction, usually ending with commit and close, and roll back before
 * rethrowing an exception. Other variants only forward oModel or their arguments to stored
 * procedures.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Pub_Class;
using Model;
using SQLHelper;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// Table-bound controller. MvarItemKey, set in the constructor, supplies the table name for
    /// most statements, and the inherited oCn serves the methods that do not create their own
    /// ClsCN. Every SQL statement here is assembled as text: string values pass through SqlStr, and
    /// numeric values are appended with ToString.
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// Shared state between the caller and the AddNew methods. The caller sets bill, HMaterID,
        /// place, barcode and quantity fields. The methods read those fields to build SQL and
        /// overwrite HQty, HQtyMust and the source fields with looked-up values, so after a
        /// successful call oModel holds what was inserted. Because the instance is reused across
        /// calls, a field that a method does not overwrite keeps the value from the previous scan
        /// unless the caller resets it.
        /// </summary>
        public ClsKF_PonderationBillMain_Temp oModel = new ClsKF_PonderationBillMain_Temp();

        public ClsKF_PonderationBillMain_Temp_Ctl()
        {
            // Table name used by every statement that concatenates MvarItemKey. IsBarCode_Pack,
            // the three-argument IsBarCode and UpDateByRelationInterID name
            // KF_PonderationBillMain_Temp literally, so changing this value does not retarget
            // them.
            MvarItemKey = "KF_PonderationBillMain_Temp";
            MvarReportTitle = "出入库条码临时表";
            // Replaces the instance created by the field initializer, so each new controller
            // starts with a freshly constructed model.
            oModel = new ClsKF_PonderationBillMain_Temp();
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each quote, so A'B becomes
        /// A''B. Null becomes an empty string, which means a null model field is stored as ''
        /// rather than NULL.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Asks h_p_IF_IsBarCode about a barcode and the quantity the caller wants to scan, and
        /// reports back through sQty and sReturn. With no rows, sQty is left as passed and the
        /// result is true. With a first-row HQty of 0 or less, sQty becomes 0 and the result is
        /// false. Otherwise sQty is replaced by that HQty: a request of 5 against a returned 3
        /// leaves sQty at 3 and returns true.
        /// </summary>
        public bool IsBarCode(string sBarCode, string sBillType, bool sRedBlueFlag, ref double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("exec h_p_IF_IsBarCode '" + SqlStr(sBarCode) + "'," + sQty.ToString(), "h_p_IF_IsBarCode", ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    sQty = sQty;

                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "正常！";
                    return true;
                }
                else if (ClsPub.isDoule(dsTemp.Tables[0].Rows[0]["HQty"]) <= 0)
                {
                    sQty = 0;

                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "此条码已被其他单据扫描！";
                    return false;
                }
                else
                {
                    // Only the first returned row is read, so any further rows from the procedure
                    // have no effect on the result.
                    sQty = ClsPub.isDoule(dsTemp.Tables[0].Rows[0]["HQty"]);

                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "已获取未扫描数量！";
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                
                // The message is stored before the exception is rethrown, so a caller that catches
                // it can still show sReturn.
                sReturn = ex.Message;
                throw  ex;
            }
        }

        /// <summary>
        /// Existence check through h_p_WMS_CheckBarCodeInTemp for one bill. It returns true when
        /// the procedure returns no rows and false when it returns any, without reading their
        /// content. Only the row count matters, so if the procedure ever returned an empty status
        /// row, the answer would become false.
        /// </summary>
        public bool IsBarCode(string sBarCode, long HInterID,long HErpClsID, string sBillType  )
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("exec h_p_WMS_CheckBarCodeInTemp " + HInterID.ToString() + ",'" + SqlStr(sBarCode) + "','"+SqlStr(sBillType)+"'", "h_p_WMS_CheckBarCodeInTemp", ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Wider form of the temp-table barcode check. It also sends the two HWhID/HSPID-style
        /// pairs and the HRedBlueflag to h_p_WMS_CheckBarCodeInTemp2, and an empty result again
        /// means true.
        /// </summary>
        public bool IsBarCode(string sBarCode, long HInterID, long HErpClsID, string sBillType,long HWhID,long HSPID,long HSCWHID,long HSCSPID,bool HRedBlueflag)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                // The flag is appended with bool.ToString(), so the procedure receives the text
                // True or False, not the 1 or 0 that the insert statements write.
                DataSet dsTemp = oCn.RunProcReturn("exec h_p_WMS_CheckBarCodeInTemp2 " + HInterID.ToString() + ",'" + SqlStr(sBarCode) + "','" + SqlStr(sBillType) + "'," + HWhID.ToString() + "," + HSPID.ToString() + "," + HSCWHID.ToString() + "," + HSCSPID.ToString()   + "," + HRedBlueflag.ToString() , "h_p_WMS_CheckBarCodeInTemp2", ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Checks the HBarCode_Pack column rather than HBarCode for this bill and bill type. True
        /// means no row carries that pack code yet; any match, whatever its HQty, gives false.
        /// </summary>
        public bool IsBarCode_Pack(string sBarCode_Pack, long HInterID, string sBillType)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from KF_PonderationBillMain_Temp Where HInterID=" + HInterID.ToString() + " and HBarCode_Pack='" + SqlStr(sBarCode_Pack) + "' and HBillType='" + SqlStr(sBillType) + "'", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Delegates the scan to h_p_KF_PonderationBillMain_Temp_Add_Select with the bill, barcode,
        /// HMaker and source pair from oModel; how rows are created is up to the procedure. The
        /// transaction wraps only that call. On success, sReturn gets the save message; the
        /// parameterless overload further down calls the same procedure without setting a message.
        /// </summary>
        public bool AddNew_More_Select(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Select " + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo)  + "','" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HMaker) + "'," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Inserts oModel as one row with no lookups or quantity checks, so the caller must already
        /// have set HQty, HQtyMust and the source fields. HMakeDate comes from the server's
        /// getdate(), and HRedBlueFlag is written as 1 or 0. This insert, like those in
        /// AddNew_Source(double) and AddNew_sQty, includes HMTONo, HSTOCKORGID and HOWNERID, which
        /// the other inserts leave out.
        /// </summary>
        public bool AddNew_Source(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                
                DataSet ds = new DataSet();
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HAuxPropID,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HMTONo,HSTOCKORGID,HOWNERID ,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + "," + oModel.HAuxPropID.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','"+SqlStr(oModel.HMaker) +"',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "','" + SqlStr(oModel.HMTONo) + "'," + oModel.HSTOCKORGID.ToString() + "," + oModel.HOWNERID.ToString() + "," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";

                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Validates one scan against Gy_BarCodeBill and the quantities already recorded for the
        /// same source pair, then inserts it. sQty is the typed quantity; 0 means none was typed,
        /// and the code then works out the quantity itself. Each rejection rolls back, closes and
        /// returns false with a message. The insert goes in with HQtyMust forced to 0.
        /// </summary>
        public bool AddNew_Source(double sQty,ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {

                DataSet ds = new DataSet();
                DataSet dsBarCodeBill = new DataSet();
                long isHSourceInterID = oModel.HSourceInterID;
                long isHSourceEntryID = oModel.HSourceEntryID;
                long BarCodeHSourceInterID = 0;
                long BarCodeHSourceEntryID = 0;
                double qty = 0;
                string BarCodeType = "";
                oCn.BeginTran();

                //唯一条码时增加源单效验    只有生产领料单才做唯一条码效验
                dsBarCodeBill = oCn.RunProcReturn("select HBarCodeType,HSourceInterID,HSourceEntryID from Gy_BarCodeBill where HBarCode='" + SqlStr(oModel.HBarCode) + "'", "Gy_BarCodeBill");
                // Rows[0] is read without checking the count, so the barcode must exist in
                // Gy_BarCodeBill. With no row the indexer throws, and the catch block rolls back
                // and rethrows. The HBarCodeType string then decides whether the source checks and
                // the automatic quantity apply.
                BarCodeType = ClsPub.isStrNull(dsBarCodeBill.Tables[0].Rows[0]["HBarCodeType"]);
                BarCodeHSourceInterID = ClsPub.isLong(dsBarCodeBill.Tables[0].Rows[0]["HSourceInterID"]);
                BarCodeHSourceEntryID = ClsPub.isLong(dsBarCodeBill.Tables[0].Rows[0]["HSourceEntryID"]);
                if (BarCodeType == "唯一条码")
                {
                    // Source matching applies only to the unique barcode type, only to the four
                    // listed bill types, only when HRedBlueFlag is false, and only when the caller
                    // set a positive HSourceInterID.
                    if (oModel.HBillType == "1202" || oModel.HBillType == "1201" || oModel.HBillType == "1203" || oModel.HBillType == "1210")
                    {
                        if (oModel.HRedBlueFlag == false)
                        {
                            if (isHSourceInterID > 0)
                            {
                                // Rejects a barcode with no source when the model has one. For a
                                // model source pair 500/3 and a barcode whose source fields are
                                // both 0, the second sum is 0 and the scan is refused.
                                if ((isHSourceInterID + isHSourceEntryID) != 0 && (BarCodeHSourceInterID + BarCodeHSourceEntryID) == 0)
                                {
                                    oCn.RollBack();
                                    oCn.CnClose();
                                    oCn.CnDispose();
                                    sReturn = "有源单单据，不允许扫描无源单条码！";
                                    return false;
                                }
                                else if ((isHSourceInterID + isHSourceEntryID) != 0 && (BarCodeHSourceInterID.ToString() != isHSourceInterID.ToString()))
                                {
                                    // Reached when only the inter IDs differ: they are compared as
                                    // strings of two longs, and HSourceEntryID is not part of this
                                    // test. A model source of 500 against a barcode source of 501
                                    // is refused, while the same 500 with another entry passes.
                                    oCn.RollBack();
                                    oCn.CnClose();
                                    oCn.CnDispose();
                                    sReturn = "扫描条码源单，与所选源单不匹配！";
                                    return false;
                                }
                            }
                        }
                    }
                }



                // Totals HQty already scanned for this bill, bill type and source pair; rows with
                // HQty 0 are left out of the sum. SUM with no GROUP BY yields one row even when
                // nothing matches, holding NULL, so Rows[0] always exists and the arithmetic below
                // depends on how ClsPub.isDoule converts that NULL.
                ds = oCn.RunProcReturn("select sum(HQty) HQty from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "' and HSourceInterID=" + oModel.HSourceInterID.ToString() + " and HSourceEntryID=" + oModel.HSourceEntryID.ToString() + "   and HQty <> 0 ", "KF_PonderationBillMain_Temp");
                // A non-zero HQtyMust from the caller is the limit both quantity paths check
                // against. With HQtyMust 0, the else branch applies only the sign and
                // unique-barcode rules.
                if (oModel.HQtyMust != 0)
                {

                    if (sQty == 0)
                    {
                        // Without a typed quantity, a barcode that is not of the unique type takes
                        // what is left. HQtyMust 100 with 60 already scanned gives HQty 40, while
                        // 100 already scanned gives 0 and the scan is refused. A unique barcode
                        // keeps the HQty the caller put on the model.
                        if (BarCodeType != "唯一条码")
                        {
                            oModel.HQty = oModel.HQtyMust - ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                            if (oModel.HQty <= 0)
                            {
                                oCn.RollBack();
                                oCn.CnClose();
                                oCn.CnDispose();
                                sReturn = "扫描数量总和不能大于实际数量！";
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // sQty is already a double; the conversion only copies it into qty for the
                        // checks below.
                        qty = ClsPub.isDoule(sQty);
                        if (qty < 0)
                        {
                            oCn.RollBack();
                            oCn.CnClose();
                            oCn.CnDispose();
                            sReturn = "输入的数量不能小于0！";
                            return false;
                        }
                        else if (oModel.HQtyMust <= ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]))
                        {
                            // Refuses once the scanned total has reached HQtyMust, but the typed
                            // quantity itself is not added before comparing. HQtyMust 100 with 90
                            // scanned lets a typed 50 through, because 100 is greater than 90.
                            oCn.RollBack();
                            oCn.CnClose();
                            oCn.CnDispose();
                            sReturn = "扫描数量总和不能大于实际数量！";
                            return false;
                        }
                        else if (BarCodeType == "唯一条码" && oModel.HQty < qty)
                        {
                            sReturn = "数量不足，已获取实际数量！";
                        }
                        else
                        {
                            // Reached when the barcode is not of the unique type or the typed
                            // amount fits within the model's HQty. A unique barcode asked for 12
                            // while oModel.HQty is 10 skips this line and keeps 10.
                            oModel.HQty = qty;
                        }
                    }
                }
                else
                {
                    // With HQtyMust 0, a zero sQty leaves the caller's HQty untouched. A typed
                    // quantity goes through the same negative and unique-barcode checks, with no
                    // total check.
                    if (sQty == 0)
                    {

                    }
                    else
                    {
                        qty = ClsPub.isDoule(sQty);
                        if (qty < 0)
                        {
                            oCn.RollBack();
                            oCn.CnClose();
                            oCn.CnDispose();
                            sReturn = "输入的数量不能小于0！";
                            return false;
                        }
                        else if (BarCodeType == "唯一条码" && oModel.HQty < qty)
                        {
                            sReturn = "数量不足，已获取实际数量！";
                        }
                        else
                        {
                            oModel.HQty = qty;
                        }
                    }
                }

                
                // Cleared on every path that reaches the insert, so HQtyMust stays on the HQty 0
                // rows and is not stored again on the scan row.
                oModel.HQtyMust = 0;


                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HAuxPropID,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HMTONo,HSTOCKORGID,HOWNERID ,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + "," + oModel.HAuxPropID.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "','" + SqlStr(oModel.HMTONo) + "'," + oModel.HSTOCKORGID.ToString() + "," + oModel.HOWNERID.ToString() + "," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";

                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Hands the scan to h_p_KF_PonderationBillMain_Temp_Add_Sell with HWhID, HStockPlaceID,
        /// HSCWHID, HOutStockPlaceID and the flag as 1 or 0. AddNew_More_Sell further down calls
        /// the same procedure with seven arguments, leaving out both stock places and the flag, so
        /// any change to the procedure's parameters affects the two calls differently.
        /// </summary>
        public bool AddNew_More(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Sell " + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "'," + oModel.HWhID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + ",'" + SqlStr(oModel.HMaker) + "'," + Convert.ToString(oModel.HRedBlueFlag == true ? 1 : 0), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// Inserts one scan after matching it to the bill's HQty 0 rows. For the four listed bill
        /// types with HRedBlueFlag false, the model's source pair must equal the source pair of one
        /// of those rows. The HQty 0 row for the same HMaterID and HAuxPropID then supplies the
        /// source fields and, for a barcode that is not of the unique type, its whole HQtyMust as
        /// HQty, with no check of what was already scanned. Rejections happen before any write, so
        /// they commit an empty transaction.
        /// </summary>
        public bool AddNew(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                DataSet ds2 = new DataSet();
                DataSet dsBarCodeBill = new DataSet();

                long BarCodeHSourceInterID = 0;
                long BarCodeHSourceEntryID = 0;
                long isHSourceInterID = oModel.HSourceInterID;
                long isHSourceEntryID = oModel.HSourceEntryID;
                bool blSoureInterIDIndex = false;
                oCn.BeginTran();


                if (oModel.HBillType == "1202" || oModel.HBillType == "1201" || oModel.HBillType == "1203" || oModel.HBillType == "1210")
                {
                    if (oModel.HRedBlueFlag == false)
                    {
                        // Reads the distinct source pairs of this bill's HQty 0 rows. The filter
                        // has no HBillType, so HQty 0 rows of other bill types under the same
                        // HInterID take part too.
                        ds = oCn.RunProcReturn("select distinct HSourceInterID,HSourceEntryID from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString()  + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                            {
                                BarCodeHSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                                BarCodeHSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                                // An HQty 0 row with a source while the model has none fails at
                                // once. A row whose pair matches the model's sets the flag and
                                // stops the loop. Rows whose source fields sum to 0 match no
                                // branch and are skipped, so if no row has a source, the flag
                                // stays false and the scan is refused below.
                                if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID + isHSourceEntryID) == 0)
                                {

                                    oCn.Commit();
                                    oCn.CnClose();
                                    oCn.CnDispose();
                                    sReturn = "有源单单据，不允许扫描无源单条码！";
                                    return false;
                                }
                                else if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID.ToString() + isHSourceEntryID.ToString()) != (BarCodeHSourceInterID.ToString() + BarCodeHSourceEntryID.ToString()))
                                {
                                    blSoureInterIDIndex = false;
                                }
                                else if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID.ToString() + isHSourceEntryID.ToString()) == (BarCodeHSourceInterID.ToString() + BarCodeHSourceEntryID.ToString()))
                                {
                                    blSoureInterIDIndex = true;
                                    break;
                                }
                            }
                            // Reached after the loop with no exact pair match. Like the earlier
                            // refusal, it commits, which ends the transaction with nothing
                            // written.
                            if (blSoureInterIDIndex == false)
                            {
                                oCn.Commit();
                                oCn.CnClose();
                                oCn.CnDispose();
                                sReturn = "扫描条码源单，与所选源单不匹配！";
                                return false;
                            }
                        }
                    }
                }

                // Finds the HQty 0 row for this bill, bill type, HMaterID and HAuxPropID. The
                // query has no ORDER BY, so when several rows match, which one is Rows[0] is up to
                // the server.
                ds = oCn.RunProcReturn("select HQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "' and HMaterID=" + oModel.HMaterID.ToString() + " and HAuxPropID=" + oModel.HAuxPropID.ToString()  + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {

                    // Looked up only when an HQty 0 row exists. The barcode must then be in
                    // Gy_BarCodeBill, or Rows[0] throws and the transaction rolls back.
                    dsBarCodeBill = oCn.RunProcReturn("select HBarCodeType from Gy_BarCodeBill where HBarCode='" + SqlStr(oModel.HBarCode) + "'", "Gy_BarCodeBill");
                    if (ClsPub.isStrNull(dsBarCodeBill.Tables[0].Rows[0]["HBarCodeType"]) != "唯一条码" )
                    {
                        // A barcode that is not of the unique type takes the full HQtyMust of the
                        // matched row, read through ClsPub.isLong; a unique barcode keeps the
                        // caller's HQty. For example, HQtyMust 50 gives a scan row with HQty 50
                        // even if 50 were already scanned.
                        oModel.HQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HQtyMust"]);
                        
                    }
                    
                   
                    oModel.HQtyMust = 0;
                    // The scan takes over the matched row's source pair, source bill type and
                    // number, overriding whatever the caller set, so later sums by source pair
                    // include it.
                    oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                    oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                    oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                }
                else
                {
                    // With no HQty 0 row, the caller's source fields and HQty are inserted
                    // unchanged.
                    oModel.HQtyMust = 0;
                }

                // This column list omits HMTONo, HSTOCKORGID and HOWNERID, so those model fields
                // are not stored by this method.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HAuxPropID,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + "," + oModel.HAuxPropID.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Combines AddNew's matching with the typed-quantity rules of AddNew_Source(double).
        /// Source-pair matching runs only for barcodes of the unique type. The HQty 0 row found by
        /// HMaterID and HAuxPropID supplies the source pair and HQtyMust, and the total already
        /// scanned for that pair bounds the quantity. Without such a row, the source fields are
        /// cleared, so the scan is stored with no source.
        /// </summary>
        public bool AddNew_sQty(double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                DataSet ds2 = new DataSet();
                DataSet dsBarCodeBill = new DataSet();

                long BarCodeHSourceInterID = 0;
                long BarCodeHSourceEntryID = 0;
                long isHSourceInterID = oModel.HSourceInterID;
                long isHSourceEntryID = oModel.HSourceEntryID;
                string BarCodeType = "";
                double qty = 0;
                bool blSoureInterIDIndex = false;
                oCn.BeginTran();


                //唯一条码时增加源单效验    只有生产领料的单子才做唯一条码效验
                dsBarCodeBill = oCn.RunProcReturn("select HBarCodeType from Gy_BarCodeBill where HBarCode='" + SqlStr(oModel.HBarCode) + "'", "Gy_BarCodeBill");
                // Read unconditionally here, unlike in AddNew, so a barcode missing from
                // Gy_BarCodeBill makes Rows[0] throw and the whole call roll back.
                BarCodeType = ClsPub.isStrNull(dsBarCodeBill.Tables[0].Rows[0]["HBarCodeType"]);
                if (BarCodeType == "唯一条码")
                {
                    if (oModel.HBillType == "1202" || oModel.HBillType == "1201" || oModel.HBillType == "1203" || oModel.HBillType == "1210")
                    {
                        if (oModel.HRedBlueFlag == false)
                        {
                            // Same source-pair matching as AddNew, limited here to barcodes of the
                            // unique type. The filter again has no HBillType.
                            ds = oCn.RunProcReturn("select distinct HSourceInterID,HSourceEntryID from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString()  + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                            if (ds != null && ds.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                                {
                                    BarCodeHSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                                    BarCodeHSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                                    if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID + isHSourceEntryID) == 0)
                                    {

                                        oCn.Commit();
                                        oCn.CnClose();
                                        oCn.CnDispose();
                                        sReturn = "有源单单据，不允许扫描无源单条码！";
                                        return false;
                                    }
                                    else if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID.ToString() + isHSourceEntryID.ToString()) != (BarCodeHSourceInterID.ToString() + BarCodeHSourceEntryID.ToString()))
                                    {
                                        blSoureInterIDIndex = false;
                                    }
                                    else if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID.ToString() + isHSourceEntryID.ToString()) == (BarCodeHSourceInterID.ToString() + BarCodeHSourceEntryID.ToString()))
                                    {
                                        blSoureInterIDIndex = true;
                                        break;
                                    }
                                }
                                if (blSoureInterIDIndex == false)
                                {
                                    oCn.Commit();
                                    oCn.CnClose();
                                    oCn.CnDispose();
                                    sReturn = "扫描条码源单，与所选源单不匹配！";
                                    return false;
                                }
                            }
                        }
                    }
                }


                ds = oCn.RunProcReturn("select HQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "' and HMaterID=" + oModel.HMaterID.ToString() + " and HAuxPropID=" + oModel.HAuxPropID.ToString()  + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    oModel.HQtyMust = 0;
                    oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                    oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                    oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                    // HQtyMust from the matched row is held in a local, since the model field was
                    // zeroed a few lines up for the insert; the checks below use this value.
                    double HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQtyMust"]);
                    
                    // Sums the scanned rows of the source pair just copied from the matched row
                    // into the model, so the sum follows that row rather than the pair the caller
                    // selected.
                    ds = oCn.RunProcReturn("select sum(HQty) HQty from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "' and HSourceInterID=" + oModel.HSourceInterID.ToString() + " and HSourceEntryID=" + oModel.HSourceEntryID.ToString() + "   and HQty <> 0 ", "KF_PonderationBillMain_Temp");
                    // Worked example: HQtyMust 100 with 30 scanned and sQty 0 gives HQty 70 for a
                    // barcode that is not of the unique type, and at 100 scanned the resulting 0
                    // is refused. A typed 20 is accepted while the scanned total is below 100,
                    // since the typed value is not added before comparing.
                    if (sQty == 0)
                    {
                        if (BarCodeType != "唯一条码")
                        {
                            oModel.HQty = HQtyMust - ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                            if (oModel.HQty <= 0)
                            {
                                sReturn = "检查数量是否小于等于应收数量！";
                                return false;
                            }
                        }
                    }
                    else
                    {
                        qty = ClsPub.isDoule(sQty);
                        if (qty < 0)
                        {
                            sReturn = "输入的数量不能小于0！";
                            return false;
                        }
                        else if (HQtyMust <= ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]))
                        {
                            sReturn = "扫描数量总和不能大于实际数量！";
                            return false;
                        }
                        else if (BarCodeType == "唯一条码" && oModel.HQty < qty)
                        {
                            sReturn = "数量不足，已获取实际数量！";
                        }
                        else
                        {
                            oModel.HQty = qty;
                        }
                    }
                }
                else
                {
                    // With no HQty 0 row for the HMaterID, the model's source pair is cleared to 0
                    // and the source strings to empty, so a scan made against a chosen source bill
                    // is stored as sourceless here.
                    oModel.HQtyMust = 0;
                    oModel.HSourceInterID = 0;
                    oModel.HSourceEntryID = 0;
                    oModel.HSourceBillType = "";
                    oModel.HSourceBillNo = "";
                    if (sQty == 0)
                    {

                    }
                    else
                    {
                        qty = ClsPub.isDoule(sQty);
                        if (qty < 0)
                        {
                            sReturn = "输入的数量不能小于0！";
                            return false;
                        }
                        else if (BarCodeType == "唯一条码" && oModel.HQty < qty)
                        {
                            sReturn = "数量不足，已获取实际数量！";
                        }
                        else
                        {
                            oModel.HQty = qty;
                        }
                    }
                }


                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HAuxPropID,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HMTONo,HSTOCKORGID,HOWNERID ,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + "," + oModel.HAuxPropID.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "','" + SqlStr(oModel.HMTONo) + "'," + oModel.HSTOCKORGID.ToString() + "," + oModel.HOWNERID.ToString() + "," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Two-step source bill setup inside one transaction. First h_p_WMS_ERPSourceBillToLocal
        /// runs with the source bill number and type. Then h_p_IF_SourceBill_Check_Add for the new
        /// bill returns a status in the first column of its first row: 9 means success, 1 and 2
        /// carry their own messages, and any other value is reported as unknown. Each outcome that
        /// returns without an exception commits, so what the procedures wrote is kept even when
        /// false is returned.
        /// </summary>
        public bool AddNew_Source(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();

                // This call runs inside the same transaction as the check, so an exception from
                // the check undoes it as well, while a returned failure code keeps it.
                oCn.RunProc("exec h_p_WMS_ERPSourceBillToLocal '" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType)+"'");
                ds = oCn.RunProcReturn("exec h_p_IF_SourceBill_Check_Add " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) + "','" + SqlStr(sRedBlueflag) + "'", "h_p_IF_SourceBill_Check_Add");
                // An empty first table is reported as an unknown failure; otherwise only the value
                // in Rows[0][0] is read.
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "您扫描的源单已经被关联！不能再次操作！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 2)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "else未知错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Same two-step shape as the seven-argument AddNew_Source, but the second procedure is
        /// h_p_WMS_PPBOMComplementQTY, which also receives sMaker, sPPQty and sPlanMode. Its status
        /// 1 message covers both a wrong sPlanMode and an already linked source bill. Statuses 2
        /// and 9 and the fallback behave as in AddNew_Source.
        /// </summary>
        public bool AddNew_Source_MateOut(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag,string sMaker,double sPPQty,long sPlanMode, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();

                oCn.RunProc("exec h_p_WMS_ERPSourceBillToLocal '" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) + "'");
                ds = oCn.RunProcReturn("exec h_p_WMS_PPBOMComplementQTY " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) + "','" + SqlStr(sRedBlueflag) + "','" +SqlStr(sMaker)+ "'," + sPPQty.ToString() + "," + sPlanMode.ToString() , "h_p_WMS_PPBOMComplementQTY");
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                } 
                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "您所选计划模式不对，或扫描的源单已经被关联！不能再次操作！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 2)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "else未知错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Passes HMaterID, HAuxPropID, HMTONo, the HWhID/HSPID and HSCWhID/HSCSPID pairs,
        /// HBatchNo, the source pair, barcode and quantity to
        /// h_p_KF_PonderationBillMain_Temp_Add_BatchNo in one transaction. The int-quantity
        /// overload further down calls the same procedure without HMTONo, sending 13 arguments
        /// instead of these 14.
        /// </summary>
        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, long HAuxPropID, string HMTONo, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo, long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {

                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_BatchNo " + HInterID.ToString() + ",'" + SqlStr(sBillType) + "'," + HMaterID.ToString() + "," + HAuxPropID.ToString() + ",'" + SqlStr(HMTONo) + "'," + HWhID.ToString() + "," + HSPID.ToString() + "," + HSCWhID.ToString() + "," + HSCSPID.ToString() + ",'" + SqlStr(HBatchNo) + "'," + HSourceInterID.ToString() + "," + HSourceEntryID.ToString() + ",'" + SqlStr(sBarCode) + "'," + sQty.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;

            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Counterpart of the 14-argument AddNew_More_ChangGui: the same arguments go to
        /// h_p_KF_PonderationBillMain_Temp_Clear_BatchNo, and success reports the reduction message
        /// instead of the save message.
        /// </summary>
        public bool AddNew_Clear_ChangGui(long HInterID, long HMaterID, long HAuxPropID, string HMTONo, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo, long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {

                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Clear_BatchNo " + HInterID.ToString() + ",'" + SqlStr(sBillType) + "'," + HMaterID.ToString() + "," + HAuxPropID.ToString() + ",'" + SqlStr(HMTONo) + "'," + HWhID.ToString() + "," + HSPID.ToString() + "," + HSCWhID.ToString() + "," + HSCSPID.ToString() + ",'" + SqlStr(HBatchNo) + "'," + HSourceInterID.ToString() + "," + HSourceEntryID.ToString() + ",'" + SqlStr(sBarCode) + "'," + sQty.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "减少成功！";
                return true;

            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Unlike the AddNew methods, the Delete methods run on the inherited oCn without opening a
        /// transaction or closing the connection. This one removes only rows with non-zero HQty for
        /// the given HMaterID, HAuxPropID, HMTONo, bill type and source pair, so the HQty 0 rows
        /// for that pair stay in place.
        /// </summary>
        public bool DeleteByInterIDAndSource(long sHInterID, long sMaterID, long sHAuxPropID, string sHMTONo, long sSInterID, long sSEntryID, string sHBillType)
        {
            try
            {
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString() + " and HMaterID= " + sMaterID.ToString() + " and HAuxPropID= " + sHAuxPropID.ToString() + " and HMTONo='" + SqlStr(sHMTONo) + "' and HBillType='" + SqlStr(sHBillType) + "' and HSourceInterID=" + sSInterID.ToString() + " and HSourceEntryID=" + sSEntryID.ToString() + " and HQty<>0 ", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes every row of the bill and bill type that carries the barcode, whatever its HQty,
        /// so an HQty 0 row with that barcode goes too.
        /// </summary>
        public bool DeleteByBarCode(long sHInterID, string sBarCode, string sHBillType)
        {
            try
            {
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "' and HBarCode='" + SqlStr(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Clears the whole bill for one bill type, HQty 0 rows included.
        /// </summary>
        public bool DeleteByInterID(long sHInterID,  string sHBillType)
        {
            try
            {
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Despite the parameter names, the values filter HSourceInterID and HSourceEntryID. Rows
        /// with that source pair and bill type are removed under every HInterID that has them.
        /// </summary>
        public bool DeleteByInterID(long sHInterID, long sHEntryID, string sHBillType)
        {
            try
            {
                oCn.RunProc("Delete from " + MvarItemKey + " where HSourceInterID=" + sHInterID.ToString() + " and HSourceEntryID=" + sHEntryID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Does not delete: it sets HlineStatus to 1 on the bill's rows in Kf_ICInventory_FIFO_Tmp
        /// and leaves the rows in the table.
        /// </summary>
        public bool DeleteFIFOByInterID(long sHInterID , string sHBillType)
        {
            try
            {
                oCn.RunProc("update Kf_ICInventory_FIFO_Tmp set HlineStatus =1 where HInterID=" + sHInterID.ToString()  + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes all rows of the HInterID with no bill type filter, so every bill type sharing
        /// that HInterID is cleared.
        /// </summary>
        public bool DeleteBillList(long sHInterID)
        {
            try
            {
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString(), ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Inserts one scan checked against Kf_ICInventory_FIFO_Tmp instead of the HQty 0 rows of
        /// this table. For bill types 2, 10, 5 and 1 with HRedBlueFlag false, it first runs the
        /// same source-pair matching as AddNew. A FIFO row with HQty 0 must then match bill type,
        /// HMaterID, HWhID, HStockPlaceID and bill number, and its HSumQtyMust supplies the
        /// quantity when sQty is empty. A typed sQty is converted with ClsPub.isDoule, and a
        /// negative result is refused.
        /// </summary>
        public bool AddNew_sQty_FIFO(string sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                DataSet ds2 = new DataSet();
                DataSet dsBarCodeBill = new DataSet();

                long BarCodeHSourceInterID = 0;
                long BarCodeHSourceEntryID = 0;
                long isHSourceInterID = oModel.HSourceInterID;
                long isHSourceEntryID = oModel.HSourceEntryID;
                bool blSoureInterIDIndex = false;
                oCn.BeginTran();


                if (oModel.HBillType == "2" || oModel.HBillType == "10" || oModel.HBillType == "5" || oModel.HBillType == "1")
                {
                    if (oModel.HRedBlueFlag == false)
                    {
                        ds = oCn.RunProcReturn("select distinct HSourceInterID,HSourceEntryID from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString()  + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                            {
                                BarCodeHSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                                BarCodeHSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                                if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID + isHSourceEntryID) == 0)
                                {
                                    oCn.Commit();
                                    oCn.CnClose();
                                    oCn.CnDispose();
                                    sReturn = "有源单单据，不允许扫描无源单条码！";
                                    return false;
                                }
                                else if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID.ToString() + isHSourceEntryID.ToString()) != (BarCodeHSourceInterID.ToString() + BarCodeHSourceEntryID.ToString()))
                                {
                                    blSoureInterIDIndex = false;
                                }
                                else if ((BarCodeHSourceInterID + BarCodeHSourceEntryID) != 0 && (isHSourceInterID.ToString() + isHSourceEntryID.ToString()) == (BarCodeHSourceInterID.ToString() + BarCodeHSourceEntryID.ToString()))
                                {
                                    blSoureInterIDIndex = true;
                                    break;
                                }
                            }
                            if (blSoureInterIDIndex == false)
                            {
                                oCn.Commit();
                                oCn.CnClose();
                                oCn.CnDispose();
                                sReturn = "扫描条码源单，与所选源单不匹配！";
                                return false;
                            }
                        }
                    }
                }
                // The FIFO list is matched by HBillNo, not HInterID, and the model's HStockPlaceID
                // is compared with the list's HSPID column. With no match, the scan is refused and
                // nothing is inserted.
                ds = oCn.RunProcReturn("select  1  from Kf_ICInventory_FIFO_Tmp where  HBillType='" + SqlStr(oModel.HBillType) + "'  and HMaterID=" + oModel.HMaterID.ToString() + " and HQty=0  and HWhID= " + oModel.HWhID.ToString() + " and HSPID= " + oModel.HStockPlaceID.ToString()   + " and HBillNo= '" + SqlStr(oModel.HBillNo) + "'", "Kf_ICInventory_FIFO_Tmp");
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Same filter as the existence check, now fetching HSumQtyMust and the source
                    // columns to copy into the model.
                    ds = oCn.RunProcReturn("select HSumQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from Kf_ICInventory_FIFO_Tmp where  HBillType='" + SqlStr(oModel.HBillType) + "'  and HMaterID=" + oModel.HMaterID.ToString()  + " and HQty=0  and HWhID= " + oModel.HWhID.ToString() + " and HSPID= " + oModel.HStockPlaceID.ToString()  + " and HBillNo= '" + SqlStr(oModel.HBillNo) + "'", "Kf_ICInventory_FIFO_Tmp");
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the empty string selects the list's HSumQtyMust. Any other text,
                        // such as 3.5, is converted and used as HQty, and it is not compared with
                        // HSumQtyMust.
                        if (sQty == "")
                        {
                            oModel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumQtyMust"]);
                            if (oModel.HQty < 0)
                            {
                                sReturn = "检查数量是否小于等于实！";
                                return false;
                            }
                        }
                        else
                        {
                            oModel.HQty = ClsPub.isDoule(sQty);
                            if (oModel.HQty < 0)
                            {
                                sReturn = "输入的数量不能小于0！";
                                return false;
                            }
                        }
                       

                        oModel.HQtyMust = 0;
                        oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                        oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                        oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                        oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                    }
                    else
                    {
                        oModel.HQtyMust = 0;
                    }


                    // This insert leaves out HAuxPropID as well as HMTONo, HSTOCKORGID and
                    // HOWNERID.
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                                  + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    sReturn = "物料、批次、仓位没有对应上，重新扫描！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Inserts oModel after copying the source pair, source bill type and number from this
        /// bill's HQty 0 row for the same HMaterID. Unlike AddNew, the lookup ignores HAuxPropID
        /// and HQty is never changed, so the caller's quantity is stored as it is.
        /// </summary>
        public bool AddNew_CheckAdd(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();
                ds = oCn.RunProcReturn("select HQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "'  and HMaterID=" + oModel.HMaterID.ToString() + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    oModel.HQtyMust = 0;
                    oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                    oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                    oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                }
                else
                {
                    oModel.HQtyMust = 0;
                }
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HAuxPropID,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + "," + oModel.HAuxPropID.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Quantity-checked form of AddNew_CheckAdd. When an HQty 0 row exists for the HMaterID,
        /// the scan takes its source pair and is limited by its HQtyMust against what was already
        /// scanned; without one, the caller's HQty and source fields go in unchanged. Rejections
        /// roll back and close before returning false.
        /// </summary>
        public bool AddNew_CheckAdd(double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                DataSet ds2 = new DataSet();
                oCn.BeginTran();
                ds = oCn.RunProcReturn("select HQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "'  and HMaterID=" + oModel.HMaterID.ToString() + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // HQtyMust is cleared, so the scan row is inserted with 0; the checks below use
                    // the source line's required quantity read into the local HQtyMust.
                    oModel.HQtyMust = 0;
                    oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                    oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                    oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);

                    long HQtyMust = ClsPub.isLong(ds.Tables[0].Rows[0]["HQtyMust"]);

                    // This sum filters only by source pair and HQty > 0, with no HInterID or bill
                    // type. Scans of the same source pair on other bills therefore count against
                    // the limit, and rows with negative HQty are ignored.
                    ds = oCn.RunProcReturn("select sum(HQty) HQty from " + MvarItemKey + " where  HSourceInterID=" + oModel.HSourceInterID.ToString() + " and HSourceEntryID=" + oModel.HSourceEntryID.ToString() + "   and HQty > 0 ", "KF_PonderationBillMain_Temp");

                    // With sQty 0 the scan takes what is left: HQtyMust 10 with 4 scanned gives
                    // HQty 6, and with 10 scanned the resulting 0 is refused. A typed quantity is
                    // used as given once it is not negative and the scanned total is still below
                    // HQtyMust.
                    if (sQty == 0)
                    {
                        oModel.HQty = HQtyMust - ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                        if (oModel.HQty <= 0)
                        {
                            oCn.RollBack();
                            oCn.CnClose();
                            oCn.CnDispose();
                            sReturn = "扫描数量总和不能大于实际数量！";
                            return false;
                        }
                    }
                    else
                    {
                        oModel.HQty = ClsPub.isDoule(sQty);
                        if (oModel.HQty < 0)
                        {
                            oCn.RollBack();
                            oCn.CnClose();
                            oCn.CnDispose();
                            sReturn = "输入的数量不能小于0！";
                            return false;
                        }
                        else if (HQtyMust <= ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]))
                        {
                            oCn.RollBack();
                            oCn.CnClose();
                            oCn.CnDispose();
                            sReturn = "扫描数量总和不能大于实际数量！";
                            return false;
                        }
                    }
                    
                }
                else
                {
                    oModel.HQtyMust = 0;
                }
                // Unlike the overload above, this insert omits HAuxPropID, so the model's value is
                // not stored here.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() +  ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one scan for a bill driven by Kf_ICInventory_FIFO_Tmp. For bill types 24 and 41,
        /// the scan must appear there under the same HInterID, bill type, batch and barcode, and
        /// that list row caps HQty and supplies HQtyMust and the source fields. Any other bill type
        /// is inserted straight from oModel with no lookup.
        /// </summary>
        public bool AddNew_FIFO(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();
                if (oModel.HBillType == "24")
                {
                    ds = oCn.RunProcReturn("select HWHID,HSPID,HQty,HSumQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from Kf_ICInventory_FIFO_Tmp where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "'  and HBatchNo='" + SqlStr(oModel.HBatchNo) + "' and HBarCode='" + SqlStr(oModel.HBarCode) + "'", "Kf_ICInventory_FIFO_Tmp");
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        // Caps the scan at the list's HQty: a model quantity of 8 against a list
                        // HQty of 5 is stored as 5, while 3 stays 3.
                        double HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                        if (oModel.HQty > HQty)
                        {
                            oModel.HQty = HQty;
                        }
                        // Type 24 takes the list's HWHID and HSPID as HWhID and HStockPlaceID.
                        oModel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                        oModel.HStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPID"]);
                        // HQtyMust keeps the list's HSumQtyMust and is stored on the scan row,
                        // rather than being zeroed as in several other AddNew paths.
                        oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumQtyMust"]);
                        oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                        oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                        oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                        oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                    }
                    else
                    {
                        // No list row: nothing has been written, and the transaction is committed
                        // before the refusal.
                        oCn.Commit();
                        oCn.CnClose();
                        oCn.CnDispose();
                        sReturn = "请根据先进先出清单扫码！";
                        return false;
                    }
                }
                else if (oModel.HBillType == "41")
                {
                    ds = oCn.RunProcReturn("select HWHID,HSPID,HQty,HSumQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from Kf_ICInventory_FIFO_Tmp where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) + "'  and HBatchNo='" + SqlStr(oModel.HBatchNo) + "' and HBarCode='" + SqlStr(oModel.HBarCode) + "'", "Kf_ICInventory_FIFO_Tmp");
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        double HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                        if (oModel.HQty > HQty)
                        {
                            oModel.HQty = HQty;
                        }
                        // Type 41 puts the same list columns into HSCWHID and HOutStockPlaceID
                        // instead, leaving HWhID and HStockPlaceID as the caller set them.
                        oModel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                        oModel.HOutStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPID"]);
                        oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumQtyMust"]);
                        oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                        oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                        oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                        oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                    }
                    else
                    {
                        oCn.Commit();
                        oCn.CnClose();
                        oCn.CnDispose();
                        sReturn = "请根据先进先出清单扫码！";
                        return false;
                    }
                }

                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Source bill check without the h_p_WMS_ERPSourceBillToLocal call that the seven-argument
        /// AddNew_Source makes first. Only h_p_OBDAREX_SourceBill_Check_Add runs, and the status in
        /// its first cell decides the result. As in the other check methods, each outcome that
        /// returns without an exception commits.
        /// </summary>
        public bool AddNew_Source_OBDAREX(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();

                // The OBDAREX check procedures return only 1 or 9 as known codes. Code 2 has no
                // meaning for them and falls into the unknown-error branch.
                ds = oCn.RunProcReturn("exec h_p_OBDAREX_SourceBill_Check_Add " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) + "','" + SqlStr(sRedBlueflag) + "'", "h_p_K3_SourceBill_Check_Add");
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "else未知错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as AddNew_Source_OBDAREX, calling h_p_OBDAREX_SourceBill_Check_Add_CG. Status
        /// 1 gives the inaccurate-source message, 9 gives success, and any other value is reported
        /// as unknown.
        /// </summary>
        public bool AddNew_Source_OBDAREX_CG(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();

                ds = oCn.RunProcReturn("exec h_p_OBDAREX_SourceBill_Check_Add_CG " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) + "','" + SqlStr(sRedBlueflag) + "'", "h_p_K3_SourceBill_Check_Add");
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "else未知错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Same status handling, with h_p_K3_SourceBill_Check_ChangeBox_Add also receiving
        /// sInterID, sBillNo and sMaker after the usual new-bill and source-bill arguments.
        /// </summary>
        public bool AddNew_Source_ChangeBox(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, long sInterID, string sBillNo, string sMaker, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();

                ds = oCn.RunProcReturn("exec h_p_K3_SourceBill_Check_ChangeBox_Add " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) + "','" + SqlStr(sRedBlueflag) + "'," + sInterID.ToString() + ",'" + SqlStr(sBillNo) + "','" + SqlStr(sMaker) + "'", "h_p_K3_SourceBill_Check_ChangeBox_Add");
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "else未知错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
       
        /// <summary>
        /// Same status handling for h_p_K3_SourceBill_Check_FIFO_Add, which is sent the new bill,
        /// the source bill and sHWHID.
        /// </summary>
        public bool AddNew_Source_FIFO(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, long sHWHID, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();

                ds = oCn.RunProcReturn("exec h_p_K3_SourceBill_Check_FIFO_Add " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) +  "'," + sHWHID.ToString(), "h_p_K3_SourceBill_Check_FIFO_Add");
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "else未知错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// FIFO form for h_p_OBDAREX_SourceBill_Check_FIFO_Add. The procedure gets the new bill's
        /// number and type, the source bill and sHWHID, but not sNewInterID.
        /// </summary>
        public bool AddNew_Source_FIFO_OBDAREX(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, long sHWHID, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();      
                ds = oCn.RunProcReturn("exec h_p_OBDAREX_SourceBill_Check_FIFO_Add '" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo) + "','" + SqlStr(sSourceBillType) + "'," + sHWHID.ToString(), "h_p_K3_SourceBill_Check_FIFO_Add");
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }
                else
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "else未知错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Copies HWhID, HStockPlaceID, HSCWHID, HOutStockPlaceID and HBatchNo from the first
        /// existing row with the same HInterID, HMaterID and source pair, whatever its HQty, so a
        /// new scan lands on the same places and batch; it then zeroes HQtyMust. With no such row,
        /// oModel is inserted unchanged, including any HQtyMust the caller set.
        /// </summary>
        public bool AddNew_Select_Check(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();

                ds = oCn.RunProcReturn("select HQtyMust,HWhID,HStockPlaceID,HSCWHID,HOutStockPlaceID,HBatchNo   from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HMaterID=" + oModel.HMaterID.ToString() + " and HSourceInterID=" + oModel.HSourceInterID.ToString() + " and HSourceEntryID=" + oModel.HSourceEntryID.ToString(), "KF_PonderationBillMain_Temp");
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    oModel.HQtyMust = 0;
                    oModel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWhID"]);
                    oModel.HStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HStockPlaceID"]);
                    oModel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                    oModel.HOutStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutStockPlaceID"]);
                    oModel.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBatchNo"]);
                }
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Like AddNew_Select_Check, but it copies only HQtyMust from the first matching row and
        /// keeps it on the new row instead of zeroing it. The caller's places and batch are used.
        /// </summary>
        public bool AddNew_Select(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();
              
                ds = oCn.RunProcReturn("select HQtyMust from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HMaterID=" + oModel.HMaterID.ToString() + " and HSourceInterID=" + oModel.HSourceInterID.ToString() + " and HSourceEntryID=" + oModel.HSourceEntryID.ToString(), "KF_PonderationBillMain_Temp");
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQtyMust"]);
                }
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Delegates to h_p_Kf_CheckStock_Add with the bill and one HWHID/HSPID pair. Any rows
        /// created come from the procedure.
        /// </summary>
        public bool AddNew_CheckStock(long HInterID, string HBillNo, string sBillType, long HWHID, long HSPID, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {

                oCn.BeginTran();
                oCn.RunProc("exec h_p_Kf_CheckStock_Add " + HInterID.ToString() + ",'" + SqlStr(HBillNo) + "','" + SqlStr(sBillType) + "'," + HWHID.ToString() + "," + HSPID.ToString() , ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;

            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Sends HInterID, bill type, HMaterID and a double quantity to
        /// h_p_KF_PonderationBillMain_Temp_Add_ChangGui. The int overload further down sends the
        /// same four values and sets no message.
        /// </summary>
        public bool AddNew_More_ChangGui(long HInterID, long HMaterID,  string sBillType, double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
               
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_ChangGui " + HInterID.ToString() + ",'" + SqlStr(sBillType) + "'," + HMaterID.ToString() + "," + sQty.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;

            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Base-class insert with the narrowest column list. HBatchNo, HAuxPropID, HMTONo,
        /// HSTOCKORGID, HOWNERID and HRedBlueFlag are not written, and oModel is stored without
        /// lookups. There is no sReturn, so a failure surfaces only as the rethrown exception.
        /// </summary>
        public override bool AddNew()
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "')", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Sends HInterID, HWhID, bill type, barcode, source pair, source bill type and HMaker to
        /// h_p_KF_PonderationBillMain_Temp_Add; HBillNo is not passed.
        /// </summary>
        public bool AddNew_More()
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add " + oModel.HInterID.ToString() + "," + oModel.HWhID.ToString() + ",'" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "'," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HMaker) + "'", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Inserts oModel after copying HQtyMust and the source fields from a row with the same
        /// HInterID and HMaterID. The lookup has no HQty filter, so the copied values may come from
        /// an earlier scan row as well as from an HQty 0 row.
        /// </summary>
        public bool AddNew_Sell()
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();
                // Returns false, rolled back, when the material has no line on this bill.
                ds = oCn.RunProcReturn("select * from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HMaterID=" + oModel.HMaterID.ToString() , "KF_PonderationBillMain_Temp");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    oCn.RollBack();
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
                // The select * has no ORDER BY, so with several matches, which row comes first is
                // up to the server. The copied HQtyMust is kept on the new row, not zeroed.
                oModel.HQtyMust = ClsPub.isLong(ds.Tables[0].Rows[0]["HQtyMust"]);
                oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);

                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "')", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Seven-argument call to h_p_KF_PonderationBillMain_Temp_Add_Sell. HWhID and HSCWHID are
        /// sent, but not the stock places or HRedBlueFlag, unlike in AddNew_More(ref string).
        /// </summary>
        public bool AddNew_More_Sell()
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Sell " + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "'," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + ",'" + SqlStr(oModel.HMaker) + "'", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Same as AddNew_Sell, except the lookup also requires the model's source pair. A scan
        /// whose HMaterID has no row under that pair is refused after a rollback.
        /// </summary>
        public bool AddNew_Select()
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();
                ds = oCn.RunProcReturn("select * from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HMaterID=" + oModel.HMaterID.ToString() + " and HSourceInterID=" + oModel.HSourceInterID.ToString() + " and HSourceEntryID=" + oModel.HSourceEntryID.ToString(), "KF_PonderationBillMain_Temp");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    oCn.RollBack();
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
                oModel.HQtyMust = ClsPub.isLong(ds.Tables[0].Rows[0]["HQtyMust"]);
                oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);

                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty ,HBarCode,HAddr,HMaker,HMakeDate ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo)  "
                              + " Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString() + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString() + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "')", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Message-free form of AddNew_More_Select(ref string), with the same procedure and
        /// arguments.
        /// </summary>
        public bool AddNew_More_Select()
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Select " + oModel.HInterID.ToString() + ",'"+  SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "','"+SqlStr(oModel.HMaker) +"'," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Hands the bill, HMaterID, HQty, barcode, HMaker and HRedBlueFlag (as 1 or 0) to
        /// h_p_KF_PonderationBillMain_Temp_Add_Check. Any validation and row creation happen in the
        /// procedure.
        /// </summary>
        public bool AddNew_Check(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Check " + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HQty.ToString() + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HMaker) + "'," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// int-quantity overload of the four-argument AddNew_More_ChangGui: same procedure, no
        /// message.
        /// </summary>
        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, string sBillType,int sQty)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_ChangGui " + HInterID.ToString() + ",'" + SqlStr(sBillType) + "'," + HMaterID.ToString() + "," + sQty.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// int-quantity form of the Add_BatchNo call that omits HMTONo, so the procedure receives
        /// 13 arguments instead of the 14 sent by the double overload.
        /// </summary>
        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, long HAuxPropID, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo, long HSourceInterID, long HSourceEntryID,string sBarCode, string sBillType, int sQty)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_BatchNo " + HInterID.ToString() + ",'" + SqlStr(sBillType) + "'," + HMaterID.ToString() + "," + HAuxPropID.ToString() + "," + HWhID.ToString() + "," + HSPID.ToString() + "," + HSCWhID.ToString() + "," + HSCSPID.ToString() + ",'" + SqlStr(HBatchNo) + "'," + HSourceInterID.ToString() + "," + HSourceEntryID.ToString() + ",'"+SqlStr(sBarCode) +"'," + sQty.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Clear_BatchNo counterpart of the overload above, likewise sending 13 arguments without
        /// HMTONo.
        /// </summary>
        public bool AddNew_Clear_ChangGui(long HInterID, long HMaterID, long HAuxPropID, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo, long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, int sQty)
        {
            ClsCN oCn = new ClsCN();
            try
            {

                oCn.BeginTran();
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Clear_BatchNo " + HInterID.ToString() + ",'" + SqlStr(sBillType) + "'," + HMaterID.ToString() + "," + HAuxPropID.ToString() + "," + HWhID.ToString() + "," + HSPID.ToString() + "," + HSCWhID.ToString() + "," + HSCSPID.ToString() + ",'" + SqlStr(HBatchNo) + "'," + HSourceInterID.ToString() + "," + HSourceEntryID.ToString() + ",'" + SqlStr(sBarCode) + "'," + sQty.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;

            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Override that runs no SQL between opening and ending the transaction, so it changes
        /// nothing and returns true for any sItemID.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();


                oCn.CnClose();
                oCn.CnDispose();
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }

        }
        /// <summary>
        /// Returns true for any code and ID without querying.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 判断条码是否被扫描
        /// </summary>
        public bool IsBarCode(string sBarCode, long HInterID,  string sBillType)
        {
            // True means no row of this bill and bill type carries the barcode in HBarCode yet;
            // any row, including an HQty 0 row, makes it false.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from KF_PonderationBillMain_Temp Where HInterID=" + HInterID.ToString() + " and HBarCode='" + SqlStr(sBarCode) + "' and HBillType='" +  SqlStr(sBillType)  + "'", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 判断单据是否被扫描过
        /// </summary>
        public bool IsSourceBill(long sHInterID, string sHBillType)
        {
            // Looks in Kf_ICStockBillSub_WMS, not the scan table, and returns true when the bill
            // and bill type have no rows there. DeleteByICStockBill below removes those rows,
            // after which this check returns true.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS Where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", "Kf_ICStockBillSub_WMS", ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs on the inherited oCn with no transaction, like the other Delete methods, and
        /// targets Kf_ICStockBillSub_WMS rather than MvarItemKey.
        /// </summary>
        public bool DeleteByICStockBill(long sHInterID, string sHBillType)
        {
            try
            {
                oCn.RunProc("Delete from Kf_ICStockBillSub_WMS where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 整单配比后库存存在
        /// </summary>
        public bool IsCheckStock_ICInventory(long sHInterID)
        {
            // The procedure must return at least one row, since Rows[0][0] is read without a count
            // check. A first value of 0 gives true; any other value gives false.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet dsTemp = oCn.RunProcReturn(" exec h_p_Kf_CheckStockBill_ICInventory " + sHInterID.ToString(), "h_p_Kf_CheckStockBill_ICInventory", ref ClsPub.sExeReturnInfo);
                if (ClsPub.isDoule(dsTemp.Tables[0].Rows[0][0]) == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 修改该配比单的RelationInterID，减少其他单据调用时的扫描时间
        /// </summary>
        public bool UpDateByRelationInterID(long sHInterID, string sHBillType)
        {
            // Sets HRelationInterID to 1 on every row of the bill and bill type, using the
            // inherited oCn without a transaction.
            try
            {
                oCn.RunProc("UpDate KF_PonderationBillMain_Temp set HRelationInterID=1 Where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }


}
