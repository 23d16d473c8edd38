/*
 * Keeps fixed allocation rates for cost items as detail rows in Gy_CostItemFixRate, through the
 * bill framework's AddBill, ModifyBill, ShowBill and DeleteBill. ShowBill loads the rows whose
 * HItemID equals the key into DetailColl. AddBill inserts DetailColl as it stands, while
 * ModifyBill first deletes the key's rows and then inserts DetailColl. DeleteBill only deletes.
 * Writes run on the inherited oCn between BeginTran and Commit; on failure they put the exception
 * message in sReturn, roll back and rethrow.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;
using System.Collections.Generic;


namespace DAL
{
    public class ClsGy_CostItemFixRate : ClsXt_BaseBill
    {
        #region 变量
        /// <summary>
        /// Only HInterID is used, and it is set to the key in ModifyBill and ShowBill. There is no
        /// header table for this bill.
        /// </summary>
        public ClsXt_BaseBillMain omodel = new ClsXt_BaseBillMain();
        /// <summary>
        /// These are the rate rows the save methods write and ShowBill refills. Fill it before
        /// AddBill or ModifyBill.
        /// </summary>
        public List<ClsGy_CostItemFixRate_Model> DetailColl = new List<ClsGy_CostItemFixRate_Model>();  //行集合
        #endregion
        #region 构造函数
        public ClsGy_CostItemFixRate()
        {
            MvarItemKeySub = "Gy_CostItemFixRate";
            MvarItemKeySub2 = "";						//明细表2
            MvarItemKeySub3 = "";					//明细表3
            MvarItemKeySub4 = ""; 					//明细表4
            MvarItemKey = "Gy_CostItemFixRate";			//主表
            MvarReportTitle = "成本项目固定分配率";		//单据的表格显示标题
            BillType = "0";						//单据类别,通常0表示单据

        }
        #endregion
        #region 析构函数
        ~ClsGy_CostItemFixRate()
        {
            // The finalizer only drops the list reference.
            DetailColl = null;
        }
        #endregion
        #region 覆盖函数
        /// <summary>
        /// 修改数据库
        /// </summary>
        /// <returns>TRUE OR FALSE</returns>
        public override bool ModifyBill(Int64 lngBillKey,ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Deleting every row for the key first makes the inserts a full replacement. An
                // empty DetailColl leaves the key with no rows.
                oCn.RunProc("delete from  Gy_CostItemFixRate where Hitemid=" + lngBillKey.ToString());
                omodel.HInterID = lngBillKey;
                //更新明细
                foreach (ClsGy_CostItemFixRate_Model oDetail in DetailColl)
                {
                    // HFixRate goes in as unquoted text from its ToString, and HCountRemark and
                    // HProcName are escaped with Quote. HItemID is not among the inserted columns.
                    oCn.RunProc("Insert into Gy_CostItemFixRate  (HCostItemID,HFixRate,HCountRemark,HProcName) values(" + oDetail.HCostItemID.ToString() + "," +
                        oDetail.HFixRate.ToString() + ",'" + ClsSqlText.Quote(oDetail.HCountRemark.ToString()) + "','" + ClsSqlText.Quote(oDetail.HProcName) + "') ");
                }
                // If Commit then throws, the catch replaces this message with the exception's.
                sReturn = "修改成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 写数据库
        /// </summary>
        /// <returns>TRUE OR FALSE</returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                //增加明细
                foreach (ClsGy_CostItemFixRate_Model oDetail in DetailColl)
                {
                    // The same insert as in ModifyBill but without the delete, so repeating
                    // AddBill duplicates the rows.
                    oCn.RunProc("Insert into Gy_CostItemFixRate  (HCostItemID,HFixRate,HCountRemark,HProcName) values(" + oDetail.HCostItemID.ToString() + "," +
                        oDetail.HFixRate.ToString() + ",'" + ClsSqlText.Quote(oDetail.HCountRemark.ToString()) + "','" + ClsSqlText.Quote(oDetail.HProcName) + "') ");
                }
                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <returns>TRUE OR FALSE</returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                omodel.HInterID = lngBillKey;
                //明细数据
                DataSet oDs = oCn.RunProcReturn("Select * from Gy_CostItemFixRate Where HItemID=" + lngBillKey.ToString(), "Gy_CostItemFixRate");
                //清空
                DetailColl.Clear();
                //填充
                for (int j = 0; j < oDs.Tables[0].Rows.Count; j++)
                {
                    ClsGy_CostItemFixRate_Model omodel2 = new ClsGy_CostItemFixRate_Model();
                    omodel2.HCostItemID = ClsPub.isLong(oDs.Tables[0].Rows[j]["HCostItemID"]);
                    // HFixRate is read through ClsPub.isSingle, which is the form the save methods
                    // write back with ToString.
                    omodel2.HFixRate = ClsPub.isSingle(oDs.Tables[0].Rows[j]["HFixRate"]);
                    omodel2.HCountRemark = ClsPub.isStrNull(oDs.Tables[0].Rows[j]["HCountRemark"]);
                    omodel2.HProcName = ClsPub.isStrNull(oDs.Tables[0].Rows[j]["HProcName"]);
                    DetailColl.Add(omodel2);
                }
                sReturn = "显示成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns>TRUE OR FALSE</returns>
        public override bool DeleteBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // This deletes every row for the key in one statement. Zero matching rows still
                // counts as success.
                oCn.RunProc("delete from  Gy_CostItemFixRate where Hitemid=" + lngBillKey.ToString());
                sReturn = "删除成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        #endregion
    }
}
