/*
 * Handles sales opportunity bills: creating the header row, loading a bill with its lines,
 * changing its status, linking an order number, and generating a follow-on bill through a stored
 * procedure. AddBill and ShowBill work through the shared omodel and DetailColl fields, so a
 * caller fills omodel before AddBill and reads both after ShowBill. Every string value put into
 * SQL text first passes through SqlStr, which doubles single quotes. AddBill and
 * ProcessPlanBill_Add wrap their writes in a transaction on the inherited oCn and roll back on
 * failure. CheckBill_Status and UpdateRelationBillNo each run a single update with no explicit
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace DAL
{
    public class ClsCrm_SellChanceBill : DBUtility.ClsXt_BaseBill
    {
        #region "变量"
        /// <summary>
        /// Header of the bill being added or last shown; AddBill reads it and ShowBill fills it.
        /// </summary>
        public Model.ClsCrm_SellChanceBillMain  omodel = new Model.ClsCrm_SellChanceBillMain();
        /// <summary>
        /// Lines of the last shown bill; ShowBill rebuilds it, AddBill does not read it.
        /// </summary>
        public List<Model.ClsCrm_SellChanceBillSub> DetailColl = new List<Model.ClsCrm_SellChanceBillSub>();
        #endregion


        public ClsCrm_SellChanceBill()
        {
            // The table names here are the ones the insert and queries below use; this bill also
            // has a web view for its sub table.
            MvarItemKeySub = "Crm_SellChanceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_SellChanceBillMain";
            MvarItemKeySubForWeb = "h_v_Crm_SellChanceBillSub";
            MvarItemKeyForWeb = "h_v_Crm_SellChanceBillMain";
            MvarReportTitle = "销售机会";
            // AddBill writes this value into HBillType and uses it to obtain the new HInterID.
            BillType = "4001";
        }
        ~ClsCrm_SellChanceBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so a value can sit between quotes in SQL text, for example
        /// O'Neil becomes O''Neil; null passes through as null.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Only the main table row is inserted here; DetailColl is not written. On success sReturn
        /// is "新增单据成功！" and true is returned. On failure the transaction is rolled back, sReturn
        /// holds the error message followed by the SQL text, and the exception is rethrown.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            string sSQL = "";
            string temSql = "";
            try
            {
                // The new ID is assigned to omodel before the insert, so after a successful call
                // omodel.HInterID holds the key of the new row.
                omodel.HInterID = Pub_Class.ClsPub.CreateBillID(BillType, ref Pub_Class.ClsPub.sExeReturnInfo);

                // If no maker was given, the current user name is recorded as maker.
                if ((Pub_Class.ClsPub.isStrNull(omodel.HMaker)) == "")
                {
                    omodel.HMaker = Pub_Class.ClsPub.CurUserName;
                }

                ((Pub_Class.ClsSqlHelper)oCn).BeginTran();

                // Numeric fields such as HCusID, HSumMoney and HFeasibility are written without
                // quotes, and HMakeDate is set by the database with getdate(). HSourceInterID and
                // HSourceEntryID are written as quoted strings because they are strings on the
                // model.
                sSQL = "Insert Into Crm_SellChanceBillMain " +
                "  (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate" +
                ",HChanceName,HManager,HCusID,HLinkManID,HSumMoney,HEndDate,HChanceType,HOldOperation,HNewOperation,HNext,HChanceStatus,HCusFrom" +
                ",HSellStatus,HFeasibility,HCusName,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID" +
                ")" +
                "  values('" + SqlStr(this.BillType) + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HMaker) + "',getdate()" +
                ",'" + SqlStr(omodel.HChanceName) + "','" + SqlStr(omodel.HManager) + "'," + omodel.HCusID.ToString() + "," + omodel.HLinkManID.ToString() + "," + omodel.HSumMoney.ToString() + ",'" + SqlStr(omodel.HEndDate) + "','" + SqlStr(omodel.HChanceType) + "','" + SqlStr(omodel.HOldOperation) + "','" + SqlStr(omodel.HNewOperation) + "','" + SqlStr(omodel.HNext) + "','" + SqlStr(omodel.HChanceStatus) + "','" + SqlStr(omodel.HCusFrom) + "'" +
                ",'" + SqlStr(omodel.HSellStatus) + "'," + omodel.HFeasibility.ToString() + ",'" + SqlStr(omodel.HCusName) + "','" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "','" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HSourceInterID) + "','" + SqlStr(omodel.HSourceEntryID) + "') " +
                "";
                ((Pub_Class.ClsSqlHelper)oCn).RunProc(sSQL);

                // The message is set before Commit, so if Commit throws, the catch block replaces
                // it.
                sReturn = "新增单据成功！";
                ((Pub_Class.ClsSqlHelper)oCn).Commit();


                return true;
            }
            catch (Exception e)
            {
                // temSql stays empty here, so the message ends with "---".
                sReturn = e.Message + sSQL + "---" + temSql;
                ((Pub_Class.ClsSqlHelper)oCn).RollBack();
                throw e;

            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据ID</param>
        /// <param name="sReturn"></param>
        /// <returns></returns>

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                DataSet oDS;
                // The key is a long, so it is put into the SQL text as digits only.
                oDS = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Crm_SellChanceBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_SellChanceBillMain");

                // A missing header returns false without throwing and without touching DetailColl.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                 
                omodel.HInterID = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HRemark"]);

                omodel.HManager = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HManager"]);
                omodel.HCusID = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkManID = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HChanceName = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HChanceName"]);
                // HEndDate is stored on the model as a short date string in the current culture
                // format, which is the form AddBill later writes back in quotes.
                omodel.HEndDate = Pub_Class.ClsPub.isDate(oDS.Tables[0].Rows[0]["HEndDate"]).ToShortDateString();
                omodel.HChanceType = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HChanceType"]);
                omodel.HOldOperation = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HOldOperation"]);
                omodel.HNewOperation = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HNewOperation"]);
                omodel.HNext = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HNext"]);
                omodel.HChanceStatus = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HChanceStatus"]);
                omodel.HCusFrom = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HCusFrom"]);
                omodel.HSellStatus = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HSellStatus"]);
                // The source IDs are read back as strings, matching the quoted form AddBill
                // writes.
                omodel.HSourceInterID = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSumMoney = Pub_Class.ClsPub.isDoule(oDS.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HFeasibility = Pub_Class.ClsPub.isDoule(oDS.Tables[0].Rows[0]["HFeasibility"]);
                omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCusName = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HCusName"]);

               DataSet oDS_Detail;
                // Lines are sorted by HEntryID so DetailColl keeps the entry order of the bill.
                oDS_Detail = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Crm_SellChanceBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_SellChanceBillSub");

                // Cleared before filling so that lines of a previously shown bill do not stay in
                // the list.
                DetailColl.Clear();

                for (int i = 0; i < oDS_Detail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_SellChanceBillSub oDetail = new Model.ClsCrm_SellChanceBillSub();
                    oDetail.HInterID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HInterID"].ToString());
                    oDetail.HEntryID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HEntryID"].ToString());
                    oDetail.HMaterID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HMaterNumber = Pub_Class.ClsPub.isStrNull(oDS_Detail.Tables[0].Rows[i]["HMaterNumber"]);
                    oDetail.HUnitID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HUnitNumber = Pub_Class.ClsPub.isStrNull(oDS_Detail.Tables[0].Rows[i]["HUnitNumber"]);
                    oDetail.HQty = Pub_Class.ClsPub.isDoule(oDS_Detail.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = Pub_Class.ClsPub.isDoule(oDS_Detail.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = Pub_Class.ClsPub.isDoule(oDS_Detail.Tables[0].Rows[i]["HMoney"]);
                    // The line date column is named HDate in the table but stored in HSubDate on
                    // the model, as a short date string.
                    oDetail.HSubDate = Pub_Class.ClsPub.isDate(oDS_Detail.Tables[0].Rows[i]["HDate"]).ToShortDateString();
                    oDetail.HSourceInterID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oDetail.HSourceEntryID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oDetail.HSourceBillType = oDS_Detail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = oDS_Detail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = Pub_Class.ClsPub.isDoule(oDS_Detail.Tables[0].Rows[i]["HRelationQty"].ToString());
                    oDetail.HRelationMoney = Pub_Class.ClsPub.isDoule(oDS_Detail.Tables[0].Rows[i]["HRelationMoney"].ToString());
                    DetailColl.Add(oDetail);

                }

                // A bill with zero lines still counts as shown; DetailColl is then empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }

        }
        

        /// <summary>
        /// 更新销售机会状态
        /// </summary>
        /// <param name="lngBillKey">单据ID</param>
        /// <param name="sReturn"></param>
        /// <returns></returns>

        public bool CheckBill_Status(long lngBillKey, string HStatus, ref string sReturn)
        {

            try
            {

                ((Pub_Class.ClsSqlHelper)oCn).RunProc(" Update Crm_SellChanceBillMain set HChanceStatus='"+SqlStr(HStatus)+"' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";
                return true;
            }
            catch (Exception e1)
            {
                sReturn = e1.Message;
                throw e1;
            }
        }



        /// <summary>
        /// Obtains a new ID and a bill number for type "4011", then calls
        /// h_p_Crm_SellChanceChangeBill_Add with the source ID, new ID, new number and current user
        /// inside a transaction. Unlike the other methods here it never rethrows: every failure
        /// ends in a rollback and false.
        /// </summary>
        public bool ProcessPlanBill_Add(string HICMOID, ref string sReturn)
        {

            try
            {
                long lngBillKey;
                string strBillNo;
                DataSet oDS;
                lngBillKey = Pub_Class.ClsPub.CreateBillID("4011", ref Pub_Class.ClsPub.sExeReturnInfo);
                strBillNo = Pub_Class.ClsPub.CreateBillCode("4011", ref Pub_Class.ClsPub.sExeReturnInfo, true);
                ((Pub_Class.ClsSqlHelper)oCn).BeginTran();


                // The procedure is expected to return a row whose first column is a result code
                // and whose second column is a message.
                oDS = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("exec h_p_Crm_SellChanceChangeBill_Add '" + SqlStr(HICMOID.ToString()) + "'," + lngBillKey.ToString() + ",'" + SqlStr(strBillNo) + "','" + SqlStr(Pub_Class.ClsPub.CurUserName) + "'", "h_p_Crm_SellChanceChangeBill_Add");
                // An empty or missing result is treated as failure; sReturn is left unchanged in
                // this case.
                if (oDS==null  || oDS.Tables[0].Rows.Count==0)
                {
                    ((Pub_Class.ClsSqlHelper)oCn).RollBack();
                    return false;
                }

                // Only a result code of 9 counts as success; any other code rolls back and passes
                // the procedure's message back in sReturn.
                if(Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0][0])!=9)
                {
                    sReturn = Pub_Class.ClsPub.isStrNull( oDS.Tables[0].Rows[0][1]);
                    ((Pub_Class.ClsSqlHelper)oCn).RollBack();
                    return false;
                    
                }

                ((Pub_Class.ClsSqlHelper)oCn).Commit();
                


                return true;


            }
            catch (Exception e1)
            {
                sReturn = e1.Message;
                ((Pub_Class.ClsSqlHelper)oCn).RollBack();
                return false;
            }
        }
        
        /// <summary>
        /// 更新关联A3订单单号
        /// </summary>
        /// <param name="lngBillKey">单据ID</param>
        /// <param name="sReturn"></param>
        /// <returns></returns>

        public bool UpdateRelationBillNo(string lngBillKey,string sA3BillNo, ref string sReturn)
        {

            try
            {

                ((Pub_Class.ClsSqlHelper)oCn).RunProc(" Update Crm_SellChanceBillMain set HA3BillNo='" + SqlStr(sA3BillNo) + "' Where HInterID=" + Pub_Class.ClsPub.isLong(lngBillKey).ToString());

                sReturn = "";
                return true;
            }
            catch (Exception e1)
            {
                sReturn = e1.Message;
                throw e1;
            }
        }



    }
}
