/*
 * Loads one ask-price bill and its two detail lists from the database into public fields that
 * callers read after ShowBill returns. The constructor gives the base class the table and view
 * keys, the report title and the bill type codes for this kind of bill. ShowBill then queries the
 * main table by HInterID and copies its first row into omodel. It rebuilds DetailColl from the
 * item table and DetailEmpColl from the supplier table, both ordered by HEntryID. The inherited
 * oCn must be a ClsSqlHelper, since every query casts it and the cast throws otherwise.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsSup_AskPriceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill. The same instance is reused, and ShowBill overwrites its
        /// fields in place instead of creating a new one, so any property that ShowBill does not
        /// assign keeps whatever value it had before.
        /// </summary>
        public Model.ClsSup_AskPriceBillMain omodel = new Model.ClsSup_AskPriceBillMain();
        /// <summary>
        /// Item lines of the loaded bill, one per Sup_AskPriceBillSub row, in HEntryID order.
        /// ShowBill clears and refills the list on each successful load.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSup_AskPriceBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSup_AskPriceBillSub>();
        /// <summary>
        /// Supplier lines of the loaded bill, one per Sup_AskPriceBillSub_Sup row, each carrying
        /// HSupID, HMaterID and HFlag. ShowBill clears and refills the list like DetailColl.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSup_AskPriceBillSub_Sup> DetailEmpColl = new System.Collections.Generic.List<Model.ClsSup_AskPriceBillSub_Sup>();
         
                   #region 构造函数
                //在构造函数初始化一些参数
            public ClsSup_AskPriceBill()
            {
                // The keys name the views and tables for this bill kind. ShowBill writes its own
                // table names straight into its SQL, so renaming a table means changing both the
                // key here and the query text.
                base.MvarItemKeyForWeb="h_v_Sup_AskPriceBillMain_ForWeb";                    
                base.MvarItemKeySubForWeb="h_v_Sup_AskPriceBillSub_ForWeb";                
                base.MvarItemKeySub="Sup_AskPriceBillSub";                
                // The second detail key points at the supplier table. The third and fourth keys
                // stay empty because ShowBill reads only two detail tables.
                base.MvarItemKeySub2="Sup_AskPriceBillSub_Sup";                
                base.MvarItemKeySub3="";                
                base.MvarItemKeySub4="";
                base.MvarItemKey="Sup_AskPriceBillMain";                
                base.MvarReportTitle="询价单";
                // BillType and HBillSubType get the same code string.
                base.BillType="1506";
                base.HBillSubType="1506";  
            }
            /// <summary>
            /// The finalizer releases only DetailColl; omodel and DetailEmpColl keep their
            /// references.
            /// </summary>
            ~ClsSup_AskPriceBill() 
            {
                this.DetailColl=null;
            }
             #endregion 
   
  
                   #region 显示单据
                /// <summary>
                /// 显示单据
                /// </summary>

                public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
                {
                    // On any exception the message goes into sReturn and the exception is
                    // rethrown, so the caller gets both the text and the exception.
                    try
                    {

  	                        // Only the first returned row is used. For example, lngBillKey 42
  	                        // produces the filter "Where HInterID=42".
  	                        DataSet DsBill = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sup_AskPriceBillMain Where HInterID="+lngBillKey.ToString(), "Sup_AskPriceBillMain");
	                    // When no header row exists, the method returns false with a message and
	                    // leaves omodel and both lists as they were after any earlier load.
	                    if (DsBill.Tables[0].Rows.Count==0) { sReturn ="单据未找到！"; return false; }
	                    
	                    // Numeric, date and boolean columns go through the ClsPub converters,
	                    // while many text columns use ToString().Trim(), which strips surrounding
	                    // spaces from those values.
	                    this.omodel.HYear = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HYear"]);
                        this.omodel.HPeriod = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HPeriod"]);
                        this.omodel.HBillType = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HBillType"]);
                        this.omodel.HBillSubType = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HBillSubType"]);
                        this.omodel.HInterID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HInterID"]);
                        this.omodel.HDate = ClsPub.isDate(DsBill.Tables[0].Rows[0]["HDate"]);
                        this.omodel.HBillNo =DsBill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                        this.omodel.HBillStatus = ClsPub.isInt(DsBill.Tables[0].Rows[0]["HBillStatus"]);
                        this.omodel.HCheckItemNowID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCheckItemNowID"]);
                        this.omodel.HCheckItemNextID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCheckItemNextID"]);
                        this.omodel.HCheckFlowID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCheckFlowID"]);
                        this.omodel.HRemark =DsBill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                        this.omodel.HBackDate =DsBill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                        this.omodel.HBacker =DsBill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                        this.omodel.HCheckDate =DsBill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                        this.omodel.HChecker =DsBill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                        this.omodel.HMaker =DsBill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                        this.omodel.HMakeDate =DsBill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                        this.omodel.HUpDateDate =DsBill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                        this.omodel.HUpDater =DsBill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                        this.omodel.HCloseDate =DsBill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                        this.omodel.HCloseMan =DsBill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                        this.omodel.HCloseType = ClsPub.isBool(DsBill.Tables[0].Rows[0]["HCloseType"]);
                        this.omodel.HDeleteDate =DsBill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                        this.omodel.HDeleteMan =DsBill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                        // These header columns belong to the ask-price bill alone and are read
                        // after the shared bill columns.
                        omodel.HProcType = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HProcType"]);
                        omodel.HEmpID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HEmpID"]);
                        omodel.HDeptID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HDeptID"]);
                        omodel.HBeginDate = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HBeginDate"]);
                        omodel.HEndDate = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HEndDate"]);
                        omodel.HPayConditionID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HPayConditionID"]);
                        omodel.HCurID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCurID"]);
                        omodel.HExplanation = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HExplanation"]);
                        omodel.HInnerBillNo = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HInnerBillNo"]);
  
	                    // The detail lines are read only after the header loads. Ordering by
	                    // HEntryID makes the list index follow the entry order, so entries 1, 2
	                    // and 5 end up at indexes 0, 1 and 2.
	                    DataSet DsBillSub =((ClsSqlHelper)oCn).RunProcReturn("Select * from Sup_AskPriceBillSub Where HInterID="+lngBillKey.ToString() + " order by HEntryID ", "Sup_AskPriceBillSub");
	                    // The list is cleared before filling so that showing another bill does not
	                    // append to the old lines. If no rows come back, the list ends up empty.
	                    DetailColl.Clear();
	                    for (int i = 0; i < DsBillSub.Tables[0].Rows.Count; i++)
	                    {
	                        Model.ClsSup_AskPriceBillSub omodel2 = new Model.ClsSup_AskPriceBillSub();
	                        omodel2.HInterID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HInterID"]);
                            omodel2.HEntryID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HEntryID"]);
                            omodel2.HSourceInterID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HSourceInterID"]);
                            omodel2.HSourceEntryID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HSourceEntryID"]);
                            omodel2.HSourceBillType =DsBillSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                            omodel2.HSourceBillNo =DsBillSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                            // The quantity and money columns are read as doubles through isDoule.
                            omodel2.HRelationQty = ClsPub.isDoule(DsBillSub.Tables[0].Rows[i]["HRelationQty"]);
                            omodel2.HRelationMoney = ClsPub.isDoule(DsBillSub.Tables[0].Rows[i]["HRelationMoney"]);
                            omodel2.HCloseMan = ClsPub.isStrNull(DsBillSub.Tables[0].Rows[i]["HCloseMan"]);
                            omodel2.HCloseType = ClsPub.isBool(DsBillSub.Tables[0].Rows[i]["HCloseType"]);
                            omodel2.HEntryCloseDate = ClsPub.isDate(DsBillSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                            omodel2.HRemark =DsBillSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                            omodel2.HMaterID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HMaterID"]);
                            omodel2.HUnitID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HUnitID"]);
                            omodel2.HQty = ClsPub.isDoule(DsBillSub.Tables[0].Rows[i]["HQty"]);
                            omodel2.HDate = ClsPub.isStrNull(DsBillSub.Tables[0].Rows[i]["HDate"]);

                            // These three columns are read as strings through isStrNull, like
                            // HDate just above.
                            omodel2.HBagType = ClsPub.isStrNull(DsBillSub.Tables[0].Rows[i]["HBagType"]);
                            omodel2.HCarryType = ClsPub.isStrNull(DsBillSub.Tables[0].Rows[i]["HCarryType"]);
                            omodel2.HAddress = ClsPub.isStrNull(DsBillSub.Tables[0].Rows[i]["HAddress"]);

                           
                             DetailColl.Add(omodel2);
	                    }

                        // The empty DataSet is replaced at once by the query result on the next
                        // line.
                        DataSet DsBillSubEmp = new DataSet();
                        DsBillSubEmp = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sup_AskPriceBillSub_Sup Where HInterID="+lngBillKey.ToString() + " order by HEntryID ", "Sup_AskPriceBillMain");
	                    // This list is cleared for the same reason as DetailColl. It refills in
	                    // HEntryID order of the supplier table.
	                    DetailEmpColl.Clear();
	                    for (int i = 0; i < DsBillSubEmp.Tables[0].Rows.Count; i++)
	                    {
	                        Model.ClsSup_AskPriceBillSub_Sup omodel2 = new Model.ClsSup_AskPriceBillSub_Sup();
                            omodel2.HInterID = ClsPub.isLong(DsBillSubEmp.Tables[0].Rows[i]["HInterID"]);
                            omodel2.HEntryID = ClsPub.isLong(DsBillSubEmp.Tables[0].Rows[i]["HEntryID"]);
                            omodel2.HSourceInterID = ClsPub.isLong(DsBillSubEmp.Tables[0].Rows[i]["HSourceInterID"]);
                            omodel2.HSourceEntryID = ClsPub.isLong(DsBillSubEmp.Tables[0].Rows[i]["HSourceEntryID"]);
                            omodel2.HSourceBillType = DsBillSubEmp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                            omodel2.HSourceBillNo = DsBillSubEmp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                            omodel2.HRelationQty = ClsPub.isDoule(DsBillSubEmp.Tables[0].Rows[i]["HRelationQty"]);
                            omodel2.HRelationMoney = ClsPub.isDoule(DsBillSubEmp.Tables[0].Rows[i]["HRelationMoney"]);
                            omodel2.HCloseMan = ClsPub.isStrNull(DsBillSubEmp.Tables[0].Rows[i]["HCloseMan"]);
                            omodel2.HCloseType = ClsPub.isBool(DsBillSubEmp.Tables[0].Rows[i]["HCloseType"]);
                            omodel2.HEntryCloseDate = ClsPub.isDate(DsBillSubEmp.Tables[0].Rows[i]["HEntryCloseDate"]);
                            omodel2.HRemark = DsBillSubEmp.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                            omodel2.HSupID = ClsPub.isLong(DsBillSubEmp.Tables[0].Rows[i]["HSupID"]);
                            omodel2.HMaterID = ClsPub.isLong(DsBillSubEmp.Tables[0].Rows[i]["HMaterID"]);
                            omodel2.HFlag = ClsPub.isBool(DsBillSubEmp.Tables[0].Rows[i]["HFlag"]);

                            
                            DetailEmpColl.Add(omodel2);
	                    }

	                    
	                    
                        // The success message is set only after all three queries finish. An
                        // exception part-way can leave omodel already updated while a detail list
                        // is cleared or only partly filled.
                        sReturn = "显示单据成功！";
                        return true;
                    }
                    catch (Exception ex) 
                    {
                        sReturn = ex.Message;
                        // The exception is rethrown after sReturn has been set, so callers that
                        // catch it can still read the message.
                        throw ex;
                    }
                }
                  #endregion
                
               
            
    }


}
