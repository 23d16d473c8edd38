/*
 * Loads one bill of type 8502 from the database into memory: its header row from
 * Sc_MaterBackBillMain goes into omodel and its entry rows from Sc_MaterBackBillSub go into
 * DetailColl. The constructor registers the main and detail table names and the report title with
 * the ClsXt_BaseBill base. ShowBill then runs two queries keyed by the same HInterID, header first
 * and entries second. Callers read omodel and DetailColl after ShowBill returns true, and the same
 * two objects are reused on every call to the same instance.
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
	public class ClsSc_MaterBackBill:ClsXt_BaseBill
	{
        /// <summary>
        /// Header of the bill last loaded by ShowBill; it is overwritten field by field and never
        /// replaced, so a not-found lookup leaves the previous bill's values in place.
        /// </summary>
        public ClsSc_MaterBackBillMain omodel = new ClsSc_MaterBackBillMain();
        /// <summary>
        /// Entry rows of the loaded bill in HEntryID order; ShowBill clears and refills it only
        /// after the header row has been found.
        /// </summary>
        public List<ClsSc_MaterBackBillSub> DetailColl =
new List<ClsSc_MaterBackBillSub>();
		public ClsSc_MaterBackBill()
		{
		   // Matches the detail table ShowBill reads entries from; the three extra detail keys are
		   // left empty, and ShowBill reads no second detail table.
		   MvarItemKeySub="Sc_MaterBackBillSub";
		   MvarItemKeySub2="";
		   MvarItemKeySub3="";
		   MvarItemKeySub4="";
		   // Matches the header table queried first in ShowBill.
		   MvarItemKey="Sc_MaterBackBillMain"; 
		   MvarReportTitle="回收料记录单";
		   // Bill type code kept on the base class for this bill.
		   BillType="8502";

		}
		~ClsSc_MaterBackBill()
		{
            // Runs only when the garbage collector finalizes the object and drops the reference to
            // the entry list.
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
                 // The key is joined straight into the SQL text, so bill 1024 runs "Select * from
                 // Sc_MaterBackBillMain Where HInterID=1024", and the result table takes the main
                 // table's name.
                 DataSet oDataSet =oCn.RunProcReturn("Select * from Sc_MaterBackBillMain Where HInterID=" + lngBillKey.ToString() ,"Sc_MaterBackBillMain");

				// No header row means no bill: the method returns false with a not-found message
				// before touching omodel or DetailColl, so both keep what the previous call
				// loaded.
				if(oDataSet.Tables[0].Rows.Count==0)
				{
				sReturn="单据未找到！";
				return false;
				}

                // Only the first row is read; typed columns go through the isLong, isStrNull,
                // isDate, isInt and isBool helpers.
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
                // Back, check, make, update, close and delete dates are kept as trimmed text from
                // ToString, not parsed into dates.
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

             

				//显示单据分录
				//先清空集合再填充
				oDataSet =oCn.RunProcReturn("Select * from Sc_MaterBackBillSub Where HInterID=" + lngBillKey.ToString()+ " order by HEntryID " , "Sc_MaterBackBillSub");
				// Cleared only once the header is found, so a reload never appends to the previous
				// bill's entries; an exception partway through the loop leaves only the rows added
				// so far.
				DetailColl.Clear();
				// One ClsSc_MaterBackBillSub per row; entries stored as HEntryID 3, 1, 2 come back
				// as 1, 2, 3 from the ORDER BY, so list index follows entry number.
				for(int i=0;i<oDataSet.Tables[0].Rows.Count;i++)
				{
					Model.ClsSc_MaterBackBillSub uSc_MaterBackBillSub = new ClsSc_MaterBackBillSub();
                    uSc_MaterBackBillSub.HInterID = (Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HInterID"]));
                    uSc_MaterBackBillSub.HBillNo_bak = (oDataSet.Tables[0].Rows[i]["HBillNo_bak"]).isStrNull();
                    uSc_MaterBackBillSub.HEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HEntryID"]);
                    uSc_MaterBackBillSub.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HSourceInterID"]);
                    uSc_MaterBackBillSub.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    uSc_MaterBackBillSub.HSourceBillType = oDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    uSc_MaterBackBillSub.HSourceBillNo = oDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    uSc_MaterBackBillSub.HRelationQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HRelationQty"]);
                    uSc_MaterBackBillSub.HRelationMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HRelationMoney"]);
                    uSc_MaterBackBillSub.HCloseMan = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HCloseMan"]);
                    uSc_MaterBackBillSub.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[i]["HCloseType"]);
                    uSc_MaterBackBillSub.HEntryCloseDate = ClsPub.isDate(oDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    uSc_MaterBackBillSub.HRemark = oDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // These columns go through ToString before conversion, so the helpers receive
                    // text rather than the raw column value.
                    uSc_MaterBackBillSub.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[i]["HDate"].ToString());
                    uSc_MaterBackBillSub.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HEmpID"].ToString());
                    uSc_MaterBackBillSub.HSourceID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HSourceID"].ToString());
                    uSc_MaterBackBillSub.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[i]["HMaterID"].ToString());
                    uSc_MaterBackBillSub.HBatchNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HBatchNo"]);
                    uSc_MaterBackBillSub.HQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HQty"].ToString());
                    uSc_MaterBackBillSub.HWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HWeight"].ToString());
                    uSc_MaterBackBillSub.HSumWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[i]["HSumWeight"].ToString());
                    uSc_MaterBackBillSub.HPackNum = ClsPub.isStrNull((oDataSet.Tables[0].Rows[i]["HPackNum"]));
					
					DetailColl.Add(uSc_MaterBackBillSub);
				}
				sReturn="显示单据成功！";
				return true;
			}
			catch(Exception err)
			{
				// sReturn is a ref parameter, so the caller's variable already holds the error
				// message when the rethrown exception reaches the caller's handler.
				sReturn=err.Message;
				throw err;
			}
		}
		#endregion
	}
}
