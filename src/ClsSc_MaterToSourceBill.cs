/*
 * Loads one material-loading bill, a header row plus its detail rows, from the
 * Sc_MaterToSourceBillMain and Sc_MaterToSourceBillSub tables into in-memory objects. The
 * constructor fills the base-class keys, title and bill type. ShowBill queries the header by
 * HInterID into omodel, then replaces DetailColl with the detail rows in HEntryID order. Callers
 * read the result from omodel and DetailColl after ShowBill returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Sets no state of its own beyond the two public fields; the database connection, oCn, comes
    /// from ClsXt_BaseBill.
    /// </summary>
    public class ClsSc_MaterToSourceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that ShowBill fills. The same instance is kept across calls and its fields
        /// are overwritten, so a reference held by a caller sees each new load.
        /// </summary>
        public ClsSc_MaterToSourceBillMain omodel = new ClsSc_MaterToSourceBillMain();
        /// <summary>
        /// Detail rows of the most recently shown bill, in ascending HEntryID order.
        /// </summary>
        public List<ClsSc_MaterToSourceBillSub> DetailColl = new List<ClsSc_MaterToSourceBillSub>();
        /// <summary>
        /// Only one detail table exists for this bill, so the second to fourth sub keys are left
        /// empty.
        /// </summary>
        public ClsSc_MaterToSourceBill()
        {
            //子单据类型
            MvarItemKeySub = "Sc_MaterToSourceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MaterToSourceBillMain";//当前联查类型
            MvarReportTitle = "上料单";//报表标题
            BillType = "3786";
        }
        /// <summary>
        /// The finalizer only drops the list reference and releases no database resources.
        /// </summary>
        ~ClsSc_MaterToSourceBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Returns false with a message only when no header row matches lngBillKey. A header with
        /// zero detail rows still returns true with an empty DetailColl. Any other error is
        /// rethrown rather than turned into false.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)   //显示单据数据
        {
            try
            {

                // The cast throws InvalidCastException if the base connection object is not a
                // ClsSqlHelper. The catch below records that message and rethrows it.
                ClsSqlHelper oC = (ClsSqlHelper)oCn;
                // HInterID is the bill's internal key. Only Tables[0] of the returned DataSet is
                // read, and only its first row is used.
                DataSet oDsA = oC.RunProcReturn("Select * from Sc_MaterToSourceBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MaterToSourceBillMain");
                if (oDsA.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Every header column is read from row 0. Columns read with ToString().Trim()
                // become an empty string for DBNull, because DBNull.ToString() returns "".
                omodel.HYear = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDsA.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDsA.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDsA.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDsA.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackRemark = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HBackRemark"]);
                // Audit dates are kept as trimmed text, not converted to dates, so a NULL date
                // arrives as "".
                omodel.HBackDate = oDsA.Tables[0].Rows[0]["HBackDate"].ToString().Trim();  //退审日期
                omodel.HBacker = oDsA.Tables[0].Rows[0]["HBacker"].ToString().Trim();		//退审人
                omodel.HCheckDate = oDsA.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();	//审核日期
                omodel.HChecker = oDsA.Tables[0].Rows[0]["HChecker"].ToString().Trim();  //审核人
                omodel.HMaker = oDsA.Tables[0].Rows[0]["HMaker"].ToString().Trim();  //制单人
                omodel.HMakeDate = oDsA.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();  //制单日期
                omodel.HUpDateDate = oDsA.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();  //修改日
                omodel.HUpDater = oDsA.Tables[0].Rows[0]["HUpDater"].ToString().Trim();		//修改人

                omodel.HCloseDate = oDsA.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();  //关闭日期
                omodel.HCloseMan = oDsA.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();		//关闭人
                omodel.HCloseType = ClsPub.isBool(oDsA.Tables[0].Rows[0]["HCloseType"]);  //是否真正关闭
                omodel.HDeleteDate = oDsA.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDsA.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HMainSourceBillType = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HMainSourceBillNo"]);
                omodel.HPrintQty = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HPrintQty"]);
                omodel.HProcExchInterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HProcExchBillNo"]);
                omodel.HICMOInterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HSourceID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HSourceID"]);
                omodel.HProcID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HProcID"]);
                omodel.HMaterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HMaterID"]);
                omodel.HSourceBarCode = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HSourceBarCode"]);
                omodel.HEquipID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HEquipID"]);
                omodel.HWorkerID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HWorkerID"]);
                omodel.HWorkerBarCode = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HWorkerBarCode"]);
                omodel.HGroupID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HGroupID"]);

                // Detail rows are sorted by HEntryID in SQL, so the list index follows entry
                // order. For example, entries 3, 1, 2 load as 1, 2, 3.
                DataSet oDsC = oC.RunProcReturn("Select * from Sc_MaterToSourceBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MaterToSourceBillSub");
                // The list is cleared here, after the header was found, so a "not found" call
                // leaves the previous bill's details in place. An exception thrown after this line
                // can leave the list partly filled.
                this.DetailColl.Clear();
                for (int i = 0; i < oDsC.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MaterToSourceBillSub oSub = new ClsSc_MaterToSourceBillSub();
                    oSub.HInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HInterID"]);
                    oSub.HBillNo_bak = ClsPub.isStrNull(oDsC.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSub.HEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = oDsC.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = oDsC.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(oDsC.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(oDsC.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(oDsC.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = oDsC.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // These columns are passed to the converters as strings from ToString();
                    // DBNull reaches them as "".
                    oSub.HMaterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HMaterID"].ToString());
                    oSub.HUnitID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HUnitID"].ToString());
                    oSub.HQty = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HQty"].ToString());
                    oSub.HPieceQty = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HPieceQty"].ToString());
                    oSub.HScanDate = ClsPub.isDate(oDsC.Tables[0].Rows[i]["HScanDate"].ToString());
                    oSub.HBarCode = ClsPub.isStrNull(oDsC.Tables[0].Rows[i]["HBarCode"]);
                    oSub.HBarCode_Pack = ClsPub.isStrNull(oDsC.Tables[0].Rows[i]["HBarCode_Pack"]);
                    
                    // Each row gets a new object, so entries in the list never share state.
                    this.DetailColl.Add(oSub);
                }
                sReturn = "显示单据成功！";
            }
            catch (Exception er)
            {
                // The message is stored for the caller and the exception is then rethrown, so the
                // caller must catch it. sReturn is not paired with a false return on this path.
                sReturn = er.Message;
                throw er;
            }

            return true;
        }
    }
}
