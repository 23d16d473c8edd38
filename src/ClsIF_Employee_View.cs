/*
 * Looks up employee rows in the h_v_IF_Emp view and copies them into employee model objects. The
 * constructor fills the inherited title and query fragments used for reference lists, maintenance
 * and drop-down grids. GetInfoByID and GetInfoByNumber each run one query. When at least one row
 * comes back, they pass the DataSet to GetInfo, which replaces omodel with values from the first
 * row. GetInfoByGroup instead rebuilds oEmpList with one model per active employee of a group, and
 * leaves omodel pointing at the last model it added.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;
namespace DAL
{
    public class ClsIF_Employee_View : ClsGy_Base_View
    {
        /// <summary>
        /// Filled only by GetInfoByGroup; it is null until that method first runs, and each call
        /// replaces it with a new list.
        /// </summary>
        public List<Model.ClsGy_Employee_Model> oEmpList;
        /// <summary>
        /// Holds the result of the latest lookup; GetInfo and GetInfoByGroup assign a new instance
        /// rather than editing the old one, so a caller holding the previous reference keeps the
        /// old values.
        /// </summary>
        public Model.ClsGy_Employee_Model omodel = new Model.ClsGy_Employee_Model();
        private ClsCN oCn = new ClsCN(); 

        public ClsIF_Employee_View()  //构造函数
        {
            //报表标题
            MvarReportTitle = "职员设置";
            //单据用
            MvarItemKey = "h_v_IF_Emp";
            //引用时用，返回记录集，需要时扩展内容(后面不能有分组和排序)
            SQLName = "Select HItemID,HNumber 职员代码,HName 职员 from h_v_IF_Emp where HStopflag=0   ";
            SQLOrder = " Order by HItemID  ";
            //维护时用
            SQLList = "Select * from " + MvarItemKey + " ";
            //下拉网格中用
            SQLNameForDown = " Select top 30 HItemID,HNumber 职员代码,HName 职员 from h_v_IF_Emp ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        //析购
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 用ID查看明细
        /// </summary>
        /// <param name="sItemID">ID</param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The numeric ID is written inside quotes as text, and MvarItemKey is both the
                // view queried and the name passed with it; zero rows returns false without
                // touching omodel.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 用номер查看明细
        /// </summary>
        /// <param name="sNumber">номер</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is treated as an empty string, and each single quote is doubled,
                // so AB'C is sent as 'AB''C' and stays inside the SQL literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public bool GetInfoByGroup(Int64 sGroupID)
        {
           
            // A fresh list is made on every call, so rows from an earlier group never mix in; if
            // an exception occurs the method returns false, and oEmpList may hold only the rows
            // added before the failure.
            oEmpList = new List<Model.ClsGy_Employee_Model>();
            oEmpList.Clear();
            try
            {
                // Only active employees (HStopFlag=0) of the group are read, ordered by HNumber,
                // and the list keeps that order.
                DataSet DS = oCn.RunProcReturn("Select * from h_v_IF_Emp Where HStopFlag=0 and HGroupID='" + sGroupID.ToString() + "' order by HNumber", "Gy_Employee");
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    // Each row gets its own model instance; reusing one object would leave every
                    // list entry showing the last row's values.
                    omodel = new Model.ClsGy_Employee_Model();
                    omodel.HItemID = ClsPub.isLong(DS.Tables[0].Rows[i]["HItemID"]);
                    omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[i]["HNumber"]);
                    omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[i]["HName"]);
                    omodel.HEmpRate=ClsPub.isDoule(DS.Tables[0].Rows[i]["HEmpRate"]);
                    omodel.HCTPrjID=ClsPub.isLong(DS.Tables[0].Rows[i]["HCTPrjID"]);
                    omodel.HWorkTypeID=ClsPub.isLong(DS.Tables[0].Rows[i]["HWorkTypeID"]);
                    omodel.HEmpType=ClsPub.isStrNull(DS.Tables[0].Rows[i]["HEmpType"]);
                    omodel.HPostID=ClsPub.isLong(DS.Tables[0].Rows[i]["HPostID"]);
                    oEmpList.Add(omodel);
                }
                DS.Dispose();
                DS = null;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads only the first row of table 0 and ignores the rest. HItemID goes through
        /// Convert.ToInt64, so a null ID throws and the exception reaches the caller, while
        /// HNumber, HName and HBarCode become empty strings for DBNull.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new Model.ClsGy_Employee_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                // Department and group fields are filled here but not by GetInfoByGroup, which
                // copies a different set of columns.
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]); 
                omodel.HGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HGroupName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HGroupName"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
