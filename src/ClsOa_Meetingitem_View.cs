/*
 * Gives read access to meeting item rows in Oa_Meetingitem. The constructor sets the full-list
 * query and the top-30 dropdown pieces, both without stopped items. GetInfoByID or GetInfoByNumber
 * fetch rows and pass them to GetInfo, which copies the first into omodel. Only the ID, code,
 * name, stop flag and remark are loaded, so fields the Ctl class writes, such as help code, parent
 * and level, keep their defaults after a lookup.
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
    public class ClsOa_Meetingitem_View : ClsGy_Base_View
    {
        public Model.ClsOa_Meetingitem_Model omodel = new Model.ClsOa_Meetingitem_Model();
        private ClsCN oCn = new ClsCN();
        #region 构造函数
        public ClsOa_Meetingitem_View()     //构造函数
        {
            MvarReportTitle = "项目设置";
            MvarItemKey = "Oa_Meetingitem";
            // Active items only, ordered by HItemID; the aliases serve as captions.
            SQLName = "Select HItemID,HNumber 项目代码,HName 项目 from Oa_Meetingitem where HStopflag=0 Order by HItemID ";     //项目设置结果集
            SQLNameForDown = " Select top 30 HItemID,HNumber 项目代码,HName 项目 from Oa_Meetingitem ";   //下拉框使用SQL语句;
            SQLOrderForDown = "  Order by HNumber ";         //下拉框使用SQL语句;
            // The dropdown where clause keeps only rows with HStopflag=0.
            SQLWhereForDown = "  where HStopflag=0  ";         //下拉框使用SQL语句;
        }

        /// <summary>
        /// Suppresses finalization only.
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
                // The ID comes from a long, so no escaping is needed; no match returns false and
                // leaves omodel unchanged.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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

        #region GetInfoByNumber 数据代码指向类
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Quotes in the code are doubled before it is placed in the literal; a null code
                // searches for ''.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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

        #region 将项目数据指向类
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model per call, filled from row 0 only; when codes repeat, the first row
                // returned is used.
                omodel = new ClsOa_Meetingitem_Model();
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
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
