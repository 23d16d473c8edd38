/*
 * Looks up competitor records for a list-and-pick view. The constructor sets the table and a list
 * query that shows each record's ID, number and name under Chinese headings. GetInfoByID fetches
 * one row by HInterID and hands it to GetInfo, which replaces omodel with a new instance holding
 * only the ID and name.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// 竞争对手片
    /// </summary>
    public class ClsCrm_CounterWorkerBill_View : ClsGy_Base_View
    {
        public Model.ClsCrm_CounterWorkerBillMain omodel = new Model.ClsCrm_CounterWorkerBillMain();

        /// <summary>
        /// Connection owned by this view and used by GetInfoByID.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        //构造函数
        public ClsCrm_CounterWorkerBill_View()
        {
            MvarReportTitle = "竞争对手设置";
            MvarItemKey = "Crm_CounterWorkerBillMain";
            SQLName = @"Select HInterID,HBillNo 竞争对手代码,HComName 竞争对手 from Crm_CounterWorkerBillMain Order by HInterID ";
        }
        #region IDisposable 成员

        //清空
        public void Dispose()
        {
            // Only suppresses finalization for this object.
            System.GC.SuppressFinalize(this);
        }

        #endregion
        #region 操作
        //根据ID取得单据信息
        /// <summary>
        /// 根据ID取得单据头信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {

            try
            {
                DataSet Ds = this.oCn.RunProcReturn(
                    "Select * from " + this.MvarItemKey + " Where HInterID='"
                    + sItemID.ToString() + "'"
                    , this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                // No matching row gives false and leaves omodel as it was. Otherwise GetInfo reads
                // row 0.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return this.GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Every other field of the new omodel stays at its default, so callers get only
                // HInterID and HComName.
                omodel = new Model.ClsCrm_CounterWorkerBillMain();
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HComName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HComName"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
