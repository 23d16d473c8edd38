/*
 * Loads and approves material scrap request bills, each a header row plus detail lines. ShowBill
 * fills omodel from the header table and rebuilds DetailColl from the detail table in HEntryID
 * order. CheckBill stamps the current user and a date on the header row, creates an id and a bill
 * number under code "1207", and passes them with the request key to the stored procedure
 * h_p_Kf_MoveStockBill_Add. All of this runs in one transaction on oCn. Every text value that
 * CheckBill places inside quoted SQL literals first passes through SqlText.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
namespace DAL
{
	public class ClsSc_MateWasterRequestBill:ClsXt_BaseBill
	{
        public ClsSc_MateWasterRequestBillMain omodel = new ClsSc_MateWasterRequestBillMain();
        public System.Collections.Generic.List<ClsSc_MateWasterRequestBillSub> DetailColl = new System.Collections.Generic.List<ClsSc_MateWasterRequestBillSub>();
        public ClsSc_MateWasterRequestBill()
		{
            // MvarItemKey also names the table that CheckBill updates, so changing it changes that
            // update's target as well.
            MvarItemKeySub = "Sc_MateWasterRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MateWasterRequestBillMain";
            MvarReportTitle = "报废申请单";
            // The type and subtype are given the same code.
            BillType = "3735";
            HBillSubType = "3735";//物料报废
        }

        ~ClsSc_MateWasterRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Turns null into an empty string and doubles each single quote, so a value such as O'Neil
        /// is written as 'O''Neil' and stays a single literal. It only protects values placed
        /// between single quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Same contract as the other ShowBill methods: false with the not-found message when the
        /// header row is missing, true on success, and on an exception the message goes to sReturn
        /// before it is rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet ds = oCn.RunProcReturn("Select * from Sc_MateWasterRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MateWasterRequestBillMain");
                // Checked before any field is set, so a missing bill leaves the previous contents
                // in place.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 of the header result is read.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                // The audit stamps are kept as trimmed strings; only HDate is converted with
                // ClsPub.isDate.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);

                //以下为本单据所特有的属性
                //-----------------------------------------------------------------------

                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HStockType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HStockType"]);
               



                //获取表身信息
                DataSet ds2;
                ds2 = oCn.RunProcReturn("Select * from Sc_MateWasterRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MateWasterRequestBillSub");
                // The detail list is cleared before refilling so earlier lines do not remain.
                DetailColl.Clear();
                // The loop runs up to Count - 1 inclusive; a bill with no lines gives an empty
                // DetailColl and still returns true.
                for (int j = 0; j <= ds2.Tables[0].Rows.Count - 1; j++)
                {
                    ClsSc_MateWasterRequestBillSub cls = new ClsSc_MateWasterRequestBillSub();
                    cls.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HInterID"]);
                    cls.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HEntryID"]);
                    cls.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HSourceInterID"]);
                    cls.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HSourceEntryID"]);
                    cls.HSourceBillType = ds2.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    cls.HSourceBillNo = ds2.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    cls.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[j]["HRelationQty"]);
                    cls.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[j]["HRelationMoney"]);
                    cls.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HCloseMan"]);
                    cls.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[j]["HCloseType"]);
                    cls.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[j]["HEntryCloseDate"]);
                    cls.HRemark = ds2.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                   
                    //以下为本单据所特有的属性
                    //------------------------------------------------------------

                    cls.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HMaterID"]);
                    // Both the id and the number text are kept for the material, and likewise for
                    // the unit.
                    cls.HMaterNumber = ds2.Tables[0].Rows[j]["HMaterNumber"].ToString().Trim();
                    cls.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HUnitID"]);
                    cls.HUnitNumber = ds2.Tables[0].Rows[j]["HUnitNumber"].ToString().Trim();
                    cls.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HBatchNo"]);
                    cls.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[j]["HQty"]);
                    cls.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[j]["HPrice"]);
                    // HMoney is taken as stored, not recomputed here from HQty and HPrice.
                    cls.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[j]["HMoney"]);
                    cls.HICMOInterID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HICMOInterID"]);
                    cls.HICMOBillNo = ds2.Tables[0].Rows[j]["HICMOBillNo"].ToString().Trim();
                    
                    //-----------------------------------------------------------
                    DetailColl.Add(cls);                   
                }
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }
        }

        /// <summary>
        /// lngBillKey is the HInterID of the request. The method returns true with an empty sReturn
        /// on success; on failure it rolls back, puts the message in sReturn and rethrows.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The same user name is written as the checker and passed as the last argument to
                // the procedure.
                string sChecker = ClsPub.CurUserName;
                string sCheckDate = ClsPub.GetServerDate(-1);
                // This update and the procedure call below run in one transaction, so if the
                // procedure fails the checker stamp is undone.
                oCn.BeginTran();
                // The update targets the table named by MvarItemKey and matches on the numeric
                // key, so only that one request row is stamped.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + SqlText(sChecker) + "',HCheckDate='" + SqlText(sCheckDate) + "' Where HInterID=" + lngBillKey.ToString());


                // The new bill's id and number use code "1207", not this class's BillType. Both
                // calls pass ClsPub.sExeReturnInfo by ref rather than sReturn.
                long lngBillID = ClsPub.CreateBillID("1207", ref ClsPub.sExeReturnInfo);
                string sBillNo = ClsPub.CreateBillCode("1207", ref ClsPub.sExeReturnInfo, true);
                // Arguments in order: request key, new id, quoted bill number, quoted checker. The
                // numeric values go in unquoted.
                oCn.RunProc("exec h_p_Kf_MoveStockBill_Add " + lngBillKey.ToString() + "," + lngBillID.ToString() + ",'" + SqlText(sBillNo) + "','" + SqlText(sChecker) + "'");
                // The commit comes only after both the stamp and the procedure call have run, so
                // neither is kept without the other.
                oCn.Commit();


                sReturn = "";
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }

        }

    }
}
