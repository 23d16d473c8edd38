/*
 * Loads one fault-reason record from the Gy_ConkReason table into a model object for display. The
 * constructor sets the table name, the report title and a list query that shows only rows with
 * HStopflag=0, ordered by HItemID. GetInfoByID and GetInfoByNumber each query by one key and
 * return false when no row comes back. Otherwise they pass the DataSet to GetInfo, which replaces
 * omodel with a model built from the first row. Callers read omodel after a true result.
 */
using System;
using System.Linq;
using Pub_Class;
using System.Windows.Forms;
namespace DAL
{
    public class ClsGy_ConkReason_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record from the last successful lookup. GetInfo swaps in a new instance each
        /// time, so references taken earlier keep the older values.
        /// </summary>
        public Model.ClsGy_ConkReason_Model omodel = new Model.ClsGy_ConkReason_Model();

        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();//连接SQLHelper类的的oCn（自定义名称）为对象变量，相当于将SQLHelper类继承下来赋给一个对象
        public ClsGy_ConkReason_View()//构造函数
        {//初始化
            MvarReportTitle = "故障原因设置";//报表标题
            MvarItemKey = "Gy_ConkReason";//表名
            // Keeps HItemID under its own column name and gives the number and name columns
            // display captions; stopped rows are left out of the list.
            SQLName = "Select HItemID,HNumber 故障原因代码,HName 故障原因 from Gy_ConkReason where HStopflag=0 Order by HItemID ";
        }
        #region IDisposable 成员
        /// <summary>
        /// Only suppresses finalization; nothing else is released here.
        /// </summary>
        public void Dispose()
        {//垃圾自动回收
            GC.SuppressFinalize(this);//通知垃圾回收器不再调用终结器
        }
        #endregion
        //转义SQL字符串中的单引号
        private static string SqlStr(string sValue)
        {
            // Doubles each single quote, so it's becomes it''s inside a quoted SQL literal; a null
            // value becomes an empty string instead of throwing.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        //重载GetInfoByid
        public override Boolean GetInfoByID(Int64 sItemID)
        {//根据ItemID得到对象数据()
            try
            {
                // The ID comes from a long, so it is concatenated without quote escaping.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                //执行一条自定义SQL语句，返回得到ds
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Reached only when at least one row exists, which GetInfo relies on because it
                // reads Rows[0] without checking the count.
                return GetInfo(Ds);//得到对象信息
            }
            catch (Exception er) { throw er; }
        }
        //重载GetInfoByNumber
        public override Boolean GetInfoByNumber(string sNumber)
        {//根据编码得到对象数据
            try
            {
                // The number is user text placed inside quotes, hence SqlStr; if several rows
                // share it, GetInfo takes whichever comes first.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception er) { throw er; }
        }
        /// <summary>
        /// 根据DataSet得到对高数据
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        /// 重载GetInfo
        public override Boolean GetInfo(System.Data.DataSet Ds)
        {//从Ds得到对象
            try
            {
                // Starting from a new model means any field not assigned below holds its default
                // rather than a value from the previous record.
                omodel = new Model.ClsGy_ConkReason_Model();
                // Each cell comes from the first row only and is converted by a ClsPub helper to
                // the model field's type; a missing column makes the DataRow indexer throw, which
                // is rethrown.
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
                // This view also reads HExplanation, so the table must have that column or the
                // lookup fails.
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                return true;
            }
            catch (Exception er) { throw er; }
        }
    }
}
