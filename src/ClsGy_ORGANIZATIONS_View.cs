/*
 * Loads organization records from the table named by MvarItemKey into omodel, by id, number or
 * name, and can return the whole table for listing. Each lookup queries through oCn and, when a
 * row comes back, passes the DataSet to GetInfo, which rebuilds omodel from the first row. Callers
 * read omodel only after a true return.
 */
using System;
using DBUtility;
using System.Data;
using Model;
using Pub_Class;
using System.Data.SqlClient;

namespace DAL
{
    public class ClsGy_ORGANIZATIONS_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record from the latest successful lookup; GetInfo replaces it with a new
        /// instance each time, so no field carries over from an earlier record.
        /// </summary>
        public ClsGy_ORGANIZATIONS_Model omodel = new ClsGy_ORGANIZATIONS_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_ORGANIZATIONS_View()
        {
            MvarReportTitle = "组织设置";
            MvarItemKey = "Xt_ORGANIZATIONS";
            // Lists only rows with HStopflag 0, in HItemID order, with the number and name columns
            // given display captions.
            SQLName = @"Select HItemID,HNumber 组织代码,HName 组织 from Xt_ORGANIZATIONS where HStopflag=0 Order by HItemID ";
        }

        public new void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is written inside quotes, so for 42 the filter reads Where HItemID='42'.
                // An empty result returns false and leaves omodel unchanged.
                DataSet oDs = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public DataSet GetList()
        {
            try
            {
                DataSet oDs = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + "  ", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty table yields null rather than an empty DataSet, so callers must test
                // for null. Unlike SQLName, this query also returns stopped rows.
                if (oDs.Tables[0].Rows.Count == 0) return null;
                return oDs;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is treated as an empty string, and each single quote is doubled,
                // so ab'c is sent as ab''c inside the literal.
                DataSet oDs = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfoByName(string sName)
        {
            try
            {
                DataSet oDs = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HName='" + (sName ?? "").Replace("'", "''") + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_ORGANIZATIONS_Model();
                // Only the first row is read, so if several rows share a number or name the rest
                // are ignored.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }
}
