/*
 * Loads one bill from the Sup_SampleTestBillMain and Sup_SampleTestBillSub tables into in-memory
 * models by its internal ID. The constructor sets the inherited view names, table names, report
 * title and bill type. ShowBill then uses the inherited connection oCn to read the single main row
 * into omodel, and every detail row, in HEntryID order, into DetailColl. Results come back as a
 * bool plus the sReturn text; on an exception sReturn gets the message and the exception is
 * rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;//CLASS INCLUDE
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
	/// <summary>
	/// ClsSup_SampleTestBill
	/// </summary>	
	public class ClsSup_SampleTestBill:ClsXt_BaseBill
	{		
        /// <summary>
        /// Header of the bill last found by ShowBill. Its fields are overwritten one by one rather
        /// than the object being replaced, so a lookup that finds no row leaves the previous bill's
        /// values in place.
        /// </summary>
        public ClsSup_SampleTestBillMain omodel = new ClsSup_SampleTestBillMain();//主表模型

        /// <summary>
        /// Detail rows of the loaded bill in HEntryID order. ShowBill clears the list before
        /// refilling it, so repeated calls never mix rows from two bills.
        /// </summary>
        public List<ClsSup_SampleTestBillSub> DetailColl = new List<ClsSup_SampleTestBillSub>();//从表模模型.
        public List<ClsSup_SampleTestBillSub> DetailColl_Source = new List<ClsSup_SampleTestBillSub>();//上查模模型.

        
		/// <summary>
		/// Fills the inherited settings: the two web view names, the main and detail table names,
		/// the report title, and the code 1511, which is used for both BillType and HBillSubType.
		/// </summary>
		public ClsSup_SampleTestBill()
		{
            //给视图名称赋值	20120807
            this.MvarItemKeyForWeb = "h_v_Sup_SampleTestBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Sup_SampleTestBillSub_ForWeb";

            //给表名称赋值
            this.MvarItemKeySub = "Sup_SampleTestBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";

            this.MvarItemKey = "Sup_SampleTestBillMain";
            this.MvarReportTitle = "样品试制单";
            this.BillType = "1511";
            this.HBillSubType = "1511";
		}
        /// <summary>
        /// Drops the detail list reference when the object is finalized.
        /// </summary>
        ~ClsSup_SampleTestBill()
        {
            DetailColl = null;
        }

        //显示该单据

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // For lngBillKey 42, the header query becomes Select * from Sup_SampleTestBillMain
            // Where HInterID=42, and the detail query uses the same key with order by HEntryID.
            try
            {
                DataSet ods;
                //读取单据主表
                ods = oCn.RunProcReturn("Select * from Sup_SampleTestBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_SampleTestBillMain");
                // Returning here before any assignment leaves omodel and DetailColl exactly as a
                // previous call left them, with sReturn set to the not-found message.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //给主表模型赋值
                this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                // Numeric, date and flag columns pass through the ClsPub converters, while most
                // text and audit columns below are read with ToString and trimmed.
                this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
               
                this.omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
               
                this.omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                //审批信息
                this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                // The back, check, make, update, close and delete dates are stored as trimmed text
                // of the column value, unlike HDate, which is converted with isDate.
                this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
         
                this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

				this.omodel.HSupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
				this.omodel.HEmpID =  ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
				this.omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]) ;
				this.omodel.HManagerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]) ;                
				
				//读取单据子表
                ods = oCn.RunProcReturn("Select * from Sup_SampleTestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sup_SampleTestBillSub");

                //给从表模型赋值
                this.DetailColl.Clear();//对象清零
                // Each detail row becomes a new model appended in query order. With no detail rows
                // the list stays empty and the method still returns true.
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    // This local omodel hides the field of the same name, so inside the loop
                    // omodel is the detail row and the header is reachable only as this.omodel.
                    ClsSup_SampleTestBillSub omodel= new ClsSup_SampleTestBillSub();

                    omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    omodel.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    omodel.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);
                    omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    omodel.HEntryCloseDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                                       
                    omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty"]);
                    // The detail HDate is kept as a string through isStrNull, unlike the header
                    // HDate, which is converted to a date.
                    omodel.HDate = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HDate"]);
                    omodel.HPoQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HPoQty"]);
                    // HTestQty and HResult are read only by this bill; the request bill's detail
                    // loop stops at HPoQty.
                    omodel.HTestQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HTestQty"]);
                    omodel.HResult = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HResult"]);

                    DetailColl.Add(omodel);
                }



                // The success text is set only after both tables have been read without error.
                sReturn = "显示单据成功！";
                return true;
                
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller still sees the exception message even
                // though the exception propagates.
                sReturn = ex.Message;
                throw (ex);
            }

        }


		
	}
}
