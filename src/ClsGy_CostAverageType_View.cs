/*
 * Reads one Gy_CostAverageType row into the public omodel, looking it up by HItemID or by HNumber.
 * GetInfoByID and GetInfoByNumber return false when the DataSet has no rows, and otherwise
 * delegate to GetInfo, which copies row 0 field by field. The constructor sets the title, the
 * table key and the SQLName list query. Exceptions from any method are rethrown.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 界面逻辑
    /// </summary> 
    public class ClsGy_CostAverageType_View : ClsGy_Base_View
    {
        //初始化变量

        public ClsGy_CostAverageType_Model omodel = new ClsGy_CostAverageType_Model();
        /// <summary>
        /// This connection is independent of the one in ClsGy_CostAverageType_Ctl.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        public ClsGy_CostAverageType_View()
        {
            MvarReportTitle = "成本分配类型设置";
            MvarItemKey = "Gy_CostAverageType";

            //查询起始语句
            SQLName = "Select HItemID,HNumber 成本分配类型代码,HName 成本分配类型 from Gy_CostAverageType where HStopflag=0 Order by HItemID ";
        }


        #region 方法
        //释放
        public void Dispose()
        {
            // This is the whole of Dispose. The connection is not released here.
            System.GC.SuppressFinalize(this);
        }
        //根据ID查询数据
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is written inside quotes, as in HItemID='7'.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //根据编码查询数据
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Exact match on HNumber with no HStopflag filter, so stopped records can be
                // loaded too.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //获取一条数据的各个字段   
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // GetInfo builds a new model each call, so a reference to the old omodel keeps the
                // previous values.
                omodel = new ClsGy_CostAverageType_Model();
                //填充值
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // HAverageRemark and HMakeTime are read here, although the controller's insert
                // writes only HAverageRemark.
                omodel.HAverageRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAverageRemark"]);
                omodel.HMakeTime = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
