/*
 * Loads and saves mould borrow-in bills held in a header table, Sc_MouldStockBillMain, and a
 * detail table, Sc_MouldStockBillSub, both keyed by HInterID. ShowBill reads one bill's header
 * into omodel and its detail rows, in entry order, into DetailColl. AddBill_PDA takes the header
 * already set in omodel and, inside one transaction, deletes any header row with that HInterID,
 * runs a stored procedure with the id and bill number, and inserts a new header row. SqlText
 * doubles single quotes in every text value placed between quotes in that SQL.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DBUtility;
namespace DAL
{
        /// <summary>
        /// Bill handler for type 3829; it relies on the inherited oCn connection and the BillType
        /// and HBillSubType values set in the constructor.
        /// </summary>
        public class ClsSc_MouldBorrowInBill:ClsXt_BaseBill
	{
		//所有变量定义
		public Model.ClsSc_MouldStockBillMain omodel = new Model.ClsSc_MouldStockBillMain();  //模具暂借入库单主表
		/// <summary>
		/// Detail lines of the current bill, rebuilt by ShowBill in HEntryID order.
		/// </summary>
		public List<Model.ClsSc_MouldStockBillSub> DetailColl = new List<Model.ClsSc_MouldStockBillSub>();    //模具暂借入库单子表表
		//初始化
		public ClsSc_MouldBorrowInBill()
		{
			// Header and detail table names used by this bill.
			MvarItemKeySub = "Sc_MouldStockBillSub"; //子表
			// The bill has only one detail level, so the deeper level keys stay empty.
			MvarItemKeySub2 = ""; //第三层
			MvarItemKeySub3 = ""; //第四层
			MvarItemKeySub4 = ""; //第五层
			MvarItemKey = "Sc_MouldStockBillMain"; //单据名称
			MvarReportTitle = "模具暂借入库单";  //模板文件名称
			// AddBill_PDA writes BillType and HBillSubType into the HBillType and HBillSubType
			// columns, so every saved header gets 3829 in both.
			BillType = "3829";	//单据类型
			HBillSubType = "3829";
		}
		//析构
		~ClsSc_MouldBorrowInBill()
		{	
			// Drops the reference to the detail list when the object is finalized.
			DetailColl = null;
		}
		/// <summary>
		/// 显示单据
		/// </summary>
		/// <param name="lngBillKey"></param>
		/// <param name="sReturn"></param>
		/// <returns></returns>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
			// Any database error leaves the message in sReturn and is thrown again, so the caller
			// gets both.
			try
			{
				//表头
				DataSet oData = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
				// A missing header returns false before DetailColl is cleared, so omodel and
				// DetailColl keep whatever an earlier call loaded.
				if(oData.Tables[0].Rows.Count <= 0)
				{
					// Message shown when no header row matches lngBillKey.
					sReturn = "单据未找到！";
					return false;
				}
				else
				{
                    // Only the first row is read; numeric, date and flag columns go through the
                    // ClsPub converters, and text columns are trimmed.
                    omodel.HYear             = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                    omodel.HPeriod           = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                    omodel.HBillType         = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillType"]);
                    omodel.HBillSubType      = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillSubType"]);
                    omodel.HInterID          = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                    omodel.HDate             = Pub_Class.ClsPub.isDate(oData.Tables[0].Rows[0]["HDate"]);
					// ToString on a DBNull value gives an empty string, so a null HBillNo becomes
					// "" here.
					omodel.HBillNo=oData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    omodel.HBillStatus       = Pub_Class.ClsPub.isInt(oData.Tables[0].Rows[0]["HBillStatus"]);
                    omodel.HCheckItemNowID   = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID  = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNextID"]);
                    omodel.HCheckFlowID      = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckFlowID"]);
					omodel.HRemark=oData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
					// The back, check, make, update, close and delete dates are kept as trimmed
					// text, not parsed as dates.
					omodel.HBackDate=oData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
					omodel.HBacker=oData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
					omodel.HCheckDate=oData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
					omodel.HChecker=oData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
					omodel.HMaker=oData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
					omodel.HMakeDate=oData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
					omodel.HUpDateDate=oData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
					omodel.HUpDater=oData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
					omodel.HCloseDate=oData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
					omodel.HCloseMan=oData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    // The close type and red/blue flag are read as booleans.
                    omodel.HCloseType        = Pub_Class.ClsPub.isBool(oData.Tables[0].Rows[0]["HCloseType"]);
					omodel.HDeleteDate=oData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
					omodel.HDeleteMan=oData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                    omodel.HSupID            = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HSupID"]);
                    omodel.HWHID             = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HWHID"]);
                    omodel.HSCWHID           = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HSCWHID"]);
                    omodel.HEmpID            = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HEmpID"]);
                    omodel.HManagerID        = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HManagerID"]);
                    omodel.HSecManagerID     = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HSecManagerID"]);
                    omodel.HKeeperID         = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HKeeperID"]);
                    omodel.HDeptID           = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[0]["HDeptID"]);
                    omodel.HExplanation      = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[0]["HExplanation"]);
                    omodel.HInnerBillNo      = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[0]["HInnerBillNo"]);
                    // HRedBlueFlag is the last header field; the detail query comes next.
                    omodel.HRedBlueFlag      = Pub_Class.ClsPub.isBool(oData.Tables[0].Rows[0]["HRedBlueFlag"]);
				}
				//表身
				oData = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
				// Cleared first so a second ShowBill does not append to lines from an earlier
				// bill.
				DetailColl.Clear();
				// Runs once per detail row; with no rows DetailColl stays empty and the method
				// still reports success.
				for(int i=0;i<=oData.Tables[0].Rows.Count-1;i++)
				{
					// A new model object per row, so each list entry is separate.
					Model.ClsSc_MouldStockBillSub oModelSub=new Model.ClsSc_MouldStockBillSub();
                    oModelSub.HInterID         = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HInterID"]);
                    oModelSub.HEntryID         = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HEntryID"]);
                    oModelSub.HSourceInterID   = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelSub.HSourceEntryID   = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HSourceEntryID"]);
					oModelSub.HSourceBillType=oData.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					oModelSub.HSourceBillNo=oData.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelSub.HRelationQty     = Pub_Class.ClsPub.isDoule(oData.Tables[0].Rows[i]["HRelationQty"]);
                    oModelSub.HRelationMoney   = Pub_Class.ClsPub.isDoule(oData.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelSub.HCloseMan        = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HCloseMan"]);
                    oModelSub.HCloseType       = Pub_Class.ClsPub.isBool(oData.Tables[0].Rows[i]["HCloseType"]);
                    oModelSub.HEntryCloseDate  = Pub_Class.ClsPub.isDate(oData.Tables[0].Rows[i]["HEntryCloseDate"]);
					oModelSub.HRemark=oData.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oModelSub.HMaterID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HMaterID"]);
                    oModelSub.HPropertyID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HPropertyID"]);
                    oModelSub.HSecUnitID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HSecUnitID"]);
                    oModelSub.HSecUnitRate = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HSecUnitRate"]);
                    oModelSub.HUnitID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HUnitID"]);
                    oModelSub.HQtyMust = Pub_Class.ClsPub.isDoule(oData.Tables[0].Rows[i]["HQtyMust"]);
                    oModelSub.HQty = Pub_Class.ClsPub.isDoule(oData.Tables[0].Rows[i]["HQty"]);
                    oModelSub.HPrice = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HPrice"]);
                    oModelSub.HMoney = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HMoney"]);
                    oModelSub.HWHID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HWHID"]);
                    oModelSub.HSCWHID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HSCWHID"]);
                    oModelSub.HSPID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HSPID"]);
                    oModelSub.HSCSPID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HSCSPID"]);
                    oModelSub.HSPGroupID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HSPGroupID"]);
                    oModelSub.HBatchNo = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HBatchNo"]);
                    oModelSub.HDesignLife = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HDesignLife"]);
                    oModelSub.HLeaveLife = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HLeaveLife"]);
                    oModelSub.HUseLife = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HUseLife"]);
                    oModelSub.HUseLifeQty = Pub_Class.ClsPub.isDoule(oData.Tables[0].Rows[i]["HUseLifeQty"]);
                    oModelSub.HNewLifeQty = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HNewLifeQty"]);
                    oModelSub.HNewModel = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HNewModel"]);
                    oModelSub.HWallThickness = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HWallThickness"]);
                    oModelSub.HHardness = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HHardness"]);
                    oModelSub.HLastProdModel = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HLastProdModel"]);
                    oModelSub.HDiameter = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HDiameter"]);
                    oModelSub.HBackFlag = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HBackFlag"]);
                    oModelSub.HNowModel = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HNowModel"]);
                    oModelSub.HNowLife = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HNowLife"]);
                    oModelSub.HMouldType = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HMouldType"]);
                    oModelSub.HInitModel = Pub_Class.ClsPub.isStrNull(oData.Tables[0].Rows[i]["HInitModel"]);
                    oModelSub.HInitDesignLife = Pub_Class.ClsPub.isSingle(oData.Tables[0].Rows[i]["HInitDesignLife"]);
                    oModelSub.HLifeUnitID = Pub_Class.ClsPub.isLong(oData.Tables[0].Rows[i]["HLifeUnitID"]);
					// Rows arrive ordered by HEntryID, so the list index follows entry order.
					DetailColl.Add(oModelSub);
				}
				// Success needs only the header to exist; the detail count is not checked.
				sReturn = "显示单据成功！";
				return true;
			}
			catch(Exception Ex)
			{
				// The message is stored before the rethrow, so a caller that catches the exception
				// can still read sReturn.
				sReturn=Ex.Message;
				throw Ex;
			}
			
		}
        /// <summary>
        /// Saves the header in omodel under omodel.HInterID, replacing any header row with the same
        /// id; the caller must set HInterID, HBillNo and the other header fields first.
        /// </summary>
        public Boolean AddBill_PDA(ref string sReturn)
        {
            try
            {
                // The delete, procedure call and insert share one transaction, so they all commit
                // or all roll back.
                oCn.BeginTran();
                //表头
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // Runs between the delete and the insert with the id and the escaped bill number;
                // for example, HInterID 1001 and HBillNo A'1 send 1001,'A''1'.
                oCn.RunProc("EXEC h_p_Sc_MouldBorrowInBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // HDate and HMakeDate take the server's getdate(), not omodel.HDate; HMaker is the
                // current user name from ClsPub, and numeric ids are written unquoted.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain   " +
                    " (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate," +
                    "HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID," +
                    "HExplanation,HInnerBillNo,HRedBlueFlag) " +
                    " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) +
                    "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(Pub_Class.ClsPub.CurUserName) + "',getdate(), " +
                    omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() +
                    "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() +
                    ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + Pub_Class.ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                // The message is set before Commit, so it is already filled if Commit throws and
                // the catch replaces it.
                sReturn = "新增单据成功！";
                // Commit comes after all three statements have run.
                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                // Rollback undoes the delete too, so a failed save leaves the earlier header row
                // in place.
                oCn.RollBack();
                throw Ex;
            }
        }
        //SQL字符串转义
        private static string SqlText(string sValue)
        {
            // A null value becomes an empty string and each ' becomes '', so O'Neil is written
            // inside quotes as O''Neil.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
	}
}
