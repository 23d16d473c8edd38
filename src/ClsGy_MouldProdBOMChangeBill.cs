/*
 * Loads and saves one bill made of a header row in Gy_MouldProdBOMChangeBillMain and entry rows in
 * Gy_MouldProdBOMChangeBillSub, linked by HInterID. ShowBill fills the shared omodel and
 * DetailColl from the database through the base class connection oCn. AddBill_PDA writes omodel
 * back as a header row inside one transaction. Add1 totals a column over entry rows for one
 * material id. Text values placed into SQL strings pass through SqlStr first.
 */
using System;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
	/// <summary>
	/// 模治具变更单 
	/// </summary>
	public	class     ClsGy_MouldProdBOMChangeBill: DBUtility.ClsXt_BaseBill
	{
		/// <summary>
		/// Header values shared by two methods: ShowBill overwrites them from the database, and
		/// AddBill_PDA reads them, so callers must fill this object before saving.
		/// </summary>
		public ClsGy_MouldProdBOMChangeBillMain omodel = new ClsGy_MouldProdBOMChangeBillMain();
		/// <summary>
		/// Entry rows filled by ShowBill in HEntryID order; AddBill_PDA does not read this list.
		/// </summary>
		public  System.Collections.Generic.List<ClsGy_MouldProdBOMChangeBillSub> DetailColl=new System.Collections.Generic.List<ClsGy_MouldProdBOMChangeBillSub>(); 
		public ClsGy_MouldProdBOMChangeBill():base()
		{
            // Table names and the report title are handed to the base bill class through its
            // fields; Sub2 to Sub4 stay empty, so only one entry table is named.
            MvarItemKeySub = "Gy_MouldProdBOMChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_MouldProdBOMChangeBillMain";
            MvarReportTitle = "模治具变更单";
			// AddBill_PDA writes BillType and HBillSubType into new header rows, not
			// omodel.HBillType or omodel.HBillSubType, which only ShowBill fills.
			BillType="3835";   //此单据的类型
			HBillSubType="3835"; //此单据的子类型
		}
		~ClsGy_MouldProdBOMChangeBill()
		{
			DetailColl=null;
		}
        #region ShowBill
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据InterID</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet DetailDataSet;
            try
            {
                DataSet MasterDataSet = oCn.RunProcReturn("Select * from Gy_MouldProdBOMChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_MouldProdBOMChangeBillMain");
                // Nothing has been assigned yet, so returning false here leaves both omodel and
                // DetailColl as they were before the call.
                if (MasterDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MasterDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MasterDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MasterDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MasterDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The audit fields from here on keep the column as trimmed text rather than a
                // date, so a NULL column becomes an empty string through DBNull.ToString().
                omodel.HBackDate = MasterDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MasterDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MasterDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MasterDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MasterDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MasterDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MasterDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MasterDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MasterDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MasterDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MasterDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MasterDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MasterDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //增加新字段
                omodel.HICMOInterID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HMaterID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HUnitID"]);


                // Ordering by HEntryID keeps DetailColl in entry order; a bill with no entry rows
                // still returns true with an empty list.
                DetailDataSet = oCn.RunProcReturn("Select * from Gy_MouldProdBOMChangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Gy_MouldProdBOMChangeBillSub");


                // The list is cleared only after the header was found, so entries from an earlier
                // bill never mix with the newly loaded ones.
                DetailColl.Clear();
                for (int r = 0; r < DetailDataSet.Tables[0].Rows.Count; r++)
                {
                    ClsGy_MouldProdBOMChangeBillSub omodelDetail = new ClsGy_MouldProdBOMChangeBillSub();

                    omodelDetail.HInterID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HEntryID"]);

                    omodelDetail.HSourceInterID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = DetailDataSet.Tables[0].Rows[r]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = DetailDataSet.Tables[0].Rows[r]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[r]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[r]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(DetailDataSet.Tables[0].Rows[r]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(DetailDataSet.Tables[0].Rows[r]["HEntryCloseDate"]);

                    omodelDetail.HRemark = DetailDataSet.Tables[0].Rows[r]["HRemark"].ToString().Trim();
                    omodelDetail.HMaterID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HMaterID"]);
                    omodelDetail.HUnitID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HUnitID"]);
                    omodelDetail.HMustQty = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[r]["HMustQty"]);
                    omodelDetail.HQty = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[r]["HQty"]);
                    omodelDetail.HWhID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HWhID"]);
                    omodelDetail.HProcID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[r]["HProcID"]);
                    omodelDetail.HRemark2 = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HRemark2"]);
                    omodelDetail.HRemark3 = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HRemark3"]);
                    omodelDetail.HRemark4 = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[r]["HRemark4"]);
                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ee)
            {
                // The error text goes into sReturn and the exception is rethrown, so the caller
                // gets the failure both ways.
                sReturn = ee.Message;
                throw ee;
            }
        }
        #endregion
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
                    // Totals HUseLIfe over every entry row whose HMaterID equals HMould, across
                    // all bills; for example, two rows holding 100 and 250 give 350. An aggregate
                    // without GROUP BY returns a single row, which ClsPub.isLong converts.
                    MasterDataSet = this.oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Gy_MouldProdBOMChangeBillSub Where HMaterID=" + HMould.ToString(), "Gy_MouldProdBOMChangeBillSub");
                    if (MasterDataSet.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["sHUseLife"]);
                }
                catch (Exception)
                {

                    // Any failure returns -1 instead of throwing, so a caller must check for -1
                    // before using the value as a total.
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
				// In order, this deletes the old header, runs
				// h_p_Gy_MouldProdBOMChangeBillSub_Insert with HInterID and the escaped HBillNo,
				// then inserts the header. HDate and HMakeDate come from getdate() and HMaker from
				// ClsPub.CurUserName, so omodel.HDate and omodel.HMaker are ignored. All three
				// steps share one transaction.
				this.oCn.BeginTran();

                // This removes only the header row with this HInterID, so the insert below does
                // not add a second one; the statement leaves entry rows alone.
                this.oCn.RunProc("Delete From Gy_MouldProdBOMChangeBillMain  where HInterID=" + omodel.HInterID.ToString());
				//处理子表
                this.oCn.RunProc("EXEC h_p_Gy_MouldProdBOMChangeBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo)+"'");
				
				//处理主表
                this.oCn.RunProc("Insert Into Gy_MouldProdBOMChangeBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HICMOInterID,HICMOBillNo,HMaterID,HUnitID) " +
					" values('"+ BillType +"','"+HBillSubType+"'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(ClsPub.CurUserName) + "',getdate(), "+ omodel.HICMOInterID.ToString() + ",'"+ SqlStr(omodel.HICMOBillNo) + "'," + omodel.HMaterID.ToString() + ","+ omodel.HUnitID.ToString() + ") ");  
				
				
				// The success text is set before Commit; if Commit throws, the catch replaces it
				// with the error message.
				sReturn="新增单据成功！";
                this.oCn.Commit();
				
				return true;

			}
			catch( Exception  ee)				
			{						
				sReturn=ee.Message;							
                // The rollback undoes the delete and the procedure call before the exception is
                // rethrown.
                this.oCn.RollBack();
				throw ee;
			} 
		}

		/// <summary>
		/// SQL字符串转义
		/// </summary>
		private static string SqlStr(string sValue)
		{
			// Single quotes are doubled so a value stays inside its quoted SQL literal; for
			// example, a'b becomes a''b, and null becomes an empty string written as ''.
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

	}
}
