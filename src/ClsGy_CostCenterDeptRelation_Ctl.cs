/*
 * Manages rows of Gy_CostCenterDeptRelation that pair a cost center ID and number with a
 * department ID and number, held in memory in the public DetailColl list. AddNew inserts every
 * list entry in one transaction, ModifyByID rewrites a record from the list, and ShowBill refills
 * the list from the rows with a given HItemID. CheckBill and AbandonCheck set and clear the
 * checker fields, BatchModifyBill sets HPrice, and LoadProcPrice reads a price by material and
 * process IDs. Methods with an sReturn parameter catch errors and return false with the message,
 * while AddNew and ModifyByID roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 档案控制类
    /// </summary>
    public class ClsGy_CostCenterDeptRelation_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region 事务对象
        private ClsCN oCn = new ClsCN();
        #endregion
       
        /// <summary>
        /// 单据主体
        /// </summary>
        public List<Model.ClsGy_CostCenterDeptRelation_Model> DetailColl = new List<Model.ClsGy_CostCenterDeptRelation_Model>();
        /// <summary>
        /// 初始化
        /// </summary>
        public ClsGy_CostCenterDeptRelation_Ctl()
        {
            MvarItemKey = "Gy_CostCenterDeptRelation";
            MvarReportTitle = "成本中心对应部门";
        }

        /// <summary>
        /// 原单据代码
        /// </summary>
        public string HOldNumber;

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 放弃验证
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Clears the checker and sets HCheckDate to NULL for the given HItemID, outside
                // any transaction; HStopflag is left unchanged.
                oCn.RunProc( " Update Gy_CostCenterDeptRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception er)
            {
                // Errors are not rethrown: the caller gets false and the exception message in
                // sReturn.
                sReturn = er.Message;
                return false;
            }
        }

        /// <summary>
        /// 单据验证(不验证自己制作的单据)
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Sets HStopflag=0, the current user as checker and HCheckDate to the quoted text
                // returned by ClsPub.GetServerDate(-1).
                oCn.RunProc( " Update Gy_CostCenterDeptRelation set HStopflag=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                // The procedure gets the bare key after the update; neither statement runs under
                // BeginTran, so if the procedure throws, the update above stays and the method
                // returns false.
                oCn.RunProc(" exec h_p_Gy_CostCenterDeptRelationStopflag   " + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                return false;
            }
        }

        
       /// <summary>
        /// 新增单据
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                foreach (Model.ClsGy_CostCenterDeptRelation_Model oSubModel in DetailColl)
                {
                    // Each list entry becomes one row: the two IDs go in unquoted, the two numbers
                    // quoted, and only these four columns are written.
                    oCn.RunProc("Insert into Gy_CostCenterDeptRelation  (HCostCenterID,HCostCenterNumber,HDeptID,HDeptNumber) values(" + oSubModel.HCostCenterID.ToString() + ",'" + SqlText(oSubModel.HCostCenterNumber) + "'," + oSubModel.HDeptID.ToString() + ",'" + SqlText(oSubModel.HDeptNumber) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                oCn.RollBack();
                throw er;
            }
              
        }

        /// <summary>
        /// 修改单据。
        /// </summary>
        /// <param name="sItemID">单据内码。</param>
        /// <returns>true 或 false。</returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // An empty list returns false before any transaction opens or delete runs, so
                // existing rows are never removed without replacements.
                if (DetailColl.Count == 0) return false;
               
                oCn.BeginTran();
                // The base class's DeleteByID is asked to remove the record for sItemID before the
                // list is inserted again with the same statement as AddNew.
                base.DeleteByID(sItemID);

                foreach (Model.ClsGy_CostCenterDeptRelation_Model oSubModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_CostCenterDeptRelation  (HCostCenterID,HCostCenterNumber,HDeptID,HDeptNumber) values(" + oSubModel.HCostCenterID.ToString() + ",'" + SqlText(oSubModel.HCostCenterNumber) + "'," + oSubModel.HDeptID.ToString() + ",'" + SqlText(oSubModel.HDeptNumber) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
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
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //单据子体
                DataSet Ds = new DataSet();
                Ds = oCn.RunProcReturn("Select * from Gy_CostCenterDeptRelation Where HitemID=" + lngBillKey.ToString(), "Gy_CostCenterDeptRelation");
                // The list is cleared only after the query has returned, so a failing query leaves
                // the earlier DetailColl in place and reports false.
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_CostCenterDeptRelation_Model oSubmodel = new Model.ClsGy_CostCenterDeptRelation_Model();
                    oSubmodel.HCostCenterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HCostCenterID"]);
                    oSubmodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HDeptID"]);
                    oSubmodel.HCostCenterNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HCostCenterNumber"]);
                    oSubmodel.HDeptNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HDeptNumber"]);
                    DetailColl.Add(oSubmodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                return false;
            }
        }

        /// <summary>
        /// 批量修改价格。
        /// </summary>
        /// <param name="lngBillKey">显示单据。</param>
        /// <param name="sReturn">返回信息。</param>
        /// <returns>true 或 false。</returns>
        public bool BatchModifyBill(long lngBillKey, double sPrice,ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // The price goes in unquoted and applies to every row with that HItemID, e.g. 12.5
                // and key 7 give set HPrice=12.5 Where HItemID=7.
                oCn.RunProc(" Update Gy_CostCenterDeptRelation set HPrice=" + sPrice.ToString()  + "  Where HItemID=" + lngBillKey.ToString());
                // The message is set before Commit; if Commit throws, the catch replaces it with
                // the error text.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                return false;
            }
        }


        /// <summary>
        /// 加载工序价格
        /// </summary>
        public double LoadProcPrice(long sMaterID,long sProcID)
        {
            double sReturnStr = 0;
            try
            {
                DataSet Ds = new DataSet();
                // Keeps only active, checked rows (HChecker not empty) whose HEndDate is today or
                // later; convert with style 120 turns today into yyyy-mm-dd text for that
                // comparison.
                Ds = oCn.RunProcReturn("Select * from Gy_CostCenterDeptRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_CostCenterDeptRelation");
                if (Ds == null)
                {
                    return 0;
                }
                // Each row overwrites the previous value, so the last row returned wins, and no
                // ORDER BY fixes which one that is; with no rows the result stays 0.
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    sReturnStr = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HPrice"]);
                }
                return sReturnStr;
            }
            catch (Exception)
            {
                // Any exception also yields 0, so a 0 result cannot tell a missing price from a
                // failed query.
                return 0;
            }
        }

    }
}
