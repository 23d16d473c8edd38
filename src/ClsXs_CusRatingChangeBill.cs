/*
 * Loads, creates and updates customer credit-rating change bills, one header row per bill in
 * Xs_CusRatingChangeBillMain. All field values travel through the shared omodel instance: AddBill
 * and ModifyBill read it to build SQL text, and ShowBill fills it from the database. Bill IDs and
 * numbers come from ClsPub before the insert transaction starts. AddBill and ModifyBill run inside
 * a transaction on the inherited oCn connection that is committed on success and rolled back
 * before any exception is rethrown. DetailColl is declared but is not read or filled by these
 * methods.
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
	/// Configures the inherited base-bill machinery for the credit-rating change bill and supplies
	/// its own add, modify and show logic for the header table.
	/// </summary>
	public class ClsXs_CusRatingChangeBill:ClsXt_BaseBill
	{
		#region 基本操作

		//单据模型
		public Model.ClsXs_CusRatingChangeBillMain omodel=new Model.ClsXs_CusRatingChangeBillMain(); 
		//单据明细集合
		public System.Collections.Generic.List<Model.ClsXs_CusRatingChangeBillSub> DetailColl=new System.Collections.Generic.List<Model.ClsXs_CusRatingChangeBillSub>(); 
		
		/// <summary>
		/// Records table names, title and bill type on the base class so inherited members work
		/// against the right tables; only sub-table 1 is named.
		/// </summary>
		public ClsXs_CusRatingChangeBill()
		{
			base.MvarItemKeySub="Xs_CusRatingChangeBillSub";   //明细子表1
			// Sub-tables 2 to 4 are left blank because this bill uses at most one detail table.
			base.MvarItemKeySub2="";   //明细子表2
			base.MvarItemKeySub3="";   //明细子表3
			base.MvarItemKeySub4="";   //明细子表4
			base.MvarItemKey="Xs_CusRatingChangeBillMain";    //单据表头
			// The report title reads "customer credit limit application".
			base.MvarReportTitle="客户信用额度申请单";    //单据标题
			// AddBill passes this value to ClsPub.CreateBillID and CreateBillCode, and writes it
			// into the HBillType column.
			base.BillType="1112";   //单据标识
		}

        /// <summary>
        /// At finalization this only drops the reference to the detail list.
        /// </summary>
        ~ClsXs_CusRatingChangeBill()
        {
            DetailColl = null;
        }

		#endregion 

		#region 业务逻辑

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        
        /// <summary>
        /// 修改单据
        /// </summary>
		public override bool ModifyBill(long lngBillKey ,ref string sReturn)
		{
            try
            {
                // The header update and the DeleteRelation call share one transaction, so they are
                // committed or rolled back together.
                oCn.BeginTran();

                // Numeric fields are concatenated unquoted, and HDate is written with
                // DateTime.ToString(), so its text follows the current culture. The bill type,
                // maker and make date are not part of the update.
                oCn.RunProc("UpDate Xs_CusRatingChangeBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDeptID=" + omodel.HDeptID.ToString() + ",HEmpID=" + omodel.HEmpID.ToString() + ",HCusID=" + omodel.HCusID.ToString() + ",HDate='" + omodel.HDate.ToString() + "',HOldRating=" + omodel.HOldRating.ToString() + ",HNewRating=" + omodel.HNewRating.ToString() + ",HReason='" + SqlText(omodel.HReason) + "',HFinanceCheck='" + SqlText(omodel.HFinanceCheck) + "',HFinanceCheckStatus='" + SqlText(omodel.HFinanceCheckStatus) + "',HGeneralManager='" + SqlText(omodel.HGeneralManager) + "',HGeneralManagerStatus='" + SqlText(omodel.HGeneralManagerStatus) + "',HUpDater='" + SqlText(omodel.HUpDater) + "',HUpDateDate='" + SqlText(omodel.HUpDateDate) + "' where HInterID=" + lngBillKey.ToString());
                // Uses the base-class DeleteRelation with the edited bill's key, inside the open
                // transaction.
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored in sReturn before the rollback, so callers that catch the
                // rethrown exception can still read it.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
		}


        /// <summary>
        /// 新增单据
        /// </summary>
		public override bool AddBill(ref string sReturn)
		{
            try
            {
                //生成单据编号
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                omodel.HBillNo = ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo,true);

                // The number is regenerated only once and is not checked again, so a second
                // collision reaches the insert unchanged.
                if (IsExistBillNo(ref ClsPub.sExeReturnInfo, omodel.HBillNo, ClsPub.Enum_BillStatus.保存, omodel.HInterID))
                {
                    omodel.HBillNo = ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo, true);
                }
                // Same single retry for the internal ID, keyed on status 保存 (saved).
                if (IsExistMainID(ref ClsPub.sExeReturnInfo, omodel.HInterID, ClsPub.Enum_BillStatus.保存) == true)
                {
                    omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                }

                // The transaction starts only after the ID and number are generated, so those
                // ClsPub calls are not rolled back with the insert.
                oCn.BeginTran();

				// HMaker comes from the logged-in user and HMakeDate from the server's getdate().
				// HDate is written with ToShortDateString, so the time part is dropped.
				oCn.RunProc("Insert Into Xs_CusRatingChangeBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HEmpID,HDeptID,HCusID,HReason,HFinanceCheck,HFinanceCheckStatus,HGeneralManager,HGeneralManagerStatus,HOldRating,HNewRating)  values('"+ SqlText(BillType) +"',"+omodel.HInterID+",'"+SqlText(omodel.HBillNo)+"','"+omodel.HDate.ToShortDateString()+"',"+omodel.HYear+","+omodel.HPeriod+",'"+SqlText(ClsPub.CurUserName)+"',getdate(),"+omodel.HEmpID.ToString()+","+omodel.HDeptID.ToString()+","+omodel.HCusID.ToString()+",'"+SqlText(omodel.HReason)+"','"+SqlText(omodel.HFinanceCheck)+"','"+SqlText(omodel.HFinanceCheckStatus)+"','"+SqlText(omodel.HGeneralManager)+"','"+SqlText(omodel.HGeneralManagerStatus)+"',"+omodel.HOldRating.ToString()+","+omodel.HNewRating.ToString()+") ");
				sReturn="新增单据成功！";
				
				oCn.Commit();		
				return true;
			}
			catch(Exception Ex)
			{
				sReturn=Ex.Message;
                oCn.RollBack();
                throw Ex;
			}
		}

        /// <summary>
        /// 显示单据
        /// </summary>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
            try
            {
			// Reads the header by HInterID. An empty result returns false with "bill not found"
			// and leaves omodel unchanged.
			DataSet objDataSet=oCn.RunProcReturn("Select * from Xs_CusRatingChangeBillMain Where HInterID="+lngBillKey.ToString() , "Xs_CusRatingChangeBillMain");
			//显示主表
			if(objDataSet.Tables[0].Rows.Count==0)
			{
				sReturn="单据未找到！";
				return false;
			}
				// Numeric and date columns go through the ClsPub converters, while text columns
				// use ToString().Trim(), which turns DBNull into an empty string.
				omodel.HInterID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HInterID"]);
				omodel. HBillNo=objDataSet. Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				omodel.HDate=ClsPub.isDate(objDataSet.Tables[0].Rows[0]["HDate"]);
				omodel.HYear=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HPeriod"]);
				omodel.HEmpID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HEmpID"]);
				omodel.HCusID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCusID"]);
				omodel.HDeptID=ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HDeptID"]);
				// Both rating values are read as doubles, which matches how they are written
				// unquoted in the insert and update.
				omodel.HOldRating=ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HOldRating"]);
				omodel.HNewRating=ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HNewRating"]);
				omodel. HReason=objDataSet. Tables[0].Rows[0]["HReason"].ToString().Trim();
				omodel. HFinanceCheck=objDataSet. Tables[0].Rows[0]["HFinanceCheck"].ToString().Trim();
				omodel. HFinanceCheckStatus=objDataSet. Tables[0].Rows[0]["HFinanceCheckStatus"].ToString().Trim();
				omodel. HGeneralManager=objDataSet. Tables[0].Rows[0]["HGeneralManager"].ToString().Trim();
				omodel. HGeneralManagerStatus=objDataSet. Tables[0].Rows[0]["HGeneralManagerStatus"].ToString().Trim();
				// Audit fields such as the maker, make date, checker and close dates are kept as
				// trimmed text, not as DateTime values.
				omodel. HMaker=objDataSet. Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel. HMakeDate=objDataSet. Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel. HUpDateDate=objDataSet. Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel. HUpDater=objDataSet. Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = objDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = objDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = objDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = objDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = objDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = objDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = objDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = objDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

			    sReturn="显示单据成功！";
			    return true;
			}
			catch(Exception Ex)
			{
			    // No transaction is open here, so the exception is only recorded and rethrown.
			    sReturn=Ex.Message;
			    throw Ex;
		    }
		}
		


		#endregion 
	}
}
