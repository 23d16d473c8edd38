/*
 * Saves and loads one product-quality problem record in Crm_ProdQualityBookBillMain. AddBill gets
 * a new key from ClsPub.CreateBillID, fills in the maker if it is blank and inserts the header
 * from omodel. ModifyBill updates that header by key and then calls DeleteRelation. ShowBill reads
 * the row back into omodel. Every text value passes through SqlStr before it goes into the SQL
 * text, while numbers are written with ToString. Writes run between BeginTran and Commit on oCn;
 * any exception rolls back and is then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsCrm_ProdQualityBookBill : ClsXt_BaseBill
    {
        //Model;
        public ClsCrm_ProdQualityBookBillMain omodel = new ClsCrm_ProdQualityBookBillMain();
        public List<ClsCrm_ProdQualityBookBillSub> DetailColl = new List<ClsCrm_ProdQualityBookBillSub>();
        //构造函数
        public ClsCrm_ProdQualityBookBill()
        {
            // Detail table name. The other sub keys are empty, so this bill names only one detail
            // table.
            MvarItemKeySub = "Crm_ProdQualityBookBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKeySubForWeb = "";
            // MvarItemKey names the same base table that the methods below spell out literally;
            // the web name points to a view.
            MvarItemKeyForWeb = "h_v_Crm_ProdQualityBookBillMain";
            MvarItemKey = "Crm_ProdQualityBookBillMain";
            MvarReportTitle = "产品质量问题登记";

            // Bill type code. It is written into HBillType and passed to ClsPub.CreateBillID when
            // a new key is made.
            BillType = "4024";
        }

        //析构函数
        ~ClsCrm_ProdQualityBookBill()
        {
            DetailColl = null;
        }

        //SQL文本转义
        private static string SqlStr(string sValue)
        {
            // Doubles every single quote so a text value stays inside its '...' literal, and turns
            // null into an empty string; for example it's becomes it''s.
            return (sValue ?? "").Replace("'", "''");
        }

        //修改单据
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The update and DeleteRelation share this transaction, so a failure in either one
                // rolls back both.
                oCn.BeginTran();
               
                  // Only the listed columns change, so HBillNo, HCusID, HExplanation,
                  // HInnerBillNo, HMaker and HMakeDate keep their stored values. HUpDater is set
                  // to the current user and HUpDateDate to the server time from getdate(). The
                  // date is written with ToShortDateString, so its text follows the current
                  // culture's short date pattern. lngBillKey selects the row.
                  oCn.RunProc("UpDate " +
                                    "Crm_ProdQualityBookBillMain set " +
                                    "  HDate = '" + omodel.HDate.ToShortDateString() + "'" +
                                    ",HContext = '" + SqlStr(omodel.HContext) + "'" +
                                    ",HManager=" + omodel.HManager.ToString() + "" +
                                    ",HServiceMan=" + omodel.HServiceMan.ToString() + "" +                                    
                                    ",HLinkManID=" + omodel.HLinkManID.ToString() + "" +
                                    ",HLev ='" + SqlStr(omodel.HLev) + "'" +
                                    ",HMaterID=" + omodel.HMaterID.ToString() + "" +
                                    ",HMaterNumber ='" + SqlStr(omodel.HMaterNumber) + "'" +
                                    ",HUnitID=" + omodel.HUnitID.ToString() + "" +
                                    ",HUnitNumber ='" + SqlStr(omodel.HUnitNumber) + "'" +
                                    ",HQty=" + omodel.HQty.ToString() + "" +
                                   ",HBadReasonID=" + omodel.HBadReasonID.ToString() +  "" +
                                    ",HWorkedResult ='" + SqlStr(omodel.HWorkedResult) + "'" +                                    
                                    ",HYear=" + omodel.HYear.ToString()  +
                                    ",HPeriod=" + omodel.HPeriod.ToString()  +
                                    ",HRemark='" + SqlStr(omodel.HRemark) + "'" +
                                    ",HUpDater='" + SqlStr(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());
                // Runs after the header update with the same key. Its return value is not checked,
                // and sReturn is overwritten on the next line.
                DeleteRelation(ref sReturn , lngBillKey );
                
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The rollback comes before the rethrow so the transaction opened above is not
                // left open; sReturn carries the exception message back to the caller.
                oCn.RollBack();

                throw ex;
            }

        }
        //新增单据
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The key is created before BeginTran, outside the transaction, so a failed insert
                // does not undo this call.
                omodel.HInterID = ClsPub.CreateBillID( BillType, ref ClsPub.sExeReturnInfo);
                
                // A blank maker falls back to the current user name; a maker already set on omodel
                // is kept.
                if (ClsPub.isStrNull(omodel.HMaker) == "")
                {
                    omodel.HMaker = ClsPub.CurUserName;
                }

                oCn.BeginTran();

                // The column list and the values list each hold 24 entries in matching order, so
                // an added column must go into both at the same position. HMakeDate takes the
                // server time from getdate(), and the header key is the one created above.
                oCn.RunProc("Insert Into Crm_ProdQualityBookBillMain   " +
                "(HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HContext,HManager," +
                "HServiceMan,HCusID,HLinkManID,HLev,HMaterID,HMaterNumber,HUnitID,HUnitNumber,HQty,HBadReasonID," +
                "HWorkedResult,HExplanation,HInnerBillNo," +
                "HRemark)  " +
                "values('" + BillType + "'," + 
                omodel.HInterID.ToString() + "," +
                "'" + SqlStr(omodel.HBillNo) + "'," +
                "'" + omodel.HDate.ToShortDateString() + "'," +
                "" + omodel.HYear.ToString() + "," +
                "" + omodel.HPeriod.ToString() + "," +
                "'" + SqlStr(omodel.HMaker) + "'," +
                "getdate(),'" + SqlStr(omodel.HContext) + "'," + omodel.HManager.ToString() + "," +
                "" + omodel.HServiceMan.ToString() + "," +
                "" + omodel.HCusID.ToString() + "," +
                "" + omodel.HLinkManID.ToString() + ",'" + SqlStr(omodel.HLev) + "'," + omodel.HMaterID.ToString() + ",'" + SqlStr(omodel.HMaterNumber) + "'," +
                "" + omodel.HUnitID.ToString() + ",'" + SqlStr(omodel.HUnitNumber) + "'," + omodel.HQty.ToString() + "," + omodel.HBadReasonID.ToString() + ",'" + SqlStr(omodel.HWorkedResult) + "'," +
                "'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," +
                "'" + SqlStr(omodel.HRemark) + "') ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
       
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Finds the bill by HInterID in the base table. If there is no row, sReturn gets a
                // not-found message and the method returns false with omodel unchanged.
                DataSet mDataSet = oCn.RunProcReturn("Select * from Crm_ProdQualityBookBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_ProdQualityBookBillMain");
                if (mDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //单据头
                omodel.HInterID = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(mDataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(mDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(mDataSet.Tables[0].Rows[0]["HRemark"]);

                omodel.HContext = ClsPub.isStrNull(mDataSet.Tables[0].Rows[0]["HContext"]);
                omodel.HManager = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HManager"]);
                omodel.HServiceMan = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HServiceMan"]);
                omodel.HCusID = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkManID = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HLev = ClsPub.isStrNull(mDataSet.Tables[0].Rows[0]["HLev"]);
                omodel.HMaterID = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(mDataSet.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ClsPub.isStrNull(mDataSet.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HQty = ClsPub.isDoule(mDataSet.Tables[0].Rows[0]["HQty"]);
                omodel.HBadReasonID = ClsPub.isLong(mDataSet.Tables[0].Rows[0]["HBadReasonID"]);
                omodel.HWorkedResult = ClsPub.isStrNull(mDataSet.Tables[0].Rows[0]["HWorkedResult"]);
                // The audit columns (maker, updater, checker, closer, deleter and their dates) are
                // read as trimmed text through ToString, so a database NULL becomes an empty
                // string.
                omodel.HMaker = mDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = mDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = mDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = mDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = mDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = mDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = mDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = mDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = mDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = mDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = mDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = mDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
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
