/*
 * Loads and checks check-tool stock-in bills, which are stored as one header row plus detail rows
 * that share an HInterID. The constructor points the base bill at the header and detail tables and
 * sets the report title and bill type codes. ShowBill reads the header into omodel and rebuilds
 * DetailColl from the detail rows, so callers should read those two fields only after it returns
 * true. CheckBill stamps the current user and a server date into the checker columns of the
 * header. Both methods put a message in sReturn and rethrow any exception after setting it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Pub_Class;
using System.Collections.Generic;
using Model;
namespace DAL
{
    public class ClsSc_CheckToolsInBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the most recently shown bill. ShowBill assigns into this same instance rather
        /// than a new one, so any property it does not assign keeps the value from an earlier load.
        /// </summary>
        public ClsSc_CheckToolsStockBillMain omodel = new ClsSc_CheckToolsStockBillMain();
        /// <summary>
        /// Detail rows of the most recently shown bill. ShowBill clears this list and refills it,
        /// one entry per detail row.
        /// </summary>
        public List<ClsSc_CheckToolsStockBillSub> DetailColl = new List<ClsSc_CheckToolsStockBillSub>();
        public ClsSc_CheckToolsInBill()
        {
            // Detail table name. The three extra detail keys are left empty because this bill uses
            // a single detail table.
            MvarItemKeySub = "Sc_CheckToolsStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Header table name. CheckBill builds its UPDATE statement from this value, while
            // ShowBill names the header table directly in its SELECT.
            MvarItemKey = "Sc_CheckToolsStockBillMain";
            MvarReportTitle = "检具入库单";

            // The bill type and the sub type are both set to the same code, so nothing else in
            // this class tells them apart.
            BillType = "4103";
            HBillSubType = "4103";

        }
        ~ClsSc_CheckToolsInBill()
        {
           
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can be placed inside a quoted SQL literal; for
        /// example, ab'c becomes ab''c. A null input becomes an empty string, so the literal is
        /// never the text null.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is appended as an unquoted number. Because it is a long, only digits and
                // a possible minus sign can reach the SQL text.
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsStockBillMain");

                // When the key does not exist, the method returns false and leaves omodel and
                // DetailColl exactly as they were before the call.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is read. The ClsPub helpers convert each column value
                // to the type of its model property.
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);

                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);


                // Text columns go through ToString and Trim. A DBNull value converts to an empty
                // string, so a NULL remark is read as empty text rather than null.
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // The audit dates are kept as trimmed text, unlike HDate, which is converted with
                // isDate.
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();

                omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();

                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();

                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();

                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                omodel.HWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSecManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HRedBlueFlag"]);

             
                // Detail rows are ordered by HEntryID, so the position of each item in DetailColl
                // follows entry order.
                DataSet DsDetail = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsStockBillSub");

       




              
                // The list is cleared only after the header has been mapped and the detail query
                // has run. If an exception is thrown before this line, the old details stay in
                // place; if one is thrown inside the loop, the list is left partly filled.
                DetailColl.Clear();

                for (int i = 0; i < DsDetail.Tables[0].Rows.Count; i++)
                {
                    // A new object is created for each row, so the items in DetailColl never share
                    // state with one another.
                    ClsSc_CheckToolsStockBillSub omodelSub = new ClsSc_CheckToolsStockBillSub();
                    omodelSub.HInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HBillNo_bak = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HBillNo_bak"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(DsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HCloseType = ClsPub.isBool(DsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HRemark = DsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodelSub.HSourceInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = DsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = DsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationMoney"]);

                    omodelSub.HMaterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HSecUnitRate"]);

                    omodelSub.HUnitID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HBatchNo"]);
                    // Quantity, price and money go through isDoule, so any fractional part stored
                    // in the database is kept in the model.
                    omodelSub.HQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HMoney"]);
                    // The design, remaining and used life values are read as single-precision
                    // numbers, not with isDoule.
                    omodelSub.HDesignLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HDesignLife"]);
                    omodelSub.HLeaveLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HLeaveLife"]);
                    omodelSub.HUseLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HUseLife"]);

                    omodelSub.HWHID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSPGroupID"]);




                    DetailColl.Add(omodelSub);

                }

                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception ex)
            {
                // The caller receives the exception message in sReturn and also gets the rethrown
                // exception.
                sReturn = ex.Message;
                throw ex;
            }
        }


        //审核单据
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {

           

             
                // Despite its name, this variable holds the current user name, and that name is
                // what goes into HChecker.
                string sCompany = ClsPub.CurUserName;
                       
            

                // The server date string is placed inside quotes as it is, without going through
                // SqlText.
                string sDt = ClsPub.GetServerDate(-1);
                ((ClsSqlHelper)oCn).RunProc("   " +
                                 " Update " + MvarItemKey + " set " +
                                 " HChecker='" + SqlText(sCompany) + "',HCheckDate='" + sDt + "'" +
                                " Where HInterID=" + lngBillKey.ToString());
     



                // The number of rows updated is not checked, so a key that matches no header still
                // returns true with an empty message.
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
