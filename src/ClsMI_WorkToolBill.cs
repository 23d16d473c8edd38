/*
 * Loads one work-tool bill from the database into a header model and a list of detail lines, and
 * runs the stored procedures that add or remove its relation records. The class sets its table
 * names and bill type codes in the constructor and overrides three ClsXt_BaseBill methods.
 * ShowBill fills the public omodel from the single header row, then rebuilds DetailColl from the
 * detail rows ordered by HEntryID. Both fields keep earlier contents unless ShowBill returns true.
 * All queries and procedure calls go through the inherited oCn object.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using System.Data.SqlClient;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Bill handler for MI_WorkToolBillMain and MI_WorkToolBillSub; callers read the loaded bill
    /// from the public omodel and DetailColl fields.
    /// </summary>
    public class ClsMI_WorkToolBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that ShowBill overwrites field by field; it is not reset when the bill is
        /// missing or the load fails.
        /// </summary>
        public Model.ClsMI_WorkToolBillMain omodel = new Model.ClsMI_WorkToolBillMain();

        /// <summary>
        /// Tool detail lines in HEntryID order, rebuilt on each successful ShowBill.
        /// </summary>
        public List<Model.ClsMI_WorkToolBillSub> DetailColl = new List<Model.ClsMI_WorkToolBillSub>();

        #region 初始化

        /// <summary>
        /// Sets the main and detail table keys, the report title and the bill type codes for the
        /// base class, and leaves the three extra detail keys empty.
        /// </summary>
        public ClsMI_WorkToolBill()
        {
            MvarItemKeySub = "MI_WorkToolBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "MI_WorkToolBillMain";
            MvarReportTitle = "治夹具清单";
            BillType = "3614";
            HBillSubType = "3614";
        }
        ~ClsMI_WorkToolBill()
        {
            DetailColl = null;
        }

        #endregion

        #region 基类方法 删除关联数据
        /// <summary>
        /// Runs the relation-delete procedure for this bill key and reports failure only through
        /// the rethrown exception; sReturn is not assigned.
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // This cast is outside the try, so a wrong connection type fails before the procedure
            // is ever called.
            Pub_Class.ClsSqlHelper sql = (Pub_Class.ClsSqlHelper)this.oCn;

            try
            {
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
        /// Runs the relation-add procedure for this bill key; the key is appended as text, so 1001
        /// gives "exec h_p_Xs_UpDateSeOrderRelation_Add 1001".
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
        /// Returns false when the header row is missing, returns true after both tables load, and
        /// otherwise sets sReturn and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // The key is concatenated into the SQL text, so the header must exist under
                // exactly that HInterID.
                DataSet dRet = oCn.RunProcReturn("Select * from MI_WorkToolBillMain Where HInterID=" + lngBillKey.ToString(), "MI_WorkToolBillMain");
                // A missing header exits before anything is written, so the old header and detail
                // contents stay in place.
                if (dRet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Fields come from row 0 only; the helper conversions turn the raw column values
                // into the model's typed fields.
                omodel.HYear = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(dRet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(dRet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dRet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(dRet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(dRet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dRet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // These audit dates stay as trimmed strings; a DBNull value becomes an empty
                // string.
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
                // Detail rows share the header key and are sorted by HEntryID, which sets the
                // order of DetailColl.
                DataSet ds1 = oCn.RunProcReturn("Select * from MI_WorkToolBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "MI_WorkToolBillSub");
                // Clearing follows the detail query, so if that query throws, the old lines remain
                // while omodel already holds the new header.
                DetailColl.Clear();
                for (int i1 = 0; i1 < ds1.Tables[0].Rows.Count; i1++)
                {
                    Model.ClsMI_WorkToolBillSub mCls = new Model.ClsMI_WorkToolBillSub();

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

                    // Beyond the shared relation columns, each line carries the tool number, name,
                    // model, process IDs, HVNum, HEquipmentID and HBom.
                    mCls.HWorkToolNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HWorkToolNumber"]);
                    mCls.HWorkToolName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HWorkToolName"]);
                    mCls.HProcID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HProcID"]);
                    mCls.HProcID_S = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HProcID_S"]);
                    mCls.HWorkToolModel = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HWorkToolModel"]);

                    // HVNum is read as text, while HEquipmentID and HBom go through isLong into
                    // numeric fields.
                    mCls.HVNum = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i1]["HVNum"]);
                    mCls.HEquipmentID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HEquipmentID"]);
                    mCls.HBom = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i1]["HBom"]);
                    DetailColl.Add(mCls);
                }

                // Reached only after every detail row is added; zero detail rows still count as
                // success.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ep)
            {
                // The exception message goes into sReturn before the rethrow, so a caller that
                // catches the exception can still read it there.
                sReturn = ep.Message;

                throw ep;
            }

        }
        #endregion
    }
}
