/*
 * Loads one mould BOM bill, a header row plus its detail rows, from the database into the public
 * fields omodel and DetailColl. The constructor sets the base-bill settings: the header and detail
 * table names, the report title and the bill type codes. ShowBill reads the header row whose
 * HInterID matches the key into omodel, then rebuilds DetailColl from the detail table in HEntryID
 * order. A call that finds no header returns before assigning anything, so both fields keep
 * whatever an earlier call loaded.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
namespace DAL
{
	public class ClsGy_MouldBomBill:ClsXt_BaseBill
	{
        /// <summary>
        /// Header model, filled one column at a time by ShowBill, so a new header column reaches it
        /// only once a matching assignment is added there.
        /// </summary>
        public ClsGy_MouldBomBillMain omodel = new ClsGy_MouldBomBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, held in HEntryID order because the detail query sorts
        /// by that column.
        /// </summary>
        public System.Collections.Generic.List<ClsGy_MouldBomBillSub> DetailColl = new System.Collections.Generic.List<ClsGy_MouldBomBillSub>();
        /// <summary>
        /// MvarItemKey names the header table and MvarItemKeySub the detail table; the other three
        /// detail keys stay empty because this bill uses a single detail table.
        /// </summary>
        public ClsGy_MouldBomBill()
		{
            MvarItemKeySub = "Gy_MouldBomBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_MouldBomBillMain";
            MvarReportTitle = "模具BOM";
            // The type and subtype are given the same code.
            BillType = "3897";
            HBillSubType = "3897";//模具BOM
        }

        ~ClsGy_MouldBomBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with the not-found message in sReturn when no header row exists, and true
        /// otherwise. On any exception it copies the message into sReturn and rethrows, so the
        /// caller gets both the text and the exception.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The key is a long, so only digits are joined into the SQL; the second argument
                // names the returned table.
                DataSet ds = oCn.RunProcReturn("Select * from Gy_MouldBomBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_MouldBomBillMain");
                // This check comes before any assignment, so a missing bill leaves omodel and
                // DetailColl unchanged.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 of the result is read.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() lose leading and trailing whitespace; the
                // others go through the ClsPub converters.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete stamps are kept as trimmed
                // strings, while HDate is converted with ClsPub.isDate.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //以下为本单据所特有的属性
                //-----------------------------------------------------------------------
                omodel.HParentID = ClsPub.isLong(ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HVersion = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVersion"]);
                omodel.HStatus = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HStatus"]);
                omodel.HPicNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPicNo"]);
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterTypeID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterTypeID"]);
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                // HProdRate is read as single precision, whereas HQty is read as a double.
                omodel.HProdRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HProdRate"]);
                omodel.HJump = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HJump"]);





                DataSet ds2;

                //获取表身信息
                ds2 = oCn.RunProcReturn("Select * from Gy_MouldBomBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Gy_MouldBomBillSub");
                // The list is cleared first so that lines from an earlier ShowBill on the same
                // object do not pile up.
                DetailColl.Clear();
                // The loop runs from 0 to Count - 1 inclusive. A bill with no detail rows leaves
                // DetailColl empty and still reports success.
                for (int j = 0; j <= ds2.Tables[0].Rows.Count - 1; j++)
                {
                    // A new object is made for every row so that no two list entries share one
                    // instance.
                    ClsGy_MouldBomBillSub cls = new ClsGy_MouldBomBillSub();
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
                    cls.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HUnitID"]);
                    cls.HChildType = ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HChildType"]);
                    cls.HRelQty = ClsPub.isDoule(ds2.Tables[0].Rows[j]["HRelQty"]);
                    cls.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[j]["HQty"]);
                    // HWasteRate is read as single precision, like HProdRate in the header.
                    cls.HWasteRate = ClsPub.isSingle(ds2.Tables[0].Rows[j]["HWasteRate"]);
                    cls.HProcID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HProcID"]);
                    cls.HWhID = ClsPub.isLong(ds2.Tables[0].Rows[j]["HWhID"]);
                    cls.HRemark2 = ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HRemark2"]);
                    cls.HRemark3 = ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HRemark3"]);
                    cls.HRemark4 = ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HRemark4"]);
                    
                   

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



    }
}
