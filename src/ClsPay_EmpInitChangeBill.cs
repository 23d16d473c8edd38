/*
 * Reads one adjustment bill: its header row from Pay_EmpInitChangeBillMain into omodel, and its
 * detail rows, ordered by HEntryID, into DetailColl. The constructor sets the base bill class's
 * table keys, report title and bill type codes, then calls Sub_SetSelfEntry. ShowBill returns
 * false when the header is missing and true once both parts are loaded. It rethrows any exception
 * after copying its message to sReturn.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

using System.Data.SqlClient;

namespace DAL
{
    #region  == MainTitle ==
    /// <summary>
    /// Builds on ClsXt_BaseBill, whose oCn runs both queries. Callers read results from the two
    /// public fields.
    /// </summary>
    public class ClsPay_EmpInitChangeBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model, updated in place by ShowBill rather than replaced.
        /// </summary>
        public Model.ClsPay_EmpInitChangeBillMain omodel = new Model.ClsPay_EmpInitChangeBillMain();
        /// <summary>
        /// Detail rows, cleared and rebuilt by ShowBill once the detail query returns.
        /// </summary>
        public List<Model.ClsPay_EmpInitChangeBillSub> DetailColl = new List<Model.ClsPay_EmpInitChangeBillSub>();



        /// <summary>
        /// Sets every key and code before calling Sub_SetSelfEntry. Any code placed in that method
        /// therefore sees a fully configured object.
        /// </summary>
        public ClsPay_EmpInitChangeBill()
        {
            // Main and detail table names. The unused extra sub keys are set to empty strings.
            this.MvarItemKeySub = "Pay_EmpInitChangeBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Pay_EmpInitChangeBillMain";

            //报表中的标题
            this.MvarReportTitle = "期初结存调整单";
            // Bill type and subtype share one code.
            this.BillType = "2211";
            this.HBillSubType = "2211";

            Sub_SetSelfEntry();
        }

        /// <summary>
        /// Finalizer that drops the detail list reference during garbage collection.
        /// </summary>
        ~ClsPay_EmpInitChangeBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// The header is filled before the detail query runs. If that query throws, omodel holds
        /// the new bill while DetailColl still holds the old rows.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // For example, key 7 produces "...Where HInterID=7". The same key is used again in
                // the detail query.
                string mySql = "Select * from Pay_EmpInitChangeBillMain Where HInterID=" + (lngBillKey).ToString();
                DataSet dataSetBill = (DataSet)oCn.RunProcReturn(mySql, "Pay_EmpInitChangeBillMain");
                // Not found: returns before writing omodel, so earlier values remain.
                if (dataSetBill.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //************************************TitleHead begin
                omodel.HYear = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HYear"]);
                // Only row 0 is read. Trimmed-string columns become empty when DBNull, while
                // helper columns are converted to typed values.
                omodel.HPeriod = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dataSetBill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(dataSetBill.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dataSetBill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dataSetBill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dataSetBill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dataSetBill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dataSetBill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dataSetBill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dataSetBill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dataSetBill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dataSetBill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dataSetBill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dataSetBill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(dataSetBill.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dataSetBill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dataSetBill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Department and group are read as IDs only. No numbers are stored alongside them
                // in the header.
                omodel.HDeptID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HGroupID"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HInnerBillNo"]);
                //************************************TitleHead end

                //******************************** Detail begin
                mySql = "Select * from Pay_EmpInitChangeBillSub Where HInterID=" + (lngBillKey).ToString() + " order by HEntryID ";
                // Ordering by HEntryID keeps list order equal to entry order, whatever order the
                // table returns rows in.
                DataSet dataSetDetail = (DataSet)oCn.RunProcReturn(mySql, "Pay_EmpInitChangeBillSub");
                // Clearing happens after the query succeeds. No matching rows leaves an empty list
                // while the method still returns true.
                DetailColl.Clear();
                for (int I = 0; I < dataSetDetail.Tables[0].Rows.Count; I++)
                {
                    // This local omodel hides the header field within the loop. Assignments below
                    // fill the new row object only.
                    Model.ClsPay_EmpInitChangeBillSub omodel = new Model.ClsPay_EmpInitChangeBillSub();
                    omodel.HInterID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HInterID"]);
                    omodel.HEntryID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HEntryID"]);
                    //*组织子表数据
                    omodel.HSourceInterID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HSourceInterID"]);
                    // Source bill links, relation quantity and relation money are copied as stored
                    // for each row.
                    omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HSourceEntryID"]);
                    omodel.HSourceBillType = dataSetDetail.Tables[0].Rows[I]["HSourceBillType"].ToString().Trim();
                    omodel.HSourceBillNo = dataSetDetail.Tables[0].Rows[I]["HSourceBillNo"].ToString().Trim();
                    omodel.HRelationQty = Pub_Class.ClsPub.isDoule(dataSetDetail.Tables[0].Rows[I]["HRelationQty"]);
                    omodel.HRelationMoney = Pub_Class.ClsPub.isDoule(dataSetDetail.Tables[0].Rows[I]["HRelationMoney"]);
                    omodel.HCloseMan = Pub_Class.ClsPub.isStrNull(dataSetDetail.Tables[0].Rows[I]["HCloseMan"]);
                    omodel.HCloseType = Pub_Class.ClsPub.isBool(dataSetDetail.Tables[0].Rows[I]["HCloseType"]);
                    omodel.HEntryCloseDate = Pub_Class.ClsPub.isDate(dataSetDetail.Tables[0].Rows[I]["HEntryCloseDate"]);
                    omodel.HRemark = dataSetDetail.Tables[0].Rows[I]["HRemark"].ToString().Trim();
                    // Material, process and employee IDs identify what each row adjusts.
                    omodel.HMaterID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HMaterID"]);
                    omodel.HProcID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HProcID"]);
                    omodel.HEmpID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HEmpID"]);
                    omodel.HTimes = Pub_Class.ClsPub.isDoule(dataSetDetail.Tables[0].Rows[I]["HTimes"]);
                    omodel.HQty = Pub_Class.ClsPub.isDoule(dataSetDetail.Tables[0].Rows[I]["HQty"]);
                    // HEmpRate goes through isSingle, while HTimes and HQty go through isDoule.
                    omodel.HEmpRate = Pub_Class.ClsPub.isSingle(dataSetDetail.Tables[0].Rows[I]["HEmpRate"]);

                    // A fresh object per row means the list entries never share state.
                    this.DetailColl.Add(omodel);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message lands in the caller's variable before the exception propagates.
                sReturn = ex.Message;
                throw ex;
            }
        }
        /// <summary>
        /// Called last by the constructor. Its body is empty, so construction ends with exactly the
        /// state set above.
        /// </summary>
        public void Sub_SetSelfEntry()
        {

        }
    }
    #endregion

}
