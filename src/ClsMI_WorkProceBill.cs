/*
 * Loads one work-process bill from the database into a header model and a list of detail lines,
 * and runs the stored procedures that add or remove its relation records. It plugs into
 * ClsXt_BaseBill by setting table names and bill type codes in the constructor and overriding
 * three base methods. ShowBill reads the header row first, then the detail rows ordered by
 * HEntryID, and writes both into the public omodel and DetailColl fields. A caller reads those
 * fields only after ShowBill returns true, because they keep earlier contents otherwise. All
 * database work goes through the inherited oCn connection object.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using System.Data.SqlClient;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Bill handler for MI_WorkProceBillMain and MI_WorkProceBillSub; the header and detail state
    /// lives in public fields that ShowBill overwrites.
    /// </summary>
    public class ClsMI_WorkProceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model filled by ShowBill; it is reused across calls, so a failed or not-found
        /// load leaves the previous bill's values here.
        /// </summary>
        public Model.ClsMI_WorkProceBillMain omodel = new Model.ClsMI_WorkProceBillMain();

        /// <summary>
        /// Detail lines in HEntryID order; ShowBill clears it only after the detail query succeeds.
        /// </summary>
        public List<Model.ClsMI_WorkProceBillSub> DetailColl = new List<Model.ClsMI_WorkProceBillSub>();

        #region 初始化

        /// <summary>
        /// Sets the main and detail table keys, the report title and the bill type codes that the
        /// base class uses; the unused extra detail keys are set to empty strings.
        /// </summary>
        public ClsMI_WorkProceBill()
        {
            MvarItemKeySub = "MI_WorkProceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "MI_WorkProceBillMain";
            MvarReportTitle = "加工程序清单";
            BillType = "3612";
            HBillSubType = "3612";
        }
        ~ClsMI_WorkProceBill()
        {
            DetailColl = null;
        }

        #endregion

        #region 基类方法 删除关联数据
        /// <summary>
        /// Runs the relation-delete procedure for the given bill key; sReturn is never assigned
        /// here, so the caller's value passes through unchanged.
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // The cast sits outside the try, so if oCn is not a Pub_Class.ClsSqlHelper the
            // InvalidCastException reaches the caller directly.
            Pub_Class.ClsSqlHelper sql = (Pub_Class.ClsSqlHelper)this.oCn;

            try
            {
                // The key is appended as text, so 1001 gives "exec
                // h_p_Xs_UpDateSeOrderRelation_Del 1001".
                sql.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Del " + lngBillKey.ToString());
            }
            catch (Exception ep)
            {
                throw ep;
            }
        }
        #endregion

        #region 基类方法 增加关联数据
        /// <summary>
        /// Runs the matching relation-add procedure for the bill key; like DeleteRelation, it
        /// reports failure only by throwing and leaves sReturn untouched.
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {

            Pub_Class.ClsSqlHelper sql = (Pub_Class.ClsSqlHelper)this.oCn;
            try
            {
                sql.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Add " + lngBillKey.ToString());
            }
            catch (Exception ep)
            {
                throw ep;
            }

        }
        #endregion        

        #region 基类方法 显示单据
        /// <summary>
        /// Returns false only when no header row matches; success returns true, and any database or
        /// conversion error sets sReturn and is rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // For lngBillKey 1001 this runs "Select * from MI_WorkProceBillMain Where
                // HInterID=1001" and names the result table after the main table.
                DataSet dRet = oCn.RunProcReturn("Select * from MI_WorkProceBillMain Where HInterID=" + lngBillKey.ToString(), "MI_WorkProceBillMain");
                // The not-found exit happens before any field is written, so omodel and DetailColl
                // still hold whatever the last successful load put there.
                if (dRet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is read; if several rows share the HInterID, the others are ignored.
                omodel.HYear = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(dRet.Tables[0].Rows[0]["HDate"]);
                // Text columns use ToString().Trim(); a DBNull value becomes an empty string
                // instead of raising an error.
                omodel.HBillNo = dRet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(dRet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dRet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Back, check, make, update, close and delete dates are kept as trimmed text,
                // while HDate goes through isDate.
                omodel.HBackDate = dRet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dRet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dRet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dRet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dRet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dRet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dRet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dRet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dRet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dRet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType and HStandard go through isBool, and the ID columns go through
                // isLong, so the model gets typed values and not raw database objects.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(dRet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dRet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dRet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HMaterID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HMaterTypeID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HMaterTypeID"]);
                omodel.HUnitID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HMaterNumberByCus = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HMaterNumberByCus"]);
                omodel.HCusID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HCusID"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HName"]);
                omodel.HStandard = Pub_Class.ClsPub.isBool(dRet.Tables[0].Rows[0]["HStandard"]);
                omodel.HUseFlag = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HUseMan = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HUseMan"]);
                omodel.HUseDate = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HUseDate"]);
                // The detail query filters on the same key and sorts by HEntryID, so DetailColl
                // follows entry order.
                DataSet ds1 = oCn.RunProcReturn("Select * from MI_WorkProceBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "MI_WorkProceBillSub");
                // Clearing happens after the detail query has run, so an exception from that query
                // leaves the old lines in place even though omodel has already been overwritten.
                DetailColl.Clear();
                // Zero detail rows still count as success and leave DetailColl empty.
                for (int i1 = 0; i1 < ds1.Tables[0].Rows.Count; i1++)
                {
                    Model.ClsMI_WorkProceBillSub mCls = new Model.ClsMI_WorkProceBillSub();

                    mCls.HInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HInterID"]);
                    mCls.HEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HEntryID"]);
                    mCls.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HSourceInterID"]);
                    mCls.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HSourceEntryID"]);
                    mCls.HSourceBillType = ds1.Tables[0].Rows[i1]["HSourceBillType"].ToString().Trim();
                    mCls.HSourceBillNo = ds1.Tables[0].Rows[i1]["HSourceBillNo"].ToString().Trim();
                    mCls.HRelationQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i1]["HRelationQty"]);
                    mCls.HRelationMoney = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i1]["HRelationMoney"]);
                    mCls.HCloseType = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[i1]["HCloseType"]);
                    mCls.HRemark = ds1.Tables[0].Rows[i1]["HRemark"].ToString().Trim();

                    mCls.HFileNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HFileNumber"]);
                    mCls.HFileName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HFileName"]);
                    mCls.HProcID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HProcID"]);
                    mCls.HProcID_S = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HProcID_S"]);
                    mCls.HFileType = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HFileType"]);

                    mCls.HMakeUserName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HMakeUserName"]);
                    mCls.HSendDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i1]["HSendDate"]);
                    mCls.HPath = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HPath"]);


                    DetailColl.Add(mCls);
                }

                // The success message is set only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ep)
            {
                // The message is copied into sReturn before the rethrow, so a caller that catches
                // the exception can still read it there.
                sReturn = ep.Message;

                throw ep;
            }

        }
        #endregion
    }
}
