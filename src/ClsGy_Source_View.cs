/*
 * Loads production-resource records into the public omodel from Gy_Source or related views, by ID,
 * number, material, department or source ID. It also lists the active resources tied to a process.
 * Each single-record lookup runs one select and returns false when no row comes back. Otherwise it
 * passes the DataSet to GetInfo, which copies the first row into a new model. The constructor sets
 * the list queries, including one drawn from a view for lists based on a relation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using System.Windows.Forms;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_Source_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Source_Model omodel = new Model.ClsGy_Source_Model();

        public ClsGy_Source_View()
        {
            MvarReportTitle = "生产资源设置";
            MvarItemKey = "Gy_Source";
            this.SQLName = "Select HItemID,HNumber 生产资源代码,HName 生产资源 "
                                     + "from Gy_Source where HStopflag=0 Order by HItemID ";
            // Same columns as SQLName but from the view h_v_Sc_GetSource2, with no filter or order
            // of its own.
            this.SQLNameByRelation = "Select HItemID,HNumber 生产资源代码,HName 生产资源 from h_v_Sc_GetSource2 ";
            this.SQLNameForDown = " Select top 30 HItemID,HNumber 生产资源代码,HName 生产资源 from Gy_Source ";
            this.SQLOrderForDown = "  Order by HNumber ";
            this.SQLWhereForDown = "  where HStopflag=0  ";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization; nothing is released.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        override public bool GetInfoByID(long sItemID)
        {

            DataSet oDS;
            try
            {
                // No row gives false and leaves omodel untouched.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                if (!GetInfo(oDS))
                {
                    return false;
                }
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        override public bool GetInfoByNumber(string sNumber)
        {

            DataSet oDS;
            try
            {
                // If several rows share the number, GetInfo loads only the first one returned.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public bool GetInfoByMater(long HMaterID)
        {

            DataSet oDS;
            try
            {
                // Reads from the view h_v_Sc_GetSource, not the table. With top 1 and no order,
                // when several rows match the material, which one gets loaded is not fixed.
                oDS = oCn.RunProcReturn("select top 1 * from h_v_Sc_GetSource where hmaterid=" + HMaterID + " ", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        
        override public bool GetInfo(DataSet DS)
        {
            try
            {
                // Convert.ToInt64 and the direct bool casts throw on DBNull, while ToString turns
                // it into an empty string. So every numeric and flag column named here must be
                // filled in row 0 for whichever query feeds this method.
                omodel = new Model.ClsGy_Source_Model();

                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HProcID = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcID"]);
                omodel.HRelationID = Convert.ToInt64(DS.Tables[0].Rows[0]["HRelationID"]);
                omodel.HCenterID = Convert.ToInt64(DS.Tables[0].Rows[0]["HCenterID"]);
                // The barcode comes from column HBarCodeForBase, so every query passed to GetInfo
                // must return that column.
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCodeForBase"].ToString().Trim();
                omodel.HType = DS.Tables[0].Rows[0]["HType"].ToString().Trim();
                omodel.HEquipFileID_K3 = Convert.ToInt64(DS.Tables[0].Rows[0]["HEquipFileID_K3"]); 
                omodel.HGroupID = Convert.ToInt64(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HGroupK3ID = Convert.ToInt64(DS.Tables[0].Rows[0]["HGroupK3ID"]);

                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public bool GetInfoByDept(long HDeptID)
        {

            DataSet oDS;
            try
            {
                // Keeps only sources whose work center belongs to the department. Order by newid()
                // picks one of them at random, so repeated calls for the same department can load
                // different sources.
                oDS = oCn.RunProcReturn("select top 1 s.* from " +
    " Gy_Source s inner join Gy_WorkCenter c on s.HCenterID=c.HItemID " +
    " inner join h_v_K3_Department d on c.HDeptID=d.HItemID " +
    " Where c.HDeptID=" + HDeptID .ToString()+ "   Order by newid()", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS == null || oDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(oDS);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public bool GetGroupBySourceID(long HSourceID)
        {
           
            DataSet oDS;
            try
            {
                // Performs the same load as GetInfoByID. Afterwards omodel.HGroupID and HGroupK3ID
                // hold that source's group.
                oDS = oCn.RunProcReturn("select * from Gy_Source where HItemID=" + HSourceID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS == null || oDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(oDS);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public bool GetSourceByProc(long HProcID, List<Model.ClsSourceValues> oValues)
        {
            try
            {
                // The list is cleared first so entries from an earlier call never remain. With no
                // matching rows it stays empty and false is returned.
                oValues.Clear();
                DataSet oDS;
                // Only active sources (HStopflag=0) whose HProcID equals the given process are
                // collected, one ClsSourceValues per row.
                oDS = oCn.RunProcReturn("select HItemID from Gy_Source where HProcID=" + HProcID .ToString()+ " and HStopflag=0 ", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS == null || oDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSourceValues oS = new Model.ClsSourceValues();
                    // DataRow column lookup by name is case-insensitive by default, so HitemID
                    // finds the HItemID column.
                    oS.iSourceID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HitemID"]);
                    oValues.Add(oS);
                }
                return true;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }
    }
}
