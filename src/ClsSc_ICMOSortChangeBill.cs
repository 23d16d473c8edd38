/*
 * Stores one production-plan change request, with its source plan, material, split number, change
 * type and old and new quantities, as a row of Sc_ICMOSortChangeBillMain. The header lives in
 * omodel: GetICMOSortInfoByID and ShowBill fill it from the database, and AddBill and ModifyBill
 * write it back. AddBill takes a new HInterID from ClsPub.CreateBillID and then inserts inside a
 * transaction on the base class connection oCn. ModifyBill updates the row and calls
 * DeleteRelation in one transaction. Every method puts the exception message in sReturn and
 * rethrows, and the transactional ones roll back first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产计划变更申请单
    /// </summary>
    public class ClsSc_ICMOSortChangeBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Shared header state: the read methods overwrite its fields in place, and the write
        /// methods read them, so a write sends whatever the last load or edit left here.
        /// </summary>
        public Model.ClsSc_ICMOSortChangeBillMain omodel = new Model.ClsSc_ICMOSortChangeBillMain();
        public List<Model.ClsSc_ICMOSortChangeBillSub> DetailColl = new List<Model.ClsSc_ICMOSortChangeBillSub>();

        /// <summary>
        /// Tells the base bill which tables and report title belong to this document type.
        /// </summary>
        public ClsSc_ICMOSortChangeBill()
        {
            MvarItemKeySub = "Sc_ICMOSortChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey=	"Sc_ICMOSortChangeBillMain";
            MvarReportTitle = "生产计划变更申请单";
            // AddBill passes this code to ClsPub.CreateBillID and also stores it as HBillType.
            BillType = "3731";
        }

        ~ClsSc_ICMOSortChangeBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a '...' SQL literal: a'b becomes
        /// a''b. Null stays null, and concatenating null gives empty text, so the literal becomes
        /// ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 修改主表信息
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回消息</param>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The update and DeleteRelation share this transaction, so a failure in either
                // undoes both. Only source, material, split, change type, quantities, HDate and
                // HRemark are rewritten. HBillNo, HYear, HPeriod, HSortDate and the maker fields
                // keep their stored values.
                oCn.BeginTran();
                 
                //修改主表信息
                oCn.RunProc("UpDate Sc_ICMOSortChangeBillMain set  " +
                     " HSourceID=" + omodel.HSourceID +
                     ",HMaterID=" + omodel.HMaterID +
                     ",HSourceInterID=" + omodel.HSourceInterID +
                     ",HSourceEntryID=" + omodel.HSourceEntryID +
                     ",HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + "'" +
                     ",HSplitNO='" + SqlText(omodel.HSplitNO) + "'" +
                     ",HChangeType='" + SqlText(omodel.HChangeType) + "'" +
                     ",HOldQty=" + omodel.HOldQty +
                     ",HChangeQty=" + omodel.HChangeQty +
                     ",HDate='" + omodel.HDate + "'" + //修改完就不能保证和原单一致了
                     ",HRemark='" + SqlText(omodel.HRemark) + "'" +
                     ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'" +
                     ",HUpDateDate='" + ClsPub.GetServerDate() + "'" +
                     " where HInterID=" + lngBillKey);

                //先删除所有的关联关系
                DeleteRelation(ref sReturn, lngBillKey);

                // Overwrites any message DeleteRelation left in sReturn.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                // The caller gets the exception, not a false return. The rollback has already run.
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据信息
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回消息</param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                //显示主表
                DataSet dstemp = oCn.RunProcReturn("Select * from Sc_ICMOSortChangeBillMain Where HInterID=" + lngBillKey, "Sc_ICMOSortChangeBillMain");
                // A missing key is the only case that returns false. Any other failure throws.
                if (dstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                
                // Only the first row is read. The audit fields below are kept as trimmed text, and
                // a DBNull value becomes an empty string through ToString.
                omodel.HInterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = dstemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HDate"]);     
		        omodel.HYear=ClsPub.isLong(dstemp.Tables[0].Rows[0]["HYear"]);
		        omodel.HPeriod=ClsPub.isLong(dstemp.Tables[0].Rows[0]["HPeriod"]);    
         	    omodel.HRemark =dstemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HSortDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HSortDate"]);
                omodel.HMaterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HMaterID"]);
			    omodel.HSourceID= ClsPub.isLong(dstemp.Tables[0].Rows[0]["HSourceID"]);
			    omodel.HSourceInterID= ClsPub.isLong(dstemp.Tables[0].Rows[0]["HSourceInterID"]);
			    omodel.HSourceEntryID =ClsPub.isLong(dstemp.Tables[0].Rows[0]["HSourceEntryID"]);
			    omodel.HSourceBillNo =dstemp.Tables[0].Rows[0]["HSourceBillNo"].ToString().Trim();
			    omodel.HSplitNO=dstemp.Tables[0].Rows[0]["HSplitNO"].ToString().Trim();
			    omodel.HChangeType =dstemp.Tables[0].Rows[0]["HChangeType"].ToString().Trim();
                omodel.HOldQty = ClsPub.isDoule(dstemp.Tables[0].Rows[0]["HOldQty"]);
                omodel.HChangeQty = ClsPub.isDoule(dstemp.Tables[0].Rows[0]["HChangeQty"]);
                omodel.HMaker = dstemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dstemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();    
         	    omodel.HUpDateDate=dstemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();    
         	    omodel.HUpDater=dstemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
         	    omodel.HBackDate=dstemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();    
         	    omodel.HBacker=dstemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();    
         	    omodel.HCheckDate=dstemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();    
         	    omodel.HChecker=dstemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();    
         	    omodel.HCloseDate=dstemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();    
         	    omodel.HCloseMan=dstemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();    
         	    omodel.HDeleteDate=dstemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();    
         	    omodel.HDeleteMan=dstemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
         

         
        public override bool AddBill(ref String sReturn)
        {
            try
            {
                // The ID is taken before BeginTran, so it is outside the transaction that the
                // rollback undoes.
                omodel.HInterID = ClsPub.CreateBillID(BillType,ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                //插入主表
                oCn.RunProc("Insert Into Sc_ICMOSortChangeBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HRemark,HSortDate,HCheckItemNowID,HCheckItemNextID,HCheckFlowID,HSourceID,HSourceInterID,HSourceEntryID,HSourceBillNo,HMaterID,HSplitNO,HChangeType,HOldQty,HChangeQty)  values('" + BillType + "',''," + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear + "," + omodel.HPeriod + ",'" + SqlText(ClsPub.CurUserName) + "','" + ClsPub.GetServerDate() + "','" + SqlText(omodel.HRemark) + "','" + omodel.HSortDate.ToShortDateString() + "'," + omodel.HCheckItemNowID + "," + omodel.HCheckItemNextID + "," + omodel.HCheckFlowID + "," + omodel.HSourceID + "," + omodel.HSourceInterID + "," + omodel.HSourceEntryID + ",'" + SqlText(omodel.HSourceBillNo) + "'," + omodel.HMaterID + ",'" + SqlText(omodel.HSplitNO) + "','" + SqlText(omodel.HChangeType) + "'," + omodel.HOldQty + "," + omodel.HChangeQty + ") ");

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



        /// <summary>
        /// 直接查询计算  获得日计划信息
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool GetICMOSortInfoByID(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                // Reads the daily-plan status table by HInterID and copies only the source-related
                // fields into omodel. HInterID, HBillNo, HDate, HRemark and HChangeType keep
                // whatever omodel already held. These fields are the ones AddBill inserts.
                DataSet dstemp = oCn.RunProcReturn("Select * from Sc_ICMOBillStatus_Tmp Where HInterID=" + lngBillKey, "Sc_ICMOBillStatus_Tmp");
                if (dstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                 

                // The status row's HDate becomes the request's HSortDate, and HICMOInterID and
                // HICMOBillNo become the source keys.
                omodel.HSortDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HDate"]);
                omodel.HMaterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HMaterID"]);
                omodel.HSourceID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HSourceID"]);
                omodel.HSourceInterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HICMOInterID"]);
                // The status row supplies no entry ID, so the source entry is fixed at 0.
                omodel.HSourceEntryID = 0;
                omodel.HSourceBillNo = dstemp.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HSplitNO = dstemp.Tables[0].Rows[0]["HSplitNO"].ToString().Trim();
                // Both quantities start from the same planned quantity, so the request begins with
                // no change. For example, a plan of 120 gives HOldQty 120 and HChangeQty 120 until
                // HChangeQty is edited.
                omodel.HOldQty = ClsPub.isDoule(dstemp.Tables[0].Rows[0]["HDatePlanQty"]);
                omodel.HChangeQty = ClsPub.isDoule(dstemp.Tables[0].Rows[0]["HDatePlanQty"]);
                  
             
              
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Runs the stored procedure for one daily plan with no transaction and returns nothing.
        /// Success or failure shows only through sReturn or the rethrown exception.
        /// </summary>
        public void UpDateICMOSortBillByID(long HInterID, ref string sReturn)
        {
            try
            {
                 

                oCn.RunProc("exec h_p_Sc_ICMOSortBill_UPDATE " + HInterID );
              
                sReturn = "修改成功！";

            }

            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
    }
}
