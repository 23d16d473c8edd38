/*
 * Reads a bill of type 1108 from the same Cg_InvoiceBillMain and Cg_InvoiceBillSub tables that
 * ClsCg_InvoiceBill uses, but fills the ClsCg_InvoiceSpecBillMain and ClsCg_InvoiceSpecBillSub
 * model types. ShowBill copies the header row matching the key into omodel and the matching detail
 * rows into DetailColl, both keyed by HInterID. DeleteRelation and AddNewRelation pass the same
 * key to the same two stored procedures as the 1106 bill. Nothing in the queries filters on bill
 * type, so any key found in those tables loads here.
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
    /// ClsXt_BaseBill subclass for bill type 1108. It holds the last shown bill in its public
    /// omodel and DetailColl fields.
    /// </summary>
    public class ClsCg_InvoiceSpecBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill shown. ShowBill refills the existing instance rather than
        /// replacing it.
        /// </summary>
        public ClsCg_InvoiceSpecBillMain omodel = new ClsCg_InvoiceSpecBillMain();
        /// <summary>
        /// Detail lines of the last bill shown. ShowBill clears the list and then adds one entry
        /// per matching Cg_InvoiceBillSub row.
        /// </summary>
        public List<ClsCg_InvoiceSpecBillSub> DetailColl=new List<ClsCg_InvoiceSpecBillSub>();
        /// <summary>
        /// Sets the inherited keys and codes when the object is built. The table keys match
        /// ClsCg_InvoiceBill, while the title and the type codes differ.
        /// </summary>
        public ClsCg_InvoiceSpecBill()
        {
            // Only the first sub key is used; the remaining three stay empty.
            MvarItemKeySub="Cg_InvoiceBillSub";
            MvarItemKeySub2="";
            MvarItemKeySub3="";
            MvarItemKeySub4="";
            // This key is passed again as the second argument of the header query in ShowBill.
            MvarItemKey="Cg_InvoiceBillMain";
            MvarReportTitle="采购专用发票";
            // BillType and HBillSubType both carry the value 1108.
            BillType="1108";
            HBillSubType="1108";


        }
        ~ClsCg_InvoiceSpecBill()
        {

            DetailColl=null;
        }
        /// <summary>
        /// Runs the _Del stored procedure with the bill key as its only argument. sReturn is not
        /// written, so errors surface only as exceptions.
        /// </summary>
        public override void DeleteRelation(ref string sReturn,long lngBillKey)
        {
            try
            {
                // Example: lngBillKey 2002 becomes exec h_p_Kf_UpDatePOStockInRelation_Del 2002.
                // Since the key is a long, the command text gets only digits and possibly a minus
                // sign.
                oCn.RunProc("exec h_p_Kf_UpDatePOStockInRelation_Del "+lngBillKey.ToString());
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same shape as DeleteRelation, but runs the _Add procedure; sReturn is again left
        /// unchanged.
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
        /// Fills omodel and DetailColl for the bill whose HInterID equals lngBillKey. It returns
        /// false plus a not-found message when the header query gives no rows, and true plus a
        /// success message after the detail rows are loaded. Any exception has its message copied
        /// into sReturn and is then rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                // The key is appended directly to the query text; 2002 gives ...Where
                // HInterID=2002.
                DataSet ds=oCn.RunProcReturn("Select * from Cg_InvoiceBillMain Where HInterID="+lngBillKey.ToString(),MvarItemKey);
                // When this returns false, omodel and DetailColl are not touched and still hold
                // the previously shown bill, if there was one.
                if(ds.Tables[0].Rows.Count==0)
                {
                     sReturn="单据未找到！";
                     return false;
                }
                // Only the first returned row is used. Typed fields go through ClsPub converters,
                // while the plain-text fields below use ToString().Trim().
                omodel.HYear=ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod=ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID=ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate=ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // A NULL in these ToString().Trim() columns becomes an empty string, because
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
                // Detail rows are read with the same key. If none exist, the loop body never runs
                // and DetailColl ends up empty while the method still returns true.
                DataSet detailDS=oCn.RunProcReturn("Select * from Cg_InvoiceBillSub Where HInterID="+lngBillKey.ToString(),"Cg_InvoiceBillSub");
                // Clearing first keeps lines from an earlier call out of the new result.
                DetailColl.Clear();
                // Entries keep the row order of the query result; nothing here sorts them by
                // HEntryID.
                for(int a=0;a<detailDS.Tables[0].Rows.Count;a++)
                {
                    ClsCg_InvoiceSpecBillSub rowMod=new ClsCg_InvoiceSpecBillSub();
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
                // The message is set before the rethrow so a caller that catches the exception can
                // still read sReturn.
                sReturn=ex.Message;
                throw ex;
            }
        }
    }
}
