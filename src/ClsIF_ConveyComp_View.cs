/*
 * Gives read-only access to transport company records in h_v_IF_ConveyComp. The constructor sets
 * the full-list query and the select, where and order pieces of a top-30 dropdown query, and both
 * filter out stopped rows. GetInfoByID and GetInfoByNumber each fetch matching rows and pass the
 * result set to GetInfo, which copies the first row into the public omodel. A lookup that finds
 * nothing returns false and leaves omodel as it was. Errors are rethrown to the caller.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsIF_ConveyComp_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record loaded by the last successful lookup; GetInfo replaces this object each
        /// time rather than updating it.
        /// </summary>
        public Model.ClsGy_ConveyComp_Model omodel = new Model.ClsGy_ConveyComp_Model ();
        private ClsCN oCn = new ClsCN();
        #region 构造函数
        public ClsIF_ConveyComp_View()     //构造函数
        {
            MvarReportTitle = "运输公司设置";
            MvarItemKey = "h_v_IF_ConveyComp";

            // Only rows with HStopflag=0 are listed, in HItemID order; the aliases become the
            // column captions of the result.
            SQLName = "Select HItemID,HNumber 运输公司代码,HName 运输公司 from h_v_IF_ConveyComp where HStopflag=0 " +
                "Order by HItemID ";     //运输公司设置结果集
            // The dropdown query is kept in three parts (select with top 30, where, order) instead
            // of one string.
            SQLNameForDown = " Select top 30 HItemID,HNumber 运输公司代码,HName 运输公司 from h_v_IF_ConveyComp ";   //下拉框使用SQL语句;
            SQLOrderForDown = "  Order by HNumber ";         //下拉框使用SQL语句;
            SQLWhereForDown = "  where HStopflag=0  ";         //下拉框使用SQL语句;
        }

        /// <summary>
        /// Only suppresses finalization; no resource is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion



        #region GetInfoByID 通过ID取数据
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + 
                    " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match returns false before GetInfo runs, so omodel still holds the previous
                // record.
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ds);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion

        #region GetInfoByNumber 运输公司代码指向类
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Single quotes are doubled so the code stays inside the SQL literal, e.g. A'1
                // becomes 'A''1'; a null code concatenates as empty, giving HNumber=''.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + 
                    " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ds);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion

        #region 将运输公司数据指向类
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model means no field from an earlier lookup survives; only row 0 is
                // read, so if several rows share a code the first returned wins.
                omodel = new Model.ClsGy_ConveyComp_Model ();
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion
        
    }
}
