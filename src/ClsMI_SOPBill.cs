/*
 * Loads one SOP bill from the database into a header object and a list of detail lines, and runs
 * stored procedures when relations for a bill key are added or removed. ShowBill reads the
 * MI_SOPBillMain row whose HInterID equals the key and copies its columns onto omodel. It then
 * reads the matching MI_SOPBillSub rows in HEntryID order and rebuilds DetailColl from them. Each
 * successful ShowBill call overwrites both shared fields, so callers should read them only after
 * it returns true. Every database call goes through the base-class connection oCn cast to
 * Pub_Class.ClsSqlHelper.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DAL
{
  /// <summary>
  /// Bill handler that sets the DBUtility.ClsXt_BaseBill settings to the SOP table names and bill
  /// type, and overrides its relation and display methods.
  /// </summary>
  public  class ClsMI_SOPBill:DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill. The same instance is updated in place on
        /// each load and keeps its earlier values when the key is not found.
        /// </summary>
        public Model.ClsMI_SOPBillMain omodel = new Model.ClsMI_SOPBillMain();
        /// <summary>
        /// Detail lines of the bill last loaded, in HEntryID order. ShowBill clears and refills
        /// this same list instead of assigning a new one, so a held reference shows the latest
        /// load.
        /// </summary>
        public List<Model.ClsMI_SOPBillSub> DetailColl = new List<Model.ClsMI_SOPBillSub>();

        #region "构造/析构..."

        /// <summary>
        /// The main and detail keys match the tables that ShowBill queries. The three extra
        /// sub-table keys stay empty, and bill type and bill subtype share one code.
        /// </summary>
        public ClsMI_SOPBill()
        {
            this.MvarItemKeySub = "MI_SOPBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "MI_SOPBillMain";
            this.MvarReportTitle = "SOP清单";
            this.BillType = "3611";
            this.HBillSubType = "3611";
        }

        /// <summary>
        /// This finalizer runs only when the garbage collector finalizes the object, and it only
        /// drops the detail list reference.
        /// </summary>
        ~ClsMI_SOPBill()
        {
            this.DetailColl = null;
        }
        #endregion

        /// <summary>
        /// Runs the delete-side relation procedure with the bill key as its only argument. sReturn
        /// is not set, and any database error reaches the caller through the rethrow.
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                ((Pub_Class.ClsSqlHelper)(this.oCn)).RunProc("exec h_p_Xs_UpDateSeOrderRelation_Del "+lngBillKey.ToString());
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the add-side relation procedure with the bill key as its only argument. It leaves
        /// sReturn unchanged and passes failures on to the caller.
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                ((Pub_Class.ClsSqlHelper)(this.oCn)).RunProc("exec h_p_Xs_UpDateSeOrderRelation_Add " + lngBillKey.ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the bill whose HInterID is lngBillKey into omodel and DetailColl. If no header row
        /// exists, it returns false with a not-found message; otherwise it returns true with a
        /// success message.
        /// </summary>
        public override bool  ShowBill(long lngBillKey, ref string sReturn)
        {



            try
            {
                DataSet dsTmp;


                // The key is written into the SQL text, so key 57 gives "Select * from
                // MI_SOPBillMain Where HInterID=57". If several rows matched, only Rows[0] would
                // be used.
                dsTmp = ((Pub_Class.ClsSqlHelper)(this.oCn)).RunProcReturn("Select * from MI_SOPBillMain Where HInterID=" + lngBillKey.ToString(), "MI_SOPBillMain");
                // On a miss the method returns before DetailColl is cleared, so omodel and
                // DetailColl keep the data of the previous successful load.
                if (dsTmp.Tables[0].Rows.Count == 0)
                {

                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and boolean columns are converted by the Pub_Class.ClsPub helpers.
                // Columns read with ToString().Trim() become an empty string when the value is
                // DBNull.
                omodel.HYear = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(dsTmp.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsTmp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(dsTmp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsTmp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dsTmp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsTmp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsTmp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsTmp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsTmp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsTmp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsTmp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsTmp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsTmp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsTmp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(dsTmp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsTmp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsTmp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HMaterID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HMaterTypeID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HMaterTypeID"]);
                omodel.HUnitID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HMaterNumberByCus = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HMaterNumberByCus"]);
                omodel.HCusID = Pub_Class.ClsPub.isLong(dsTmp.Tables[0].Rows[0]["HCusID"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HName"]);
                omodel.HStandard = Pub_Class.ClsPub.isBool(dsTmp.Tables[0].Rows[0]["HStandard"]);
                omodel.HUseFlag = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HUseMan = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HUseMan"]);
                omodel.HUseDate = Pub_Class.ClsPub.isStrNull(dsTmp.Tables[0].Rows[0]["HUseDate"]);




                // The same key selects the detail rows, sorted by HEntryID, so lines stored as
                // entries 2, 1 load into DetailColl as 1, 2.
                DataSet ds2 = ((Pub_Class.ClsSqlHelper)(this.oCn)).RunProcReturn("Select * from MI_SOPBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "MI_SOPBillSub");

                // The list is cleared only once the header exists, so an earlier bill's lines are
                // never kept alongside these. A bill without detail rows ends with an empty list.
                DetailColl.Clear();

                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {


                    // Each row gets its own model object, so later edits to one line never affect
                    // another.
                    Model.ClsMI_SOPBillSub oSub2 = new Model.ClsMI_SOPBillSub();


                    oSub2.HInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[j]["HInterID"]);
                    oSub2.HEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[j]["HEntryID"]);
                    oSub2.HSourceInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[j]["HSourceInterID"]);
                    oSub2.HSourceEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[j]["HSourceEntryID"]);
                    oSub2.HSourceBillType = ds2.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    oSub2.HSourceBillNo = ds2.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    oSub2.HRelationQty = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[j]["HRelationQty"]);
                    oSub2.HRelationMoney = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[j]["HRelationMoney"]);
                    oSub2.HCloseType = Pub_Class.ClsPub.isBool(ds2.Tables[0].Rows[j]["HCloseType"]);
                    oSub2.HRemark = ds2.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                    oSub2.HFileNumber = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HFileNumber"]);
                    oSub2.HFileName = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HFileName"]);
                    oSub2.HProcID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[j]["HProcID"]);
                    oSub2.HProcID_S = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[j]["HProcID_S"]);
                    oSub2.HFileType = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HFileType"]);
                    oSub2.HMakeUserName = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HMakeUserName"]);
                    oSub2.HSendDate = Pub_Class.ClsPub.isDate(ds2.Tables[0].Rows[j]["HSendDate"]);
                    oSub2.HPath = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HPath"]);
                    oSub2.HVerNum = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[j]["HVerNum"]);
                    DetailColl.Add(oSub2);


                }


                // This message is reached only after the header and every detail row have been
                // copied.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {

                // The exception message goes into sReturn before the rethrow, so callers get both.
                // omodel or DetailColl may already be partly overwritten by then.
                sReturn = ex.Message;
                throw ex;
            }

        }




      
    }
}
