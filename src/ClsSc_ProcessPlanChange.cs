/*
 * Loads a process plan change bill and applies it. ShowBill fills omodel from the
 * Sc_ProcessPlanChangeMain row and DetailColl from its Sc_ProcessPlanChangeSub rows, in HEntryID
 * order. ChangeBill refuses a bill whose header already has HCloseType=1. Otherwise it marks the
 * header closed and runs the stored procedure Sc_ProcessPlanChange_update inside one transaction
 * on the inherited connection oCn, rolling back on any exception. DeleteBill2 hides the inherited
 * name and returns true without touching the database.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using System.Collections.Generic;
namespace DAL
{
    /// <summary>
    /// 工序计划变更单
    /// </summary>
    public class ClsSc_ProcessPlanChange : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model. ShowBill overwrites it from the database, and ChangeBill sets several of
        /// its status fields in memory only.
        /// </summary>
        public ClsSc_ProcessPlanChangeMain omodel ;  //单据信息
        /// <summary>
        /// Entry lines. ShowBill clears and refills the list; ChangeBill neither reads nor changes
        /// it.
        /// </summary>
        public List<ClsSc_ProcessPlanChangeSub> DetailColl; //单据信息集合
        public ClsSc_ProcessPlanChange()
        {
            omodel= new Model.ClsSc_ProcessPlanChangeMain();
            DetailColl = new List<ClsSc_ProcessPlanChangeSub>();
            MvarItemKeySub = "Sc_ProcessPlanChangeSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Table names are kept in inherited fields and match the tables queried in ShowBill
            // and ChangeBill.
            MvarItemKey = "Sc_ProcessPlanChangeMain";
            MvarReportTitle = "工序计划变更单";
            BillType = "3716";
        }
        ~ClsSc_ProcessPlanChange()
        {
            DetailColl = null;

        }

        #region//删除单据
        /// <summary>
        /// 删除单据(删除之前要写自己的判断)
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public new bool DeleteBill2(long lngBillKey, ref string sReturn)
        {
            // Nothing is checked or deleted here, and the result is always true. Because the
            // method is declared new rather than override, this body runs only when called through
            // a ClsSc_ProcessPlanChange reference.
            return true;
        }
        #endregion
        #region 变更单据
        /// <summary>
        /// 变更单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ChangeBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks for the header with HCloseType=1. Any such row means the bill is treated
                // as already changed, and the method returns false before a transaction is opened.
                // A key with no header row at all also finds nothing here and goes on.
                DataSet ds = oCn.RunProcReturn("select top 1 HCloseType from Sc_ProcessPlanChangeMain where HCloseType=1 and Hinterid=" + lngBillKey.ToString(), "Sc_ProcessPlanChangeMain");
                if (ds.Tables[0].Rows.Count >= 1)
                {
                    sReturn = "单据已变更,变更失败！";
                    return false;
                }

                // These assignments change only the in-memory omodel; this method never saves
                // them, and the UPDATE below writes its own values.
                omodel.HBillType = BillType;
                // Dates are stored as text in the current culture's short date format.
                omodel.HCheckDate = System.DateTime.Today.ToShortDateString();
                omodel.HBillStatus = 1;
                omodel.HCloseMan = ClsPub.CurUserName;
                omodel.HCloseDate = System.DateTime.Today.ToShortDateString();
                omodel.HCloseType = false;

                // The header update and the procedure share one transaction, so a failure in the
                // procedure also undoes the close mark, and the bill can then be changed again.
                oCn.BeginTran();
                // Marks the header closed and sets HBillStatus to 1. Single quotes in the user
                // name are doubled so the name stays one SQL literal, and a null name is written
                // as an empty string. A key with no header row updates nothing, and the procedure
                // still runs.
                oCn.RunProc("UpDate Sc_ProcessPlanChangeMain set  HCloseMan='" + (ClsPub.CurUserName ?? "").Replace("'", "''") + "',HCloseDate='" + DateTime.Today.ToShortDateString() + "',HCloseType=1,HBillStatus=1 where HInterID=" + lngBillKey.ToString());
                // The procedure gets the bill key and runs after the close mark, inside the same
                // transaction.
                oCn.RunProc("exec Sc_ProcessPlanChange_update " + lngBillKey.ToString());
                sReturn = "变更成功！";
                // sReturn is set before Commit; if Commit throws, the catch replaces it with the
                // error text.
                oCn.Commit();//提交实体事务
                return true;
            }
            catch (Exception Err)
            {
                // On any failure, the message goes to sReturn, the transaction is rolled back and
                // the exception is rethrown. So false is returned only for a bill that is already
                // marked closed.
                sReturn = Err.Message;
                oCn.RollBack();
                throw (Err);
            }
        }
        #endregion

        #region//显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Reads the header row whose HInterID equals the key.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_ProcessPlanChangeMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessPlanChangeMain");
                // A missing header returns false with a message, leaving omodel and DetailColl as
                // they were.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Header columns are converted one by one into the model. Besides the status and
                // audit fields, this header carries the production order, material, unit, planned
                // quantity and planned dates.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBacker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteDate"]);



                // Entries come from a second query in HEntryID order; a bill with no entries gives
                // an empty DetailColl.
                DataSet dsEntry = oCn.RunProcReturn("Select * from Sc_ProcessPlanChangeSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessPlanChangeSub");
                #region//处理单据分录信息
                // Clearing removes the entries of a previously shown bill before the list is
                // refilled.
                DetailColl.Clear();
                for (int i = 0; i < dsEntry.Tables[0].Rows.Count; i++)
                {
                    ClsSc_ProcessPlanChangeSub om = new ClsSc_ProcessPlanChangeSub();
                    om.HInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HInterID"]);
                    om.HEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HEntryID"]);
                    om.HBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HBillNo"]));
                    om.HProcNo = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HProcNo"]);
                    om.HProcID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HProcID"]);
                    om.HProcNumber = ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HProcNumber"]);
                    om.HWorkRemark = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HWorkRemark"]));
                    om.HCenterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HCenterID"]);
                    om.HDeptID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HDeptID"]);
                    om.HDeptNumber = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HDeptNumber"]));
                    om.HGroupID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HGroupID"]);
                    om.HGroupNumber = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HGroupNumber"]));
                    om.HWorkerID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HWorkerID"]);
                    om.HWorkerNumber = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HWorkerNumber"]));
                    om.HSourceID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSourceID"]);
                    om.HQty = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HQty"]);
                    om.HTimeUnit = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HTimeUnit"]));
                    // Planned work times go through isSingle, while the quantities use isDoule.
                    om.HPlanWorkTimes = ClsPub.isSingle(dsEntry.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    om.HPlanBeginDate = ClsPub.isDate(dsEntry.Tables[0].Rows[i]["HPlanBeginDate"]);
                    om.HPlanEndDate = ClsPub.isDate(dsEntry.Tables[0].Rows[i]["HPlanEndDate"]);
                    om.HICMOInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HICMOInterID"]);
                    om.HICMOBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HICMOBillNo"]));
                    om.HSeOrderInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSeOrderInterID"]);
                    om.HSeOrderEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    om.HSeOrderBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HSeOrderBillNo"]));
                    om.HWorkingQty = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HWorkingQty"]);
                    om.HCloseMan = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HCloseMan"]));
                    om.HCloseType = ClsPub.isBool(dsEntry.Tables[0].Rows[i]["HCloseType"]);
                    om.HRemark = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HRemark"]));
                    om.HSourceInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSourceInterID"]);
                    om.HSourceEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSourceEntryID"]);
                    om.HSourceBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HSourceBillNo"]));
                    om.HSourceBillType = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HSourceBillType"]));
                    om.HRelationQty = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HRelationQty"]);
                    om.HRelationMoney = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HRelationMoney"]);
                    om.HMaterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HMaterID"]);
                    om.HMaterNumber = ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HMaterNumber"]);
                    om.HUnitID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HUnitID"]);
                    om.HUnitNumber = ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HUnitNumber"]);
                    om.HPlanQty = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HPlanQty"]);
                    DetailColl.Add(om);//集合
                }
                #endregion


                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception Err)
            {
                // The error text goes to sReturn and the exception is rethrown; no transaction is
                // open here, so nothing is rolled back.
                sReturn = Err.Message;
                throw (Err);
            }
        }
        #endregion
    }
}
