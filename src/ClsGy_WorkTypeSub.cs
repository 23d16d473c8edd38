/*
 * Keeps the work type and work center ID pairs stored in Gy_WorkTypeSub in the public DetailColl
 * list, while omodel only receives the key and, from GetNextProcessPlan, a process ID. AddBill
 * inserts the list, ModifyBill deletes the rows whose HItemID equals the key and inserts the list,
 * DeleteBill deletes those rows, and ShowBill reloads them into DetailColl. The write methods use
 * the inherited oCn inside a transaction, put a message in sReturn, and on error roll back, store
 * the exception text and rethrow. GetNextProcessPlan reads the following step from
 * h_v_Sc_ProcessPlanList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_WorkTypeSub : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 当前数据对象
        /// </summary>
        public Model.ClsSc_ProcProdMoveBillMain omodel = new Model.ClsSc_ProcProdMoveBillMain();
        /// <summary>
        /// 明细行集合
        /// </summary>
        public  List<Model.ClsGy_WorkTypeSub> DetailColl = new List<Model.ClsGy_WorkTypeSub>();
        /// <summary>
        /// 初始化
        /// </summary>
        public ClsGy_WorkTypeSub()
        {

            // Only the first detail key is set; the other three stay empty strings, and the main
            // key names Sc_ProcProdMoveBillMain, the same type as omodel.
            MvarItemKeySub = "Gy_WorkTypeSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcProdMoveBillMain";
            MvarReportTitle = "产线中心关联表"; 
            BillType = "0";
        }

        /// <summary>
        /// The finalizer only drops the list reference when the garbage collector finalizes the
        /// object; no database resource is released here.
        /// </summary>
        ~ClsGy_WorkTypeSub()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据内码。</param>
        /// <param name="sReturn">返回信息。</param>
        /// <returns>true 或 false。</returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Existing rows for this key are deleted inside the transaction, so the inserts
                // below replace them and a failure rolls both back.
                oCn.RunProc("delete from  Gy_WorkTypeSub where Hitemid=" + lngBillKey.ToString());
                // Only the in-memory key is set; omodel itself is never written to the database.
                omodel.HInterID = lngBillKey;
                foreach (Model.ClsGy_WorkTypeSub oSubmodle in DetailColl)
                {
                    // Each list entry becomes one row with its two IDs unquoted; an empty list
                    // leaves no rows for the key once the delete has run.
                    oCn.RunProc("Insert into Gy_WorkTypeSub  (HWorkTypeID,HWorkCenterID) values(" + oSubmodle.HWorkTypeID.ToString() + "," + oSubmodle.HWorkCenterID.ToString() + ") ");
                }
                // The message is set before Commit; a Commit failure replaces it with the error
                // text in the catch.
                sReturn = "修改成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                // After rollback the exception is rethrown, so callers get both the message in
                // sReturn and the exception; a completed call always returns true.
                throw er;
            }
        }
        /// <summary>
        /// 增加单据
        /// </summary>
        /// <param name="sReturn">返回信息</param>
        /// <returns>true 或 false。</returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                foreach (Model.ClsGy_WorkTypeSub oSubmodle in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_WorkTypeSub  (HWorkTypeID,HWorkCenterID) values(" + oSubmodle.HWorkTypeID.ToString() + "," + oSubmodle.HWorkCenterID.ToString() + ") ");
                }
                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }
        /// <summary>
        /// 显示单据。
        /// </summary>
        /// <param name="lngBillKey">显示单据。</param>
        /// <param name="sReturn">返回信息。</param>
        /// <returns>true 或 false。</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //单据主体
                omodel.HInterID = lngBillKey;
                //单据子体
                DataSet Ds = new DataSet();
                // DetailColl is cleared only after this query returns, so a failing query leaves
                // the previous list in place.
                Ds = oCn.RunProcReturn("Select * from Gy_WorkTypeSub Where HItemID=" + lngBillKey.ToString(), "Gy_WorkTypeSub");
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_WorkTypeSub oSubmodel = new Model.ClsGy_WorkTypeSub();

                    oSubmodel.HWorkTypeID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HWorkTypeID"]);
                    oSubmodel.HWorkCenterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HWorkCenterID"]);
                    DetailColl.Add(oSubmodel);
                }

                sReturn = "显示成功！";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }
        }
        /// <summary>
        /// 删除单据。
        /// </summary>
        /// <param name="lngBillKey">单据内码。</param>
        /// <param name="sReturn">返回信息。</param>
        /// <returns>true 或 false。</returns>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //删除单据主体
                oCn.BeginTran();
                // Removes only Gy_WorkTypeSub rows; no main-table row is touched.
                oCn.RunProc("delete from  Gy_WorkTypeSub where Hitemid=" + lngBillKey.ToString());
                sReturn = "删除成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }
        /// <summary>
        /// 获取下一道工序!
        /// </summary>
        /// <param name="HMainID">药材流程内码。</param>
        /// <param name="HSubID">药材流程子内码。</param>
        /// <param name="sReturn">返回结果；</param>
        /// <returns>true 或 false。</returns>
        public bool GetNextProcessPlan(long HMainID, long HSubID, ref string sReturn)
        {

            //单据子体
            DataSet Ds = new DataSet();
            // Picks the row with the smallest hsubid above HSubID for the same hmainid, e.g.
            // hsubid values 2, 4, 5 and HSubID=2 return the row with 4; without try/catch, query
            // errors propagate and sReturn is left unchanged.
            Ds = oCn.RunProcReturn("Select top 1 * from h_v_Sc_ProcessPlanList where hmainid=" + HMainID.ToString() + " and hsubid>" + HSubID.ToString() +" order by hsubid ", "h_v_Sc_ProcessPlanList");
            // With no following step the method returns false with a message, and omodel and
            // DetailColl keep their previous contents.
            if (Ds.Tables[0].Rows.Count == 0)
            {
                sReturn = "单据未找到！";
                return false;
            }
            else
            {
                // The view's hprocid column becomes omodel.HInProcID.
                omodel.HInProcID = ClsPub.isLong(Ds.Tables[0].Rows[0]["hprocid"]);
                DetailColl.Clear();
                // Because of top 1 the loop runs at most once, so DetailColl ends with a single
                // entry holding that row's work type and work center.
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_WorkTypeSub oSubmodel = new Model.ClsGy_WorkTypeSub();

                    oSubmodel.HWorkTypeID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HWorkTypeID"]);
                    oSubmodel.HWorkCenterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HWorkCenterID"]);
                    DetailColl.Add(oSubmodel);
                }
                return true;
            }
        }  
    }
}
