/*
 * Reads and validates a temporary table of scanned barcodes, keyed by bill (HInterID plus
 * HBillType), along with the views and stored procedures built around it. Each method builds one
 * SQL text, doubling single quotes in string values through SqlText, and runs it through the
 * shared oCn field. Most query methods return the DataSet, or null when its first table has no
 * rows, so callers must test for null before indexing. The quantity checks compare a requested
 * amount with stock figures from procedures and report the usable amount through a ref parameter.
 * GetInfoByID and GetInfoByNumber fetch one row and pass it to GetInfo, which rebuilds omodel.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
 
using Pub_Class;
using Model;
using SQLHelper;
using DBUtility;
namespace DAL
{
    public class ClsKF_PonderationBillMain_Temp_View:ClsGy_Base_View
    {
        /// <summary>
        /// Holds the row loaded by the last successful GetInfo call. It keeps default values until
        /// then, because GetInfo replaces the instance on each load.
        /// </summary>
        public ClsKF_PonderationBillMain_Temp omodel = new ClsKF_PonderationBillMain_Temp();
        /// <summary>
        /// Connection helper shared by every query method except CheckICInventory_FIFO_Tmp, which
        /// creates and closes its own.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Sets the inherited values the base class works with. MvarItemKey is also the table name
        /// that GetInfoByID and GetInfoByNumber splice into their SELECT, so it must stay a real
        /// table name.
        /// </summary>
        public ClsKF_PonderationBillMain_Temp_View()
        {
            MvarReportTitle = "出入库条码临时表";
            this.MvarItemKey = "KF_PonderationBillMain_Temp";
            this.SQLName = "Select HItemID from KF_PonderationBillMain_Temp Order by HItemID ";
        }
        //转义SQL字符串中的单引号
        private static string SqlText(string sValue)
        {
            // A null value becomes an empty string, and each quote is doubled so the value stays
            // inside the quoted literal, e.g. O'Neil becomes O''Neil. Values that are never
            // quoted, such as sWhere, do not pass through here.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #region IDisposable 成员
        /// <summary>
        /// Only suppresses finalization. It does not close or release oCn.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public DataSet GetInfoByID_View(long HInterID,string sBillType,string sWhere)
        {
            try
            {
                // sWhere is appended after the bill-type literal and a space, so it should start
                // with a connective such as "and HX=1". A null sWhere concatenates as an empty
                // string.
                DataSet ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Temp Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetInfoByIDDetails_View(long HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Returns at most 20 rows, newest HMakeDate first, and leaves out rows whose HQty
                // is zero.
                DataSet ds = oCn.RunProcReturn("Select top 20 * from h_v_KF_PonderationBillMainDetails_Temp Where HQty<>0 And HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' " + sWhere + " order by HMakeDate desc ", "h_v_KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        //通过条码检测条码数量
        public bool CheckQtyByBarCode(long InterID,string sBillType,string sBarCode,ref long HWHID,ref long HSPID,double sQty,ref double sRelQty)
        {
            try
            {
                // The incoming HWHID and HSPID are sent as arguments. The procedure's first row
                // then decides the location actually used.
                DataSet dsWHAndSP = oCn.RunProcReturn("exec h_p_KF_ICInventory_WMS_GetWHAndSP " + InterID.ToString() + ",'" + SqlText(sBillType) + "','" + SqlText(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString(), "h_p_KF_ICInventory_WMS_GetWHAndSP", ref ClsPub.sExeReturnInfo);
                if (dsWHAndSP.Tables[0].Rows.Count == 0)
                {
                    // No stock row for this barcode means nothing can be taken, so the usable
                    // amount is reported as zero.
                    sRelQty = 0;
                    return false;
                }
                DataSet dsKf;
                double iKF = 0;
                double iIF = 0;
                iKF = ClsPub.isDoule(dsWHAndSP.Tables[0].Rows[0]["HKFQty"]);
                // HWHID and HSPID are overwritten before the second procedure runs, so the IF
                // lookup uses the location picked by the KF lookup, and the caller receives that
                // location through the ref parameters.
                HWHID = ClsPub.isLong(dsWHAndSP.Tables[0].Rows[0]["HWhID"]);
                HSPID = ClsPub.isLong(dsWHAndSP.Tables[0].Rows[0]["HSPID"]);
                dsKf = oCn.RunProcReturn("exec h_p_IF_ICInventory_WMS_GetWHAndSP " + InterID.ToString() + ",'" + SqlText(sBillType) + "','" + SqlText(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString(), "h_p_IF_ICInventory_WMS_GetWHAndSP", ref ClsPub.sExeReturnInfo);
                if (dsKf.Tables[0].Rows.Count == 0)
                {
                    sRelQty = 0;
                    return false;
                }
                iIF = ClsPub.isDoule(dsKf.Tables[0].Rows[0]["HKFQty"]);
                // The four branches together set sRelQty to the smallest of sQty, iKF and iIF, and
                // return true only when sQty fits within both stocks. Example: sQty=10, iKF=8,
                // iIF=12 takes the second branch, giving sRelQty=8 and false.
                if (sQty > iKF && sQty > iIF)
                {
                    sRelQty = Math.Min(iKF, iIF);
                    return false;
                }
                else if (sQty > iKF && sQty <= iIF)
                {
                    sRelQty = iKF;
                    return false;
                }
                else if (sQty <= iKF && sQty > iIF)
                {
                    sRelQty = iIF;
                    return false;
                }
                else
                {
                    sRelQty = sQty;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Zeroes the output before the exception propagates, so a caller that catches it
                // does not keep a stale amount.
                sRelQty = 0;
                throw ex;
            }
        }
        public DataSet GetBarCodeByID_View(long HInterID, string sBillType, long HMaterID,long HAuxPropID,string HMTONo,long HWhID,long HSPID, long HSCWhID,long HSCSPID, string HBatchNo, long HSourceInterID, long HSourceEntryID, string sWhere)
        {
            try
            {
                // Sums HQty per barcode, batch, MTO number and in/out location. The clause
                // (HBatchNo='x' or 'x'='') makes an empty HBatchNo match every batch, because
                // ''='' is always true. sWhere follows the HSourceEntryID number with no space, so
                // it needs a leading space.
                DataSet ds = oCn.RunProcReturn("Select HMTONo,HBatchNo,HBarCode,HWHID,HStockPlaceID,HSCWHID,HOutStockPlaceID,sum(HQty) HQty from KF_PonderationBillMain_Temp " +
                                                   "Where HQty<>0 and HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' " +
                                                   "and HMaterID=" + HMaterID.ToString() + " and HAuxPropID=" + HAuxPropID.ToString() + " and HMTONo='" + SqlText(HMTONo) + "' and (HBatchNo='" + SqlText(HBatchNo) + "' or '" + SqlText(HBatchNo) + "' ='') and HSourceInterID=" + HSourceInterID.ToString() + " and HSourceEntryID=" + HSourceEntryID.ToString() + sWhere +
                                                   " Group by HBatchNo,HMTONo,HBarCode,HWHID,HStockPlaceID,HSCWHID,HOutStockPlaceID", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public bool CheckQtyByBarCodeBill(long InterID, string sBillType, string sBatchNo, string sBarCode, ref double sRelQty)
        {
            try
            {
                // sRelQty is both input and output: its current value is passed to the procedure
                // as the quantity to check.
                DataSet ds = oCn.RunProcReturn("exec h_p_Kf_CheckBarCodeQty " + InterID.ToString() + ",'" + SqlText(sBillType) + "','" + SqlText(sBatchNo) + "','" + SqlText(sBarCode) + "'," + sRelQty.ToString(), "h_p_Kf_CheckBarCodeQty", ref ClsPub.sExeReturnInfo);
                // An empty result means the procedure raised no limit, so the quantity passed in
                // is accepted unchanged and the method returns true.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sRelQty = sRelQty;
                    return true;
                }
                double idw = 0;
                idw = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQtyMust"]);
                // A returned row carries the allowed quantity in HQtyMust. The caller receives it
                // and false, meaning the requested amount must be corrected.
                sRelQty = idw;
                return false;
            }
            catch (Exception ex)
            {
                sRelQty = 0;
                throw ex;
            }
        
        }
        /// <summary>
        /// Overload for a known location. It queries KF stock (filtered also by aux property, batch
        /// and MTO number) and IF stock (filtered by barcode and location only) independently,
        /// instead of deriving the location from the bill.
        /// </summary>
        public bool CheckQtyByBarCode(string sBarCode,long HWHID,long HSPID, long HAuxPropID, string sBatchNo, string HMTONo,double sQty, ref double sRelQty)
        {
            try
            {
                DataSet dsKF = oCn.RunProcReturn("exec h_p_KF_ICInventory_WMS '" + SqlText(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString() + "," + HAuxPropID.ToString() + ",'" + SqlText(sBatchNo) + "','" + SqlText(HMTONo) + "'", "h_p_KF_ICInventory_WMS", ref ClsPub.sExeReturnInfo);
                DataSet dsIF = oCn.RunProcReturn("exec h_p_IF_ICInventory '" + SqlText(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString(), "h_p_IF_ICInventory", ref ClsPub.sExeReturnInfo);
                // Either stock source being empty makes the barcode unusable here, so the amount
                // is reported as zero and the method returns false.
                if (dsKF.Tables[0].Rows.Count == 0 || dsIF.Tables[0].Rows.Count == 0)
                {
                    sRelQty = 0;
                    return false;
                }
                double iKF = 0;
                double iIF = 0;
                iKF = ClsPub.isDoule(dsKF.Tables[0].Rows[0]["HQty"]);
                iIF = ClsPub.isDoule(dsIF.Tables[0].Rows[0]["HQty"]);
                // Same rule as the bill-based overload: sRelQty ends as min(sQty, iKF, iIF).
                // Example: sQty=5, iKF=9, iIF=3 takes the third branch, giving sRelQty=3 and
                // false.
                if (sQty > iKF && sQty > iIF)
                {
                    sRelQty = Math.Min(iKF, iIF);
                    return false;
                }
                else if (sQty > iKF && sQty <= iIF)
                {
                    sRelQty = iKF;
                    return false;
                }
                else if (sQty <= iKF && sQty > iIF)
                {
                    sRelQty = iIF;
                    return false;
                }
                else
                {
                    sRelQty = sQty;
                    return true;
                }
            }
            catch (Exception ex)
            {
                sRelQty = 0;
                throw ex;
            }
        }
        public bool CheakBarCodeAndCP(long HCusID,string sCPStr, string sBarCode,ref string sReturn)
        {
            try
            {
                DataSet dsReturn = oCn.RunProcReturn("exec h_p_CheakBarCodeAndCP " + HCusID.ToString() + ",'" + SqlText(sCPStr) + "','" + SqlText(sBarCode) + "'", "h_p_CheakBarCodeAndCP", ref ClsPub.sExeReturnInfo);
                // Checks for a null DataSet as well as for no rows. Both cases report a fixed
                // failure message.
                if (dsReturn == null || dsReturn.Tables[0].Rows.Count == 0)
                {
                    sReturn = "验证失败！";
                    return false;
                }
                double idw = ClsPub.isDoule(dsReturn.Tables[0].Rows[0]["HBack"]);
                string sStr = ClsPub.isStrNull(dsReturn.Tables[0].Rows[0]["HBackRemark"]);
                // HBack of zero is the pass signal. Any other value returns false with the
                // procedure's HBackRemark text in sReturn.
                if (idw == 0)
                {
                    sReturn = "验证通过！";
                    return true;
                }
                else
                {
                    sReturn = sStr;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The message is written to the ref parameter before the exception is rethrown, so
                // a caller that catches the exception can still read it.
                sReturn = ex.Message;
                throw ex;
            }
        }
        public bool CheckQtyByBarCode_WHAndSP(long HInterID,string sBarCode)
        {
            try
            {
                // Only tests whether the procedure returns at least one row. The row contents are
                // not read.
                DataSet dsWHAndSP = oCn.RunProcReturn("exec h_p_KF_ICInventory_WMS_GetWHAndSPAndBC " + HInterID.ToString() + ",'" + SqlText(sBarCode) + "'", "h_p_KF_ICInventory_WMS_GetWHAndSPAndBC", ref ClsPub.sExeReturnInfo);
                if (dsWHAndSP.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false when no row has this HItemID. Otherwise the result depends on
                // GetInfo filling omodel from the first row.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same shape as GetInfoByID_View but reads the warehouse/stock-place view. The same sWhere
        /// rule applies.
        /// </summary>
        public DataSet GetInfoByID_View_Check(long HInterID, string sBillType, string sWhere)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Temp_Wh_SP Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Temp_Wh_SP", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetInfoByID_View_CheckStcok(long HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Only HInterID and sBillType reach the procedure.
                DataSet ds = oCn.RunProcReturn("exec h_p_KF_PonderationBillMain_Temp_CheckStock " + HInterID.ToString() + ",'" + SqlText(sBillType) + "'", "h_p_KF_PonderationBillMain_Temp_CheckStock", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// 先进先出视图
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View_FIFO(long HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Returns rows from the FIFO temp view for one bill. sWhere follows the bill-type
                // literal and a space.
                DataSet ds = oCn.RunProcReturn("select * from  h_v_Kf_ICInventory_FIFO_Tmp " +
                                               "Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' " + sWhere, "h_v_Kf_ICInventory_FIFO_Tmp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// 先进先出视图2
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View_FIFO(long HInterID, string sBillType,long HMaterID, string sWhere)
        {
            try
            {
                // Adds a material filter. HMaterID is concatenated directly, and sWhere follows it
                // with no separator, so sWhere must begin with a space.
                DataSet ds = oCn.RunProcReturn("select * from  h_v_Kf_ICInventory_FIFO_Tmp_New " +
                                               "Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "'  and HMaterID="+HMaterID+sWhere, "h_v_Kf_ICInventory_FIFO_Tmp_New", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// 临时表转出入视图
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="HMaterID"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetBarCodeByID_View(long HInterID, string sBillType, long HMaterID,  string sWhere)
        {
            try
            {
                // Returns the raw temp rows for one bill and material, leaving out zero-quantity
                // rows. No grouping is done here, unlike the longer overload. sWhere needs a
                // leading space.
                DataSet ds = oCn.RunProcReturn("Select * from KF_PonderationBillMain_Temp " +
                                                "Where HQty<>0 and HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' " +
                                                "and HMaterID=" + HMaterID.ToString() + sWhere, "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Looks up by HBarCode rather than by ID. When several rows share the barcode,
                // GetInfo keeps only the first one returned.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HBarCode='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {

            try
            {
                // A fresh instance is created so no field from an earlier lookup survives. Only
                // Rows[0] is read, so the caller must first check that the table has at least one
                // row. A column missing from the result makes the DataRow indexer throw.
                omodel = new ClsKF_PonderationBillMain_Temp();
                
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HProcID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HProcID"]);
                omodel.HWhID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWhID"]);
                omodel.HSCWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HStockPlaceID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HStockPlaceID"]);
                omodel.HOutStockPlaceID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOutStockPlaceID"]);
                omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                omodel.HPieceQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPieceQty"]);
                omodel.HAddr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddr"]);

                omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);
                return true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        #endregion 
        public DataSet GetCusAndBarCodeByID_View(long HInterID,  string sWhere)
        {
            try
            {
                // Filters only by HInterID. sWhere is concatenated right after the number and
                // needs a leading space.
                DataSet ds = oCn.RunProcReturn("Select * from h_v_K3_GetCusAndBarCodeList " +
                                                "Where HInterID=" + HInterID.ToString() + sWhere, "h_v_K3_GetCusAndBarCodeList", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetInfoByID_View_Sub(long HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Passes HInterID and sBillType to the procedure and returns null when it yields
                // no rows.
                DataSet ds = oCn.RunProcReturn("exec h_p_KF_PonderationBillMain_Temp_Sub " + HInterID.ToString() + " ,'" + SqlText(sBillType) + "' ", "h_p_KF_PonderationBillMain_Temp_Sub", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetInfoByID_View_Sub_FIFO(long HInterID, string sBillType, string sWhere)
        {
            try
            {
                // FIFO variant of the procedure above, taking the same two arguments and following
                // the same null-on-empty rule.
                DataSet ds = oCn.RunProcReturn("exec h_p_KF_PonderationBillMain_Temp_FIFO " + HInterID.ToString() + " ,'" + SqlText(sBillType) + "' ", "h_p_KF_PonderationBillMain_Temp_FIFO", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetInfoByID_View_Sub_FIFO_Bill(string sBillNo, string sBillType, string sWhere)
        {
            try
            {
                // Identifies the bill by its bill number text instead of HInterID. Both values are
                // quoted through SqlText.
                DataSet ds = oCn.RunProcReturn("exec h_p_KF_PonderationBillMain_Temp_FIFO_Bill '" + SqlText(sBillNo) + "' ,'" + SqlText(sBillType) + "' ", "h_p_KF_PonderationBillMain_Temp_FIFO_Bill", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetInfoByID_View_Sum(long HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Reads the summary view for one bill. The same sWhere rule as GetInfoByID_View
                // applies.
                DataSet ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Temp_Sum Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Temp_Sum", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetInfoByID_View(string sBillType, string sWhere)
        {
            try
            {
                // Has no HInterID filter, so it spans every bill of this type in the offline view,
                // narrowed only by sWhere.
                DataSet ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Temp_OffLine " +
                                               "Where  HBillType='" + SqlText(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Temp_OffLine", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetKf_PonderationBillMain_TempList(string sBillType, string sWhere)
        {
            try
            {
                // Here sWhere is sent as a quoted string argument with its quotes doubled, so the
                // procedure receives the filter as text rather than it becoming part of this
                // statement.
                DataSet ds = oCn.RunProcReturn("exec  h_p_KF_GetPonderationBillMain_TempList '" + SqlText(sBillType) + "','" + SqlText(sWhere) + "'", "h_p_KF_GetPonderationBillMain_TempList", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetKf_PonderationBillMain_TempList_ChangeBox(string sBillType, string sWhere)
        {
            try
            {
                // Same argument handling as GetKf_PonderationBillMain_TempList, calling the
                // box-change list procedure.
                DataSet ds = oCn.RunProcReturn("exec  h_p_KF_GetPonderationBillMain_TempList_ChangeBox '" + SqlText(sBillType) + "','" + SqlText(sWhere) + "'", "h_p_KF_GetPonderationBillMain_TempList_ChangeBox", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetMaterByBarCode_View(string sWhere)
        {
            try
            {
                // The single string argument is passed quoted to the procedure. The result is null
                // when the first table is empty.
                DataSet ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeMater_Main '" + SqlText(sWhere) + "'", "h_p_KF_ICInventory_BarCodeMater_Main", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetICInventoryByBarCode_View(string sWhere)
        {
            try
            {
                // Same argument handling as GetMaterByBarCode_View but calls the detail-level
                // procedure.
                DataSet ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeMater_Sub '" + SqlText(sWhere) + "'", "h_p_KF_ICInventory_BarCodeMater_Sub", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetMaterByBarCodeSP_View(string sWhere)
        {
            try
            {
                // Same single quoted argument, passed to the stock-place detail procedure.
                DataSet ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeSP_Sub '" + SqlText(sWhere) + "'", "h_p_KF_ICInventory_BarCodeSP_Sub", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public DataSet GetICInventoryByBarCodeSP_View(string sWhere)
        {
            try
            {
                // Same single quoted argument, passed to the stock-place main procedure.
                DataSet ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeSP_Main '" + SqlText(sWhere) + "'", "h_p_KF_ICInventory_BarCodeSP_Main", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
         public DataSet Get_ICInventoryByBarCodeList(string sBarCode, long sHWHID, long sHSPID, string sWhere)
        {
            try
            {
                // Sends the barcode and the warehouse and stock-place IDs to the procedure. A zero
                // ID is passed through as 0.
                DataSet ds = oCn.RunProcReturn("exec h_p_KF_ICInventoryByBarCodeList '" + SqlText(sBarCode) + "'," + sHWHID.ToString() + "," + sHSPID.ToString(), "h_p_KF_ICInventoryByBarCodeList", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
         }
        public DataSet Get_ICInventoryByMaterID( long sHMaterID, long sHWhID, string sWhere)
        {
            try
            {
                // Sends the material and warehouse IDs to the procedure.
                DataSet ds = oCn.RunProcReturn("exec h_p_KF_ICInventoryByMaterID " + sHMaterID.ToString() + "," + sHWhID.ToString(), "h_p_KF_ICInventoryByMaterID", ref ClsPub.sExeReturnInfo);
                // Unlike most methods here, this one also tests the DataSet itself for null before
                // reading its first table.
                if (ds == null||ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public bool CheckICInventory_FIFO_Tmp(long InterID, string sBillType,ref string sReturn)
        {
            // Local connection that shadows the oCn field. The connection is closed and disposed
            // before each of the three normal returns below.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = oCn.RunProcReturn("exec h_p_Kf_ICInventory_FIFO_Tmp_Check " + InterID.ToString() + ",'" + SqlText(sBillType) + "'", "h_p_Kf_ICInventory_FIFO_Tmp_Check", ref ClsPub.sExeReturnInfo);
                // A null or empty result is reported as a failure with a fixed message, because no
                // verdict came back.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                   
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误";
                    return false;
                }
                // The first column of the first row is the verdict: 1 means the check failed, and
                // the second column then holds the reason passed back in sReturn.
                if (ClsPub.isDoule(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = ClsPub.isStrNull(ds.Tables[0].Rows[0][1]);
                    return false;
                }
                // Any other verdict value counts as success.
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "正常！";
                return true;
                
            }
            catch (Exception ex)
            {
                sReturn=ex.Message;
                throw ex;
            }
        }
        
        

        //VDA数量验证
        public bool CheckQtyByVDAPack(long InterID, string sBillType, string sVDAPack,ref string sReturn)
        {
            try
            {
                // Sums HQty per distinct HVDAQty for one VDA pack, and only the first group's row
                // is compared. Example: three rows of 10 with HVDAQty 30 give sum 30, which
                // matches, so the method returns true.
                DataSet ds = oCn.RunProcReturn("select sum(HQty) HQty,HVDAQty from  KF_PonderationBillMain_Temp  where HInterID=" + InterID.ToString() + " and HBillType='" + SqlText(sBillType) + "' and HVDAPack='" + SqlText(sVDAPack) + "' group by HVDAQty", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // With no matching rows the method returns false and leaves sReturn as the
                    // caller passed it.
                    return false;
                }
                double iKF = 0;
                double HVDAQty = 0;
                iKF = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                HVDAQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HVDAQty"]);
                // Compares the two doubles exactly, so the summed HQty must equal HVDAQty with no
                // tolerance.
                if (iKF != HVDAQty)
                {
                    sReturn = "本托数量与 VDA数量不一致！";
                    return false;
                }
                sReturn = "正常";
                return true;
               
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
