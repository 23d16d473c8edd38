/*
 * Writes one cost row into CB_MaterMoneyCost from the public omodel, which the caller fills before
 * calling AddBill. The constructor sets the item key, report title and bill type codes held by the
 * base bill class. AddBill performs one insert inside a transaction, taking the maker from the
 * current user and the make date from the database server's getdate().
 */
using System;
using Pub_Class;
using Model;


namespace DAL
{
    public class ClsCB_MaterMoneyCost_D : DBUtility.ClsXt_BaseBill
    {
        public ClsCB_MaterMoneyCost_M omodel = new ClsCB_MaterMoneyCost_M();
        #region 构造函数
        public ClsCB_MaterMoneyCost_D()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "CB_MaterMoneyCost";
            MvarReportTitle = "材料成本表";
            BillType = "1812";
            HBillSubType = "1812";
        }
        #region 析构函数
        ~ClsCB_MaterMoneyCost_D()
        {
        }
        #endregion
        #endregion

        private static string SqlText(string sValue)
        {
            // A null value turns into an empty string, and every single quote is doubled so the
            // text fits inside a quoted SQL literal, e.g. it's becomes it''s.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 新建、修改、删除单据-被外部程序调用
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran(); //启动事务

                // Unlike the other cost tables, this one takes HSumMoney and HRate but no HProcID.
                // Numbers go in unquoted, so each ToString() result must read as a plain SQL
                // number.
                oCn.RunProc("Insert into CB_MaterMoneyCost  (HYear,HPeriod,HBillType,HRelationInterID,HMaterID,HQty,HPrice,HMoney,HSumMoney,HRate,HDeptID,HRemark,HMaker,HMakeDate,HPrice_New,HPrice_H,HPrice_L) Values(" + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HBillType) + "'," + omodel.HRelationInterID.ToString() + "," + omodel.HMaterID.ToString() + "," + omodel.HQty.ToString() + "," + omodel.HPrice.ToString() + "," + omodel.HMoney.ToString() + "," + omodel.HSumMoney.ToString() + "," + omodel.HRate.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HPrice_New.ToString() + "," + omodel.HPrice_H.ToString() + "," + omodel.HPrice_L.ToString() + ") ");

                sReturn = "新增单据成功！";
                oCn.Commit(); //提交事务
                return true;

            }
            catch (Exception err)
            {
                // Rolling back and rethrowing means failure never yields false, and sReturn keeps
                // whatever value the caller passed in.
                oCn.RollBack(); //回滚事务
                throw err;
            }
        }
        #endregion
    }
}
