/*
 * Reads sales invoice bills, a header in Xs_InvoiceBillMain plus detail rows in Xs_InvoiceBillSub,
 * into the shared omodel and DetailColl members, and hooks relation maintenance to two stored
 * procedures. The constructor records the table names, title and bill type and sub-type on the
 * base class. DeleteRelation and AddNewRelation each pass only the bill key to their procedure.
 * ShowBill fills the header first and returns early when it is missing. Otherwise it clears
 * DetailColl and rebuilds it with one model per detail row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;
using Pub_Control;
using Model;



namespace DAL
{
	/// <summary>
	/// Invoice bill data access built on the shared base bill; it overrides relation handling and
	/// ShowBill.
	/// </summary>
	public class ClsXs_InvoiceBill:ClsXt_BaseBill
	{
		#region 基本操作

		//单据模型
		public Model.ClsXs_InvoiceBillMain omodel=new Model.ClsXs_InvoiceBillMain(); 
		//单据明细集合
		public System.Collections.Generic.List<Model.ClsXs_InvoiceBillSub> DetailColl=new System.Collections.Generic.List<Model.ClsXs_InvoiceBillSub>(); 
		
		public ClsXs_InvoiceBill()
		{
			base.MvarItemKeySub="Xs_InvoiceBillSub";   //明细子表1
            base.MvarItemKeySub2 = "";   //明细子表2
            base.MvarItemKeySub3 = "";   //明细子表3
            base.MvarItemKeySub4 = "";   //明细子表4
			base.MvarItemKey="Xs_InvoiceBillMain";    //单据表头
			// The title reads "sales invoice".
			base.MvarReportTitle="销售发票";    //单据标题
			base.BillType="1404";   //单据标识
            // The sub-type is set to the same value as BillType.
            base.HBillSubType = "1404";
		}

        /// <summary>
        /// At finalization this only drops the reference to the detail list.
        /// </summary>
        ~ClsXs_InvoiceBill()
        {
            DetailColl = null;
        }

		#endregion 

		#region 业务逻辑
        
        /// <summary>
        /// 删除相关关系
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // Runs the delete-relation procedure with the bill key as its only argument. sReturn
            // is never set, and any error propagates to the caller.
            try
            {
                //核销
                oCn.RunProc("exec h_p_Kf_UpDateSellOutRelation_Del " + lngBillKey.ToString());
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


        /// <summary>
        /// 新增相关关系
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {

            // Mirrors DeleteRelation with the add procedure, again passing only the bill key and
            // leaving sReturn untouched.
            try
            {
                //核销
                oCn.RunProc("exec h_p_Kf_UpDateSellOutRelation_Add " + lngBillKey.ToString());
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        
		/// <summary>
		/// Loads the header into omodel, then the detail rows into DetailColl. Returns false when
		/// the header is absent, and rethrows database or conversion errors after copying the
		/// message into sReturn.
		/// </summary>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
            try
            {
			// The key is concatenated as a number, so the query matches at most the rows whose
			// HInterID equals lngBillKey.
			DataSet objDataSet=oCn.RunProcReturn("Select * from Xs_InvoiceBillMain Where HInterID="+lngBillKey.ToString() , "Xs_InvoiceBillMain");
			//显示主表
			if(objDataSet.Tables[0].Rows.Count==0)
			{
				// This return happens before the details are read, so DetailColl keeps whatever an
				// earlier call loaded.
				sReturn="单据未找到！";
				return false;
			}
        		 // Fields are mapped column by column, and each column name must exist in the
        		 // result set or the indexer throws and the catch block rethrows.
        		 omodel.HYear=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HYear"]);
				 omodel.HPeriod=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HPeriod"]);
				 // String columns are read in two ways here: through ClsPub.isStrNull or through
				 // ToString().Trim(). Only the second is known to trim and to turn DBNull into an
				 // empty string.
				 omodel. HBillType=ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBillType"]);
				 omodel. HBillSubType=ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBillSubType"]);
				 omodel.HInterID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HInterID"]);
				 omodel.HDate=ClsPub.isDate(objDataSet.Tables[0].Rows[0]["HDate"]);
				 omodel. HBillNo=objDataSet. Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				 omodel.HBillStatus=ClsPub.isInt(objDataSet.Tables[0].Rows[0]["HBillStatus"]);
				 omodel.HCheckItemNowID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
				 omodel.HCheckItemNextID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
				 omodel.HCheckFlowID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
				
			    omodel. HRemark=objDataSet. Tables[0].Rows[0]["HRemark"].ToString().Trim();
			    omodel. HBackDate=objDataSet. Tables[0].Rows[0]["HBackDate"].ToString().Trim();
			    omodel. HBacker=objDataSet. Tables[0].Rows[0]["HBacker"].ToString().Trim();
			    omodel. HCheckDate=objDataSet. Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
			    omodel. HChecker=objDataSet. Tables[0].Rows[0]["HChecker"].ToString().Trim();
			    omodel. HMaker=objDataSet. Tables[0].Rows[0]["HMaker"].ToString().Trim();
			    omodel. HMakeDate=objDataSet. Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
			    omodel. HUpDateDate=objDataSet. Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
			    omodel. HUpDater=objDataSet. Tables[0].Rows[0]["HUpDater"].ToString().Trim();
			    omodel. HCloseDate=objDataSet. Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
			    omodel. HCloseMan=objDataSet. Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				 // HCloseType and HRedBlueFlag are flags read through ClsPub.isBool.
				 omodel. HCloseType=ClsPub.isBool(objDataSet.Tables[0].Rows[0]["HCloseType"]);
			    omodel. HDeleteDate=objDataSet. Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
			    omodel. HDeleteMan=objDataSet. Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

				 omodel.HHookMan=ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HHookMan"]);
				 omodel.HHookDate=ClsPub.isDate(objDataSet.Tables[0].Rows[0]["HHookDate"]);
				 omodel.HSellSID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HSellSID"]);
				 omodel.HSSID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HSSID"]);
				 omodel.HReceiveDate=ClsPub.isDate(objDataSet.Tables[0].Rows[0]["HReceiveDate"]);
				 omodel.HCusID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCusID"]);
				 omodel.HCurID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCurID"]);
				 // The exchange rate goes through isSingle, so it is held at single precision,
				 // while money amounts use isDoule.
				 omodel.HExRate=ClsPub.isSingle(objDataSet.Tables[0].Rows[0]["HExRate"]);
				 omodel.HEmpID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HEmpID"]);
				 omodel.HManagerID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HManagerID"]);
				 omodel.HDeptID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HDeptID"]);
				 omodel.HExplanation=ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HExplanation"]);
				 omodel.HInnerBillNo=ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
				 omodel.HRedBlueFlag=ClsPub.isBool(objDataSet.Tables[0].Rows[0]["HRedBlueFlag"]);
				 // The invoice total, checked amounts and remaining money are copied as stored;
				 // none of them is recalculated from the detail rows.
				 omodel.HSumMoney=ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HSumMoney"]);
				 omodel.HCheckMoney=ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HCheckMoney"]);
				 omodel.HCheckMoneyFor=ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HCheckMoneyFor"]);
				 omodel.HRemainMoney=ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HRemainMoney"]);
				 omodel.HCheckStatus=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckStatus"]);
				
			//显示明细1

			DataSet objDataSetSub=oCn.RunProcReturn("Select * from Xs_InvoiceBillSub Where HInterID="+lngBillKey.ToString() , "Xs_InvoiceBillSub");
			// Clearing first means repeated ShowBill calls replace the details rather than adding
			// to them.
			DetailColl.Clear();
			// Rows are taken in the order the query returns them; the SELECT has no ORDER BY, so
			// HEntryID and not list position identifies a line.
			for(int i=0;i < objDataSetSub.Tables[0].Rows.Count;i++)
			{                  
				Model.ClsXs_InvoiceBillSub DetailNew=new Model.ClsXs_InvoiceBillSub ();
                // Each detail keeps its source bill link and its purchase and sales order links
                // (IDs plus bill number), so callers can trace the invoice line back to its
                // origin.
                DetailNew.HInterID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HInterID"]);
                DetailNew.HEntryID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HEntryID"]);
                DetailNew.HSourceInterID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HSourceInterID"]);
                DetailNew.HSourceEntryID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HSourceEntryID"]);
                DetailNew.HSourceBillType = objDataSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                DetailNew.HSourceBillNo = objDataSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                DetailNew.HRelationQty = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HRelationQty"]);
                DetailNew.HRelationMoney = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HRelationMoney"]);
                DetailNew.HCloseMan = ClsPub.isStrNull(objDataSetSub.Tables[0].Rows[i]["HCloseMan"]);
                DetailNew.HCloseType =ClsPub.isBool(objDataSetSub.Tables[0].Rows[i]["HCloseType"]);
                DetailNew.HEntryCloseDate = ClsPub.isDate(objDataSetSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                DetailNew.HRemark = objDataSetSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                DetailNew.HMaterID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HMaterID"]);
                DetailNew.HUnitID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HUnitID"]);
                DetailNew.HQty = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HQty"]);
                DetailNew.HPrice = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HPrice"]);
                DetailNew.HMoney = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HMoney"]);
                // The tax rate, like the exchange rate, is read at single precision; all prices
                // and amounts, including the BB variants, are doubles.
                DetailNew.HTaxRate = ClsPub.isSingle(objDataSetSub.Tables[0].Rows[i]["HTaxRate"]);
                DetailNew.HTaxMoney = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HTaxMoney"]);
                DetailNew.HlineTotal = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HlineTotal"]);
                DetailNew.HTaxPrice = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HTaxPrice"]);
                DetailNew.HDiscountRate = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HDiscountRate"]);
                DetailNew.HRelTaxPrice = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HRelTaxPrice"]);
                DetailNew.HlineTotalBB = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HlineTotalBB"]);
                DetailNew.HMoneyBB = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HMoneyBB"]);
                DetailNew.HSeOrderTaxPrice = ClsPub.isDoule(objDataSetSub.Tables[0].Rows[i]["HSeOrderTaxPrice"]);
                DetailNew.HPOOrderInterID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                DetailNew.HPOOrderEntryID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                DetailNew.HPOOrderBillNo = ClsPub.isStrNull(objDataSetSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                DetailNew.HSeOrderInterID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                DetailNew.HSeOrderEntryID = ClsPub.isLong(objDataSetSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                DetailNew.HSeOrderBillNo = ClsPub.isStrNull(objDataSetSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                

			    // Each detail is added only after every column has been read, so a failing
			    // conversion leaves the list holding only the rows already completed.
			    DetailColl.Add(DetailNew);
			}		
			
			//显示明细1结束


			sReturn="显示单据成功！";
			return true;
			}
			catch(Exception Ex)
			{
			// No transaction is involved, so there is nothing to roll back; the message is kept
			// and the exception is rethrown.
			sReturn=Ex.Message;
			throw Ex;
		    }
		}
		


		#endregion 
	}
}
