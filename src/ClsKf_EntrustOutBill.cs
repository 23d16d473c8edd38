/*
 * Loads and saves an outsourced-processing outbound stock bill kept in the Kf_ICStockBillMain
 * header table and the Kf_ICStockBillSub detail table, keyed by HInterID. ShowBill reads one
 * header row into omodel and every matching detail row into DetailColl. AddBill_PDA works from the
 * values the caller has put in omodel. It derives the year and period, then in one transaction
 * rewrites the header, runs the detail, relation, ERP and stock procedures, and commits only if
 * the barcode quantity check reports success. SqlStr escapes the text values that are concatenated
 * into these SQL strings.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using DBUtility;
using Pub_Class;
using System.Collections.Generic;
using Model;
using System.Security.Cryptography;

namespace DAL
{
	/// <summary>
	/// 委外加工出库单
	/// </summary>
	public class ClsKf_EntrustOutBill :ClsXt_BaseBill
	{
		/// <summary>
		/// Header state shared by both methods: ShowBill overwrites its fields from the database,
		/// and AddBill_PDA reads it to build its SQL and writes HYear and HPeriod back into it.
		/// </summary>
		public Model.ClsKf_EntrustOutBillMain omodel = new Model.ClsKf_EntrustOutBillMain();
		/// <summary>
		/// ShowBill clears this list and refills it with one entry per Kf_ICStockBillSub row for
		/// the bill, in the order the query returns them.
		/// </summary>
		public List<Model.ClsKf_EntrustOutBillSub> DetailColl = new List<ClsKf_EntrustOutBillSub>(); 

        #region "构造与析构"

        /// <summary>
        /// Points the base bill at Kf_ICStockBillMain as the header table and Kf_ICStockBillSub as
        /// the only detail table, leaving the extra detail keys empty. BillType and HBillSubType
        /// are both "1211", and AddBill_PDA writes these two values into the new header row.
        /// </summary>
        public ClsKf_EntrustOutBill()
		{
			MvarItemKeySub = "Kf_ICStockBillSub";
			MvarItemKeySub2 ="";
			MvarItemKeySub3 ="";
			MvarItemKeySub4 ="";
			MvarItemKey ="Kf_ICStockBillMain";
			MvarReportTitle ="委外加工出库单";
			BillType="1211";
			HBillSubType="1211";
		}
        ~ClsKf_EntrustOutBill()
		{
			DetailColl =null; 
		}

        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// a'b becomes a''b. A null value becomes an empty string, so the literal is written as ''
        /// rather than failing.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据主键HInterID</param>
        /// <param name="sReturn">成功显示单据返回:显示单据成功！ 其他：错误消息</param>
        /// <returns>成功显示单据返回:true 失败返回:false</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so it is concatenated as plain digits. Only the first table
                // of the result and, below, only its first row are read.
                DataSet odsMain = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // No header row means there is no bill with this key, so the method returns false
                // before omodel or DetailColl are changed.
                if (odsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(odsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = odsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // Audit dates and user names are kept as trimmed text rather than converted.
                // DBNull.ToString() returns an empty string, so a NULL column becomes "" here.
                omodel.HBackDate = odsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = odsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(odsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = odsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HEmpID"]);
                // The HManagerID column is stored in the model property spelled HMangerID, and
                // AddBill_PDA writes that same property back to HManagerID.
                omodel.HMangerID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(odsMain.Tables[0].Rows[0]["HRedBlueFlag"]);

                // The detail query has no ORDER BY, so the order of entries in DetailColl is
                // whatever order the database returns the rows in.
                DataSet odsSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                // Clearing first keeps a second ShowBill call on the same object from appending
                // the new bill's lines to the previous bill's lines.
                DetailColl.Clear();
                for (int i = 0; i < odsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_EntrustOutBillSub omodelSub = new Model.ClsKf_EntrustOutBillSub();

                    omodelSub.HInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = odsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = odsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(odsSub.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(odsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = odsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(odsSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HBatchNo"]);
                    omodelSub.HPOOrderInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelSub.HPOOrderBillNo = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelSub.HSeOrderInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // The message is stored in sReturn and the exception is rethrown, so a query
                // failure reaches the caller as an exception rather than as a false result.
                sReturn = err.Message;

                throw err;
            }

        }
        
         /// 新增PDA单据
        /// <summary>
        /// 新增PDA单据
        /// 使用本过程前，请先设置 omodel字段 子对象DetailColl字段
        /// </summary>
        /// <param name="sReturn">成功新增单据返回:新增单据成功！ 其他：错误消息</param>
        /// <returns>成功返回  新增单据成功！ 其他：错误消息 true    失败：false</returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // These three locals receive the outputs of the period check: the error text, the
                // fiscal year and the period.
                string sErr="";
                int iYear=0;
                int iPeriod=0;
                // The year and period come from omodel.HDate. If the date is not accepted, the
                // method returns false before any transaction is opened, so nothing is written.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate,ref iYear,ref iPeriod,ref sErr))
                {
                    sReturn=sErr;
                    return false;
                }
                // Next, inside one transaction, the method deletes any header already using this
                // HInterID and runs the detail insert procedure with the key and bill number. It
                // then inserts the new header with the make date set to today, runs the relation
                // update, and marks the bill checked with the maker as checker and HBillStatus 2.
                // Finally it calls the ERP insert, relate-data, check and stock procedures in that
                // fixed order before the barcode check.
                omodel.HYear=iYear;
                omodel.HPeriod=iPeriod;

                ((ClsSqlHelper)oCn).BeginTran();

                ((ClsSqlHelper)oCn).RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Kf_EntrustOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                ((ClsSqlHelper)oCn).RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "+
                " values('" + BillType + "','" + base.HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlStr(omodel.HMainSourceBillType) + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HMangerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_UpDatePPBomRelation_Add "+omodel.HInterID.ToString());

                //更新审核人
                ((ClsSqlHelper)oCn).RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //更新K/3
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_EntrustOutBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_EntrustOutBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_EntrustOutBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_EntrustOutBill_UpdateStock " + omodel.HInterID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_EntrustOutBill_UpdateOrderStock " + omodel.HInterID.ToString());

                //更新条码数量，来控制出入库
                DataSet odsBarCode = ((ClsSqlHelper)oCn).RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(),
                  "h_p_KF_ICInventoryBarCodeQtyCtrl");
                // The barcode procedure returns a row whose first column is a status and whose
                // second is a message. Any status other than 1 rolls back every statement above,
                // including the header delete and insert, and returns the message with false. If
                // the result has no row, the Rows[0] access throws, and the catch block below
                // rolls back.
                if (ClsPub.isLong(odsBarCode.Tables[0].Rows[0][0]) != 1)
                {
                    sReturn = ClsPub.isStrNull(odsBarCode.Tables[0].Rows[0][1]);
                    ((ClsSqlHelper)oCn).RollBack();
                    return false;
                }

                // The commit is reached only after every statement has run without an exception
                // and the barcode check has returned 1.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                // If any statement in the transaction throws, the whole transaction is rolled back
                // before the exception is rethrown, with its message left in sReturn.
                sReturn = err.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw err;
            }
        }

	}
}
