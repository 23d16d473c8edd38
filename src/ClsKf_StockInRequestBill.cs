/*
 * Loads one stock-in request bill from the database into memory: the constructor sets the bill's
 * default table keys, report title and type codes, and ShowBill fills the header object omodel and
 * the line list DetailColl. ShowBill runs two queries through the inherited connection oCn, cast
 * to ClsSqlHelper: one on Kf_StockInRequestBillMain, then one on Kf_StockInRequestBillSub, both
 * filtered by the same HInterID. Callers should read omodel and DetailColl only after ShowBill has
 * returned true, because both are public fields that keep whatever the last successful call left
 * in them.
 */
using System;
using System.Data ;
using System.Windows.Forms ;
using System.Data.SqlClient ;
using System.Collections.Generic ;

using DBUtility ;
using Pub_Class ;
using Pub_Control ;
using Model ;


namespace DAL
{
	/// <summary>
	/// 入库申请单据类
	/// </summary>
	public class ClsKf_StockInRequestBill : ClsXt_BaseBill
	{
		/// <summary>
		/// 入库申请单据主表类
		/// </summary>
		public ClsKf_StockInRequestBillMain   omodel = new ClsKf_StockInRequestBillMain();
		/// <summary>
		/// 入库申请单据副表类
		/// </summary>
		public List<ClsKf_StockInRequestBillSub> DetailColl = new List<ClsKf_StockInRequestBillSub>();

		#region 生成构架函数
			/// <summary>
			/// 生成构架函数
			/// </summary>
			public ClsKf_StockInRequestBill()
			{
				//--设置单据缺省的参数
				MvarItemKeySub = "Kf_StockInRequestBillSub" ;
				// Only the first sub-table key is given a table name; the second to fourth
				// sub-table keys are set to empty strings.
				MvarItemKeySub2 = "" ;
				MvarItemKeySub3 = "" ;
				MvarItemKeySub4 = "" ;
				MvarItemKey = "Kf_StockInRequestBillMain" ;
				MvarReportTitle = "入库申请单" ;
				// BillType and HBillSubType are given the same code.
				BillType = "1241";
				HBillSubType = "1241";
			}
			
			///<summary>
			///生成析构函数
			///</summary>
			~ClsKf_StockInRequestBill()
			{
				DetailColl=null;
			}
		#endregion
		#region 函数重载
			/// <summary>
			/// 显示单据
			/// </summary>
			/// <param name="lngBillKey">单据内码</param>
			/// <param name="sReturn">执行过程中的说明信息</param>
			/// <returns>TRUE成功,FALSE失败</returns>
			public override bool ShowBill(Int64 lngBillKey , ref string sReturn)
			{
				try 
				{
					DataSet Ds ;
					// Every column of the header row is selected. The Int64 key is formatted into
					// the SQL text, so a key of 1024 gives "...Where HInterID=1024", and the
					// result is read from the first table of the returned DataSet.
					Ds = ((ClsSqlHelper)oCn).RunProcReturn( "Select * from Kf_StockInRequestBillMain Where HInterID=" + lngBillKey.ToString() , "Kf_StockInRequestBillMain" ) ;
					// When no header row exists, the method returns false before touching omodel
					// or DetailColl, so both still hold the previously shown bill.
					if (Ds.Tables[0].Rows.Count==0) 
					{		
						sReturn = "单据未找到！" ;
						return false;
					}
					// Only the first matching row is read. Each column goes through a ClsPub
					// converter chosen by field type. HDate goes through isDate, while the back,
					// check, make, update, close and delete dates are kept as strings via
					// isStrNull.
					omodel.HYear  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HYear"] );
					omodel.HPeriod  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HPeriod"] );
					omodel.HBillType  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HBillType"] );
					omodel.HBillSubType  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HBillSubType"] );
					omodel.HInterID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HInterID"] );
					omodel.HDate  = ClsPub.isDate( Ds.Tables[0].Rows[0]["HDate"] );
					omodel.HBillNo  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HBillNo"] );
					omodel.HBillStatus  = ClsPub.isInt( Ds.Tables[0].Rows[0]["HBillStatus"] );
					omodel.HCheckItemNowID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HCheckItemNowID"] );
					omodel.HCheckItemNextID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HCheckItemNextID"] );
					omodel.HCheckFlowID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HCheckFlowID"] );
					omodel.HRemark  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HRemark"] );
					omodel.HBackDate  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HBackDate"] );
					omodel.HBacker  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HBacker"] );
					omodel.HCheckDate  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HCheckDate"] );
					omodel.HChecker  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HChecker"] );
					omodel.HMaker  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HMaker"] );
					omodel.HMakeDate  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HMakeDate"] );
					omodel.HUpDateDate  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HUpDateDate"] );
					omodel.HUpDater  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HUpDater"] );
					omodel.HCloseDate  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HCloseDate"] );
					omodel.HCloseMan  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HCloseMan"] );
					omodel.HCloseType  = ClsPub.isBool ( Ds.Tables[0].Rows[0]["HCloseType"] );
					omodel.HDeleteDate  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HDeleteDate"] );
					omodel.HDeleteMan  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HDeleteMan"] );

					// The remaining header columns are copied the same way. If a named column is
					// absent from the result, the DataRow indexer throws an ArgumentException,
					// which reaches the catch block below.
					omodel.HSupID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HSupID"] );
					omodel.HEmpID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HEmpID"] );
					omodel.HWHID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HWHID"] );
					omodel.HMangerID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HMangerID"] );
					omodel.HSecManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSecManagerID"]);
					omodel.HKeeperID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HKeeperID"] );
					omodel.HDeptID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HDeptID"] );
					omodel.HExplanation  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HExplanation"] );
					omodel.HInnerBillNo  = ClsPub.isStrNull ( Ds.Tables[0].Rows[0]["HInnerBillNo"] );


                    // The header DataSet is replaced by the detail query, which uses the same
                    // HInterID, so every line loaded belongs to this bill.
                    Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_StockInRequestBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_StockInRequestBillSub");
					// DetailColl is cleared only after the header has been found, so lines from an
					// earlier bill never mix with this one. A bill with no detail rows ends with
					// an empty list.
					DetailColl.Clear();
					// Lines are appended in the order the database returns them, because the query
					// has no ORDER BY.
					for(int h = 0;h<Ds.Tables[0].Rows.Count;h++)
					{
						Model.ClsKf_StockInRequestBillSub Detail= new ClsKf_StockInRequestBillSub();
						Detail.HInterID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HInterID"] );
						Detail.HEntryID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HEntryID"] );
						Detail.HSourceInterID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HSourceInterID"] );
						Detail.HSourceEntryID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HSourceEntryID"] );
						Detail.HSourceBillType  = ClsPub.isStrNull ( Ds.Tables[0].Rows[h]["HSourceBillType"] );
						Detail.HSourceBillNo  = ClsPub.isStrNull ( Ds.Tables[0].Rows[h]["HSourceBillNo"] );
						Detail.HRelationQty  = ClsPub.isDoule ( Ds.Tables[0].Rows[h]["HRelationQty"] );
						Detail.HRelationMoney  = ClsPub.isDoule ( Ds.Tables[0].Rows[h]["HRelationMoney"] );
						Detail.HCloseMan  = ClsPub.isStrNull ( Ds.Tables[0].Rows[h]["HCloseMan"] );
						Detail.HCloseType  = ClsPub.isBool ( Ds.Tables[0].Rows[h]["HCloseType"] );
						Detail.HEntryCloseDate  = ClsPub.isDate ( Ds.Tables[0].Rows[h]["HEntryCloseDate"] );
						Detail.HRemark  = ClsPub.isStrNull ( Ds.Tables[0].Rows[h]["HRemark"] );
						Detail.HMaterID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HMaterID"] );
						Detail.HPropertyID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HPropertyID"] );
						Detail.HSecUnitID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HSecUnitID"] );
						// HSecUnitRate is converted with isSingle, while quantities, prices and
						// money use isDoule.
						Detail.HSecUnitRate  = ClsPub.isSingle( Ds.Tables[0].Rows[h]["HSecUnitRate"] );
						Detail.HUnitID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HUnitID"] );
						Detail.HQtyMust  = ClsPub.isDoule( Ds.Tables[0].Rows[h]["HQtyMust"] );
						Detail.HQty  = ClsPub.isDoule( Ds.Tables[0].Rows[h]["HQty"] );
						Detail.HPrice  = ClsPub.isDoule( Ds.Tables[0].Rows[h]["HPrice"] );
						Detail.HMoney  = ClsPub.isDoule( Ds.Tables[0].Rows[h]["HMoney"] );
						Detail.HWHID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HWHID"] );
						Detail.HPOOrderInterID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HPOOrderInterID"] );
						Detail.HPOOrderEntryID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HPOOrderEntryID"] );
						Detail.HPOOrderBillNo  = ClsPub.isStrNull ( Ds.Tables[0].Rows[h]["HPOOrderBillNo"] );
						Detail.HSeOrderInterID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HSeOrderInterID"] );
						Detail.HSeOrderEntryID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HSeOrderEntryID"] );
						Detail.HSeOrderBillNo  = ClsPub.isStrNull ( Ds.Tables[0].Rows[h]["HSeOrderBillNo"] );
						Detail.HICMOInterID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HICMOInterID"] );
						Detail.HICMOEntryID  = ClsPub.isLong( Ds.Tables[0].Rows[h]["HICMOEntryID"] );
						Detail.HICMOBillNo  = ClsPub.isStrNull ( Ds.Tables[0].Rows[h]["HICMOBillNo"] );
						// Each line is a new ClsKf_StockInRequestBillSub object, so entries in
						// DetailColl do not share state.
						DetailColl.Add(Detail);
					}
					sReturn = "显示单据成功！" ;
					return true;
				} 
				catch(Exception ex) 
				{
					// Because sReturn is a ref parameter, the exception message is stored there
					// before the exception is rethrown. A failure inside the loop leaves
					// DetailColl only partly filled.
					sReturn = ex.Message;	
					throw ex ;
				}
			}
		#endregion
	}
}
