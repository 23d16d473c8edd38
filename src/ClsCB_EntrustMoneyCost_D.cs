/*
 * Writes one cost row into CB_EntrustMoneyCost from the public omodel, which the caller fills
 * before calling AddBill. The constructor sets the item key, report title and bill type codes the
 * base bill class carries. AddBill runs a single insert inside a transaction, stamping the current
 * user as maker and the database server's clock as make date.
 */
using System;
using Pub_Class;
using Model;


namespace DAL
{
    public class ClsCB_EntrustMoneyCost_D : DBUtility.ClsXt_BaseBill
    {
        public ClsCB_EntrustMoneyCost_M omodel = new ClsCB_EntrustMoneyCost_M();
        #region 构造函数
        public ClsCB_EntrustMoneyCost_D()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "CB_EntrustMoneyCost";
            MvarReportTitle = "委外成本表";
            BillType = "1815";
            HBillSubType = "1815";
        }
        #region 析构函数
        ~ClsCB_EntrustMoneyCost_D()
        {
        }
        #endregion
        #endregion

        private static string SqlText(string sValue)
        {
            // Null becomes an empty string and each single quote is doubled so the text can sit
            // inside a quoted SQL literal, e.g. O'Neil becomes O''Neil.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 新建、修改、删除单据-被外部程序调用
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran(); //启动事务

                // This table's columns include HProcID but not HSumMoney or HRate. No HInterID is
                // written, and numeric fields go in unquoted, so each must print as a plain SQL
                // number.
                oCn.RunProc("Insert into CB_EntrustMoneyCost  (HYear,HPeriod,HBillType,HRelationInterID,HMaterID,HQty,HPrice,HMoney,HDeptID,HRemark,HMaker,HMakeDate,HPrice_New,HPrice_H,HPrice_L,HProcID) Values(" + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HBillType) + "'," + omodel.HRelationInterID.ToString() + "," + omodel.HMaterID.ToString() + "," + omodel.HQty.ToString() + "," + omodel.HPrice.ToString() + "," + omodel.HMoney.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HPrice_New.ToString() + "," + omodel.HPrice_H.ToString() + "," + omodel.HPrice_L.ToString() + "," + omodel.HProcID.ToString() + ") ");

                sReturn = "新增单据成功！";
                oCn.Commit(); //提交事务
                return true;

            }
            catch (Exception err)
            {
                // The insert is undone and the exception passed on, so this method never returns
                // false and sReturn is left as the caller passed it.
                oCn.RollBack(); //回滚事务
                throw err;
            }
        }
        #endregion
    }
}
