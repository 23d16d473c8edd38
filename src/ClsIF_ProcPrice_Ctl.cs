/*
 * Looks up the process unit price for a material, a process and a work center from the view
 * h_v_IF_ProcPrice. The class also holds the usual DetailColl and shared connection of these
 * controllers, but LoadProcPrice is its only method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsIF_ProcPrice_Ctl : ClsGy_Base_Ctl 
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// 旧单据代码
        /// </summary>
        public string HOldNumber;

        public List<ClsIF_ProcPrice_Model> DetailColl = new List<ClsIF_ProcPrice_Model>();
        public ClsIF_ProcPrice_Ctl()
        {
            MvarItemKey = "IF_ProcPrice";
            MvarReportTitle = "工序工价资料";
        }
        /// <summary>
        /// Takes the first row the database returns (TOP 1 without ORDER BY, so with several
        /// matches the chosen row is not fixed) and returns its HPrice. No row, a null DataSet or
        /// any exception all give 0, so 0 cannot distinguish a zero price from a missing or failed
        /// lookup.
        /// </summary>
        public double LoadProcPrice(Int64 sMaterID,Int64 sProcID,Int64 sWorkCenterID)
        {
            double lbcprice = 0;
            try
            {
                DataSet oD = new DataSet();
                oD = oCn.RunProcReturn("Select top 1 * from h_v_IF_ProcPrice Where "
                    + " HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString()
                    + " and HWorkCenterID=" + sWorkCenterID.ToString(), "h_v_IF_ProcPrice");

                if (oD == null || oD.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                lbcprice = ClsPub.isDoule(oD.Tables[0].Rows[0]["HPrice"]);
                return lbcprice;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        
    } 
}
