/*
 * Adds routing and material helpers to ClsGy_SOPBill that call stored procedures or run plain SQL
 * on Gy_SOPBillMain through oCn.
 */
using System;
using System.Data;
using Pub_Class;
namespace DAL
{
    public partial class ClsGy_SOPBill
    {
        public bool Sub_RoutingCheckAndUsed(Int64 HInterID)
        {

            try
            {
                string sUser = ClsPub.CurUserName;
                // The procedure receives the bill ID and the current user name, with quotes
                // doubled and null sent as empty text.
                oCn.RunProc("EXEC h_p_Gy_RoutingCheckAndUsed " + HInterID.ToString() + ",'" + (sUser == null ? "" : sUser.Replace("'", "''")) + "'");
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool Sub_RoutingUsed_Back(Int64 HInterID)
        {

            try
            {
                // Unlike the check step, this procedure receives only the bill ID.
                oCn.RunProc("EXEC h_p_Gy_RoutingUsed_Back " + HInterID.ToString());
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool IsExistRouting(Int64 HMaterID) 
        {
            DataSet oDs = new DataSet();
            oDs = oCn.RunProcReturn("select * from Gy_SOPBillMain where hmaterid=" + HMaterID.ToString(), "Gy_SOPBillMain");
            // True as soon as any header row has this material.
            if (oDs.Tables[0].Rows.Count > 0) 
            {
                return true;
            }
            return false;
        }

        public bool DeleteByMaterID(Int64 HMaterID) 
        {
            try
            {
                // Only header rows are deleted here. Any exception becomes false, and its message
                // is discarded.
                oCn.RunProc("Delete from Gy_SOPBillMain where HMaterID=" + HMaterID.ToString());
                return true;
            }
            catch (Exception) { 
                return false; 
            }
        }

    }
}
