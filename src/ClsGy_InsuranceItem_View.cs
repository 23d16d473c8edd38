/*
 * Reads one insurance item record from the Gy_InsuranceItem table into the public omodel field.
 * GetInfoByID and GetInfoByNumber each build a SELECT and return false when no row comes back.
 * Otherwise they hand the DataSet to GetInfo, which copies the first row into a fresh model, so
 * callers should read omodel only after a true result. The constructor sets the table key and a
 * list query, and the lookups reach the table through MvarItemKey.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;

//ITEM:保险项目

namespace DAL
{
    public class ClsGy_InsuranceItem_View:ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by GetInfo on every successful lookup, so it holds only the last record found.
        /// </summary>
        public ClsGy_InsuranceItem_Model omodel=new ClsGy_InsuranceItem_Model();
        private ClsCN oCn=new ClsCN();

        public ClsGy_InsuranceItem_View() //构造
        {
            MvarReportTitle="保险项目设置";
            MvarItemKey = "Gy_InsuranceItem";
            // The list query shows only rows with HStopflag 0, ordered by HItemID, with the code
            // and name columns renamed by aliases.
            SQLName="Select HItemID,HNumber 保险项目代码,HName 保险项目 from Gy_InsuranceItem where HStopflag=0 Order by HItemID "; 
        }

        public void Dispose()
        {
            // Only stops finalization; nothing is released here.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Doubles each single quote, so a value like a'b goes into the quoted literal as a''b;
            // null turns into an empty string.
            return sValue==null?"":sValue.Replace("'","''");
        }

        /// <summary>
        /// 从数据库中取保险项目记录，根据ItemID
        /// </summary>
        /// <param name="sItemID">保险项目ID</param>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The id is written inside quotes, so id 42 is sent as HItemID='42'.
                DataSet myds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (myds.Tables[0].Rows.Count==0)
                    return false;
                else
                    return GetInfo(myds);
            }
            catch(Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        /// 从数据库中取保险项目记录
        /// </summary>
        /// <param name="sNumber">保险项目编码</param>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // If several records share the number, GetInfo reads only the first row returned.
                DataSet myds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlStr(sNumber)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);

                if (myds.Tables[0].Rows.Count==0)
                    return false;
                else
                    return GetInfo(myds);
            }
            catch(Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        /// 取保险项目记录
        /// </summary>
        /// <param name="Ds">存放记录</param>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is built before filling, so no field from an earlier record carries
                // over, including HMakeTime, which is kept as text.
                omodel=new ClsGy_InsuranceItem_Model();
                omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HMakeTime=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch(Exception e)
            {
                throw(e);
            }
        }
    }
}
