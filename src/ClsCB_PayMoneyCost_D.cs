/*
 * Writes one cost row into CB_PayMoneyCost from the public omodel, which the caller fills before
 * calling AddBill. The constructor sets the item key, report title and bill type codes on the base
 * bill class. AddBill issues a single insert inside a transaction, recording the current user as
 * maker and the server's getdate() as make date.
 */
using System;
using Pub_Class;
using Model;


namespace DAL
{
    public class ClsCB_PayMoneyCost_D : DBUtility.ClsXt_BaseBill
    {
        public ClsCB_PayMoneyCost_M omodel = new ClsCB_PayMoneyCost_M();
        #region 构造函数
        public ClsCB_PayMoneyCost_D()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "CB_PayMoneyCost";
            MvarReportTitle = "工资成本表";
            BillType = "1813";
            HBillSubType = "1813";
        }
        #region 析构函数
        ~ClsCB_PayMoneyCost_D()
        {
        }
        #endregion
        #endregion

        private static string SqlText(string sValue)
        {
            // Null yields an empty string, and each single quote is doubled so the value stays
            // inside its quoted SQL literal, e.g. a'b becomes a''b.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 新建、修改、删除单据-被外部程序调用
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran(); //启动事务

                // This insert carries the widest column set of the three cost tables: HSumMoney,
                // HRate, HFixPrice and HProcID all go in. Numeric values are unquoted, so each
                // must print as a plain SQL number.
                oCn.RunProc("Insert into CB_PayMoneyCost  (HYear,HPeriod,HBillType,HRelationInterID,HMaterID,HQty,HPrice,HMoney,HSumMoney,HRate,HDeptID,HRemark,HMaker,HMakeDate,HPrice_New,HPrice_H,HPrice_L,HFixPrice,HProcID) Values(" + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HBillType) + "'," + omodel.HRelationInterID.ToString() + "," + omodel.HMaterID.ToString() + "," + omodel.HQty.ToString() + "," + omodel.HPrice.ToString() + "," + omodel.HMoney.ToString() + "," + omodel.HSumMoney.ToString() + "," + omodel.HRate.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HPrice_New.ToString() + "," + omodel.HPrice_H.ToString() + "," + omodel.HPrice_L.ToString() + "," + omodel.HFixPrice.ToString() + "," + omodel.HProcID.ToString() + ") ");

                sReturn = "新增单据成功！";
                oCn.Commit(); //提交事务
                return true;

            }
            catch (Exception err)
            {
                // A failed insert is rolled back and the exception rethrown, so false is never
                // returned and sReturn stays as passed in.
                oCn.RollBack(); //回滚事务
                throw err;
            }
        }
        #endregion
    }
}
