/*
 * Saves, reloads and stock-checks a type 1209 inventory-in bill, keeping its header in
 * Kf_ICStockBillMain and its lines in Kf_ICStockBillSub. Callers fill omodel and DetailColl before
 * AddBill or ModifyBill. Those methods build SQL from the two fields and run it on the base
 * class's oCn connection inside one transaction. ShowBill works the other way and overwrites both
 * fields from the database. AddBill takes a fresh HInterID from ClsPub.CreateBillID first, while
 * ModifyBill updates the header, clears relations and lines, then reinserts every line. On failure
 * the write methods put the exception message in sReturn, roll back and rethrow.
 */
namespace DAL{
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using DBUtility;
using Model;

	/// <summary>
	///联副产品入库单
	/// </summary>
	public class ClsKf_AuxProductInBill:ClsXt_BaseBill
	{
        /// <summary>
        /// Header of the bill: AddBill and ModifyBill read it to build their SQL, ShowBill replaces
        /// it field by field, and AddBill also writes the new HInterID into it.
        /// </summary>
        public ClsKf_AuxProductInBillMain omodel = new ClsKf_AuxProductInBillMain();
        /// <summary>
        /// Bill lines in entry order; each becomes one Kf_ICStockBillSub row on save, and ShowBill
        /// clears and refills the list from that table.
        /// </summary>
        public List<ClsKf_AuxProductInBillSub> DetailColl = new List<ClsKf_AuxProductInBillSub>();
   
        /// <summary>
        /// Points the base class at the stock bill main and sub tables, leaves the extra sub-table
        /// keys empty, and sets bill type 1209, which AddBill writes to HBillType and passes to
        /// CreateBillID.
        /// </summary>
        public ClsKf_AuxProductInBill()
		{
			MvarItemKeySub="Kf_ICStockBillSub"; 
			MvarItemKeySub2="";
			MvarItemKeySub3="";
			MvarItemKeySub4="";
			MvarItemKey="Kf_ICStockBillMain";
			MvarReportTitle="联副产品入库单";
			BillType="1209";
            HBillSubType = "1209";
		}

		~ClsKf_AuxProductInBill()
		{
            DetailColl = null;
		}

        /// <summary>
        /// Makes text fit inside a single-quoted SQL literal: null becomes an empty string and each
        /// quote is doubled, so O'Neil is written as O''Neil.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


		/// <summary>
		/// Rewrites bill lngBillKey from omodel and DetailColl as one transaction; the header keeps
		/// its key and maker fields, and the lines are replaced wholesale rather than matched by
		/// entry.
		/// </summary>
		public override bool ModifyBill(long lngBillKey,ref  string sReturn)
		{
			try
			{
                oCn.BeginTran();
                // Stamps HUpdater and HUpdateDate with the current user and the server date; the
                // row is chosen by lngBillKey, not by omodel.HInterID.
                oCn.RunProc("UpDate Kf_ICStockBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDeptID=" + omodel.HDeptID + ",HSCWHID=" + omodel.HSCWHID + ",HKeeperID=" + omodel.HKeeperID + ",HSupID=" + omodel.HSupID + ",HManagerID=" + omodel.HManagerID + ",HEmpID=" + omodel.HEmpID + ",HWHID=" + omodel.HWHID + ",HSecManagerID=" + omodel.HSecManagerID + ",HRedBlueFlag=" + ClsPub.BoolToString(omodel.HRedBlueFlag) + ",HDate='" + omodel.HDate + "',HYear='" + omodel.HYear + "',HPeriod='" + omodel.HPeriod + "',HRemark='" + SqlText(omodel.HRemark) + "',HInnerBillNo='" + SqlText(omodel.HInnerBillNo) + "',HExplanation='" + SqlText(omodel.HExplanation) + "',HUpdater='" + ClsPub.CurUserName + "',HUpdateDate='" + ClsPub.GetServerDate() + "' where HInterID=" + lngBillKey + "");
				
				// Runs before the old lines are deleted and inside the same transaction, so a
				// failure here leaves header and lines unchanged after rollback.
				DeleteRelation(ref sReturn,lngBillKey);

				// Removes every existing line so the loop below writes the full set; an empty
				// DetailColl leaves the bill with no lines.
				DeleteBillSub(lngBillKey);
				

				

				// Each line is stored under lngBillKey with the HEntryID it already carries,
				// without renumbering; HCloseType is written as 1 for true and 0 for false.
				for (int i=0;i < DetailColl.Count;i++)
				{					
					oCn.RunProc("Insert into Kf_ICStockBillSub  (HInterID,HEntryID,HMaterID,HUnitID,HQtyMust,HQty,HPrice,HMoney,HWHID,HSCWHID,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HSeOrderInterID,HSeOrderEntryID,HSeOrderBillNo,HRelationQty,HPoOrderInterID,HPoOrderEntryID,HPoOrderBillNo) values(" + lngBillKey + "," + this.DetailColl[i].HEntryID + "," + this.DetailColl[i].HMaterID + "," + this.DetailColl[i].HUnitID + "," + this.DetailColl[i].HQtyMust + "," + this.DetailColl[i].HQty + "," + this.DetailColl[i].HPrice + "," + this.DetailColl[i].HMoney + "," + this.DetailColl[i].HWHID + "," + this.DetailColl[i].HSCWHID + ",'" + SqlText(this.DetailColl[i].HCloseMan) + "'," + System.Convert.ToString(this.DetailColl[i].HCloseType == true ? 1 : 0) + ",'" + SqlText(this.DetailColl[i].HRemark) + "'," + this.DetailColl[i].HSourceInterID + "," + this.DetailColl[i].HSourceEntryID + ",'" + SqlText(this.DetailColl[i].HSourceBillNo) + "','" + SqlText(this.DetailColl[i].HSourceBillType) + "'," + this.DetailColl[i].HSeOrderInterID + "," + this.DetailColl[i].HSeOrderEntryID + ",'" + SqlText(this.DetailColl[i].HSeOrderBillNo) + "'," + this.DetailColl[i].HRelationQty + "," + this.DetailColl[i].HPOOrderInterID + "," + this.DetailColl[i].HPOOrderEntryID + ",'" + SqlText(this.DetailColl[i].HPOOrderBillNo) + "') ");
					
				}
			  

				sReturn="修改单据成功！";

                // Commit comes only after the header update, the deletions and all inserts, so a
                // throw at any step undoes them together.
                oCn.Commit();
				return true;
			}
			catch (Exception exp)
			{
				sReturn=exp.Message;
                oCn.RollBack();
				throw(exp);
			}

		} 


		/// <summary>
		/// Inserts omodel as a new header and every DetailColl item as one of its lines, all in one
		/// transaction.
		/// </summary>
		public override bool AddBill(ref string sReturn)
		{
			try
			{

 
				
				// The key is generated before the transaction opens and stored in omodel, so the
				// header and every line below share it and the caller can read it afterwards.
				this.omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo); 
 
                oCn.BeginTran();
                // HMaker and HMakeDate get the current user and the server date; HBillType comes
                // from BillType, not from omodel.
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HDeptID,HWHID,HSupID,HKeeperID,HSecManagerID,HManagerID,HSCWHID,HRedBlueFlag,HExplanation,HEmpID,HInnerBillNo)  values('" + BillType + "'," + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate + "'," + omodel.HYear + "," + omodel.HPeriod + ",'" + SqlText(omodel.HRemark) + "','" + ClsPub.CurUserName + "','" + ClsPub.GetServerDate() + "'," + omodel.HDeptID + "," + omodel.HWHID + "," + omodel.HSupID + "," + omodel.HKeeperID + "," + omodel.HSecManagerID + "," + omodel.HManagerID + "," + omodel.HSCWHID + "," + ClsPub.BoolToString(omodel.HRedBlueFlag) + " ,'" + SqlText(omodel.HExplanation) + "'," + omodel.HEmpID + " ,'" + SqlText(omodel.HInnerBillNo) + "') ");
				
				// Same column mapping as in ModifyBill, but keyed by the newly assigned
				// omodel.HInterID.
				for (int i=0;i < DetailColl.Count;i++)
				{
					oCn.RunProc("Insert into Kf_ICStockBillSub  (HInterID,HEntryID,HMaterID,HUnitID,HQtyMust,HQty,HPrice,HMoney,HWHID,HSCWHID,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HSeOrderInterID,HSeOrderEntryID,HSeOrderBillNo,HRelationQty,HPoOrderInterID,HPoOrderEntryID,HPoOrderBillNo) values(" + omodel.HInterID + "," + this.DetailColl[i].HEntryID + "," + this.DetailColl[i].HMaterID + "," + this.DetailColl[i].HUnitID + "," + this.DetailColl[i].HQtyMust + "," + this.DetailColl[i].HQty + "," + this.DetailColl[i].HPrice + "," + this.DetailColl[i].HMoney + "," + this.DetailColl[i].HWHID + "," + this.DetailColl[i].HSCWHID + ",'" + SqlText(this.DetailColl[i].HCloseMan) + "'," + System.Convert.ToString(this.DetailColl[i].HCloseType == true ? 1 : 0) + ",'" + SqlText(this.DetailColl[i].HRemark) + "'," + this.DetailColl[i].HSourceInterID + "," + this.DetailColl[i].HSourceEntryID + ",'" + SqlText(this.DetailColl[i].HSourceBillNo) + "','" + SqlText(this.DetailColl[i].HSourceBillType) + "'," + this.DetailColl[i].HSeOrderInterID + "," + this.DetailColl[i].HSeOrderEntryID + ",'" + SqlText(this.DetailColl[i].HSeOrderBillNo) + "'," + this.DetailColl[i].HRelationQty + "," + this.DetailColl[i].HPOOrderInterID + "," + this.DetailColl[i].HPOOrderEntryID + ",'" + SqlText(this.DetailColl[i].HPOOrderBillNo) + "') ");
					
				}
			  
				sReturn="新增单据成功！";

                // A failure in the header insert or in any line insert jumps to the catch before
                // this point, rolling back the whole bill.
                oCn.Commit();
				return true;

			}
			catch (Exception exp)
			{
				sReturn=exp.Message;
                oCn.RollBack();
				throw(exp);
			}
		} 
		/// <summary>
		/// Loads bill lngBillKey into omodel and DetailColl without a transaction; when the header
		/// row is missing it returns false with a not-found message and leaves DetailColl as it
		/// was.
		/// </summary>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
			try
			{

				DataSet ods= new DataSet();


                ods = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey + "", "Kf_ICStockBillMain");
						  
				if (ods.Tables[0].Rows.Count==0)
				{
					
					sReturn="单据未找到！";
					return false;
				}



				this.omodel.HInterID=ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"].ToString());
				this.omodel.HBillNo=ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				// HDate goes through its string form, so a NULL column becomes an empty string and
				// Convert.ToDateTime throws.
				this.omodel.HDate=System.Convert.ToDateTime(ods.Tables[0].Rows[0]["HDate"].ToString().Trim());
				this.omodel.HYear=ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"].ToString());
				this.omodel.HPeriod=ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"].ToString());
				this.omodel.HRemark=ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				this.omodel.HDeptID=ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"].ToString());
				this.omodel.HEmpID=ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"].ToString());
				this.omodel.HManagerID=ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"].ToString());
				this.omodel.HSupID=ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"].ToString());
				this.omodel.HSecManagerID=ClsPub.isLong(ods.Tables[0].Rows[0]["HSecManagerID"].ToString());
				this.omodel.HWHID=ClsPub.isLong(ods.Tables[0].Rows[0]["HWHID"].ToString());
				this.omodel.HKeeperID=ClsPub.isLong(ods.Tables[0].Rows[0]["HKeeperID"].ToString());
				this.omodel.HExplanation=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"].ToString());
				// Cast straight from the column value, so a NULL flag throws InvalidCastException
				// instead of taking a default.
				this.omodel.HRedBlueFlag=(bool)ods.Tables[0].Rows[0]["HRedBlueFlag"];
				this.omodel.HInnerBillNo=ods.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
				this.omodel.HSCWHID=ClsPub.isLong(ods.Tables[0].Rows[0]["HSCWHID"].ToString());

				// Audit fields are kept as trimmed text and not parsed, so empty or NULL columns
				// give empty strings.
				this.omodel.HMaker=ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				this.omodel.HMakeDate=ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				this.omodel.HUpDateDate=ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				this.omodel.HUpDater=ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				this.omodel.HCheckDate=ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				this.omodel.HChecker=ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				this.omodel.HCloseDate=ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				this.omodel.HCloseMan=ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				this.omodel.HDeleteDate=ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				this.omodel.HDeleteMan=ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

				DataSet odsSub=new DataSet(); 
 
 
                // Sorted by HEntryID so DetailColl follows entry order.
                odsSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey + " order by HEntryID ", "Kf_ICStockBillSub");

				// Cleared only after the header is found, so lines from an earlier load never mix
				// with this bill's lines.
				this.DetailColl.Clear();

				for (int i=0;i < odsSub.Tables[0].Rows.Count;i++)
				{
					ClsKf_AuxProductInBillSub osub=new ClsKf_AuxProductInBillSub();
					osub.HInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HInterID"].ToString());
					osub.HEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HEntryID"].ToString());
					osub.HMaterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HMaterID"].ToString());
					osub.HUnitID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HUnitID"].ToString());
					osub.HWHID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HWHID"].ToString());
					osub.HSCWHID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSCWHID"].ToString());
					osub.HRemark = odsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
					osub.HQty = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HQty"].ToString());
					osub.HQtyMust = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HQtyMust"].ToString());
					osub.HPrice = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HPrice"].ToString());
					osub.HMoney = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HMoney"].ToString());
					osub.HCloseMan = odsSub.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
					osub.HCloseType = ClsPub.isBool(odsSub.Tables[0].Rows[i]["HCloseType"]);
					osub.HSourceInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceInterID"].ToString());
					osub.HSourceEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceEntryID"].ToString());
					osub.HSourceBillType = odsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					osub.HSourceBillNo = odsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					osub.HSeOrderInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSeOrderInterID"].ToString());
					osub.HSeOrderEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSeOrderEntryID"].ToString());
					osub.HSeOrderBillNo = odsSub.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    osub.HPOOrderBillNo = odsSub.Tables[0].Rows[i]["HPOOrderBillNo"].ToString().Trim();
					osub.HPOOrderInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HPOOrderInterID"].ToString());
					osub.HPOOrderEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HPOOrderEntryID"].ToString());
					osub.HRelationQty = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HRelationQty"].ToString());
					
					this.DetailColl.Add(osub);


				}



					
				sReturn="显示单据成功！";
				
				return true;

			}
			catch (Exception exp)
			{
				sReturn=exp.Message;
				// No transaction is open here, so the message is recorded and the exception
				// rethrown with no rollback.
				throw(exp);
			}
        }

        /// <summary>
        /// Reports whether the inventory view shows positive on-hand stock for one material,
        /// warehouse and batch; only the first column of the first returned row is read.
        /// </summary>
        public bool CheckStockQty(long HMaterID, long HWhID, string sBatchNo)
        {
            try
            {
                DataSet ods = new DataSet();
                ods = oCn.RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID=" + HMaterID + " and HWHID=" + HWhID + " and 批次='" + SqlText(sBatchNo) + "'", "h_v_KF_ICInventoryList");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Worked example: a value of 0 or -3 gives false and 2.5 gives true; a missing row
                // already gave false above.
                if (ClsPub.isDoule(ods.Tables[0].Rows[0][0]) <= 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
                
            }
            catch (Exception e)
            {
                throw (e);
            }
        
        }
    }
}
