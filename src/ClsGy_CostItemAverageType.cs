/*
 * Keeps the allocation standards for cost items as a list of detail rows in
 * Gy_CostItemAverageType, using the bill framework's AddBill, ModifyBill, ShowBill and DeleteBill.
 * ShowBill fills DetailColl from the rows whose HItemID equals the key. AddBill and ModifyBill
 * write DetailColl back as plain inserts. ModifyBill and DeleteBill first delete the rows that
 * have that key. Writes use the inherited oCn between BeginTran and Commit; on failure they store
 * the message in sReturn, roll back and rethrow.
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
    public class ClsGy_CostItemAverageType : ClsXt_BaseBill
    {
        #region 变量
        /// <summary>
        /// Only HInterID of this header object is set here, to the key passed to ModifyBill or
        /// ShowBill. No header row is read or written.
        /// </summary>
        public ClsXt_BaseBillMain omodel = new ClsXt_BaseBillMain();
        /// <summary>
        /// This is the detail list that AddBill and ModifyBill insert and that ShowBill refills.
        /// The caller has to fill it before a save.
        /// </summary>
        public List<ClsGy_CostItemAverageType_Model> DetailColl = new List<ClsGy_CostItemAverageType_Model>();  //行集合
        #endregion
        #region 构造函数
        public ClsGy_CostItemAverageType()
        {
            MvarItemKeySub = "Gy_CostItemAverageType";
            MvarItemKeySub2 = "";						//明细表2
            MvarItemKeySub3 = "";					//明细表3
            MvarItemKeySub4 = ""; 					//明细表4
            MvarItemKey = "Gy_CostItemAverageType";			//主表
            MvarReportTitle = "成本项目分配标准";		//单据的表格显示标题
            BillType = "0";						//单据类别,通常0表示单据

        }
        #endregion
        #region 析构函数
        ~ClsGy_CostItemAverageType()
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
                // This deletes every row for the key first, so the inserts below replace the whole
                // set. With an empty DetailColl the key ends up with no rows.
                oCn.RunProc("delete from  Gy_CostItemAverageType where Hitemid=" + lngBillKey.ToString());
                omodel.HInterID = lngBillKey;
                //重新写入明细
                foreach (ClsGy_CostItemAverageType_Model oDetail in DetailColl)
                {
                    // The insert names only HCostItemID, HAverageTypeID, HWIPFlag and HProcName,
                    // so every other column, HItemID included, takes whatever the table supplies.
                    // The IDs go in unquoted and the two strings are escaped.
                    oCn.RunProc("Insert into Gy_CostItemAverageType  (HCostItemID,HAverageTypeID,HWIPFlag,HProcName) values(" + oDetail.HCostItemID.ToString() + "," +
                        oDetail.HAverageTypeID.ToString() + ",'" + ClsSqlText.Quote(oDetail.HWIPFlag.ToString()) + "','" + ClsSqlText.Quote(oDetail.HProcName) + "') ");
                }
                // sReturn is set before Commit. If Commit throws, the catch overwrites it with the
                // exception message.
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
                foreach (ClsGy_CostItemAverageType_Model oDetail in DetailColl)
                {
                    // Each detail row becomes one insert inside the same transaction. Nothing is
                    // deleted first, so calling AddBill twice adds the rows twice.
                    oCn.RunProc("Insert into Gy_CostItemAverageType  (HCostItemID,HAverageTypeID,HWIPFlag,HProcName) values(" + oDetail.HCostItemID.ToString() + "," +
                        oDetail.HAverageTypeID.ToString() + ",'" + ClsSqlText.Quote(oDetail.HWIPFlag.ToString()) + "','" + ClsSqlText.Quote(oDetail.HProcName) + "') ");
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
                DataSet oDs = oCn.RunProcReturn("Select * from Gy_CostItemAverageType Where HItemID=" + lngBillKey.ToString(), "Gy_CostItemAverageType");
                //清空
                DetailColl.Clear();
                //填充
                for (int j = 0; j < oDs.Tables[0].Rows.Count; j++)
                {
                    ClsGy_CostItemAverageType_Model omodel2 = new ClsGy_CostItemAverageType_Model();
                    omodel2.HCostItemID = ClsPub.isLong(oDs.Tables[0].Rows[j]["HCostItemID"]);
                    omodel2.HAverageTypeID = ClsPub.isLong(oDs.Tables[0].Rows[j]["HAverageTypeID"]);
                    // HWIPFlag is read back as a string, the same form that the save methods
                    // quote.
                    omodel2.HWIPFlag = ClsPub.isStrNull(oDs.Tables[0].Rows[j]["HWIPFlag"]);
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
                // This removes all detail rows for the key. A key with no rows still commits and
                // reports success.
                oCn.RunProc("delete from  Gy_CostItemAverageType where Hitemid=" + lngBillKey.ToString());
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
