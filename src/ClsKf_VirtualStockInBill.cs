/*
 * Loads and saves a virtual-stock inbound bill kept in a header table, a line table and a WMS
 * scheme table, all through the base class's connection oCn cast to ClsSqlHelper. ShowBill reads
 * one header into omodel and its lines into DetailColl. ShowBill_Scheme fills DetailSubColl from
 * the WMS table, filtered by this bill's type. AddBill_PDA writes the header from omodel inside a
 * transaction, and CheckKF asks a stored procedure for a stock-check verdict. Each method reports
 * a message through its ref sReturn argument.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using System.Windows.Forms;

using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Bill class for the virtual stock inbound document; the table keys and bill type it works
    /// with are fixed in the constructor.
    /// </summary>
    public class ClsKf_VirtualStockInBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Shared header state: ShowBill fills it from the database and AddBill_PDA reads it, so a
        /// caller must set HInterID, HBillNo and the other inserted fields before calling
        /// AddBill_PDA.
        /// </summary>
        public Model.ClsKf_VirtualStockInBillMain omodel = new Model.ClsKf_VirtualStockInBillMain();
        /// <summary>
        /// Line rows of the current bill, cleared and rebuilt by every ShowBill call that finds a
        /// header.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsKf_VirtualStockInBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsKf_VirtualStockInBillSub>();
        /// <summary>
        /// WMS scheme rows of the current bill, cleared and rebuilt by every ShowBill_Scheme call.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsKf_VirtualStockInBillScheme> DetailSubColl = new System.Collections.Generic.List<Model.ClsKf_VirtualStockInBillScheme>();

        /// <summary>
        /// Registers Kf_VirtualStockBillMain as the header table and Kf_VirtualStockBillSub as the
        /// only line table, leaving the other sub keys empty; BillType is later used both as the
        /// scheme-table filter and as the inserted header value.
        /// </summary>
        public ClsKf_VirtualStockInBill()
        {
            this.MvarItemKeySub = "Kf_VirtualStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Kf_VirtualStockBillMain";
            this.MvarReportTitle = "虚仓入库单";
            this.BillType = "1235";
            this.HBillSubType = "1235";
        }

        ~ClsKf_VirtualStockInBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        ///  显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //1.Main
                DataSet oDsMain = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_VirtualStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_VirtualStockBillMain");
                if (oDsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDsMain.Tables[0].Rows[0]["HDate"]);
                // Text columns go through ToString().Trim(), so a database null becomes an empty
                // string, while numeric, date and flag columns go through the ClsPub conversion
                // helpers.
                omodel.HBillNo = oDsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Back, check, make and update dates are kept as text in the model, unlike HDate,
                // which is converted with isDate.
                omodel.HBackDate = oDsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ClsPub.isStrNull(oDsMain.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HUpDater = oDsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ClsPub.isStrNull(oDsMain.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseMan = oDsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ClsPub.isStrNull(oDsMain.Tables[0].Rows[0]["HDeleteDate"]);
                omodel.HDeleteMan = oDsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HSupID"]);
                omodel.HCusID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HCusID"]);
                omodel.HVirtualStockClassID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HVirtualStockClassID"]);
                omodel.HWHID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oDsMain.Tables[0].Rows[0]["HDeptID"]);

                //2.Sub
                DataSet oDsSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_VirtualStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_VirtualStockBillSub");
                // Clearing first keeps lines from an earlier bill out of the list; a bill with
                // zero line rows still succeeds, with an empty DetailColl.
                DetailColl.Clear();
                for (int i = 0; i < oDsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_VirtualStockInBillSub model = new Model.ClsKf_VirtualStockInBillSub();
                    model.HInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = oDsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = oDsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(oDsSub.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(oDsSub.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(oDsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = oDsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    model.HMaterID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HUnitID"]);
                    model.HQtyMust = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HQtyMust"]);
                    model.HQty = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HQty"]);
                    model.HWHID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HWHID"]);
                    model.HSCWHID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSCWHID"]);
                    model.HSPID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSPID"]);
                    model.HSCSPID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSCSPID"]);
                    model.HSPGroupID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSPGroupID"]);
                    model.HBatchNo = ClsPub.isStrNull(oDsSub.Tables[0].Rows[i]["HBatchNo"]);
                    model.HDate = ClsPub.isDate(oDsSub.Tables[0].Rows[i]["HDate"]);

                    this.DetailColl.Add(model);
                }
                // The success message is set only after the header and every line row have been
                // copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // can also read the error text from sReturn.
                sReturn = e.Message;
                throw e;
            }
        }

        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Rows are matched on both HInterID and this bill's BillType; the nolock hint
                // makes the read skip waiting on locks held by other transactions.
                DataSet Detailt = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_VirtualStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_VirtualStockBillSub_WMS");
                // Unlike ShowBill there is no not-found check: an empty result gives an empty
                // DetailSubColl and a true return.
                DetailSubColl.Clear();
                for (int i = 0; i < Detailt.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_VirtualStockInBillScheme model = new Model.ClsKf_VirtualStockInBillScheme();
                    // Each cell is turned into a string before conversion, so the ClsPub helpers
                    // receive text here rather than the raw column value.
                    model.HInterID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HInterID"].ToString());
                    model.HEntryID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HEntryID"].ToString());
                    model.HItemID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HItemID"].ToString());
                    model.HBillType = Detailt.Tables[0].Rows[i]["HBillType"].ToString();
                    model.HMaterID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HMaterID"].ToString());
                    model.HProcID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HProcID"].ToString());
                    model.HWhID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HWhID"].ToString());
                    model.HGroupID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HGroupID"].ToString());
                    model.HQty = ClsPub.isDoule(Detailt.Tables[0].Rows[i]["HQty"].ToString());
                    model.HBarCode = Detailt.Tables[0].Rows[i]["HBarCode"].ToString();
                    model.HAddr = Detailt.Tables[0].Rows[i]["HAddr"].ToString();
                    model.HMaker = Detailt.Tables[0].Rows[i]["HMaker"].ToString();
                    model.HMakeDate = ClsPub.isDate(Detailt.Tables[0].Rows[i]["HMakeDate"].ToString());
                    model.HSourceInterID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    model.HSourceEntryID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    model.HSourceBillType = Detailt.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    model.HSourceBillNo = Detailt.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    model.HSourceItemID = ClsPub.isLong(Detailt.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(model);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }

        //PDA新增
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // Single quotes are doubled so these values can sit inside the SQL string literals
                // built below.
                string sBillNo = (omodel.HBillNo ?? "").Replace("'", "''");
                string sRemark = (omodel.HRemark ?? "").Replace("'", "''");
                string sUserName = (ClsPub.CurUserName ?? "").Replace("'", "''");
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Delete From Kf_VirtualStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Kf_VirtualStockInBillSub_Insert " + omodel.HInterID.ToString() + ",'" + sBillNo + "'");

                ((ClsSqlHelper)oCn).RunProc("Insert Into Kf_VirtualStockBillMain   " +
                                                            "(HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID)  " +
                                                            " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + sBillNo + "','" + omodel.HDate.ToString() + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" +
                                                            sRemark + "','" + sUserName + "',getdate(), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() +
                                                            "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString()
                                                            + ") ");

                // The message is set before Commit; if Commit throws, the catch block replaces it
                // with the error text.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw e;
            }
        }

        //检查库存
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            // The dataset is created up front and then replaced by the procedure's result.
            DataSet oDs = new DataSet();
            try
            {
                // The bill key and iType are passed straight to the stock-check procedure; the
                // table name given for the result is only a label for the returned DataSet.
                oDs = ((ClsSqlHelper)oCn).RunProcReturn("exec  h_p_Kf_VirtualStockBillSub_CheckKF  " + lngBillKey.ToString() + "," + iType.ToString() + "", "gy_czygl");
                // A null result or an empty first table returns false without touching sReturn, so
                // the caller's previous message stays in place.
                if (oDs == null || oDs.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // The first column is the verdict and the second the message: a row of "N" and a
                // text returns false with that text, while any other verdict, even empty, returns
                // true with the second column as the message.
                if (ClsPub.isStrNull(oDs.Tables[0].Rows[0][0]) == "N")
                {
                    sReturn = ClsPub.isStrNull(oDs.Tables[0].Rows[0][1]);
                    return false;
                }
                sReturn = ClsPub.isStrNull(oDs.Tables[0].Rows[0][1]);
                return true;
            }
            catch (Exception e)
            {
                // Exceptions are reported through sReturn and also rethrown, as in the other
                // methods.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
