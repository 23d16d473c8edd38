/*
 * Writes net-weight rows to hx_changebill from the public oModel, storing HQty in the hpieceqty
 * column. AddNew inserts a row and ModifyByID rewrites one by HItemID; each runs in a transaction
 * on oCn that is rolled back before the exception is rethrown. DeleteByHMaterID runs without a
 * transaction.
 */
using System;
using System.Linq;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 净重设置
    /// </summary>
    public class ClsGy_NetWeight_Ctl : ClsGy_Base_Ctl
    {
        //事务
        private ClsCN oCn = new ClsCN();
        public ClsGy_NetWeight_Model oModel = new ClsGy_NetWeight_Model();
        public string HOldNumber;
        public ClsGy_NetWeight_Ctl()
        {
            MvarItemKey = "hx_changebill";
            MvarReportTitle = "净重设置";
            this.oModel = new ClsGy_NetWeight_Model();
        }
       
        //增加
        public override Boolean AddNew()
        {
            try
            {
                oCn.BeginTran();
                // All three values are written as bare numbers; HItemID is not part of the insert.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HMaterID,hpieceqty)  Values(" + this.oModel.HInterID.ToString() + "," + this.oModel.HMaterID.ToString() + "," + this.oModel.HQty.ToString() + ")", out ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Undoes the open transaction so a failed insert leaves no row, then passes the
                // error up.
                oCn.RollBack();
                throw ex;
            }

        }

      

        //编辑
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HInterID=" + this.oModel.HInterID.ToString() + ",HMaterID=" + this.oModel.HMaterID.ToString() + ",hpieceqty= " + this.oModel.HQty.ToString() + " Where HItemID=" + sItemID.ToString(), out ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }

            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// Matches on HInterID, the value passed in, so every row carrying that HInterID is removed
        /// by one statement.
        /// </summary>
        public Boolean DeleteByHMaterID(Int64 sHInterID)
        {

            try
            {
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID='" + sHInterID.ToString() + "'", out ClsPub.sExeReturnInfo);
                return true;
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }
    }

}
