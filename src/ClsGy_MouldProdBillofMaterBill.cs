/*
 * Reads and writes one bill whose header lives in Gy_MouldProdBillofMaterBillMain and whose
 * entries live in Gy_MouldProdBillofMaterBillSub, joined by HInterID. ShowBill loads both into the
 * public omodel and DetailColl. AddBill_PDA saves the header from omodel in a single transaction
 * on oCn. Add1 returns a column total for one material id. Every text value concatenated into SQL
 * is escaped by SqlStr.
 */
using System;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
	/// <summary>
	/// 模治具清单 
	/// </summary>
	public	class     ClsGy_MouldProdBillofMaterBill: DBUtility.ClsXt_BaseBill
	{
		/// <summary>
		/// Holds the header values; ShowBill overwrites them, and AddBill_PDA reads them when
		/// inserting, including HVersion, HStatus, HPicNo and HMaterTypeID.
		/// </summary>
		public ClsGy_MouldProdBillofMaterBillMain omodel = new ClsGy_MouldProdBillofMaterBillMain();
		/// <summary>
		/// Filled only by ShowBill, in HEntryID order; saving does not use it.
		/// </summary>
		public  System.Collections.Generic.List<ClsGy_MouldProdBillofMaterBillSub> DetailColl=new System.Collections.Generic.List<ClsGy_MouldProdBillofMaterBillSub>(); 
		public ClsGy_MouldProdBillofMaterBill():base()
		{
            // Table keys and the title are passed to the base bill class; the empty Sub2 to Sub4
            // keys mean a single entry table.
            MvarItemKeySub = "Gy_MouldProdBillofMaterBillSub"; 
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_MouldProdBillofMaterBillMain";
            MvarReportTitle= "模治具清单";
			// The insert in AddBill_PDA uses these class values for the bill type columns, not the
			// ones ShowBill reads into omodel.
			BillType="3896";   //此单据的类型
			HBillSubType="3896"; //此单据的子类型
		}
		~ClsGy_MouldProdBillofMaterBill()
		{
			DetailColl=null;
		}
		/// <summary>
		/// 根据主单InterID显示单据
		/// </summary>
		/// <param name="lngBillKey">单据InterID</param>
		/// <param name="sReturn">返回信息</param>
		/// <returns></returns>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{	
			try
			{		
				//单据主表
                DataSet MasterDataSet = oCn.RunProcReturn("Select * from Gy_MouldProdBillofMaterBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_MouldProdBillofMaterBillMain");
				// Returning false here happens before any assignment, so the previous omodel and
				// DetailColl stay intact.
				if (MasterDataSet.Tables[0].Rows.Count==0)
				{
					sReturn="单据未找到！";
					return false;
				}

				omodel.HYear= ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod= ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HPeriod"]);
				omodel.HBillType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillType"]);
				omodel.HBillSubType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillSubType"]);
				omodel.HInterID=ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HInterID"]);
				omodel.HDate=ClsPub.isDate(MasterDataSet.Tables[0].Rows[0]["HDate"]);
				omodel.HBillNo=MasterDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				omodel.HBillStatus=ClsPub.isInt(MasterDataSet.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HCheckItemNowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
				omodel.HCheckItemNextID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
				omodel.HCheckFlowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
	
				omodel.HRemark=MasterDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				// Date and user audit columns are stored as trimmed strings, so NULL gives an
				// empty string; only HDate is converted with ClsPub.isDate.
				omodel.HBackDate=MasterDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker=MasterDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate=MasterDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker=MasterDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HMaker=MasterDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate=MasterDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate=MasterDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater=MasterDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HCloseDate=MasterDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan=MasterDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HCloseType=ClsPub.isBool(MasterDataSet.Tables[0].Rows[0]["HCloseType"]);
				omodel.HDeleteDate=MasterDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan=MasterDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

				// These header columns are specific to this bill and are also written back by
				// AddBill_PDA.
				omodel.HVersion=ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HVersion"]);
				 omodel.HStatus=ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HStatus"]);
				 omodel.HPicNo=ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HPicNo"]);
				omodel.HMaterID=ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HMaterID"]);
				omodel.HMaterTypeID=ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HMaterTypeID"]);
				omodel.HUnitID=ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HUnitID"]);
				DataSet DetailDataSet;
                // Sorting by HEntryID fixes the list order; when no entry rows exist, the method
                // still succeeds with an empty DetailColl.
                DetailDataSet = oCn.RunProcReturn("Select * from Gy_MouldProdBillofMaterBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Gy_MouldProdBillofMaterBillSub");
                // Clearing happens only once the header exists, so old entries cannot remain
                // beside new ones.
                DetailColl.Clear();
                for (int r=0;r<DetailDataSet.Tables[0].Rows.Count;r++)
				{
					ClsGy_MouldProdBillofMaterBillSub  omodelDetail=new ClsGy_MouldProdBillofMaterBillSub();

				omodelDetail.HInterID=ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HInterID"]);
				omodelDetail.HEntryID=ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HEntryID"]);
				omodelDetail.HSourceInterID=ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HSourceInterID"]);
				omodelDetail.HSourceEntryID=ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HSourceEntryID"]);
				omodelDetail.HSourceBillType=DetailDataSet.Tables[0].Rows[r]["HSourceBillType"].ToString().Trim();
				omodelDetail.HSourceBillNo=DetailDataSet.Tables[0].Rows[r]["HSourceBillNo"].ToString().Trim();
				omodelDetail.HRelationQty=ClsPub.isDoule(DetailDataSet.Tables[0].Rows[r]["HRelationQty"]);
				omodelDetail.HRelationMoney=ClsPub.isDoule(DetailDataSet.Tables[0].Rows[r]["HRelationMoney"]);
				omodelDetail.HCloseMan=ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HCloseMan"]);
				omodelDetail.HCloseType=ClsPub.isBool(DetailDataSet.Tables[0].Rows[r]["HCloseType"]);
				omodelDetail.HEntryCloseDate = ClsPub.isDate(DetailDataSet.Tables[0].Rows[r]["HEntryCloseDate"]);

				omodelDetail.HRemark=DetailDataSet.Tables[0].Rows[r]["HRemark"].ToString().Trim();
				omodelDetail.HMaterID=ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HMaterID"]);
				omodelDetail.HUnitID=ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HUnitID"]);
				omodelDetail.HQty=ClsPub.isDoule(DetailDataSet.Tables[0].Rows[r]["HQty"]);
				omodelDetail.HWhID=ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HWhID"]);
                omodelDetail.HProcID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HProcID"]);
                omodelDetail.HRemark2 = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HRemark2"]);
                omodelDetail.HRemark3 = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HRemark3"]);
                omodelDetail.HRemark4 = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HRemark4"]);
				DetailColl.Add(omodelDetail);
				}

				sReturn= "显示单据成功！";
				return true;
			}
			catch(Exception ee)
			{
				// The message goes into sReturn and the same exception is rethrown to the caller.
				sReturn=ee.Message;
				throw ee;
			}
		}
		#region Add1
		/// <summary>
		/// 周期已经使用数量
		/// </summary>
		/// <returns></returns>
		public Int64 Add1(Int64 HMould)
        {
            {
                try
                {
                    DataSet MasterDataSet;
                    // Adds HUseLIfe for all entry rows with HMaterID equal to HMould, regardless
                    // of bill; rows of 40, 60 and 100 would yield 200. The aggregate produces one
                    // row, converted by ClsPub.isLong.
                    MasterDataSet = this.oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Gy_MouldProdBillofMaterBillSub Where HMaterID=" + HMould.ToString(), "Gy_MouldProdBillofMaterBillSub");
                    if (MasterDataSet.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }

                    return ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["sHUseLife"]);
                }
                catch (Exception)
                {

                    // Errors are swallowed and reported as -1, which callers must treat separately
                    // from a real total.
                    return -1;
                }
            }
        }
        #endregion
		/// <summary>
		/// PDA---新建单据
		/// </summary>
		/// <param name="sReturn">返回参数信息</param>
		/// <returns></returns>
		public bool AddBill_PDA(ref string sReturn)
		{ 
			try
			{						
				// The header delete, the call to h_p_Gy_MouldProdBillofMaterBillSub_Insert and the
				// header insert commit or roll back together. The inserted HDate and HMakeDate
				// come from getdate(), and HMaker comes from ClsPub.CurUserName. The id fields are
				// concatenated as numbers, and the text fields go through SqlStr.
				this.oCn.BeginTran();

                // This deletes only an existing header with the same HInterID, so re-saving does
                // not duplicate it; entry rows are not deleted by this statement.
                this.oCn.RunProc("Delete From Gy_MouldProdBillofMaterBillMain  where HInterID=" + omodel.HInterID.ToString());
				//处理子表
                this.oCn.RunProc("EXEC h_p_Gy_MouldProdBillofMaterBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo)+"'");
				
				//处理主表
                this.oCn.RunProc("Insert Into Gy_MouldProdBillofMaterBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HVersion,HStatus,HPicNo,HMaterID,HMaterTypeID,HUnitID) " +
					" values('"+ BillType +"','"+HBillSubType+"'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(ClsPub.CurUserName) + "',getdate(),'" + SqlStr(omodel.HVersion) + "','"+ SqlStr(omodel.HStatus) + "','" + SqlStr(omodel.HPicNo) + "', " + omodel.HMaterID.ToString()+", "+ omodel.HMaterTypeID.ToString()+", "+ omodel.HUnitID.ToString()+") ");  
				
				
				// This is set before Commit, so a Commit failure ends in the catch with the error
				// text instead.
				sReturn="新增单据成功！";
                this.oCn.Commit();
				
				return true;

			}
			catch( Exception  ee)				
			{						
				sReturn=ee.Message;							
                // The rollback discards every step of this save before the exception is rethrown.
                this.oCn.RollBack();
				throw ee;
			} 
		}

		/// <summary>
		/// SQL字符串转义
		/// </summary>
		private static string SqlStr(string sValue)
		{
			// Null becomes an empty string, and each single quote is doubled to stay inside the
			// SQL literal; for example, x'y becomes x''y.
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

	}
}
