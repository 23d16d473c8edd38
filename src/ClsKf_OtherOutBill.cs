/*
 * Reads and writes one outbound stock bill, keyed by HInterID, in the Kf_ICStockBillMain and
 * Kf_ICStockBillSub tables through the base class's oCn connection. ShowBill fills omodel from the
 * main row and DetailColl from the sub rows. ShowBill_Scheme fills DetailSubColl from
 * Kf_ICStockBillSub_WMS rows that match this bill type. AddBill_PDA saves the header from omodel
 * inside one transaction: it replaces the main row, checks the bill at once, runs a chain of
 * stored procedures, and commits only if the final barcode quantity check passes. CheckKF runs a
 * stored procedure and turns its first row into a boolean and a message.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using System.Collections.Generic;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 其他出库单
    /// </summary>
    public class ClsKf_OtherOutBill : ClsXt_BaseBill 
    {
        #region ==========对象声明==========
        
        /// <summary>
        /// Header shared by the methods: ShowBill overwrites it from the main row and AddBill_PDA
        /// reads it, so the caller must set HDate, HInterID, HBillNo, HMaker, HBillerID and the
        /// other header fields before saving.
        /// </summary>
        public ClsKf_OtherOutBillMain omodel = new ClsKf_OtherOutBillMain();
        /// <summary>
        /// Detail lines, cleared and refilled by ShowBill; AddBill_PDA does not read this list, and
        /// detail rows reach the database only through the stored procedure it calls.
        /// </summary>
        public List<ClsKf_OtherOutBillSub> DetailColl = new List<ClsKf_OtherOutBillSub>();
        /// <summary>
        /// Rows from Kf_ICStockBillSub_WMS, cleared and refilled by ShowBill_Scheme.
        /// </summary>
        public List<ClsKf_OtherOutBillScheme> DetailSubColl = new List<ClsKf_OtherOutBillScheme>();
        #endregion
    
        #region ==========构造与析构函数==========

        /// <summary>
        /// Sets the main and sub table keys for the base class and leaves the other three sub keys
        /// empty. BillType and HBillSubType are written into each inserted main row, and BillType
        /// also filters the rows that ShowBill_Scheme reads.
        /// </summary>
        public ClsKf_OtherOutBill()
		{
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            
            MvarReportTitle = "其他出库单";
            BillType = "1206";
            HBillSubType = "1206";
		}

        /// <summary>
        /// The finalizer only drops the reference to DetailColl; omodel and DetailSubColl are left
        /// as they are.
        /// </summary>
        ~ClsKf_OtherOutBill()
        {
            DetailColl = null;
        }
        #endregion
        #region ==========方法==========
        #region 显示单据
        /// <summary>
        /// Reads the main row by key and copies each column through the ClsPub converters, then
        /// rebuilds DetailColl with one object per sub row. Any exception sets sReturn and is
        /// rethrown, so on error the caller gets an exception rather than false.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                //先读取主表
                DataSet ods = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // A missing bill returns false before DetailColl is cleared, so the previous
                // bill's detail lines stay in the list; when several rows match, only the first is
                // used.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() become "" for DBNull and lose surrounding
                // spaces; the audit date columns such as HBackDate and HCheckDate are kept as
                // text, not converted to dates.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ods.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ods.Tables[0].Rows[0]["HRedBlueFlag"]);

                //读取明细
                DataSet odsd = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID="+ lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first keeps repeated calls from adding one bill's lines to another's.
                DetailColl.Clear();
                for(int i=0;i<odsd.Tables[0].Rows.Count;i++)
                {
                    ClsKf_OtherOutBillSub odt = new ClsKf_OtherOutBillSub();
                    odt.HInterID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HInterID"]);
                    odt.HEntryID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HEntryID"]);
                    odt.HSourceInterID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSourceInterID"]);
                    odt.HSourceEntryID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSourceEntryID"]);
                    odt.HSourceBillType = odsd.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    odt.HSourceBillNo = odsd.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    odt.HRelationQty = ClsPub.isDoule(odsd.Tables[0].Rows[i]["HRelationQty"]);
                    odt.HRelationMoney = ClsPub.isDoule(odsd.Tables[0].Rows[i]["HRelationMoney"]);
                    odt.HCloseMan = ClsPub.isStrNull(odsd.Tables[0].Rows[i]["HCloseMan"]);
                    odt.HCloseType = ClsPub.isBool(odsd.Tables[0].Rows[i]["HCloseType"]);
                    odt.HEntryCloseDate = ClsPub.isDate(odsd.Tables[0].Rows[i]["HEntryCloseDate"]);
                    odt.HRemark = odsd.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                 
                    odt.HMaterID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HMaterID"]);
	                odt.HPropertyID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HPropertyID"]);
	                odt.HSecUnitID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSecUnitID"]);
	                // The secondary unit rate is converted with isSingle, so it is held at float
	                // precision, unlike the double quantities and amounts.
	                odt.HSecUnitRate = ClsPub.isSingle(odsd.Tables[0].Rows[i]["HSecUnitRate"]);
	                odt.HUnitID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HUnitID"]);
	                odt.HQtyMust = ClsPub.isDoule(odsd.Tables[0].Rows[i]["HQtyMust"]);
	                odt.HQty = ClsPub.isDoule(odsd.Tables[0].Rows[i]["HQty"]);
	                odt.HPrice = ClsPub.isDoule(odsd.Tables[0].Rows[i]["HPrice"]);
	                odt.HMoney = ClsPub.isDoule(odsd.Tables[0].Rows[i]["HMoney"]);
	                odt.HWHID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HWHID"]);
	                odt.HSCWHID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSCWHID"]);
	                odt.HSPID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSPID"]);
	                odt.HSCSPID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSCSPID"]);
	                odt.HSPGroupID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSPGroupID"]);
	                odt.HBatchNo = ClsPub.isStrNull(odsd.Tables[0].Rows[i]["HBatchNo"]);
	                odt.HPOOrderInterID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HPOOrderInterID"]);
	                odt.HPOOrderEntryID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HPOOrderEntryID"]);
	                odt.HPOOrderBillNo = ClsPub.isStrNull(odsd.Tables[0].Rows[i]["HPOOrderBillNo"]);
	                odt.HSeOrderInterID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSeOrderInterID"]);
	                odt.HSeOrderEntryID = ClsPub.isLong(odsd.Tables[0].Rows[i]["HSeOrderEntryID"]);
	                odt.HSeOrderBillNo = ClsPub.isStrNull(odsd.Tables[0].Rows[i]["HSeOrderBillNo"]);
                   DetailColl.Add(odt);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch(Exception ex)
            {
                sReturn = ex.Message;
                // sReturn already holds the message when the exception reaches the caller.
                throw ex;
            }
        }
        #endregion
        #region 显示方案信息
        /// <summary>
        /// Loads the lines for this bill key and this BillType only. The nolock hint lets the read
        /// go ahead without waiting on locks, so it may see rows that are not yet committed. An
        /// empty result still returns true with an empty DetailSubColl.
        /// </summary>
        public bool ShowBill_Scheme(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='"+BillType+"'"
                                                , "Kf_ICStockBillSub_WMS");

                DetailSubColl.Clear();
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    ClsKf_OtherOutBillScheme odt = new ClsKf_OtherOutBillScheme();

                    // Each value goes through ToString() before conversion, so DBNull reaches the
                    // ClsPub converters as "".
                    odt.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"].ToString());
                    odt.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"].ToString());
                    odt.HItemID = ClsPub.isLong(ods.Tables[0].Rows[i]["HItemID"].ToString());
                    odt.HBillType = ods.Tables[0].Rows[i]["HBillType"].ToString();
                    odt.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HMaterID"].ToString());
                    odt.HProcID = ClsPub.isLong(ods.Tables[0].Rows[i]["HProcID"].ToString());

                    odt.HWhID = ClsPub.isLong(ods.Tables[0].Rows[i]["HWhID"].ToString());
                    odt.HGroupID = ClsPub.isLong(ods.Tables[0].Rows[i]["HGroupID"].ToString());
                    odt.HQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty"].ToString());
                    odt.HBarCode = ods.Tables[0].Rows[i]["HBarCode"].ToString();

                    odt.HAddr = ods.Tables[0].Rows[i]["HAddr"].ToString();
                    odt.HMaker = ods.Tables[0].Rows[i]["HMaker"].ToString();
                    odt.HMakeDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HMakeDate"].ToString());
                    odt.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"].ToString());

                    odt.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    odt.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    odt.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    odt.HSourceItemID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(odt);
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
        #endregion

        #region PDA新增单据
        /// <summary>
        /// Saves omodel as a new, already-checked bill. The order of steps matters: the year and
        /// period are checked first, then, inside one transaction, the old header is removed,
        /// detail and header are written, the bill is checked, the stored procedures run, and the
        /// barcode quantity check decides whether to commit or roll back.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {

                #region 检查年期是否合理
                String sReturn2="";
                Int32 lngYear=0;
                Int32 lngPeriod=0;
                // The year and period are derived from HDate; if they are not allowed, the method
                // returns false before any transaction starts, so nothing is written and sReturn
                // carries the helper's message.
                if(!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate,ref lngYear,ref lngPeriod,ref sReturn2))
                {
                    sReturn = sReturn2;
                    return false;
                }
                omodel.HYear = lngYear;
                omodel.HPeriod = lngPeriod;
                #endregion

                // Every statement from here on runs in this transaction, and each exit below
                // either commits or rolls back.
                oCn.BeginTran();

                // Removing any main row with the same HInterID first means saving the same key
                // again replaces the header instead of adding a second one.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                oCn.RunProc("EXEC h_p_Kf_OtherOutBillSub_Insert " + omodel.HInterID.ToString() + ",'"+SqlText(omodel.HBillNo)+"'");

              
                #region 插入数据
                // HDate stores omodel.HDate, the date the year and period were worked out from;
                // HMakeDate stores today's server date in yyyy-mm-dd form.
                oCn.RunProc("Insert Into Kf_ICStockBillMain "
                               + "  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,"
                               + "HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "
                               + " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',"
                               + "'" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "',"
                               + " " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',"
                               + "convert(varchar(10),getdate(),120),"
                               + " " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + ","
                               + "" + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString()
                               + ",'" + SqlText(omodel.HExplanation) + "','"+SqlText(omodel.HInnerBillNo)+"'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                #endregion


                #region 自动审核单据
                // Runs after the insert because it updates that row by HInterID: the maker becomes
                // the checker, the check date is today and HBillStatus is set to 2, so a bill
                // saved here never stays unchecked.
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',"
                                  + "HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 "
                                  + "where HInterID= " + omodel.HInterID.ToString());
                #endregion
                #region IK3对接插入
                // HBillerID is not loaded by ShowBill, so the caller must set it; it is passed
                // here and again to the check procedure below.
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherOutBill_Insert " + omodel.HInterID.ToString() 
                    + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                #endregion

                #region 更新单据关联数量
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherOutBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                #endregion


                #region K3BOS单据审核插入
                // Runs after the relation quantities are updated and before the two stock
                // procedures, following the order of the steps above.
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherOutBill_Check " + omodel.HInterID.ToString() 
                    +"," + omodel.HBillerID.ToString());
                #endregion
           
                #region 更新库存
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherOutBill_UpdateStock " + omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_OtherOutBill_UpdateOrderStock " + omodel.HInterID.ToString());
                #endregion

                #region 条码数量控制检查
                DataSet ods;
                // Runs last, so the procedure sees every change made earlier in the transaction.
                // Only a value of 1 in the first column of the first row lets the save commit. For
                // example, a result row (0, 'msg') rolls back and returns false with sReturn =
                // 'msg'. If no row comes back, Rows[0] throws, and the catch rolls back and
                // rethrows.
                ods = oCn.RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  "+ omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                if (ClsPub.isLong(ods.Tables[0].Rows[0][0]) != 1)
                {
                    sReturn = ClsPub.isStrNull(ods.Tables[0].Rows[0][1]);
                    oCn.RollBack();
                    return false;
                }
                #endregion



                // The message is set before Commit; if Commit throws, the catch replaces it with
                // the exception text and calls RollBack.
                sReturn = "新增单据成功！";

                oCn.Commit();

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
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b; null becomes "".
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #endregion
      
        #region 用于查库存，实际上是K3Bos的审核
        /// <summary>
        /// Passes the bill key and iType to a stored procedure and reads its first row. A null
        /// result or no rows returns false and leaves sReturn unchanged. Exactly "N" in the first
        /// column returns false; any other value, including lowercase "n", returns true. In both
        /// cases the second column becomes sReturn, so ("Y","ok") gives true and "ok".
        /// </summary>
        public bool CheckKF(Int64 lngBillKey,int iType, ref string sReturn)
        {
            try
            {
                DataSet ods=new DataSet();
               ods= oCn.RunProcReturn("exec  h_p_Kf_ICStockBill_CheckKF  " + lngBillKey.ToString() +","+iType.ToString(),"gy_czygl");

               if (ods == null || ods.Tables[0].Rows.Count==0)
               {
                   return false;
               }
               if(ClsPub.isStrNull(ods.Tables[0].Rows[0][0])=="N")
               {
                   sReturn = ClsPub.isStrNull(ods.Tables[0].Rows[0][1]);
                   return false;
               }
               else
               {
                   sReturn=ClsPub.isStrNull(ods.Tables[0].Rows[0][1]);
                   return true;
               }
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The exception text is placed in sReturn and the exception is rethrown, as in the
                // other methods.
                throw ex;
            }
        }
        #endregion
       
        #endregion
    

    }
}
