/*
 * Reads single bank records from table Gy_Bank into the public omodel field, by key or by code.
 * Both lookups query through the private oCn helper, return false on an empty result, and
 * otherwise pass the DataSet to GetInfo, which copies the first row into a new model, including
 * the bank number fields. The constructor sets the table key and report title, the SQLName list of
 * active banks, and three separate pieces of a shorter dropdown query.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 類描述：參考類
    /// </summary>
 	public class ClsGy_Bank_View:DBUtility.ClsGy_Base_View
	{
        /// <summary>
        /// Holds the last record loaded; it changes only when GetInfo runs, so a failed lookup
        /// leaves the previous bank in place.
        /// </summary>
        public Model.ClsGy_Bank_Model omodel = new Model.ClsGy_Bank_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        
        /// <summary>
		/// 构造函数
		/// </summary>
		public ClsGy_Bank_View()
		{
            MvarReportTitle = "银行设置";
            MvarItemKey = "Gy_Bank";
            
            // The labels follow the column names with a space and become column aliases; stopped
            // banks are left out.
            SQLName = "Select HItemID,HNumber "+"银行代码"+",HName "+"银行"+" from Gy_Bank where HStopflag=0 Order by HItemID ";
            // Joined in order with SQLWhereForDown and SQLOrderForDown, each of which starts with
            // spaces, this gives Select top 30 ... from Gy_Bank where HStopflag=0 Order by
            // HNumber: at most 30 active banks, sorted by code.
            SQLNameForDown = " Select top 30 HItemID,HNumber " + "银行代码" + ",HName " + "银行 from Gy_Bank ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
		}
        /// <summary>
        /// 不能使用析构函数(Destructors)在C# 中释放非托管资源，否则会出现不可预知的结果
        /// 释放资源过程如下
        /// </summary>
        public void Dispose()
        {
            //不自动调用释放对象函数
            GC.SuppressFinalize(this);
        }
        /// <summary>
		/// 根据主键取得一条信息
		/// </summary>
		/// <param name="sItemID">根据主键取得一条信息</param>
        /// <returns>返回true或false</returns>
        public override bool GetInfoByID(long sItemID)
		{
			try
			{
				// The numeric key is compared as a quoted literal, e.g. Where HItemID='7'.
				DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID+"'" ,MvarItemKey,ref ClsPub.sExeReturnInfo);
                // An empty result returns false before GetInfo, which would otherwise fail on
                // Rows[0].
                if (Ds.Tables[0].Rows.Count == 0) { return false; }
				this.GetInfo(Ds);
                return true;
			}
            catch (System.Exception ex)
			{
				throw ex;
			}
        }
        /// <summary>
        /// 根据编码取得一条信息
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns>返回true或false</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Matches the code exactly, with no HStopflag filter, so stopped banks are found
                // here too.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) { return false; }
                this.GetInfo(Ds);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 取得一条信息
        /// </summary>
        /// <returns>返回true或false</returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model ensures that no value from a previously loaded bank carries over.
                omodel = new Model.ClsGy_Bank_Model();

                // Only row 0 is copied. Any column absent from the result makes the indexer throw,
                // and that reaches the caller through the catch.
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

                // These two columns distinguish this model from the shared set of code, name and
                // tree fields.
                omodel.HBankNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankNo"]);
                omodel.HBankNoName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankNoName"]);
                return true;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string s)
        {
            // Doubles single quotes, so a'b is sent as a''b inside its literal; null stays null.
            return s == null ? null : s.Replace("'", "''");
        }
    }//End Class
}//End namespace
