/*
 * Reads one bill stored in Cg_InvoiceBillMain and Cg_InvoiceBillSub into memory and passes a bill
 * key to two stored procedures that update related records. ShowBill loads the header row with the
 * given HInterID into omodel and every detail row with the same HInterID into DetailColl. Callers
 * then read the loaded bill from those two public fields. DeleteRelation and AddNewRelation each
 * hand the bill key to a stored procedure through the inherited oCn object. The constructor fills
 * the inherited keys, title and bill type before any of these calls run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// Subclass of ClsXt_BaseBill that overrides the relation and display hooks for bill type 1106.
    /// The loaded bill lives in two public fields, and ShowBill overwrites them on each successful
    /// call.
    /// </summary>
    public class ClsCg_InvoiceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently shown bill. It is created once with the object and then
        /// refilled field by field by ShowBill rather than replaced, so any reference to it held
        /// elsewhere sees the new values.
        /// </summary>
        public ClsCg_InvoiceBillMain omodel = new ClsCg_InvoiceBillMain();
        /// <summary>
        /// Detail lines of the most recently shown bill, with one entry per Cg_InvoiceBillSub row
        /// whose HInterID matches. ShowBill clears the list before refilling it, so repeated calls
        /// do not pile up lines.
        /// </summary>
        public List<ClsCg_InvoiceBillSub> DetailColl=new List<ClsCg_InvoiceBillSub>();
        /// <summary>
        /// Sets the inherited item keys, report title and bill type as the object is built, so they
        /// already hold these values when any override below runs.
        /// </summary>
        public ClsCg_InvoiceBill()
        {
            // Only the first sub key names a detail table; the other three are left empty.
            MvarItemKeySub="Cg_InvoiceBillSub";
            MvarItemKeySub2="";
            MvarItemKeySub3="";
            MvarItemKeySub4="";
            // The same value is passed as the second argument of the header query in ShowBill.
            MvarItemKey="Cg_InvoiceBillMain";
            MvarReportTitle="采购发票";
            // BillType and HBillSubType are given the same code.
            BillType="1106";
            HBillSubType="1106";


        }
        ~ClsCg_InvoiceBill()
        {

            DetailColl=null;
        }
        /// <summary>
        /// Calls a stored procedure with the bill key as its only argument. sReturn is never set
        /// here, so any failure reaches the caller only as an exception.
        /// </summary>
        public override void DeleteRelation(ref string sReturn,long lngBillKey)
        {
            try
            {
                // Example: with lngBillKey 1001 the command is exec
                // h_p_Kf_UpDatePOStockInRelation_Del 1001. Because the key is a long, the appended
                // text holds only digits and possibly a leading minus sign.
                oCn.RunProc("exec h_p_Kf_UpDatePOStockInRelation_Del "+lngBillKey.ToString());
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Works like DeleteRelation but runs the _Add procedure for the bill key, and it also
        /// leaves sReturn untouched.
        /// </summary>
        public override void AddNewRelation(ref string sReturn,long lngBillKey)
        {
            try
            {
                oCn.RunProc("exec h_p_Kf_UpDatePOStockInRelation_Add "+lngBillKey.ToString());
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Loads the bill whose HInterID equals lngBillKey into omodel and DetailColl. It returns
        /// false with a not-found message when no header row exists. It returns true with a success
        /// message once the header and all detail rows are read. On any error it puts the message
        /// in sReturn and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                // The key is appended as a number; for example, 1001 gives ...Where HInterID=1001.
                DataSet ds=oCn.RunProcReturn("Select * from Cg_InvoiceBillMain Where HInterID="+lngBillKey.ToString(),MvarItemKey);
                // On the not-found path nothing is read or cleared, so omodel and DetailColl still
                // hold whatever an earlier call loaded.
                if(ds.Tables[0].Rows.Count==0)
                {
                     sReturn="单据未找到！";
                     return false;
                }
                // Only row 0 is read. Each column goes through the ClsPub converter that matches
                // the model field's type, except the plain-text columns, which are read with
                // ToString().Trim().
                omodel.HYear=ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod=ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID=ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate=ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // For these text columns a database NULL becomes an empty string, because
                // DBNull.ToString() returns an empty string.
                omodel.HBillNo=ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus=ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID=ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID=ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID=ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark=ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate=ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker=ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate=ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker=ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker=ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate=ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate=ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater=ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate=ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan=ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType=ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate=ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan=ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HHookMan=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HHookMan"]);
                omodel.HHookDate=ClsPub.isDate(ds.Tables[0].Rows[0]["HHookDate"]);
                omodel.HPSStyleID=ClsPub.isLong(ds.Tables[0].Rows[0]["HPSStyleID"]);
                omodel.HSSID=ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HReceiveDate=ClsPub.isDate(ds.Tables[0].Rows[0]["HReceiveDate"]);
                omodel.HSupID=ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID=ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate=ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID=ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID=ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID=ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag=ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HSumMoney=ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HCheckMoney=ClsPub.isDoule(ds.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor=ClsPub.isDoule(ds.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney=ClsPub.isDoule(ds.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus=ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckStatus"]);
                // Details are fetched with the same key after the header. A header with no detail
                // rows therefore still returns true, with an empty DetailColl.
                DataSet detailDS=oCn.RunProcReturn("Select * from Cg_InvoiceBillSub Where HInterID="+lngBillKey.ToString(),"Cg_InvoiceBillSub");
                DetailColl.Clear();
                // Lines are added in the order the query returns them. The query has no ORDER BY,
                // so nothing here keeps them in HEntryID order.
                for(int a=0;a<detailDS.Tables[0].Rows.Count;a++)
                {
                    ClsCg_InvoiceBillSub rowMod=new ClsCg_InvoiceBillSub();
                    rowMod.HInterID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HInterID"]);
                    rowMod.HEntryID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HEntryID"]);
                    rowMod.HSourceInterID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HSourceInterID"]);
                    rowMod.HSourceEntryID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HSourceEntryID"]);
                    rowMod.HSourceBillType=detailDS.Tables[0].Rows[a]["HSourceBillType"].ToString().Trim();
                    rowMod.HSourceBillNo=detailDS.Tables[0].Rows[a]["HSourceBillNo"].ToString().Trim();
                    rowMod.HRelationQty=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HRelationQty"]);
                    rowMod.HRelationMoney=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HRelationMoney"]);
                    rowMod.HCloseMan=ClsPub.isStrNull(detailDS.Tables[0].Rows[a]["HCloseMan"]);
                    rowMod.HCloseType=ClsPub.isBool(detailDS.Tables[0].Rows[a]["HCloseType"]);
                    rowMod.HEntryCloseDate=ClsPub.isDate(detailDS.Tables[0].Rows[a]["HEntryCloseDate"]);
                    rowMod.HRemark=detailDS.Tables[0].Rows[a]["HRemark"].ToString().Trim();
                    rowMod.HMaterID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HMaterID"]);
                    rowMod.HUnitID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HUnitID"]);
                    rowMod.HQty=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HQty"]);
                    rowMod.HPrice=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HPrice"]);
                    rowMod.HMoney=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HMoney"]);
                    rowMod.HTaxRate=ClsPub.isSingle(detailDS.Tables[0].Rows[a]["HTaxRate"]);
                    rowMod.HTaxMoney=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HTaxMoney"]);
                    rowMod.HlineTotal=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HlineTotal"]);
                    rowMod.HTaxPrice=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HTaxPrice"]);
                    rowMod.HDiscountRate=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HDiscountRate"]);
                    rowMod.HRelTaxPrice=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HRelTaxPrice"]);
                    rowMod.HlineTotalBB=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HlineTotalBB"]);
                    rowMod.HMoneyBB=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HMoneyBB"]);
                    rowMod.HPOOrderTaxPrice=ClsPub.isDoule(detailDS.Tables[0].Rows[a]["HPOOrderTaxPrice"]);
                    rowMod.HPOOrderInterID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HPOOrderInterID"]);
                    rowMod.HPOOrderEntryID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HPOOrderEntryID"]);
                    rowMod.HPOOrderBillNo=ClsPub.isStrNull(detailDS.Tables[0].Rows[a]["HPOOrderBillNo"]);
                    rowMod.HSeOrderInterID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HSeOrderInterID"]);
                    rowMod.HSeOrderEntryID=ClsPub.isLong(detailDS.Tables[0].Rows[a]["HSeOrderEntryID"]);
                    rowMod.HSeOrderBillNo=ClsPub.isStrNull(detailDS.Tables[0].Rows[a]["HSeOrderBillNo"]);
                    DetailColl.Add(rowMod);
                }
                sReturn="显示单据成功！";
                return true;
            }
            catch(Exception ex)
            {
                // The message is stored before the rethrow, so a caller that catches the exception
                // can still read sReturn.
                sReturn=ex.Message;
                throw ex;
            }
        }
    }
}
