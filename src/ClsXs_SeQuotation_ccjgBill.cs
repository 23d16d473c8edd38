/*
 * Loads one quotation bill from the database into memory for display. ShowBill reads the header
 * row of Xs_SeQuotation_ccjgBillMain by internal ID into omodel, then reads every matching
 * Xs_SeQuotation_ccjgBillSub row into DetailColl. Both fields are reused across calls and reflect
 * the last bill shown successfully. The keys set in the constructor go to RunProcReturn as its
 * second argument alongside the header and line queries. Errors put their message in sReturn and
 * are rethrown rather than reported through the return value.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using DBUtility;

namespace DAL
{
    //产成品报价单 
    public class ClsXs_SeQuotation_ccjgBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently loaded bill. The same instance is refilled field by field,
        /// so any property ShowBill does not assign keeps whatever it held before.
        /// </summary>
        public Model.ClsXs_SeQuotation_ccjgBillMain omodel = new Model.ClsXs_SeQuotation_ccjgBillMain();
        /// <summary>
        /// Entry lines of the most recently loaded bill, rebuilt from scratch by ShowBill only
        /// after the header row is found.
        /// </summary>
        public List<Model.ClsXs_SeQuotation_ccjgBillSub> DetailColl = new List<Model.ClsXs_SeQuotation_ccjgBillSub>();
        public ClsXs_SeQuotation_ccjgBill()
            : base()
        {
            // Only the first sub key gets a table name and the second to fourth stay empty.
            // ShowBill reads a single line table, passing MvarItemKeySub with that query.
            MvarItemKeySub = "Xs_SeQuotation_ccjgBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SeQuotation_ccjgBillMain";
            MvarReportTitle = "报价单";
            BillType = "1990";
        }
        ~ClsXs_SeQuotation_ccjgBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when the header query yields no rows, and then
        /// omodel and DetailColl are left untouched from the previous call. For example, lngBillKey
        /// 1001 produces a header query ending in Where HInterID=1001, and the same filter selects
        /// the detail rows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsMain = oCn.RunProcReturn("Select * from Xs_SeQuotation_ccjgBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);

                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is read, so one HInterID is expected to match a single
                // header.
                omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HRemark"]);
                omodel.HCusID = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HCusID"]);
                omodel.HEmpID = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HDeptID"]);
				
                // The quotation date is read as a string through isStrNull, not through isDate
                // like HDate above.
                omodel.HQuotationDate = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HQuotationDate"]);
                omodel.HQuotationStatus = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HQuotationStatus"]);
				
                // Audit columns are converted with ToString and Trim. A DBNull value becomes an
                // empty string, so an unset maker, checker or closer shows as blank.
                omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                DataSet dsSub = oCn.RunProcReturn("Select * from Xs_SeQuotation_ccjgBillSub Where HInterID=" + lngBillKey.ToString(), MvarItemKeySub);

                // Clearing before the loop keeps lines of an earlier bill out of this one. A bill
                // with no detail rows ends with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_SeQuotation_ccjgBillSub oNewModelEntry = new Model.ClsXs_SeQuotation_ccjgBillSub();

                    // Key columns are turned into strings before isLong, while most value columns
                    // are passed to the converters as raw objects.
                    oNewModelEntry.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"].ToString());
                    oNewModelEntry.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"].ToString());
                    oNewModelEntry.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);	
                    oNewModelEntry.HProdQty = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HProdQty"]);	
                    oNewModelEntry.HRelMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HRelMaterID"]);	
                    // The net price and pack columns go through isLong like the quantities,
                    // so the model holds whole numbers for them.
                    oNewModelEntry.HNetProdPrice = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HNetProdPrice"]);	
                    oNewModelEntry.HBigPack = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HBigPack"]);	
                    oNewModelEntry.HColorMidPack = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HColorMidPack"]);	
                    oNewModelEntry.HWhiteMidPack = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWhiteMidPack"]);	
                    oNewModelEntry.HColorSmlPack = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HColorSmlPack"]);	
                    oNewModelEntry.HWhiteSmlPack = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWhiteSmlPack"]);	
                    oNewModelEntry.HPaperCard = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPaperCard"]);	
                    oNewModelEntry.HPlasticBag = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPlasticBag"]);	
                    oNewModelEntry.HPlasticCard = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPlasticCard"]);	
                    oNewModelEntry.HMantle = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMantle"]);	
                    oNewModelEntry.HPlasticShelves = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPlasticShelves"]);	
                    // Product price, money, sell rate and sell price go through isDoule and keep
                    // fractional values.
                    oNewModelEntry.HProdPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HProdPrice"]);	
                    oNewModelEntry.HProdMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HProdMoney"]);	
                    oNewModelEntry.HSellRate = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HSellRate"]);	
                    oNewModelEntry.HSellPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HSellPrice"]);	
                    oNewModelEntry.HRemark = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HRemark"]);
				

                    // Source IDs are converted with isLong, while the source bill type and number
                    // are taken as trimmed text.
                    oNewModelEntry.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oNewModelEntry.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oNewModelEntry.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oNewModelEntry.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // The relation quantity and money use isDoule and keep their fractions, unlike
                    // the net price and pack columns above.
                    oNewModelEntry.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"].ToString());
                    oNewModelEntry.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"].ToString());
                    DetailColl.Add(oNewModelEntry);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored in sReturn before rethrowing, so a caller that catches the
                // exception can still read it. The method never returns false for a database
                // error.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
