/*
 * Holds one customer record. ShowBill loads its header row from Crm_CustomerFileMain into omodel
 * and its detail rows from Crm_CustomerFileSub into DetailColl, matching both on HInterID through
 * the base class's oCn connection. The constructor supplies the table keys, report title, bill
 * type and subtype that ClsXt_BaseBill works with. UPDateEmpHolder writes one column of the header
 * row directly. The DeleteRelation and AddNewRelation overrides each run a stored procedure keyed
 * by the bill. ShowBill and UPDateEmpHolder copy an exception's message into sReturn and then
 * rethrow; the two relation methods rethrow without setting sReturn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 客户档案
    /// </summary>
    public  class ClsCrm_CustomerFile :DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header model filled by ShowBill. The instance is reused, so any field ShowBill does not
        /// set keeps its earlier value. UPDateEmpHolder changes only the database, not this object.
        /// </summary>
        public Model.ClsCrm_CustomerFileMain omodel = new ClsCrm_CustomerFileMain();

        /// <summary>
        /// Detail lines of the shown record, cleared and refilled by each ShowBill call that finds
        /// the header.
        /// </summary>
        public List<ClsCrm_CustomerFileSub> DetailColl = new List<Model.ClsCrm_CustomerFileSub>();


        public ClsCrm_CustomerFile()
        {
            //***********在ClsXt_BaseBill中用到，其他地方暂不用**********
            MvarItemKeySub = "Crm_CustomerFileSub";
            // Only one detail table is named; the remaining three slots are empty strings.
            MvarItemKeySub2 = "" ;
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            // MvarItemKey is also the table that UPDateEmpHolder updates, so changing it redirects
            // that update. ShowBill names its tables directly instead.
            MvarItemKey = "Crm_CustomerFileMain";
            MvarReportTitle = "客户档案";
            //******导出单据时使用*****************************
            BillType = "4021";
            // Bill type and subtype are both set to the same code here.
            HBillSubType = "4021";
           
        }

        ~ClsCrm_CustomerFile()
        {
            DetailColl = null;

        }

        /// <summary>
        /// Sets HEmpHolder on the header row whose HInterID equals lngBillKey and returns true once
        /// the statement runs. It never returns false; a failure surfaces as the rethrown exception
        /// instead.
        /// </summary>
        public bool UPDateEmpHolder(long lngBillKey, string sEmpHolder, ref string sReturn)
        {

            try
            {

                // A null sEmpHolder is stored as an empty string, and each single quote is doubled
                // so it stays inside the SQL literal: a'b becomes 'a''b'. If no row matches the
                // key, this is not treated as an error.
                oCn.RunProc(" Update " + MvarItemKey + " set HEmpHolder='" + (sEmpHolder ?? "").Replace("'", "''") + "'  Where HInterID=" + lngBillKey.ToString());

                // On success sReturn is reset to empty, replacing any earlier text the caller
                // passed in.
                sReturn = "";

                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }

        }

        /// <summary>
        /// 先删除关系
        /// </summary>
        /// <param name="sReturn"></param>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {

            try
            {
                // Runs the stored procedure with the bill key as its only argument. sReturn is
                // left unchanged, and any failure is rethrown to the caller.
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Del " + lngBillKey.ToString());
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 后产生关系
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {

            try
            {
                // Same pattern as DeleteRelation but with the _Add procedure: the key is the only
                // argument, sReturn is not touched, and errors propagate.
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Add " + lngBillKey.ToString());
            }
            catch (Exception er)
            {
                throw er;
            }
        }


        /// <summary>
        /// 显示单据（修改时用）
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks up the header by HInterID; the long key formats as plain digits, so 2001
                // gives Where HInterID=2001.
                DataSet oDataSet1 = oCn.RunProcReturn("Select * from Crm_CustomerFileMain Where HInterID=" + lngBillKey.ToString(), "Crm_CustomerFileMain");
                // When no header exists, the method returns false before clearing DetailColl, so
                // omodel and DetailColl still describe whatever record was shown earlier.
                if (oDataSet1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first returned row is read. Down to HDeleteMan these are the common
                // bill fields: ClsPub helpers convert numbers, dates and flags, and
                // ToString().Trim() handles text, turning DBNull into an empty string.
                omodel.HYear = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDataSet1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDataSet1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDataSet1.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSet1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Customer fields follow. HComSortID, HComKindID and HComScopeID are read as
                // strings through isStrNull, while HCusID, HCusTypeID, HComTradeID, HAreaID,
                // HDeptID and HManagerID go through isLong.
                omodel.HCusID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HNumber = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HName"]);
                omodel.HHelpCode = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HShortName = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HShortName"]);
                omodel.HComSortID = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComSortID"]);
                // HFoundDate is kept as a string, as are HLinkDate, HLastBusDate, HLastLinkDate
                // and HOutPubDate below; none of them is converted to a date.
                omodel.HFoundDate = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HFoundDate"]);
                omodel.HCusTypeID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCusTypeID"]);
                omodel.HCusFrom = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HCusFrom"]);
                omodel.HComNote = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComNote"]);
                omodel.HEvaluate = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HEvaluate"]);
                omodel.HCreditLevel = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HCreditLevel"]);
                omodel.HComTradeID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HComTradeID"]);
                omodel.HComKindID = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComKindID"]);
                omodel.HComScopeID = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComScopeID"]);
                omodel.HEmpCount = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HEmpCount"]);
                omodel.HStatus = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HStatus"]);
                omodel.HAreaID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HAreaID"]);
                omodel.HPostNo = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HPostNo"]);
                omodel.HCountry = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HCountry"]);
                omodel.HProvince = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HProvince"]);
                omodel.HCity = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HCity"]);
                omodel.HComAddress = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComAddress"]);
                omodel.HLawMan = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLawMan"]);
                omodel.HLinkMan = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMobPhone = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HMobPhone"]);
                omodel.HLinkMan2 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLinkMan2"]);
                omodel.HLinkPhone2 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLinkPhone2"]);
                omodel.HMobPhone2 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HMobPhone2"]);
                omodel.HLinkMan3 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLinkMan3"]);
                omodel.HLinkPhone3 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLinkPhone3"]);
                omodel.HMobPhone3 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HMobPhone3"]);
                omodel.HFax = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HFax"]);
                omodel.HBankroll = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HBankroll"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HDeptID"]);
                omodel.HManagerID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSellProduct = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HSellProduct"]);
                omodel.HTurnover = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HTurnover"]);
                omodel.HComTradeNo = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComTradeNo"]);
                omodel.HComERPStatus = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComERPStatus"]);
                omodel.HComTarget = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HComTarget"]);
                // HEmpHolder is the column UPDateEmpHolder writes; calling ShowBill again brings
                // such an update into omodel.
                omodel.HEmpHolder = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HEmpHolder"]);
                // The link count and the unclosed, unsent and unreceived totals are read as
                // single-precision values through isSingle.
                omodel.HLinkQty = ClsPub.isSingle(oDataSet1.Tables[0].Rows[0]["HLinkQty"]);
                omodel.HLinkDate = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLinkDate"]);
                omodel.HUnCloseChanceQty = ClsPub.isSingle(oDataSet1.Tables[0].Rows[0]["HUnCloseChanceQty"]);
                omodel.HUnSendProdQty = ClsPub.isSingle(oDataSet1.Tables[0].Rows[0]["HUnSendProdQty"]);
                omodel.HUnReceiveMoney = ClsPub.isSingle(oDataSet1.Tables[0].Rows[0]["HUnReceiveMoney"]);
                omodel.HCusStatus = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HCusStatus"]);
                omodel.HLastBusDate = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLastBusDate"]);
                omodel.HLastLinkDate = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HLastLinkDate"]);
                omodel.HLinkDays = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HLinkDays"]);
                // HOldEmpHolder is loaded alongside HEmpHolder, but nothing in this class writes
                // it.
                omodel.HOldEmpHolder  = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HOldEmpHolder"]);
                omodel.HOutPubDate  = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HOutPubDate"]);


                // ***************表体

                DataSet oDataSet2 = oCn.RunProcReturn("Select * from Crm_CustomerFileSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_CustomerFileSub");

                // Clearing before the loop drops the previous record's lines. Rows arrive in
                // HEntryID order, and a record without detail rows leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_CustomerFileSub omodelDetail = new Model.ClsCrm_CustomerFileSub();

                    // Only the relation, source, close flag and remark columns of each detail row
                    // are loaded; any other columns are not mapped.
                    omodelDetail.HInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = oDataSet2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = oDataSet2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseType = ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HRemark = oDataSet2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailColl.Add(omodelDetail);

                }

                //**********************返回***************************

                sReturn = "显示单据成功！";

                // Returns true only after both the header and the detail reads have succeeded.
                return true;
            }
            catch (Exception er)
            {
                // The message goes into sReturn before the rethrow, so a caller that catches the
                // exception can read either one.
                sReturn = er.Message;
                throw er;
            }
        }



    }
}
