/*
 * Loads one Gy_SourceSub row into the public omodel field. It can find the row by item ID, by
 * number, by material through the h_v_Sc_GetSource view, or by department through a work-center
 * join. Every finder runs one query on oCn, returns false when no row comes back, and otherwise
 * calls GetInfo, which builds a new model from the first row. The constructor sets the table key,
 * report title and the SQLName list query used by the base class.
 */
using System;
using System.Data;


using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;



namespace DAL
{
    //----  表：Gy_SourceSub 类  ----
    //----  描述：显示  ----
    
    public class ClsGy_SourceSub_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced on every successful GetInfo; a finder that returns false leaves the previous
        /// model untouched.
        /// </summary>
        public ClsGy_SourceSub_Model omodel = new ClsGy_SourceSub_Model();
        private ClsCN oCn = new ClsCN();



        //'类初始化,设置缺省值
        public ClsGy_SourceSub_View()
        {

            MvarReportTitle = "生产子资源设置";
            MvarItemKey = "Gy_SourceSub";

            // Lists only rows with HStopflag=0, with code and name under display headings, ordered
            // by HItemID.
            SQLName = "Select HItemID,HNumber 生产子资源代码,HName 生产子资源 from Gy_SourceSub where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }


        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Rows are fetched with Select *, which gives GetInfo every column it reads by
                // name.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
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
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public bool GetInfoByMater(Int64 HMaterID)
        {
            try
            {
                // TOP 1 without an ORDER BY, so when several rows match the material, the database
                // decides which one is returned. The view must expose every column GetInfo reads,
                // or the load throws.
                DataSet DS = oCn.RunProcReturn("select top 1 * from h_v_Sc_GetSource where hmaterid=" + (HMaterID).ToString() + " ", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_SourceSub_Model();
                // Reads row 0 only. Convert.ToInt64 and the bool casts throw on DBNull, while null
                // text columns read as "" through ToString.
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
                omodel.HSourceID = Convert.ToInt64(DS.Tables[0].Rows[0]["HSourceID"]);
                omodel.HCenterID = Convert.ToInt64(DS.Tables[0].Rows[0]["HCenterID"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();

                omodel.HType = DS.Tables[0].Rows[0]["HType"].ToString().Trim();
                omodel.HEquipFileID_K3 = Convert.ToInt64(DS.Tables[0].Rows[0]["HEquipFileID_K3"]);

                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public bool GetInfoByDept(Int64 HDeptID)
        {
            try
            {
                // Joins each sub-resource to its work center by HCenterID and to the department
                // view, then keeps those whose center belongs to HDeptID. ORDER BY newid() picks a
                // random match, so repeated calls with the same department can load different
                // rows. Centers whose department has no row in the view are dropped by the inner
                // join.
                DataSet DS = oCn.RunProcReturn("select top 1 s.* from  Gy_SourceSub s inner join Gy_WorkCenter c on s.HCenterID=c.HItemID  inner join h_v_K3_Department d on c.HDeptID=d.HItemID "+
                    "Where c.HDeptID=" + (HDeptID).ToString() + "   Order by newid()", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Guards against a null DataSet here, which the other finders do not do.
                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }
 

}
