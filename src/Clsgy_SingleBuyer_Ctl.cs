/*
 * Inserts and updates individual-buyer records in Gy_SingleBuyer from the public oModel. These
 * records carry the tree fields plus personal, contact and address columns. AddNew and ModifyByID
 * each run inside one transaction on the private ClsCN connection and roll back and rethrow on
 * failure. Each ends by setting HEndflag to 0 on the parent in oModel.HParentID. HavParentCode
 * finds a parent by number and writes its ID into oModel.HItemID.
 */
using System;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;
namespace DAL
{
	/// <summary>
	/// 个人买家设置数据处理类
	/// </summary>
	public class ClsGy_SingleBuyer_Ctl:ClsGy_Base_Ctl
	{
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the pre-edit number; ModifyByID sends it, with a trailing dot, to
        /// h_p_Gy_UpdateNumber next to the new number.
        /// </summary>
        public string HOldNumber;
		public ClsGy_SingleBuyer_Model oModel=new ClsGy_SingleBuyer_Model();
		public ClsGy_SingleBuyer_Ctl()
		{
			MvarItemKey="Gy_SingleBuyer";
			MvarReportTitle="个人买家设置";
			oModel = new ClsGy_SingleBuyer_Model();
		}

        /// <summary>
        /// Doubles single quotes for literal use, e.g. Room 'A' becomes Room ''A''; null
        /// concatenates as an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

		/// <summary>
		/// 个人买家设置新增
		/// </summary>
		public override bool AddNew()
		{
			try 
			{
				oCn.BeginTran();
                // The 21 columns and 21 values appear in the same order. HEmpID is written
                // unquoted, while HBirthDay, HAge and HAreaUserID are written through ToString
                // inside quotes and left to the database to convert.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEmpID,HSex,HBirthDay,HAge,HLinkPhone,HEmail,HQQ,HIDCard,HAreaUserID,HBuildingNo,HRoomNo,HAddress)"
                    + "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName)
                    + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()
                    + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'"
                    + "," + oModel.HEmpID.ToString() 
                    + ",'" + SqlText(oModel.HSex) + "','" + oModel.HBirthDay.ToString() + "','" + oModel.HAge.ToString()
                    + "','" + SqlText(oModel.HLinkPhone) + "','" + SqlText(oModel.HEmail) + "','" + SqlText(oModel.HQQ) + "','" + SqlText(oModel.HIDCard)
                    + "','" + oModel.HAreaUserID.ToString() + "','" + SqlText(oModel.HBuildingNo) + "','" + SqlText(oModel.HRoomNo) + "','" + SqlText(oModel.HAddress) + "')", ref ClsPub.sExeReturnInfo);
                // A parent ID matching no row leaves this update with no effect, and the new row
                // still commits.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch (System.Exception  ex)
			{
				// The insert and the parent update are undone together before the exception is
				// rethrown.
				oCn.RollBack();
				throw ex;			//新增基本信息发生异常
			}

		}


		/// <summary>
		/// 个人买家设置修改
		/// </summary>
		public override bool ModifyByID(Int64 sItemID)
		{
			try 
			{
				oCn.BeginTran();
                // Every personal and address column is overwritten from oModel, so any field left
                // unset on the model replaces the stored value.
                oCn.RunProc("Update " + MvarItemKey + " set  "
                    + "HNumber='" + SqlText(oModel.HNumber)
                    + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEmpID=" + oModel.HEmpID.ToString()
                    + ",HSex='" + SqlText(oModel.HSex) + "',HBirthDay='" + oModel.HBirthDay.ToString()
                    + "',HAge='" + oModel.HAge.ToString() + "',HLinkPhone='" + SqlText(oModel.HLinkPhone)
                    + "',HEmail='" + SqlText(oModel.HEmail) + "',HQQ='" + SqlText(oModel.HQQ) + "',HIDCard='" + SqlText(oModel.HIDCard)
                    + "',HAreaUserID='" + oModel.HAreaUserID.ToString() + "',HBuildingNo='" + SqlText(oModel.HBuildingNo)
                    + "',HRoomNo='" + SqlText(oModel.HRoomNo) + "',HAddress='" + SqlText(oModel.HAddress)
                    + "',HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)
                    + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both numbers receive a trailing dot, e.g. new B01 and old B02 are passed as
                // 'B01.' and 'B02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs last in the transaction, so a failure here also undoes the row update and
                // the number call.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch (System.Exception  ex)
			{
				// Rolls back all three statements of the edit before the exception goes back to
				// the caller.
				oCn.RollBack();
				throw ex;			//修改基本信息发生异常
			}

		}

		/// <summary>
		/// 判断指定编码的父级是否存在
		/// </summary>
		public override bool   HavParentCode(string sCode,Int64 sItemID )
		{
			try
			{ 
                // Counts only rows with HStopflag=0, and excludes sItemID so a record never
                // matches itself.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count==0) return false;
				// Replaces oModel.HItemID with the found parent's ID, so a caller that needs the
				// record's own ID must save it first.
				oModel.HItemID= Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch (System.Exception ex)
			{
				throw ex;			//查询出错
			}
		}



    
	}
}
