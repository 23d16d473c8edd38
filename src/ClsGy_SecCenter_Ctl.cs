/*
 * Writes service-center records in the Gy_SecCenter tree. Callers fill oModel, and also HOldNumber
 * when editing, before calling AddNew or ModifyByID. Each write runs its statements in one
 * transaction on the private ClsCN connection. After writing, it clears HEndflag on the parent
 * named by oModel.HParentID so that the parent is no longer marked as a leaf. HavParentCode looks
 * up a candidate parent by number and stores the ID it finds back into oModel.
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
	/// 服务中心设置数据处理类
	/// </summary>
	public class ClsGy_SecCenter_Ctl:ClsGy_Base_Ctl
	{
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Must hold the record's number as it was before editing; ModifyByID passes it to
        /// h_p_Gy_UpdateNumber alongside the new number.
        /// </summary>
        public string HOldNumber;
		public ClsGy_SecCenter_Model oModel=new ClsGy_SecCenter_Model();
		public ClsGy_SecCenter_Ctl()
		{
			MvarItemKey="Gy_SecCenter";
			MvarReportTitle="服务中心设置";
			oModel = new ClsGy_SecCenter_Model();
		}

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

		/// <summary>
		/// 服务中心设置新增
		/// </summary>
		public override bool AddNew()
		{
			try 
			{
				oCn.BeginTran();
                // The ten columns and the ten values are listed in the same order, and booleans
                // are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HOfficeID)"
                    + "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName)
                    + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()
                    + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'"
                    + "," + oModel.HOfficeID.ToString()+")", ref ClsPub.sExeReturnInfo);
                // If no row has the given parent ID, this update changes nothing and the insert
                // still commits.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch (System.Exception  ex)
			{
				// Rolling back undoes the insert and the parent update together before the
				// exception goes back to the caller.
				oCn.RollBack();
				throw ex;			//新增基本信息发生异常
			}

		}


		/// <summary>
		/// 服务中心设置修改
		/// </summary>
		public override bool ModifyByID(Int64 sItemID)
		{
			try 
			{
				oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  "
                    + "HNumber='" + SqlText(oModel.HNumber)
                    + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)
                    + ",HOfficeID=" + oModel.HOfficeID.ToString()
                    + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot, e.g. new 01.02 and old 01.05 are passed as
                // '01.02.' and '01.05.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch (System.Exception  ex)
			{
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
                // Skips stopped rows and the row whose ID is sItemID, so a record is never found
                // as its own parent.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count==0) return false;
				// On a hit, the found row's ID overwrites oModel.HItemID, replacing whatever ID
				// the model held before.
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
