/*
 * Loads one bill of type 8503 into memory: the header row from Sc_MaterDownBillMain fills omodel
 * and the entry rows from Sc_MaterDownBillSub fill DetailColl. The constructor hands the table
 * names and report title to the ClsXt_BaseBill base. ShowBill reads the header first and stops if
 * it is missing, then reads the entries in HEntryID order. Unlike the entries-only layout of
 * similar bills, this header also carries a pack number and a material ID.
 */
using System;
using System.Windows.Forms;
using Model;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using System.Data;
namespace DAL
{
	public class ClsSc_MaterDownBill:ClsXt_BaseBill
	{

        /// <summary>
        /// Header of the most recently loaded bill; ShowBill writes into this same instance each
        /// time, so a failed lookup leaves the previous bill's fields visible.
        /// </summary>
        public ClsSc_MaterDownBillMain omodel = new ClsSc_MaterDownBillMain();
        /// <summary>
        /// Entries of the loaded bill, ordered by HEntryID; refilled by ShowBill only when the
        /// header exists.
        /// </summary>
        public List<ClsSc_MaterDownBillSub> DetailColl = new List<ClsSc_MaterDownBillSub>();
		public ClsSc_MaterDownBill()
		{
		    // Same table ShowBill reads entries from; the other three detail keys stay empty, and
		    // no second detail table is read.
		    MvarItemKeySub="Sc_MaterDownBillSub";
		    MvarItemKeySub2="";
		    MvarItemKeySub3="";
		    MvarItemKeySub4="";
            // Same table ShowBill reads the header from.
            MvarItemKey="Sc_MaterDownBillMain"; 
		    MvarReportTitle="卸料记录单";
		   // Bill type code kept on the base class for this bill.
		   BillType="8503";

		}
		~ClsSc_MaterDownBill()
		{
            // Runs only at finalization and just clears the reference to the entry list.
            DetailColl = null;
		}	

		#region 显示单据
		/// <summary>显示单据
		/// 
		/// </summary>
		/// <param name="lngBillKey">单据主键</param>
		/// <param name="sReturn">返回标志</param>
		/// <returns></returns>
		public  override  bool ShowBill(long lngBillKey,ref string sReturn)
		{
			
			try
			{
                // For key 77 the query text is "Select * from Sc_MaterDownBillMain Where
                // HInterID=77", since the key is appended directly; the DataSet table is named
                // after the main table.
                DataSet oDataSet =(DataSet)oCn.RunProcReturn("Select * from Sc_MaterDownBillMain Where HInterID=" + lngBillKey.ToString() ,"Sc_MaterDownBillMain");

				// Returning false here happens before omodel or DetailColl is written, so the
				// caller must check the result rather than the fields to tell that nothing was
				// loaded.
				if(oDataSet.Tables[0].Rows.Count==0)
				{
				sReturn="单据未找到！";
				return false;
				}

                // Only row 0 is used even if more rows match; typed columns pass through the
                // isLong, isStrNull, isDate, isInt and isBool helpers.
                omodel.HYear = oDataSet.Tables[0].Rows[0]["HYear"].isLong();
                omodel.HPeriod = oDataSet.Tables[0].Rows[0]["HPeriod"].isLong();
                omodel.HBillType = oDataSet.Tables[0].Rows[0]["HBillType"].isStrNull();
                omodel.HBillSubType = oDataSet.Tables[0].Rows[0]["HBillSubType"].isStrNull();
                omodel.HInterID = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = oDataSet.Tables[0].Rows[0]["HDate"].isDate();
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = oDataSet.Tables[0].Rows[0]["HBillStatus"].isInt();
                omodel.HCheckItemNowID =  oDataSet.Tables[0].Rows[0]["HCheckItemNowID"].isLong();
                omodel.HCheckItemNextID = oDataSet.Tables[0].Rows[0]["HCheckItemNextID"].isLong();
                omodel.HCheckFlowID =  oDataSet.Tables[0].Rows[0]["HCheckFlowID"].isLong();
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackRemark = oDataSet.Tables[0].Rows[0]["HBackRemark"].isStrNull();
                // Audit dates and user names are stored as trimmed strings from ToString rather
                // than parsed values.
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();;
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate =oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
             
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = oDataSet.Tables[0].Rows[0]["HCloseType"].isBool();
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HMainSourceBillType = oDataSet.Tables[0].Rows[0]["HMainSourceBillType"].isStrNull();
                omodel.HMainSourceInterID = oDataSet.Tables[0].Rows[0]["HMainSourceInterID"].isLong();
                omodel.HMainSourceEntryID = oDataSet.Tables[0].Rows[0]["HMainSourceEntryID"].isLong();
                omodel.HMainSourceBillNo = oDataSet.Tables[0].Rows[0]["HMainSourceBillNo"].isStrNull();
                omodel.HPrintQty = oDataSet.Tables[0].Rows[0]["HPrintQty"].isLong();
                omodel.HDeptID = oDataSet.Tables[0].Rows[0]["HDeptID"].isLong();
                omodel.HInnerBillNo = oDataSet.Tables[0].Rows[0]["HInnerBillNo"].isStrNull();

                // These two header fields belong to this bill's header model; the detail rows
                // below carry their own HPackNum and HMaterID, read separately from each entry
                // row.
                omodel.HPackNum = oDataSet.Tables[0].Rows[0]["HPackNum"].isStrNull();
                omodel.HMaterID = oDataSet.Tables[0].Rows[0]["HMaterID"].isLong();

                

				//显示单据分录
				//先清空集合再填充
				oDataSet =oCn.RunProcReturn("Select * from Sc_MaterDownBillSub Where HInterID=" + lngBillKey.ToString()+ " order by HEntryID " , "Sc_MaterDownBillSub");
				// Clearing after the header succeeds keeps a reload from mixing two bills'
				// entries; if a row throws during conversion, DetailColl keeps only the entries
				// added before it.
				DetailColl.Clear();
				// One ClsSc_MaterDownBillSub per row in query order, so stored entries 2, 5, 4
				// arrive as 2, 4, 5.
				for(int i=0;i<oDataSet.Tables[0].Rows.Count;i++)
				{
                    Model.ClsSc_MaterDownBillSub oSc_MaterDownBillSub = new ClsSc_MaterDownBillSub();
                    oSc_MaterDownBillSub.HInterID = (Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HInterID"]));
                    oSc_MaterDownBillSub.HBillNo_bak = (oDataSet.Tables[0].Rows[i]["HBillNo_bak"]).isStrNull();
                    oSc_MaterDownBillSub.HEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HEntryID"]);
                    oSc_MaterDownBillSub.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HSourceInterID"]);
                    oSc_MaterDownBillSub.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSc_MaterDownBillSub.HSourceBillType = oDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSc_MaterDownBillSub.HSourceBillNo = oDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSc_MaterDownBillSub.HRelationQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HRelationQty"]);
                    oSc_MaterDownBillSub.HRelationMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HRelationMoney"]);
                    oSc_MaterDownBillSub.HCloseMan = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HCloseMan"]);
                    oSc_MaterDownBillSub.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[i]["HCloseType"]);
                    oSc_MaterDownBillSub.HEntryCloseDate = ClsPub.isDate(oDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSc_MaterDownBillSub.HRemark = oDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // These fields are converted from ToString text, while the fields above pass
                    // the raw column value to the helpers.
                    oSc_MaterDownBillSub.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[i]["HDate"].ToString());
                    oSc_MaterDownBillSub.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HEmpID"].ToString());
                    oSc_MaterDownBillSub.HSourceID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HSourceID"].ToString());
                    oSc_MaterDownBillSub.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HMaterID"].ToString());
                    oSc_MaterDownBillSub.HBatchNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HBatchNo"]);
                    oSc_MaterDownBillSub.HQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HQty"].ToString());
                    oSc_MaterDownBillSub.HWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HWeight"].ToString());
                    oSc_MaterDownBillSub.HSumWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HSumWeight"].ToString());
                    oSc_MaterDownBillSub.HPackNum = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HPackNum"]);
					
					DetailColl.Add(oSc_MaterDownBillSub);
				}
				sReturn="显示单据成功！";
				return true;
			}
			catch(Exception err)
			{
				// Because sReturn is passed by ref, the caller's variable holds the error text
				// even though the exception is rethrown and the method never returns normally.
				sReturn=err.Message;
				throw err;
			}
		}
		#endregion
	}
}
