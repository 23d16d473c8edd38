/*
 * Stores the shift plan row for one source on one date in Gy_PlanShifts. AddNew opens a
 * transaction on its ClsCN, removes that source's rows for the date through Delete, and then
 * inserts the row from oModel. Repeated saves for the same source and day therefore replace the
 * earlier entries.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Model;
using Pub_Control;

namespace DAL
{
    public class ClsGy_PlanShifts_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_PlanShifts_Model oModel = new Model.ClsGy_PlanShifts_Model();
        public string MvarItemKey;
        public string MvarReportTitle;
        public ClsGy_PlanShifts_Ctl()
		{
			this.MvarItemKey="Gy_PlanShifts";
			this.MvarReportTitle="资源能力设置";
			oModel=new Model.ClsGy_PlanShifts_Model();
		}
		public bool AddNew()
		{
			try
			{
                oCn.BeginTran();
                //删除当前产线已经添加的班次
                Delete(oModel.HSourceID,oModel.HDate.ToShortDateString());
                // The date is written with ToShortDateString, the same form the delete uses, so
                // both statements match the same HDate text. That format follows the current
                // culture.
                oCn.RunProc("Insert into "+MvarItemKey+"  (HDate,HSourceID,HShiftsID,HOverTimes,HRemark)  Values('"+oModel.HDate.ToShortDateString()+"',"+oModel.HSourceID.ToString()+","+oModel.HShiftsID.ToString()+","+oModel.HOverTimes.ToString()+",'"+(""+oModel.HRemark).Replace("'","''")+"')",ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
			catch(Exception e)
			{
				oCn.RollBack();
				throw e;
			}
        }
        //删除该资源当天的班次
        public bool Delete(long sItemID,string sDate)
        {
            try
            {
                // Callers that pass sDate directly must use the same date text that AddNew writes,
                // or no rows match.
                oCn.RunProc("Delete From Gy_PlanShifts where HSourceID="+sItemID.ToString()+" and HDate='"+(""+sDate).Replace("'","''")+"'");
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

	}
}
