/*
 * Loads one Gy_ConveyType row into the public omodel, looking it up either by HItemID or by
 * HNumber. The constructor also sets the query texts that the base view uses for listing.
 * GetInfoByID and GetInfoByNumber return false when no row matches and otherwise hand the DataSet
 * to GetInfo. Exceptions are rethrown rather than turned into false.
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
    public class ClsGy_ConveyType_View:ClsGy_Base_View
    {
        //初始化变量

        public ClsGy_ConveyType_Model omodel = new ClsGy_ConveyType_Model();
        /// <summary>
        /// This connection is separate from the one in ClsGy_ConveyType_Ctl, so reads here take no
        /// part in that class's transactions.
        /// </summary>
        private ClsCN oCn=new ClsCN();

        public ClsGy_ConveyType_View()
        {
            MvarReportTitle = "运输方式设置";
            MvarItemKey = "Gy_ConveyType";

            //查询起始语句
            SQLName = "Select HItemID,HNumber 运输方式代码,HName 运输方式 from Gy_ConveyType where HStopflag=0 Order by HItemID ";
            // The three ForDown pieces are kept separate. Joined as select, where and order, they
            // give at most 30 active rows sorted by HNumber, whereas SQLName lists every active
            // row sorted by HItemID.
            SQLNameForDown = " Select top 30 HItemID,HNumber 运输方式代码,HName 运输方式 from Gy_ConveyType ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }


        #region 方法
        //释放
        public void Dispose()
        {
            // This is all Dispose does. oCn is not closed here.
            System.GC.SuppressFinalize(this);
        }
        //根据ID查询数据
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is written inside quotes, as in HItemID='42'. No Quote call is needed
                // because a long's text holds no quote character.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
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
                // Exact match on HNumber, and stopped records are found too, because there is no
                // HStopflag filter here.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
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
                // GetInfo replaces omodel with a fresh instance instead of updating the old one,
                // so a reference taken before the call still shows the earlier record.
                omodel = new ClsGy_ConveyType_Model();
                //填充值
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                // Only row 0 is read. If a number matches several rows, the first one returned
                // wins.
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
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
