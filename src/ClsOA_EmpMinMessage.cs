/*
 * Reads and writes single personal short-message rows in OA_EmpMinMessage, keyed by HItemID.
 * AddBill inserts the values held in omodel, and ModifyBill updates the row for a given key. Each
 * runs in its own transaction, which is committed on success and rolled back before the exception
 * is rethrown. ShowBill fills omodel from the row, and DeleteBillMain removes it with a
 * parameterized statement. The message has no entry tables, so all sub-table names are empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using Pub_Class;
using DBUtility;//Please add references
namespace DAL
{
	/// <summary>
	/// 个人微讯数据类
	/// </summary>
	public  class ClsOA_EmpMinMessage : ClsXt_BaseBill
	{
            /// <summary>
            /// Holds the values AddBill and ModifyBill write, and receives the row that ShowBill
            /// reads.
            /// </summary>
            public Model.ClsOA_EmpMinMessage omodel = new Model.ClsOA_EmpMinMessage();
            public ClsOA_EmpMinMessage()
            {
                MvarItemKeySub = "";
                MvarItemKeySub2 = "";
                MvarItemKeySub3 = "";
                MvarItemKeySub4 = "";

                MvarItemKey = "OA_EmpMinMessage";

                MvarReportTitle = "个人微讯";
                BillType = "4528";

                HBillSubType = "4528";

            }
            ~ClsOA_EmpMinMessage()
            {
            }

            /// <summary>
            /// Doubles every single quote so that the value can sit inside a quoted SQL literal;
            /// for example, it's becomes it''s. A null value becomes an empty string, so a null
            /// field is written as '' rather than NULL.
            /// </summary>
            private static string SqlText(string sValue)
            {
                return sValue == null ? "" : sValue.Replace("'", "''");
            }

            public override bool ModifyBill(long  lngBillKey, ref string sReturn)
		{
			
			//修改单据数据代码
			
			try
			{
				// The transaction is opened first so that the catch block has something to roll
				// back. Commit runs only after the statement succeeds.
				oCn.BeginTran();
									
				// The date is sent through ToShortDateString, so only the date part goes in, in
				// the current culture's short format. Both booleans are written as 1 or 0.
				oCn.RunProc("UpDate OA_EmpMinMessage set  HDate='" + omodel.HDate.ToShortDateString() + 
				"',HSendMan='" +  SqlText(omodel.HSendMan) + 
				"',HReceiveMan='" +  SqlText(omodel.HReceiveMan) + 
				"',HDescription='" +  SqlText(omodel.HDescription) + 
				"',HBillType='" +  SqlText(omodel.HBillType) + 
				"',HBillStatus='" +  omodel.HBillStatus.ToString() + 
				"',HReadFlag='" +  Convert.ToString(omodel.HReadFlag==true?1:0)  + 
				"',HSystemFlag='" +  Convert.ToString(omodel.HSystemFlag==true?1:0) + 
				 "' where HItemID=" + lngBillKey.ToString());
				
				sReturn="修改单据成功！";
				oCn.Commit();
				return true;
			}
			catch(Exception ex)
			{
				sReturn=ex.Message;
				// Undoes the transaction opened above before the exception reaches the caller.
				oCn.RollBack();
				throw ex;
			}
		}

		public override bool AddBill(ref string sReturn)
		{
			try
			{
				oCn.BeginTran();				
			
				// HDate is sent with DateTime.ToString, which includes the time part. HBillStatus
				// and both flags go in as unquoted numbers. The new row's HItemID is not read
				// back, so omodel does not learn the key after the insert.
				oCn.RunProc("Insert Into OA_EmpMinMessage   (HDate,HSendMan,HReceiveMan,HDescription,HBillType,HBillStatus,HReadFlag,HSystemFlag)  values('" 
				+  omodel.HDate.ToString() + "','" +   SqlText(omodel.HSendMan) + "','" +   SqlText(omodel.HReceiveMan) + "','" +   SqlText(omodel.HDescription) + "','" +   SqlText(omodel.HBillType) + "'," +   omodel.HBillStatus.ToString() + "," +  Convert.ToString(omodel.HReadFlag==true?1:0) + "," +  Convert.ToString(omodel.HSystemFlag==true?1:0) + ") ");
					
				sReturn="新增单据成功！";
				oCn.Commit();
				return true;
			}
			catch(Exception ex)
			{
				sReturn=ex.Message;
				oCn.RollBack();
				throw ex;
			}

		}

		/// <summary>
		/// 显示单据
		/// </summary>
		/// <param name="lngBillKey">单据的内码</param>
		/// <param name="sReturn">返回</param>
		/// <returns>成功否</returns>
		public override bool ShowBill(long lngBillKey, ref  string sReturn)
		{
			
			try
			{
				// Only the first matching row is read.
				DataSet ods = oCn.RunProcReturn("Select * from OA_EmpMinMessage Where HItemID="+lngBillKey.ToString(), "OA_EmpMinMessage");
				// No matching row returns false and leaves omodel unchanged.
				if (ods.Tables[0].Rows.Count ==0)
				{
					sReturn="单据未找到！";
					return false;
				}
				//读取单据头			
						
						
				omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
				omodel.HBillStatus = ClsPub.isLong(ods.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
				omodel.HDescription = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDescription"]);
				omodel.HSendMan = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSendMan"]);
				omodel.HReceiveMan = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HReceiveMan"]);
				// Flags stored as 1 or 0 by AddBill and ModifyBill are read back through isBool.
				omodel.HReadFlag = ClsPub.isBool(ods.Tables[0].Rows[0]["HReadFlag"]);
				omodel.HSystemFlag = ClsPub.isBool(ods.Tables[0].Rows[0]["HSystemFlag"]);
			
				sReturn="显示单据成功！";
				return true;
			}
			catch(Exception ex)
			{
				// sReturn is set before rethrowing, so a caller that catches the exception can
				// still read the message.
				sReturn=ex.Message;
				throw ex;
			}
		}

		// The row is keyed by HItemID, which the base class's delete by HInterID never finds.
		public override void DeleteBillMain(long lngBillKey)
		{
			// The key is passed as a BigInt parameter matching the long key. Unlike AddBill and
			// ModifyBill, this statement runs without a transaction of its own.
			oCn.Execute("Delete from OA_EmpMinMessage where HItemID=@HItemID", new[] { oCn.MakeInParam("@HItemID", SqlDbType.BigInt, 8, lngBillKey) });
		}
	}
}
