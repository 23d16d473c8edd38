/*
 * Loads and saves a virtual-warehouse transfer bill of type 1237, keeping it in public fields that
 * callers read after a call returns true. ShowBill copies the header row of
 * Kf_VirtualStockBillMain into omodel and that bill's detail rows into DetailColl. ShowBill_Scheme
 * copies the matching Kf_VirtualStockBillSub_WMS rows into DetailSubColl. AddBill_PDA goes the
 * other way: it writes omodel's header inside a transaction. CheckKF hands a check to a stored
 * procedure and returns its verdict. Each method writes status text to sReturn, and on an
 * exception it stores the message and rethrows.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using System.Windows.Forms;
using System.Collections.Generic;  

namespace DAL
{
    /// <summary>
    /// Holds state between calls: ShowBill fills omodel and DetailColl, ShowBill_Scheme fills
    /// DetailSubColl, and AddBill_PDA only reads omodel. A caller must therefore set omodel's
    /// fields, including HInterID and HBillNo, before saving.
    /// </summary>
    public class ClsKf_VirtualStockMoveBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 定义单据主表实体对象
        /// </summary>
        public ClsKf_VirtualStockMoveBillMain omodel = new ClsKf_VirtualStockMoveBillMain();

        /// <summary>
        /// ShowBill clears and refills this list, so after a successful call it holds only the
        /// detail rows of that bill.
        /// </summary>
        public List<ClsKf_VirtualStockMoveBillSub> DetailColl = new List<ClsKf_VirtualStockMoveBillSub>();
        /// <summary>
        /// ShowBill_Scheme clears and refills this list with only the WMS rows whose HBillType
        /// equals BillType.
        /// </summary>
        public List<ClsKf_VirtualStockMoveBillScheme> DetailSubColl = new List<ClsKf_VirtualStockMoveBillScheme>();


        /// <summary>
        /// Sets the header and detail table keys, and sets BillType and HBillSubType to the same
        /// code. BillType filters the WMS query and is written into new header rows, so changing it
        /// changes which rows are read and what is saved.
        /// </summary>
        public ClsKf_VirtualStockMoveBill()
        {
            //默认属性值设定
            MvarItemKeySub = "Kf_VirtualStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_VirtualStockBillMain";
            MvarReportTitle = "虚仓调拨单";
            BillType = "1237";
            HBillSubType = "1237";
        }

        ~ClsKf_VirtualStockMoveBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so a text value can sit inside a quoted SQL literal, for
        /// example a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Reads one header by HInterID and then its detail rows. If no header row exists, it
        /// returns false with a message and leaves omodel and DetailColl holding whatever they held
        /// before.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsTemp;
                dsTemp = oCn.RunProcReturn("Select * from Kf_VirtualStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_VirtualStockBillMain");
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //获取表头信息
                omodel.HYear = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsTemp.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsTemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HUpDater = dsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseMan = dsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsTemp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HDeleteDate"]);
                omodel.HDeleteMan = dsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HSupID"]);
                omodel.HCusID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCusID"]);
                omodel.HVirtualStockClassID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HVirtualStockClassID"]);
                omodel.HWHID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HSecManagerID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HDeptID"]);
                #region 取单据子表信息
                DataSet dsSub;
                // The detail rows share the header's HInterID. The query has no ORDER BY, so
                // DetailColl follows whatever order the database returns.
                dsSub = oCn.RunProcReturn("Select * from Kf_VirtualStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_VirtualStockBillSub");
                // Clearing first stops a second call from adding this bill's rows after those of
                // an earlier bill.
                DetailColl.Clear();
                for (int iCount = 0; iCount < dsSub.Tables[0].Rows.Count; iCount++)
                {
                    ClsKf_VirtualStockMoveBillSub omodelDetail = new ClsKf_VirtualStockMoveBillSub();

                    omodelDetail.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = dsSub.Tables[0].Rows[iCount]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = dsSub.Tables[0].Rows[iCount]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[iCount]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[iCount]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[iCount]["HEntryCloseDate"]);
                    omodelDetail.HRemark = dsSub.Tables[0].Rows[iCount]["HRemark"].ToString().Trim();

                    omodelDetail.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HMaterID"]);
                    omodelDetail.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HUnitID"]);
                    omodelDetail.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HWHID"]);
                    omodelDetail.HSCWHID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HSCWHID"]);
                    omodelDetail.HSPID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HSPID"]);
                    omodelDetail.HSCSPID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HSCSPID"]);
                    omodelDetail.HSPGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HSPGroupID"]);
                    omodelDetail.HSCSPGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[iCount]["HSCSPGroupID"]);
                    omodelDetail.HBatchNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[iCount]["HBatchNo"]);

                    DetailColl.Add(omodelDetail);
                }
                #endregion
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            { sReturn = e.Message; throw e; }
        }


        /// <summary>
        /// Unlike ShowBill, there is no not-found check: when no WMS rows match, it returns true
        /// with an empty DetailSubColl. Each value is converted to a string before the ClsPub
        /// conversion call.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsTemp;
                // The table hint with (nolock) reads without taking shared locks. The BillType
                // filter keeps out rows that share this HInterID but belong to other bill types.
                dsTemp = oCn.RunProcReturn("Select * from Kf_VirtualStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_VirtualStockBillSub_WMS");

                #region 取单据子表信息
                DetailSubColl.Clear();
                for (int iCount = 0; iCount < dsTemp.Tables[0].Rows.Count; iCount++)
                {
                    ClsKf_VirtualStockMoveBillScheme omodelDetail = new ClsKf_VirtualStockMoveBillScheme();

                    omodelDetail.HInterID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HInterID"].ToString()); ;
                    omodelDetail.HEntryID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HEntryID"].ToString()); ;
                    omodelDetail.HItemID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HItemID"].ToString()); ;
                    omodelDetail.HBillType = dsTemp.Tables[0].Rows[iCount]["HBillType"].ToString();
                    #region 物料
                    omodelDetail.HMaterID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HMaterID"].ToString());
                    omodelDetail.HProcID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HProcID"].ToString());
                    omodelDetail.HWhID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HWhID"].ToString());
                    omodelDetail.HGroupID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HGroupID"].ToString());
                    // The quantity is read as a double through ClsPub.isDoule, while the ID
                    // columns are read as longs.
                    omodelDetail.HQty = ClsPub.isDoule(dsTemp.Tables[0].Rows[iCount]["HQty"].ToString());
                    #endregion
                    #region 物料条码信息
                    omodelDetail.HBarCode = dsTemp.Tables[0].Rows[iCount]["HBarCode"].ToString();
                    omodelDetail.HAddr = dsTemp.Tables[0].Rows[iCount]["HAddr"].ToString();
                    #endregion 
                    #region 制单信息
                    omodelDetail.HMaker = dsTemp.Tables[0].Rows[iCount]["HMaker"].ToString();
                    omodelDetail.HMakeDate = ClsPub.isDate(dsTemp.Tables[0].Rows[iCount]["HMakeDate"].ToString());
                    #endregion
                    #region 扩展信息
                    omodelDetail.HSourceInterID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HSourceInterID"].ToString()); ;
                    omodelDetail.HSourceEntryID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HSourceEntryID"].ToString()); ;
                    omodelDetail.HSourceBillType = dsTemp.Tables[0].Rows[iCount]["HSourceBillType"].ToString();
                    omodelDetail.HSourceBillNo = dsTemp.Tables[0].Rows[iCount]["HSourceBillNo"].ToString();
                    omodelDetail.HSourceItemID = ClsPub.isLong(dsTemp.Tables[0].Rows[iCount]["HSourceItemID"].ToString()); ;
                    #endregion 
                    DetailSubColl.Add(omodelDetail);
                }
                #endregion
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            { sReturn = e.Message; throw e; }
        }


        /// <summary>
        /// 新增虚仓调拨PDA单
        /// </summary>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            // The steps run in a fixed order: delete any header with this HInterID, run the insert
            // procedure with HInterID and the quoted bill number, then insert the new header.
            // Because of the delete, saving the same HInterID twice leaves one header row instead
            // of two.
            try
            {
                //事务开始
                oCn.BeginTran();
                oCn.RunProc("Delete From Kf_VirtualStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                oCn.RunProc("EXEC h_p_Kf_VirtualStockMoveBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // The maker is ClsPub.CurUserName and the make date is the server's getdate(), so
                // omodel.HMaker and omodel.HMakeDate are not used here. HEmpID and HManagerID are
                // written, but ShowBill does not read them back. HDate is written as the quoted
                // string form of omodel.HDate.
                oCn.RunProc("Insert Into Kf_VirtualStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) +"',getdate(), "+ omodel.HSupID.ToString()+ "," + omodel.HWHID.ToString() + "," + omodel.HEmpID.ToString() + ","+omodel.HManagerID.ToString() + ","+ omodel.HSecManagerID.ToString() + ", "+ omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString()+") ");
                // sReturn is set before Commit. If Commit throws, the catch block replaces it with
                // the exception message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // The work is rolled back before the exception is rethrown, so the caller gets
                // both the message in sReturn and the exception.
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Passes the bill key and iType to a stored procedure. It expects a flag in column 0 of
        /// the first row and a message in column 1.
        /// </summary>
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            try
            {
                DataSet dsTemp;
                dsTemp = new DataSet();
                dsTemp = oCn.RunProcReturn("exec  h_p_Kf_VirtualStockBillSub_CheckKF  "+ lngBillKey .ToString()+"," + iType .ToString(), "gy_czygl");
                // A null result or an empty first table returns false and leaves sReturn
                // unchanged, so the caller cannot tell this case from a plain failure except by
                // its unchanged message.
                if (dsTemp == null || dsTemp.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // Only the flag "N" gives false. For example, a row (N, message) returns false
                // with that message, while (Y, message), or any other value including an empty
                // one, returns true. Both branches copy column 1 into sReturn.
                if (ClsPub.isStrNull(dsTemp.Tables[0].Rows[0][0]) == "N")
                {
                    sReturn = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0][1]);
                    return false;
                }
                else
                {
                    sReturn = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0][1]);
                    return true;
                }
            }
            catch (Exception e)
            { sReturn = e.Message; throw e; }
        }

    }
}
