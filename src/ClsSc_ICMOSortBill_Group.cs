/*
 * Keeps the member list of one work group for a production order split: header fields live in
 * omodel and one HEmpID per entry in DetailColl, stored as one Sc_ICMOSortBill_Group row per
 * member with the header values repeated. ShowBill loads omodel and DetailColl for a key made of
 * HICMOInterID, HSplitNO, HSourceID and HGroupID. AddBill writes them back by deleting every row
 * with that key and inserting one row per DetailColl entry, in a single transaction on the shared
 * oCn. Callers set omodel's key fields and fill DetailColl before calling AddBill.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using System.Collections.Generic;

namespace DAL
{
    /// <summary>
    /// 生产计划排程--小组人员
    /// </summary>
    public class ClsSc_ICMOSortBill_Group
    {
        public string MvarItemKey;	//菜单索引号
        public string MvarReportTitle;		//表单标题					
        /// <summary>
        /// Header values are written into every inserted row and serve as the delete key in
        /// AddBill; ShowBill overwrites them from the first matching row.
        /// </summary>
        public Model.ClsSc_ICMOSortBill_GroupMain omodel = new Model.ClsSc_ICMOSortBill_GroupMain();
        /// <summary>
        /// Each entry contributes only its HEmpID; duplicate ids are inserted as separate rows.
        /// </summary>
        public List<Model.ClsSc_ICMOSortBill_GroupSub> DetailColl = new List<Model.ClsSc_ICMOSortBill_GroupSub>();
        private ClsCN oCn = new ClsCN();
        public bool FillTag = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_ICMOSortBill_Group()
        {
            MvarItemKey = "3708";
            MvarReportTitle = "生产计划排程";
        }

        ~ClsSc_ICMOSortBill_Group()
        {
            DetailColl = null;
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlText(string s)
        {
            // Same quote doubling as the scheduling class, applied here to the HSplitNO and
            // HICMOBillNo literals.
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// 删除单据子表
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public void DeleteBillSub(long lngBillKey)
        {
        }
        /// <summary>
        /// 删除单据主表
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public void DeleteBillMain(long lngBillKey)
        {
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <returns></returns>
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            return true;
        }

        /// <summary>
        /// 按表头 生产任务单内码、拆分号、来源ID、小组ID 重新插入小组人员记录
        /// </summary>
        /// <returns></returns>
        public bool AddBill(ref string sReturn)
        {
            try
            {
                // The delete and all inserts run in one transaction, so the RollBack in the catch
                // also covers a failing insert.
                oCn.BeginTran();
                
                //先删除以前的
                oCn.RunProc("delete from Sc_ICMOSortBill_Group where HICMOInterID="+omodel.HICMOInterID.ToString()+" and HSplitNO='"+SqlText(omodel.HSplitNO)+"' and HSourceID=" + omodel.HSourceID.ToString() + " and HGroupID=" + omodel.HGroupID.ToString());

                foreach (Model.ClsSc_ICMOSortBill_GroupSub oModelSub in DetailColl)
                {
                    // HICMOBillNo and HMaterID are copied from omodel into each row; only HEmpID
                    // varies between rows.
                    oCn.RunProc("Insert into Sc_ICMOSortBill_Group  (HICMOInterID,HICMOBillNo,HSplitNO,HMaterID,HSourceID,HGroupID,HEmpID)  values (" + omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "','" + SqlText(omodel.HSplitNO) + "'," + omodel.HMaterID.ToString() + "," + omodel.HSourceID.ToString() + "," + omodel.HGroupID.ToString() + ","+oModelSub.HEmpID.ToString()+") ");
                }
                sReturn = "新增单据成功！";

                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 根据 生产任务单内码、拆分号、来源ID、小组ID 获取单据
        /// </summary>
        /// <returns></returns>
        public bool ShowBill(Int64 HICMOInterID,string HSplitNO,Int64 HSourceID,Int64 HGroupID,ref string sReturn)
        {
            try
            {
                // When nothing is found, the method returns false and leaves omodel and DetailColl
                // as they were.
                DataSet ods = oCn.RunProcReturn("Select * from Sc_ICMOSortBill_Group where HICMOInterID=" + HICMOInterID.ToString() + " and HSplitNO='"+SqlText(HSplitNO)+"' and HSourceID=" + HSourceID.ToString() + " and HGroupID="+HGroupID.ToString(), "Sc_ICMOSortBill_Group");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Header values come from the first row; the other rows repeat them.
                omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                omodel.HGroupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HGroupID"]);
                omodel.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSourceID"]);
                omodel.HSplitNO = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSplitNO"].ToString());
                omodel.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HICMOBillNo"].ToString());
                // Re-reads the same key using the values just loaded into omodel, then keeps only
                // HEmpID from each row.
                DataSet odsSub = oCn.RunProcReturn("Select * from Sc_ICMOSortBill_Group where HICMOInterID=" + omodel.HICMOInterID.ToString() + " and HSplitNO='" + SqlText(omodel.HSplitNO) + "' and HSourceID=" + omodel.HSourceID.ToString() + " and HGroupID=" + omodel.HGroupID.ToString(), "Sc_ICMOSortBill_Group");
                DetailColl.Clear();
                for (int i = 0; i < odsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ICMOSortBill_GroupSub oModelSub=new  Model.ClsSc_ICMOSortBill_GroupSub();
                    oModelSub.HEmpID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HEmpID"]);
                    DetailColl.Add(oModelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }
    }
}
