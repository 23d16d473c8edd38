/*
 * Handles the mould return bill, which is stored in the Sc_MouldStockBillMain and
 * Sc_MouldStockBillSub tables under bill type 3803. AddBill_PDA works inside a single transaction
 * on oCn. It removes any header row with the same HInterID, runs a stored procedure for the detail
 * side, and inserts a new header from omodel. ShowBill goes the other way: it reads a header row
 * back into omodel and the detail rows into DetailColl, in HEntryID order. Both methods put their
 * message in sReturn and rethrow exceptions. AddBill_PDA rolls back before rethrowing.
 */
using System;
using System.Collections.Generic;

using System.Data;
using DBUtility; 
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    //类名：ClsSc_MouldProdBackBill
    //创建日期：2011-09-21
    public class ClsSc_MouldProdBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that AddBill_PDA reads from and ShowBill writes to. A caller must set
        /// HInterID, HBillNo and the other header fields before calling AddBill_PDA.
        /// </summary>
        public Model.ClsSc_MouldProdBackBillMain omodel = new Model.ClsSc_MouldProdBackBillMain();        
        /// <summary>
        /// Detail lines loaded by ShowBill. AddBill_PDA neither reads nor writes this list.
        /// </summary>
        public List<Model.ClsSc_MouldStockBillSub> DetailColl = new List<Model.ClsSc_MouldStockBillSub>();

        /// <summary>
        /// Sets the header and detail table names used by the SQL in this class. The three extra
        /// sub keys are left empty.
        /// </summary>
        public ClsSc_MouldProdBackBill()
            : base()
        {
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具退库单";

            // The same code is written as HBillType and HBillSubType in the header insert.
            BillType = "3803";

            HBillSubType = "3803";
        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSc_MouldProdBackBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Turns a value into the body of a SQL string literal. Null becomes an empty string and
        /// each single quote is doubled, so a'b becomes a''b, which SQL Server reads back as a'b.
        /// The caller adds the surrounding quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns true after commit. On any error it sets sReturn to the error text, rolls back
        /// and rethrows, so no partial header or detail change stays behind.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // The delete, the procedure call and the insert below share this transaction.
                // Commit or RollBack must follow on every path.
                oCn.BeginTran();

                // Deleting first means a repeated call with the same HInterID replaces the header
                // instead of adding a second row for it.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // The procedure is passed only the internal ID and the quoted bill number. It runs
                // before the header row is inserted.
                oCn.RunProc("EXEC h_p_Sc_MouldProdBackBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                // HDate uses style 120 cut to 10 characters, which keeps only yyyy-mm-dd, for
                // example 2024-05-06. HMakeDate gets the full current timestamp. HMaker is the
                // current user name. The numeric IDs come from omodel.ToString(), and the text
                // fields pass through SqlText.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',convert(varchar(10),getdate(),120)" + "," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) +  "','" + SqlText(ClsPub.CurUserName)  + "',getdate()" + "," + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'" + "," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
  
                // The success text is set before Commit. If Commit throws, the catch block
                // overwrites it with the error message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message; oCn.RollBack(); throw ex;
            }

        }
 
        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey. Otherwise
        /// it fills omodel, rebuilds DetailColl and returns true.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {                
                DataSet dsModify = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString()   , "Sc_MouldStockBillMain");                
                // On this path omodel and DetailColl keep the previous bill's data.
                if ((dsModify.Tables[0].Rows.Count == 0))
                {
                    sReturn = "单据未找到！";
                        return false;
                }

                // Only the first header row is read. Unlike the insert in AddBill_PDA, this also
                // reads the status, check-flow and audit columns.
                omodel.HYear = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate( dsModify.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns DBNull into an empty string and strips spaces. The other
                // text fields use ClsPub.isStrNull.
                omodel.HBillNo = (dsModify.Tables[0].Rows[0]["HBillNo"].ToString()).Trim();
                omodel.HBillStatus = ClsPub.isInt(dsModify.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = (dsModify.Tables[0].Rows[0]["HRemark"].ToString()).Trim();
                omodel.HBackDate = (dsModify.Tables[0].Rows[0]["HBackDate"].ToString()).Trim();
                omodel.HBacker = (dsModify.Tables[0].Rows[0]["HBacker"].ToString()).Trim();
                omodel.HCheckDate = (dsModify.Tables[0].Rows[0]["HCheckDate"].ToString()).Trim();
                omodel.HChecker = (dsModify.Tables[0].Rows[0]["HChecker"].ToString()).Trim();
                omodel.HMaker = (dsModify.Tables[0].Rows[0]["HMaker"].ToString()).Trim();
                omodel.HMakeDate = (dsModify.Tables[0].Rows[0]["HMakeDate"].ToString()).Trim();
                omodel.HUpDateDate = (dsModify.Tables[0].Rows[0]["HUpDateDate"].ToString()).Trim();
                omodel.HUpDater = (dsModify.Tables[0].Rows[0]["HUpDater"].ToString()).Trim();
                omodel.HCloseDate = (dsModify.Tables[0].Rows[0]["HCloseDate"].ToString()).Trim();
                omodel.HCloseMan = (dsModify.Tables[0].Rows[0]["HCloseMan"].ToString()).Trim();
                omodel.HCloseType = ClsPub.isBool(dsModify.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = (dsModify.Tables[0].Rows[0]["HDeleteDate"].ToString()).Trim();
                omodel.HDeleteMan = (dsModify.Tables[0].Rows[0]["HDeleteMan"].ToString()).Trim();

                omodel.HSupID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HSupID"]);
                
                omodel.HWHID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(dsModify.Tables[0].Rows[0]["HRedBlueFlag"]);
                
                // Ordering by HEntryID makes DetailColl follow the entry numbers. For example,
                // entries 2, 5, 1 are loaded as 1, 2, 5.
                DataSet dsSub = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString()   + " order by HEntryID " , "Sc_MouldStockBillSub");
                // Clearing happens only after the detail query succeeds. If it throws, the old
                // lines remain while omodel already shows the new header.
                DetailColl.Clear() ;
                for (int i1 = 0; i1 < dsSub.Tables[0].Rows.Count; i1++)
                {
                    // Each row gets its own model instance.
                    Model.ClsSc_MouldStockBillSub omodelSub = new Model.ClsSc_MouldStockBillSub();
                    omodelSub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = (dsSub.Tables[0].Rows[i1]["HSourceBillType"].ToString()).Trim();
                    omodelSub.HSourceBillNo = (dsSub.Tables[0].Rows[i1]["HSourceBillNo"].ToString()).Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HCloseMan"]);

                    omodelSub.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i1]["HCloseType"]);
                    omodelSub.HEntryCloseDate= ClsPub.isDate( dsSub.Tables[0].Rows[i1]["HEntryCloseDate"]);
                    omodelSub.HRemark = (dsSub.Tables[0].Rows[i1]["HRemark"].ToString()).Trim();
                    omodelSub.HMaterID = ClsPub.isLong( dsSub.Tables[0].Rows[i1]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HPropertyID"]);

                    omodelSub.HSecUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(dsSub.Tables[0].Rows[i1]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong( dsSub.Tables[0].Rows[i1]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule( dsSub.Tables[0].Rows[i1]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HQty"]);

                    omodelSub.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSCSPID"]);

                    omodelSub.HSPGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HBatchNo"]);
                 
                    // Design life, remaining life and used life are each read as a separate
                    // numeric column. Nothing here derives one from the others.
                    omodelSub.HDesignLife = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HDesignLife"]);
                    omodelSub.HLeaveLife = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HLeaveLife"]);
                    omodelSub.HUseLife = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HUseLife"]);

                    omodelSub.HNewModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HNewModel"]);
                    omodelSub.HWallThickness = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HWallThickness"]);
                    omodelSub.HHardness = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HHardness"]);
                    omodelSub.HLastProdModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HLastProdModel"]);

                    omodelSub.HDiameter = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HDiameter"]);

                    // The flag is kept as text, exactly as stored.
                    omodelSub.HBackFlag = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HBackFlag"]);
 
                    DetailColl.Add(omodelSub);
                } 
 
                sReturn = "显示单据成功！";
                return true;
            }
            catch(Exception ex)
            {
                // The message is set and the exception rethrown, so a database error never reaches
                // the caller as a false return.
                sReturn = ex.Message; throw ex;
            }
 
         }




    }
}
