/*
 * Stores and checks the barcode audit rows kept in the KF_PonderationBillMain_Audit_Temp table,
 * and runs a few queries and updates against two other tables. A caller fills the shared oModel
 * and then calls an AddNew variant. That method opens its own ClsCN, begins a transaction,
 * optionally looks up or totals existing rows to derive quantities, inserts one row built from
 * oModel, then commits and closes the connection. The delete and update methods run a single
 * statement through the inherited oCn and open no transaction of their own. The IsBarCode-style
 * checks return true when no matching row exists. SQL text is built by concatenation, with numbers
 * written through ToString and string values escaped by SqlStr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 出入库条码稽核临时表
    /// </summary>
    public class ClsKF_PonderationBillMain_Audit_Temp_Ctl : ClsGy_Base_Ctl
    {
        #region 建立数据库操作对象
        /// <summary>
        /// Shared row buffer. Callers set its fields before calling an AddNew method, and those
        /// methods read it and sometimes overwrite it (HQty, HQtyMust, the source fields), so its
        /// values after a call are not always the ones the caller set.
        /// </summary>
        public Model.ClsKF_PonderationBillMain_Audit_Temp oModel = new Model.ClsKF_PonderationBillMain_Audit_Temp();
        //initialize the items used for all instances, such as key field info and Table Name
        public ClsKF_PonderationBillMain_Audit_Temp_Ctl()
        {
            // Most statements in this class use MvarItemKey as the table name. IsBarCode,
            // IsBarCode_Pack and UpDateByRelationInterID write the table name literally, so
            // changing this value does not redirect those queries.
            MvarItemKey = "KF_PonderationBillMain_Audit_Temp";
            MvarReportTitle = "出入库条码稽核临时表";
            oModel = new Model.ClsKF_PonderationBillMain_Audit_Temp();
        }
        #endregion

        public string HOldNumber;

        //SQL字符串转义
        private static string SqlStr(object sValue)
        {
            // Escapes a value for use inside a single-quoted SQL literal by doubling each quote,
            // for example A'B becomes A''B. Null becomes an empty string, so the literal is always
            // well formed.
            return sValue == null ? "" : sValue.ToString().Replace("'", "''");
        }

        //根据InterID删除数据

        public bool DeleteByInterID(long sHInterID, string sHBillType)
        {
            try
            {
                // Removes every row of one bill of the given bill type, whatever its barcode or
                // source line. The result is always true; a database error reaches the caller as
                // an exception.
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteByBarCode(long sHInterID, string sBarCode, string sHBillType)
        {
            try
            {
                // Narrows the bill delete to one barcode. It matches all rows carrying that
                // barcode, so both source-line rows and scanned rows for it go.
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "' and HBarCode='" + SqlStr(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteByInterIDAndSource(long sHInterID, long sMaterID, long sHAuxPropID, long sSInterID, long sSEntryID, string sHBillType)
        {
            try
            {
                // The HQty<>0 condition keeps zero-quantity rows. For example, a row for the same
                // bill, material and source entry with HQty 0 survives, while rows with HQty 5 or
                // -2 are removed.
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString()
                                                 + " and HMaterID= " + sMaterID + " and HAuxPropID= " + sHAuxPropID
                                                 + " and HBillType='" + SqlStr(sHBillType) + "' and HSourceInterID=" + sSInterID.ToString()
                                                 + " and HSourceEntryID=" + sSEntryID + " and HQty<>0 ", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //根据InterID和Entry删除数据

        public bool DeleteByInterID(long sHInterID, long sHEntryID, string sHBillType)
        {
            try
            {
                // Despite the parameter names, this overload matches on HSourceInterID and
                // HSourceEntryID rather than HInterID. It clears every row that points at one
                // source entry of the given bill type, across all bills.
                oCn.RunProc("Delete from " + MvarItemKey + " where HSourceInterID=" + sHInterID.ToString() + " and HSourceEntryID=" + sHEntryID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteFIFOByInterID(long sHInterID, string sHBillType)
        {
            try
            {
                // Does not delete anything. It sets HlineStatus to 1 on the matching rows of
                // Kf_ICInventory_FIFO_Tmp, so those rows stay in that table.
                oCn.RunProc("update Kf_ICInventory_FIFO_Tmp set HlineStatus =1 " +
                                 "where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'",

                                ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public bool DeleteBillList(long sHInterID)
        {
            try
            {
                // Unlike DeleteByInterID, there is no bill-type filter, so rows of any bill type
                // that share this HInterID are removed.
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID=" + sHInterID.ToString(), ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool AddNew(ref string sReturn)
        {
            return true;
        }


        /// <summary>
        /// 审核——新增数据——专门针对手机(自动)
        /// </summary>
        /// <returns></returns>
        public bool AddNew_CheckAdd(ref string sReturn)
        {
            // A local connection that hides the inherited oCn inside this method. The transaction,
            // the lookup and the insert all run on this separate connection.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                R = new DataSet();
                //写入
                oCn.BeginTran();

                // Looks for the source-line row (HSourceLine=1) of the same bill, bill type and
                // barcode. Its source references can then be copied onto the new scanned row.
                R = oCn.RunProcReturn("select HQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo " +
                                        " from " + MvarItemKey + " where HInterID=" + oModel.HInterID.ToString() + " and HBillType='" + SqlStr(oModel.HBillType) +
                                        "'  and HBarCode='" + SqlStr(oModel.HBarCode.ToString()) + "' and HSourceLine=1 ", "KF_PonderationBillMain_Audit_Temp");

                // Only the first matching row is used. If none is found, the source fields keep
                // whatever the caller put in oModel.
                if (R != null && R.Tables[0].Rows.Count > 0)
                {
                    // The required quantity is forced to 0 on both branches, so a row inserted
                    // here never carries a required quantity.
                    oModel.HQtyMust = 0;
                    oModel.HSourceInterID = ClsPub.isLong(R.Tables[0].Rows[0]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(R.Tables[0].Rows[0]["HSourceEntryID"]);
                    oModel.HSourceBillType = ClsPub.isStrNull(R.Tables[0].Rows[0]["HSourceBillType"]);
                    oModel.HSourceBillNo = ClsPub.isStrNull(R.Tables[0].Rows[0]["HSourceBillNo"]);
                }
                else
                {
                    oModel.HQtyMust = 0;
                }



                // The row is written with HSourceLine 0, unlike the row read at the lookup with
                // HSourceLine 1. The four-argument IsBarCode only counts HSourceLine 0 rows, so it
                // sees these inserts. HRedBlueFlag is stored as 1 or 0, and HMakeDate comes from
                // the database server clock.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HAuxPropID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty "
                                                                    + ",HBatchNo,HBarCode,HAddr,HMaker,HMakeDate "
                                                                    + ",HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag,HSourceLine)  "

                                                                    + "Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString() + "," + oModel.HAuxPropID.ToString()
                                                                    + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString()
                                                                    + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString()
                                                                    + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()"
                                                                    + "," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'"
                                                                    + "," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'"
                                                                    + "," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0)
                                                                    + ",0)", ref ClsPub.sExeReturnInfo);

                
                // Commit comes before closing and disposing, so the insert is kept before the
                // connection is released. The connection is not reused after this point.
                oCn.Commit();

                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is copied to sReturn before the rollback and rethrow, so a caller
                // that catches the exception can still read it there.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public bool AddNew_CheckAdd(double sQty, ref string sReturn)
        {
            return true;
        }

        public bool AddNew_FIFO(ref string sReturn)
        {
            return true;
        }

        public bool AddNew_More(ref string sReturn)
        {
            return true;
        }

        public bool AddNew_Source(ref string sReturn)
        {
            // Follows the same transaction pattern as AddNew_CheckAdd, but there is no lookup and
            // no quantity check.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;

                R = new DataSet();

                //写入
                oCn.BeginTran();

                // Inserts oModel exactly as set by the caller. HAuxPropID and HSourceLine are not
                // in the column list, so this insert does not set them.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty "
                                                                    + ",HBatchNo,HBarCode,HAddr,HMaker,HMakeDate "
                                                                    + ",HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "

                                                                    + "Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString()
                                                                    + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString()
                                                                    + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString()
                                                                    + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()"
                                                                    + "," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'"
                                                                    + "," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'"
                                                                    + "," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0)
                                                                    + ")", ref ClsPub.sExeReturnInfo);


                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 直接新增数据
        /// </summary>
        /// <returns></returns>
        public bool AddNew_Source(double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R, T;

                R = new DataSet();
                T = new DataSet();

                //写入
                oCn.BeginTran();


                // Totals the positive quantities already scanned against the same source entry,
                // across all bills and bill types. Rows with HQty zero or negative are left out of
                // the sum.
                T = oCn.RunProcReturn("select sum(HQty) HQty from " + MvarItemKey + " where  HSourceInterID=" + oModel.HSourceInterID.ToString()
                                              + " and HSourceEntryID=" + oModel.HSourceEntryID.ToString() + "   and HQty > 0 ", "KF_PonderationBillMain_Audit_Temp");

                // A zero sQty means fill the rest of the required quantity. For example, HQtyMust
                // 10 with 7 already scanned gives HQty 3; with 10 already scanned it gives 0, and
                // the call is rejected.
                if (sQty == 0)
                {
                    oModel.HQty = oModel.HQtyMust - ClsPub.isDoule(T.Tables[0].Rows[0]["HQty"]);
                    // The rollback, close and dispose come before returning false, so nothing is
                    // written and the connection is not left open.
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
                    // A nonzero sQty is taken as the quantity to record, instead of deriving it
                    // from the remainder.
                    oModel.HQty = ClsPub.isDoule(sQty);
                    // Only negative input is rejected here. Zero cannot reach this branch because
                    // it takes the remainder path above.
                    if (oModel.HQty < 0)
                    {
                        oCn.RollBack();
                        oCn.CnClose();
                        oCn.CnDispose();
                        sReturn = "输入的数量不能小于0！";
                        return false;
                    }
                    else if (oModel.HQtyMust <= ClsPub.isDoule(T.Tables[0].Rows[0]["HQty"]))
                    {
                        oCn.RollBack();
                        oCn.CnClose();
                        oCn.CnDispose();
                        sReturn = "扫描数量总和不能大于实际数量！";
                        return false;
                    }
                }

                // Zeroed after the checks, so the inserted row stores HQty but no required
                // quantity. oModel.HQtyMust stays 0 after the call, so a caller reusing the model
                // must set it again before the next call.
                oModel.HQtyMust = 0;
                // Uses the same column list as the parameterless-quantity AddNew_Source, so
                // HAuxPropID and HSourceLine are not set here either.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty "
                                                                    + ",HBatchNo,HBarCode,HAddr,HMaker,HMakeDate "
                                                                    + ",HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)  "

                                                                    + "Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString()
                                                                    + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString()
                                                                    + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString()
                                                                    + ",'" + SqlStr(oModel.HBatchNo) + "','" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()"
                                                                    + ","+ oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'"
                                                                    + "," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "'"
                                                                    + "," + Convert.ToString(oModel.HRedBlueFlag ? 1 : 0)
                                                                    + ")", ref ClsPub.sExeReturnInfo);


                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 直接新增数据
        /// </summary>
        /// <returns></returns>
        public bool AddNew_Source(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                R = new DataSet();

                //写入
                oCn.BeginTran();



                // The stored procedure does all the work. This method only reads the first column
                // of the first result row as a status code.
                R = oCn.RunProcReturn("exec h_p_K3_SourceBill_Check_Add " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo)
                                                + "','" + SqlStr(sSourceBillType) + "','" + SqlStr(sRedBlueflag) + "'", "h_p_K3_SourceBill_Check_Add");

                // A null or empty result returns false with an unknown-error message. The
                // transaction is still committed on this path.
                if (R == null || R.Tables[0].Rows.Count == 0)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }
                // Status 1 returns false with a message asking for a more complete bill number.
                // Because every path commits, any rows the procedure wrote are kept even when
                // false is returned.
                if (ClsPub.isLong(R.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(R.Tables[0].Rows[0][0]) == 9)
                {
                    // Status 9 is the only value this method treats as success.
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }

                // Any status other than 1 or 9 falls through here and returns false, again after
                // committing.
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "else未知错误！";
                return false;


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 稽核——直接新增数据
        /// </summary>
        /// <returns></returns>
        public bool AddNew_Aduit_Source(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                R = new DataSet();

                //写入
                oCn.BeginTran();



                // Works like the previous overload but calls the audit procedure instead. Status
                // codes are handled the same way: 1 means an inaccurate source bill, 9 means
                // success, and anything else means an unknown error, with a commit on every path.
                R = oCn.RunProcReturn("exec h_p_K3_SourceBill_Audit_Add " + sNewInterID.ToString() + ",'" + SqlStr(sNewBillNo) + "','" + SqlStr(sNewBillType) + "','" + SqlStr(sSourceBillNo)
                                                + "','" + SqlStr(sSourceBillType) + "','" + SqlStr(sRedBlueflag) + "'", "h_p_K3_SourceBill_Audit_Add");

                if (R == null || R.Tables[0].Rows.Count == 0)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }
                if (ClsPub.isLong(R.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }
                else if (ClsPub.isLong(R.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "else未知错误！";
                return false;


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public bool AddNew_Source_ChangeBox(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, long sInterID, string sBillNo, string sMaker, ref string sReturn)
        {
            return true;
        }


        public bool AddNew_Source_FIFO(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, long sHWHID, string sRedBlueflag, ref string sReturn)
        {
            return true;

        }

        public bool AddNew_Select_Check(ref string sReturn)
        {
            return true;
        }

        public bool AddNew_Select(ref string sReturn)
        {
            return true;
        }

        public bool AddNew_More_Select(ref string sReturn)
        {
            return true;
        }

        public bool AddNew_CheckStock(long HInterID, string HBillNo, string sBillType, long HWHID, long HSPID, ref string sReturn)
        {
            return true;
        }

        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, string sBillType, double sQty, ref string sReturn)
        {
            return true;
        }

        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, long HWhID, long HSPID, long HSCWhID, long HSCSPID,
                                             string HBatchNo, long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sReturn)
        {
            return true;
        }

        public bool AddNew_Clear_ChangGui(long HInterID, long HMaterID, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo, long HSourceInterID, long HSourceEntryID,
                                             string sBarCode, string sBillType, double sQty, ref string sReturn)
        {
            return true;
        }


        public override bool AddNew()
        {
            // This override uses a local ClsCN in its own transaction, like the other insert
            // methods, but reports failure only by rethrowing, since it has no sReturn.
            ClsCN oCn = new ClsCN();
            try
            {

                //写入
                oCn.BeginTran();

                // The column list leaves out HBatchNo, HAuxPropID, HRedBlueFlag and HSourceLine,
                // so batch number and red/blue flag in oModel are not written by this insert.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillNo,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty "
                                                                    + ",HBarCode,HAddr,HMaker,HMakeDate "
                                                                    + ",HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo)  "

                                                                    + "Values(" + oModel.HInterID.ToString() + ",'" + SqlStr(oModel.HBillNo) + "','" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID.ToString()
                                                                    + "," + oModel.HProcID.ToString() + "," + oModel.HWhID.ToString() + "," + oModel.HSCWHID.ToString() + "," + oModel.HStockPlaceID.ToString() + "," + oModel.HOutStockPlaceID.ToString()
                                                                    + "," + oModel.HGroupID.ToString() + "," + oModel.HQty.ToString() + "," + oModel.HQtyMust.ToString() + "," + oModel.HPieceQty.ToString()
                                                                    + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()"
                                                                    + "," + oModel.HSourceInterID.ToString() + "," + oModel.HSourceEntryID.ToString() + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'"
                                                                    + "," + oModel.HRelationInterID.ToString() + "," + oModel.HRelationEntryID.ToString() + ",'" + SqlStr(oModel.HRelationBillNo) + "')", ref ClsPub.sExeReturnInfo);


                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }


        public bool AddNew_More()
        {
            return true;
        }

        public bool AddNew_Sell()
        {
            return true;
        }

        public bool AddNew_More_Sell()
        {
            return true;
        }

        public bool AddNew_Select()
        {
            return true;
        }

        public bool AddNew_More_Select()
        {
            return true;
        }

        public bool AddNew_Check(ref string sReturn)
        {
            return true;
        }

        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, string sBillType, int sQty)
        {
            return true;
        }

        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, long HWhID, long HSPID, long HSCWhID, long HSCSPID,
                                             string HBatchNo, long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, int sQty)
        {
            return true;
        }

        public bool AddNew_Clear_ChangGui(long HInterID, long HMaterID, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo, long HSourceInterID, long HSourceEntryID,
                                             string sBarCode, string sBillType, int sQty)
        {
            return true;
        }



        public override bool ModifyByID(long sItemID)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }


        //验证上级编码是否有效

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 专门针对手机端——用于手机移库标签

        public bool IsBarCode(string sBarCode, string sBillType, bool sRedBlueFlag, ref double sQty, ref string sReturn)
        {
            return true;
        }

        #endregion

        public bool IsBarCode(string sBarCode, long HInterID, long HErpClsID, string sBillType)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                // Returns true when the barcode has no scanned row (HSourceLine=0) in this bill
                // and bill type. A source-line row with the same barcode does not make it false.
                R = oCn.RunProcReturn("Select 1 from KF_PonderationBillMain_Audit_Temp Where HInterID=" + HInterID.ToString()
                                           + " and  HSourceLine=0  and HBarCode='" + SqlStr(sBarCode) + "' and HBillType='" + SqlStr(sBillType) + "'", "KF_PonderationBillMain_Audit_Temp", ref ClsPub.sExeReturnInfo);
                if (R.Tables[0].Rows.Count == 0)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsBarCode(string sBarCode, long HInterID, string sBillType)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                // Counts rows of any source line. A barcode that only exists as a source-line row
                // therefore already returns false, unlike the four-argument overload.
                R = oCn.RunProcReturn("Select * from KF_PonderationBillMain_Audit_Temp Where HInterID=" + HInterID.ToString()
                                           + " and HBarCode='" + SqlStr(sBarCode) + "' and HBillType='" + SqlStr(sBillType) + "'", "KF_PonderationBillMain_Audit_Temp", ref ClsPub.sExeReturnInfo);
                if (R.Tables[0].Rows.Count == 0)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsBarCode_Pack(string sBarCode_Pack, long HInterID, string sBillType)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                // Same check as the three-argument IsBarCode, but matched on the HBarCode_Pack
                // column instead of HBarCode.
                R = oCn.RunProcReturn("Select * from KF_PonderationBillMain_Audit_Temp Where HInterID=" + HInterID.ToString()
                                           + " and HBarCode_Pack='" + SqlStr(sBarCode_Pack) + "' and HBillType='" + SqlStr(sBillType) + "'", "KF_PonderationBillMain_Audit_Temp", ref ClsPub.sExeReturnInfo);
                if (R.Tables[0].Rows.Count == 0)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsAuditBill(long sHInterID, string sHBillType)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                // Queries Kf_ICStockBillSub_Audit_WMS rather than this class's table. The result
                // is true only when that table holds no rows for the bill and bill type.
                R = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_Audit_WMS Where HInterID=" + sHInterID.ToString()
                                           + " and HBillType='" + SqlStr(sHBillType) + "'", "Kf_ICStockBillSub_Audit_WMS", ref ClsPub.sExeReturnInfo);
                if (R.Tables[0].Rows.Count == 0)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteByICStockBill(long sHInterID, string sHBillType)
        {
            try
            {
                // Runs on the inherited oCn with no transaction, clearing the
                // Kf_ICStockBillSub_Audit_WMS rows that IsAuditBill checks for.
                oCn.RunProc("Delete from Kf_ICStockBillSub_Audit_WMS where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsCheckStock_ICInventory(long sHInterID)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet R;
                // Only the first cell of the procedure's result is read. A value of 0 gives true,
                // and any other number gives false.
                R = oCn.RunProcReturn(" exec h_p_Kf_CheckStockBill_ICInventory " + sHInterID.ToString(), "h_p_Kf_CheckStockBill_ICInventory"
                                                                                    , ref ClsPub.sExeReturnInfo);
                if (ClsPub.isDoule(R.Tables[0].Rows[0][0]) == 0)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpDateByRelationInterID(long sHInterID, string sHBillType)
        {
            try
            {
                // Overwrites HRelationInterID with 1 on every row of the bill and bill type, so
                // the relation IDs stored by the inserts are replaced for those rows.
                oCn.RunProc("UpDate KF_PonderationBillMain_Audit_Temp set HRelationInterID=1 Where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlStr(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
