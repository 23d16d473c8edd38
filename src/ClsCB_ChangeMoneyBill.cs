/*
 * Loads and saves one bill. The header lives in CB_ChangeMoneyBillMain and is held in omodel; the
 * detail rows live in CB_ChangeMoneyBillSub and are held in DetailColl. AddBill and ModifyBill
 * read both fields and build literal SQL text. They run it through the inherited oCn connection
 * inside one transaction: header first, then one insert per detail row, then AddNewRelation, then
 * commit. ShowBill goes the other way, filling omodel from the header row and rebuilding
 * DetailColl from the detail rows. BillType, set in the constructor, is what AddBill passes when
 * asking for a new ID and bill number, and it is also written into the header row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model; 
namespace DAL
{
    /// <summary>
    /// Callers fill omodel and DetailColl before AddBill or ModifyBill, and read them after
    /// ShowBill returns true; the instance holds one bill at a time.
    /// </summary>
    public class ClsCB_ChangeMoneyBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill. AddBill overwrites HInterID with a freshly created ID, and
        /// ModifyBill overwrites it with the key passed in.
        /// </summary>
        public ClsCB_ChangeMoneyBillMain omodel =new ClsCB_ChangeMoneyBillMain();
        /// <summary>
        /// Each element becomes one CB_ChangeMoneyBillSub insert carrying its own HEntryID as
        /// given, so numbering the entries is left to whoever fills the list.
        /// </summary>
        public List<ClsCB_ChangeMoneyBillSub> DetailColl =new List<ClsCB_ChangeMoneyBillSub>();
        
        public ClsCB_ChangeMoneyBill()
        {
                // MvarItemKey and MvarItemKeySub name the header and detail tables the SQL below
                // writes to; the three further detail keys are set empty because this bill uses a
                // single detail table.
                MvarItemKeySub = "CB_ChangeMoneyBillSub";
                MvarItemKeySub2 = "";
                MvarItemKeySub3 = "";
                MvarItemKeySub4 = "";
                MvarItemKey = "CB_ChangeMoneyBillMain";
                MvarReportTitle = "成本调整单";
                // BillType is passed to ClsPub.CreateBillID and CreateBillCode in AddBill and
                // written to HBillType; HBillSubType is written to the HBillSubType column.
                BillType = "1803";
                HBillSubType = "1803";
                
        }
         /// <summary>
         /// Finalizer only drops the DetailColl reference; it does not touch the connection or any
         /// open transaction.
         /// </summary>
         ~ClsCB_ChangeMoneyBill()         
        {               
                DetailColl = null;
  
                    
        }
        
        #region  多据体
 
        /// <summary>
        /// Rewrites the bill keyed by lngBillKey. It updates the editable header columns, calls
        /// DeleteBillSub, then inserts every DetailColl row again under the same HInterID. On
        /// success it returns true with a success text in sReturn. On any exception it rolls back
        /// and rethrows, so this method never returns false.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                oCn.BeginTran();
                string sSql;

                // Only these header columns change; status, maker, check-flow and main source
                // columns keep their stored values. Text goes through SqlText, while the IDs from
                // HSupID on are written unquoted as numbers. HUpDater is the logged-in user and
                // HUpDateDate the database clock.
                sSql = "UpDate CB_ChangeMoneyBillMain set "
                              + "   HBillNo='" + SqlText(omodel.HBillNo) + "'"
                              + ",HDate='" + omodel.HDate.ToString() + "'"
                              + ",HYear='" + omodel.HYear.ToString() + "'"
                              + ",HPeriod='" + omodel.HPeriod.ToString() + "'"
                              + ",HRemark='" + SqlText(omodel.HRemark) + "'"
                              + ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'"
                              + ",HUpDateDate=getdate()"

                              + ",HSecManagerID='" + omodel.HSecManagerID.ToString() + "'"
                              + ",HSupID=" + omodel.HSupID.ToString()
                              + ",HSCWHID=" + omodel.HSCWHID.ToString()
                              + ",HWHID=" + omodel.HWHID.ToString()
                              + ",HKeeperID=" + omodel.HKeeperID.ToString()
                              + ",HEmpID=" + omodel.HEmpID.ToString()
                              + ",HManagerID=" + omodel.HManagerID.ToString()
                              + ",HDeptID=" + omodel.HDeptID.ToString()
                              + ",HExplanation='" + SqlText(omodel.HExplanation) + "'"
                              + ",HInnerBillNo='" + SqlText(omodel.HInnerBillNo) + "'"
 

                              + "   where HInterID=" + lngBillKey.ToString();
                oCn.RunProc(sSql); 

                // Runs between the header update and the detail inserts; the loop below writes the
                // same HInterID and HEntryID values on every save, so this call must stay ahead of
                // it.
                DeleteBillSub(lngBillKey);

                // Set before the loop because the inserts and AddNewRelation take the key from
                // omodel, not from lngBillKey; afterwards omodel matches the saved bill.
                omodel.HInterID = lngBillKey;
                foreach (ClsCB_ChangeMoneyBillSub mSub in DetailColl)
                {
                    // HBillNo_bak repeats the header bill number in every row. Here
                    // HEntryCloseDate keeps each row's own date through ToShortDateString, whereas
                    // AddBill stamps the current time. HCloseType is written as '1' or '0'.
                    // HBatchNo has ToString() called on it before SqlText, so a null batch number
                    // throws and the catch undoes the whole save.
                    sSql = "Insert into CB_ChangeMoneyBillSub (HInterID,HBillNo_bak,HEntryID,HCloseMan,HEntryCloseDate,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType"
                         + ",HRelationQty,HRelationMoney"
                         + ",HMaterID,HUnitID,HQty,HQtyMust,HPrice,HMoney,HWHID ,HSCWHID,HSPID,HSCSPID,HBatchNo"
                         + ")values('" + omodel.HInterID.ToString() + "','" + SqlText(omodel.HBillNo) + "','" + mSub.HEntryID.ToString() + "','"
                         + SqlText(mSub.HCloseMan) + "','"
                         + mSub.HEntryCloseDate.ToShortDateString() + "','"
                         + Convert.ToString(mSub.HCloseType == true ? 1 : 0) + "','"
                         + SqlText(mSub.HRemark) + "','"
                         + mSub.HSourceInterID.ToString() + "','"
                         + mSub.HSourceEntryID.ToString() + "','"
                         + SqlText(mSub.HSourceBillNo) + "','"
                         + SqlText(mSub.HSourceBillType) + "','"
                         + mSub.HRelationQty.ToString() + "','"
                         + mSub.HRelationMoney.ToString() + "','"
                         + mSub.HMaterID.ToString() + "','"
                         + mSub.HUnitID.ToString() + "','"
                         + mSub.HQty.ToString() + "','"
                         + mSub.HQtyMust.ToString() + "','"
                         + mSub.HPrice.ToString() + "','"
                         + mSub.HMoney.ToString() + "','"
                         + mSub.HWHID.ToString() + "','"
                         + mSub.HSCWHID.ToString() + "','"
                         + mSub.HSPID.ToString() + "','"
                         + mSub.HSCSPID.ToString() + "','"
                         + SqlText(mSub.HBatchNo.ToString()) + "') ";

                    oCn.RunProc(sSql);
                }
                 
 
                // Called inside the transaction after all rows exist, so whatever it writes
                // commits or rolls back with the bill; any text it leaves in sReturn is replaced
                // just below.
                AddNewRelation(ref sReturn, omodel.HInterID);
      
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Message is stored before the rollback so a caller that catches the rethrown
                // exception can still read it from sReturn.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
 
        /// <summary>
        /// Creates a new bill. It takes a fresh HInterID and bill number for BillType, then in one
        /// transaction inserts the header, one detail row per DetailColl element and the relations.
        /// Success and failure are reported as in ModifyBill.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {

            // Captured once, so every detail row of this save gets the same HEntryCloseDate text,
            // formatted by the current culture.
            string sBillDate = System.DateTime.Now.ToString();

            try
            {
                // These run before BeginTran, so the ID and number handed out are not undone by a
                // later rollback. ClsPub.sExeReturnInfo is a shared static passed by ref to
                // collect their messages.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                omodel.HBillNo = ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo,true); 
                 
                // If the number, or below the ID, is already taken, one more value is requested
                // and used without a further check. Example: CreateBillCode returns a number
                // already on file, this test is true, and a second number is fetched and kept as
                // is.
                if (IsExistBillNo(ref  ClsPub.sExeReturnInfo, omodel.HBillNo , ClsPub.Enum_BillStatus.Edit, omodel.HInterID))
                {
                    omodel.HBillNo = ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo,true);
                }
                if (IsExistMainID(ref  ClsPub.sExeReturnInfo, omodel.HInterID, ClsPub.Enum_BillStatus.Edit))
                {
                    omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                }
                oCn.BeginTran();


                string sSql;

                // HBacker and HBackDate are written as empty strings; HMaker is the current user
                // and HMakeDate the database time. HBillStatus and the check-flow IDs are taken
                // from omodel as the caller left them.
                sSql = "Insert Into CB_ChangeMoneyBillMain  (HInterID,HYear,HPeriod,HBillType,HBillSubType,HDate,HBillNo,HBillStatus,HCheckItemNowID,HCheckItemNextID,HCheckFlowID,HRemark,HBacker,HBackDate,HBackRemark,HMaker,HMakeDate,HMainSourceBillType,HMainSourceInterID,HMainSourceEntryID,HMainSourceBillNo,HPrintQty,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo" 

                         + ")  values('" + omodel.HInterID.ToString() + "','" 
                         + omodel.HYear.ToString() + "','"
                         + omodel.HPeriod.ToString() + "','"
                         + BillType + "','" 
                         + HBillSubType + "','" 
                         + omodel.HDate.ToString() + "','" 
                         + SqlText(omodel.HBillNo.ToString()) + "','" 
                         + omodel.HBillStatus.ToString() + "','"
                         + omodel.HCheckItemNowID.ToString() + "','"
                         + omodel.HCheckItemNextID.ToString() + "','"
                         + omodel.HCheckFlowID.ToString() + "','"
                         + SqlText(omodel.HRemark) + "','"
                         + "','" //HBacker
                         + "','" //HBackDate
                         + SqlText(omodel.HBackRemark) + "','"
                         + SqlText(ClsPub.CurUserName) + "',"
                         + "getdate()" 
                         + ",'"+ SqlText(omodel.HMainSourceBillType) +"'"
                         + ",'" + omodel.HMainSourceInterID.ToString() + "'"
                         + ",'" + omodel.HMainSourceEntryID.ToString() + "'"
                         + ",'" + SqlText(omodel.HMainSourceBillNo.ToString()) + "'"
                         + ",'" + omodel.HPrintQty.ToString() + "'"
                         + ",'" + omodel.HSupID.ToString() + "'"
                         + ",'" + omodel.HWHID.ToString() + "'"
                         + ",'" + omodel.HSCWHID.ToString() + "'"
                         + ",'" + omodel.HEmpID.ToString() + "'"
                         + ",'" + omodel.HManagerID.ToString() + "'"
                         + ",'" + omodel.HSecManagerID.ToString() + "'"
                         + ",'" + omodel.HKeeperID.ToString() + "'"
                         + ",'" + omodel.HDeptID.ToString() + "'"
                         + ",'" + SqlText(omodel.HExplanation) + "'"
                         + ",'" + SqlText(omodel.HInnerBillNo) + "') ";

 


                oCn.RunProc(sSql);


                // Same column list as in ModifyBill, except that HEntryCloseDate is sBillDate
                // rather than the row's own date.
                foreach (ClsCB_ChangeMoneyBillSub mSub in DetailColl)
                {
                    sSql = "Insert into CB_ChangeMoneyBillSub (HInterID,HBillNo_bak,HEntryID,HCloseMan,HEntryCloseDate,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType"
                         + ",HRelationQty,HRelationMoney"
                         + ",HMaterID,HUnitID,HQty,HQtyMust,HPrice,HMoney,HWHID ,HSCWHID,HSPID,HSCSPID,HBatchNo"
                         + ")values('" + omodel.HInterID.ToString() + "','" + SqlText(omodel.HBillNo) + "','" + mSub.HEntryID.ToString() + "','"
                         + SqlText(mSub.HCloseMan) + "','"
                         + sBillDate + "','"
                         + Convert.ToString(mSub.HCloseType == true ? 1 : 0) + "','"
                         + SqlText(mSub.HRemark) + "','"
                         + mSub.HSourceInterID.ToString() + "','"
                         + mSub.HSourceEntryID.ToString() + "','"
                         + SqlText(mSub.HSourceBillNo) + "','"
                         + SqlText(mSub.HSourceBillType) + "','"
                         + mSub.HRelationQty.ToString() + "','"
                         + mSub.HRelationMoney.ToString() + "','"
                         + mSub.HMaterID.ToString() + "','"
                         + mSub.HUnitID.ToString() + "','"
                         + mSub.HQty.ToString() + "','"
                         + mSub.HQtyMust.ToString() + "','"
                         + mSub.HPrice.ToString() + "','"
                         + mSub.HMoney.ToString() + "','"
                         + mSub.HWHID.ToString() + "','"
                         + mSub.HSCWHID.ToString() + "','"
                         + mSub.HSPID.ToString() + "','"
                         + mSub.HSCSPID.ToString() + "','"
                         + SqlText(mSub.HBatchNo.ToString()) + "') ";

                    oCn.RunProc(sSql);
                }
                // Same place in the order as in ModifyBill: after the rows are written and before
                // Commit.
                AddNewRelation(ref sReturn, omodel.HInterID);
               

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;

            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e; 
            }
        }

        /// <summary>
        /// Loads the bill keyed by lngBillKey into omodel and DetailColl, without a transaction.
        /// When no header row exists, it returns false with a not-found text and leaves both fields
        /// as they were. Other failures set sReturn and rethrow.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsM = oCn.RunProcReturn("Select * from CB_ChangeMoneyBillMain Where HInterID=" + lngBillKey.ToString(), "CB_ChangeMoneyBillMain");

                if (dsM.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                 // Each column goes through the ClsPub converter matching the model type (isLong,
                 // isDate, isStrNull and so on). Several text columns use ToString().Trim()
                 // instead, which turns a database NULL into an empty string.
                 omodel.HMainSourceBillType = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HMainSourceBillNo"]);
                omodel.HYear = ClsPub.isLong(dsM.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsM.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsM.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsM.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsM.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HBackDate"]);
                omodel.HBacker = dsM.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HBackRemark = dsM.Tables[0].Rows[0]["HBackRemark"].ToString().Trim();
                omodel.HCheckDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HChecker = dsM.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsM.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDateDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HUpDater = dsM.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseMan = dsM.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsM.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HDeleteDate"]);
                omodel.HDeleteMan = dsM.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HPrintQty = ClsPub.isLong(dsM.Tables[0].Rows[0]["HPrintQty"]);
                omodel.HSupID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSecManagerID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HInnerBillNo"]);
    

              
                
                // Ordered by HEntryID so DetailColl lists rows in entry order. The list is cleared
                // first, so an earlier load or unsaved caller edits are replaced, and a bill with
                // no rows leaves it empty.
                DataSet ds = oCn.RunProcReturn("Select * from CB_ChangeMoneyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "CB_ChangeMoneyBillSub");

                DetailColl.Clear();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsCB_ChangeMoneyBillSub mSub = new ClsCB_ChangeMoneyBillSub();
                    mSub.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    mSub.HBillNo_bak = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillNo_bak"]);
                    mSub.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    mSub.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    mSub.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    mSub.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    mSub.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    mSub.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    mSub.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    mSub.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    mSub.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    mSub.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    mSub.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    mSub.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    mSub.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    // HQtyMust is read through isDoule, so a fractional stored value is kept as
                    // a fraction.
                    mSub.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQtyMust"]);
                    mSub.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    mSub.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    mSub.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    mSub.HWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWHID"]);
                    mSub.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCWHID"]);
                    mSub.HSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSPID"]);
                    mSub.HSCSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCSPID"]);
                    mSub.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBatchNo"]);
                    DetailColl.Add(mSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex ;
            }
        }

        //未定义关联关系
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }

        //未定义关联关系
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b. Null stays null, and concatenating null into the statements adds nothing,
        /// so that column receives ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
      
    }
}
