/*
 * Loads, deletes and queries process plan scheduling bills and related production data through one
 * shared SQLHelper connection object. ShowBill fills MainColl with every main row that shares a
 * relation id, each carrying its detail rows in entry order, while DeleteBill removes a bill's
 * detail and main rows inside one transaction. FillData caches rows returned by a stored procedure
 * for a department in oDetailColl and sets FillTag, and GetTLColl then filters that cache in
 * memory, so FillData must run first. The remaining methods run single queries or stored
 * procedures and report failure through a return value, a default value or the sReturn text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility; //Please add references
using Pub_Class;
using Model;
using Pub_Control;

namespace DAL
{

    /// <summary>
    /// 数据访问类:Sc_ProcPlanSortBill
    /// </summary>
    public class ClsSc_ProcPlanSortBill
    {
        public string MvarItemKey; //定义billItem ID号
        public string MvarReportTitle; //报表标题
        public long HRelationInterID;

        public List<Cls_ICTLDetail> oDetailColl = new List<Cls_ICTLDetail>();

        public List<ClsSc_ProcPlanSortBillMain> MainColl = new List<ClsSc_ProcPlanSortBillMain>();
        /// <summary>
        /// Every method sends its SQL through this one object, so the transaction opened in
        /// DeleteBill covers both deletes issued by its helper calls.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Set to false at the start of FillData and to true only after every returned row has been
        /// copied, so it stays false after an empty result or an exception.
        /// </summary>
        public bool FillTag = false;//K3数据取出成功
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_ProcPlanSortBill()
        {
            this.MvarItemKey = "3713";
            this.MvarReportTitle = "工序计划排程";
        }

        //析构函数
        ~ClsSc_ProcPlanSortBill()
        {
            this.MainColl = null;
        }

        #region 新增删除更新查询

        /// <summary>
        /// Runs on its own with no transaction; DeleteBill calls it inside the transaction it opens
        /// on oCn.
        /// </summary>
        public void DeleteBillSub(long lngBillKey)
        {
            oCn.RunProc("Delete From Sc_ProcPlanSortBillSub where HInterID=" + lngBillKey.ToString());
        }

        public void DeleteBillMain(long lngBillKey)
        {
            oCn.RunProc("Delete From Sc_ProcPlanSortBillMain where HInterID=" + lngBillKey.ToString());
        }

        /// <summary>
        ///删除单据 
        /// </summary>
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey);
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }

        //显示单据
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet rsTemp;
                DataSet rsSub;

                rsTemp = oCn.RunProcReturn("Select * from Sc_ProcPlanSortBillMain Where HRelationInterID=" + lngBillKey.ToString(), "Sc_ProcPlanSortBillMain");
                if (rsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Cleared only after at least one row is found, so a miss leaves the previous
                // contents in place. An exception partway through leaves the items added before
                // it.
                MainColl.Clear();

                for (int i = 0; i < rsTemp.Tables[0].Rows.Count; i++)
                {
                    ClsSc_ProcPlanSortBillMain oItem = new ClsSc_ProcPlanSortBillMain();

                    oItem.HRelationInterID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HRelationInterID"]);
                    oItem.HYear = ClsPub.isInt(rsTemp.Tables[0].Rows[i]["HYear"]);
                    oItem.HPeriod = ClsPub.isInt(rsTemp.Tables[0].Rows[i]["HPeriod"]);
                    oItem.HInterID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HInterID"]);
                    oItem.HBillNo = rsTemp.Tables[0].Rows[i]["HBillNo"].ToString();
                    // Convert.ToDateTime on the trimmed text throws when the text is empty or
                    // cannot be parsed, and the catch below then turns that into a false result.
                    oItem.HDate = Convert.ToDateTime(rsTemp.Tables[0].Rows[i]["HDate"].ToString().Trim());
                    oItem.HDeptID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HDeptID"].ToString());

                    oItem.HProcID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HProcID"]);
                    oItem.HMaterID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HMaterID"].ToString());
                    oItem.HGroupID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HGroupID"].ToString());
                    oItem.HWorkerID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HWorkerID"].ToString());
                    oItem.HUnitID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HUnitID"].ToString());
                    oItem.HSourceID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HSourceID"]);
                    oItem.HSplitNo = ClsPub.isStrNull(rsTemp.Tables[0].Rows[i]["HSplitNo"].ToString());
                    oItem.HYX = ClsPub.isInt(rsTemp.Tables[0].Rows[i]["HYX"]);

                               
                    // Convert.ToDateTime on a DBNull value throws InvalidCastException, so both
                    // plan dates must hold values for the bill to load.
                    oItem.HPlanBeginDate = Convert.ToDateTime(rsTemp.Tables[0].Rows[i]["HPlanBeginDate"]);
                    oItem.HPlanEndDate = Convert.ToDateTime(rsTemp.Tables[0].Rows[i]["HPlanEndDate"]);

                    oItem.HPlanQty = ClsPub.isDoule(rsTemp.Tables[0].Rows[i]["HPlanQty"]);
                    oItem.HSplitPlanQty = ClsPub.isDoule(rsTemp.Tables[0].Rows[i]["HSplitPlanQty"]);
                    oItem.HSplitRelationQty = ClsPub.isDoule(rsTemp.Tables[0].Rows[i]["HSplitRelationQty"]);
                    oItem.HRelationQty = ClsPub.isDoule(rsTemp.Tables[0].Rows[i]["HRelationQty"]);
                    oItem.HKTQ = ClsPub.isBool(rsTemp.Tables[0].Rows[i]["HKTQ"]);
                    oItem.HReadyTimes = ClsPub.isDoule(rsTemp.Tables[0].Rows[i]["HReadyTimes"]);

                    oItem.HRemark = rsTemp.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oItem.HMaker = rsTemp.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    oItem.HMakeDate = rsTemp.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    oItem.HUpDateDate = rsTemp.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    oItem.HUpDater = rsTemp.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    oItem.HCheckDate = rsTemp.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    oItem.HChecker = rsTemp.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    oItem.HCloseDate = rsTemp.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    oItem.HCloseMan = rsTemp.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    oItem.HDeleteDate = rsTemp.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    oItem.HDeleteMan = rsTemp.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    oItem.HSourceInterID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oItem.HSourceEntryID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oItem.HSourceBillType = ClsPub.isStrNull(rsTemp.Tables[0].Rows[i]["HSourceBillType"].ToString());
                    oItem.HSourceBillNo = rsTemp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oItem.HProcPlanInterID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HProcPlanInterID"].ToString());
                    oItem.HProcPlanEntryID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HProcPlanEntryID"].ToString());
                    oItem.HProcPlanBillNo = rsTemp.Tables[0].Rows[i]["HProcPlanBillNo"].ToString().Trim();
                    oItem.HICMOInterID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HICMOInterID"]);
                    oItem.HICMOBillNo = rsTemp.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    oItem.HSeOrderInterID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oItem.HSeOrderEntryID = ClsPub.isLong(rsTemp.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oItem.HSeOrderBillNo = rsTemp.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();


                    // Runs one detail query per main row, keyed on that row's HInterID and sorted
                    // by HEntryID, so DetailColl keeps entry order.
                    rsSub = oCn.RunProcReturn("Select * from Sc_ProcPlanSortBillSub Where HInterID=" + oItem.HInterID.ToString() + " order by HEntryID ", "Sc_ProcPlanSortBillSub");

                    // Cleared so the new item's detail list holds only the rows from this query.
                    oItem.DetailColl.Clear();
                    for (int ii = 0; ii < rsSub.Tables[0].Rows.Count; ii++)
                    {
                        ClsSc_ProcPlanSortBillSub oSubItem = new ClsSc_ProcPlanSortBillSub();

                        oSubItem.HInterID = ClsPub.isLong(rsSub.Tables[0].Rows[ii]["HInterID"]);
                        oSubItem.HEntryID = ClsPub.isLong(rsSub.Tables[0].Rows[ii]["HEntryID"]);
                        oSubItem.HMasterDate = ClsPub.isDate(rsSub.Tables[0].Rows[ii]["HMasterDate"]);
                        oSubItem.HDate = ClsPub.isDate(rsSub.Tables[0].Rows[ii]["HDate"]);
                        oSubItem.HQty = ClsPub.isDoule(rsSub.Tables[0].Rows[ii]["HQty"]);
                        oSubItem.HStatusTag = ClsPub.isLong(rsSub.Tables[0].Rows[ii]["HStatusTag"]);
                        oSubItem.HiForeColor = rsSub.Tables[0].Rows[ii]["HiForeColor"].ToString();
                        oSubItem.HiBackColor = rsSub.Tables[0].Rows[ii]["HiBackColor"].ToString();
                        oSubItem.HRemark = rsSub.Tables[0].Rows[ii]["HRemark"].ToString().Trim();
                        oSubItem.HCloseMan = rsSub.Tables[0].Rows[ii]["HCloseMan"].ToString().Trim();
                        oSubItem.HCloseType = ClsPub.isBool(rsSub.Tables[0].Rows[ii]["HCloseType"]);

                        oItem.DetailColl.Add(oSubItem);
                    }

                    MainColl.Add(oItem);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        //按部门取出最近的一张排程单的AutoID,用于重新载入当前排程
        public long GetRelationInterIDByDept(long sDeptID)
        {
            try
            {
                // Only rows whose HDeleteMan equals an empty string are counted.
                DataSet rsTemp = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_ProcPlanSortBillMain Where HDeptID=" + sDeptID.ToString() + "  and Hdeleteman='' ", "Sc_ProcPlanSortBillMain");

                if (rsTemp.Tables[0].Rows.Count == 0) return 0;

                return ClsPub.isLong(rsTemp.Tables[0].Rows[0]["HRelationInterID"]);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        //取在制数量
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID)
        {
            try
            {
                DataSet rsTemp = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty " + sMaterID.ToString() + "," + sProcID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");

                if (rsTemp.Tables[0].Rows.Count == 0) return 0;

                return ClsPub.isSingle(rsTemp.Tables[0].Rows[0]["HWorkQty"]);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        //取已关联排程数据
        public bool GetSourceRelationQty(long ICMOInterID, long sSourceID, ref float RelationQty, ref float SplitRelationQty)
        {
            try
            {
                DataSet rsTemp = oCn.RunProcReturn("exec h_p_Sc_SetSourceRelationQty " + ICMOInterID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");

                if (rsTemp.Tables[0].Rows.Count == 0)
                {
                    RelationQty = 0;
                    SplitRelationQty = 0;
                    return false;
                }

                RelationQty = ClsPub.isSingle(rsTemp.Tables[0].Rows[0]["RelationQty"]);
                SplitRelationQty = ClsPub.isSingle(rsTemp.Tables[0].Rows[0]["SplitRelationQty"]);

                return true;
            }
            catch (Exception)
            {
                RelationQty = 0;
                SplitRelationQty = 0;
                return false;
            }
        }

        //获取上一张单据的日期
        public DateTime GetNewSetup(long HDeptID)
        {
            try
            {
                DataSet ds;
                string xSQLSelect = "select top 1 HMakeDate from Sc_ProcPlanSortBillMain Where HDeptID=" + HDeptID.ToString() + " and HDeleteMan='' order by HDate desc";
                ds = oCn.RunProcReturn(xSQLSelect, "Sc_ProcPlanSortBillMain");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    return DateTime.Today;
                }
                else
                {
                    return ClsPub.isDate(ds.Tables[0].Rows[0]["HMakeDate"]);
                }

            }
            catch (Exception ex)
            {

                // Errors are not turned into a default here; the exception goes back to the
                // caller.
                throw ex;
            }


        }


        //取K3所有工单信息
        public void FillData(long HDeptID)
        {
            string sSqlK3;
            FillTag = false;
            oDetailColl.Clear();

            // The department id is appended as the only argument to the stored procedure.
            sSqlK3 = "exec h_v_Sc_GetICMOSortPPBOMQty " + HDeptID.ToString();

            try
            {
                DataSet ds = oCn.RunProcReturn(sSqlK3, "gy_Material");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Cls_ICTLDetail oItem = new Cls_ICTLDetail();

                    // Numeric columns go through ClsPub.isSingle and text columns through
                    // ClsPub.isStrNull, one Cls_ICTLDetail per result row.
                    oItem.BLS = ClsPub.isSingle(ds.Tables[0].Rows[i]["BLS"]);
                    oItem.DWYL = ClsPub.isSingle(ds.Tables[0].Rows[i]["DWYL"]);
                    oItem.FAuxQty = ClsPub.isSingle(ds.Tables[0].Rows[i]["FAuxQty"]);
                    oItem.FqtyPick = ClsPub.isSingle(ds.Tables[0].Rows[i]["FqtyPick"]);
                    oItem.GGXH = ClsPub.isStrNull(ds.Tables[0].Rows[i]["GGXH"]);
                    oItem.JHTLS = ClsPub.isSingle(ds.Tables[0].Rows[i]["JHTLS"]);
                    oItem.JLDW = ClsPub.isStrNull(ds.Tables[0].Rows[i]["JLDW"]);
                    oItem.LLS = ClsPub.isSingle(ds.Tables[0].Rows[i]["LLS"]);
                    oItem.MainGGXH = ClsPub.isStrNull(ds.Tables[0].Rows[i]["MainGGXH"]);
                    oItem.MainWLDM = ClsPub.isStrNull(ds.Tables[0].Rows[i]["MainWLDM"]);
                    oItem.MainWLMC = ClsPub.isStrNull(ds.Tables[0].Rows[i]["MainWLMC"]);
                    oItem.OrderAmount = ClsPub.isSingle(ds.Tables[0].Rows[i]["OrderAmount"]);
                    oItem.RQ = ClsPub.isStrNull(ds.Tables[0].Rows[i]["RQ"]);
                    oItem.SCRWDH = ClsPub.isStrNull(ds.Tables[0].Rows[i]["SCRWDH"]);
                    oItem.StockAmount = ClsPub.isSingle(ds.Tables[0].Rows[i]["StockAmount"]);
                    oItem.TLDH = ClsPub.isStrNull(ds.Tables[0].Rows[i]["TLDH"]);
                    oItem.WFS = ClsPub.isSingle(ds.Tables[0].Rows[i]["WFS"]);
                    oItem.WLDM = ClsPub.isStrNull(ds.Tables[0].Rows[i]["WLDM"]);
                    oItem.WLMC = ClsPub.isStrNull(ds.Tables[0].Rows[i]["WLMC"]);
                    oItem.YFSL = ClsPub.isSingle(ds.Tables[0].Rows[i]["YFSL"]);

                    oDetailColl.Add(oItem);
                }

                // Reached only after the loop finishes, so a true flag means every row was copied.
                FillTag = true;
               
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //从K3里按单号找数据
        public List<Cls_ICTLDetail> GetTLColl(string sSCRWDH)
        {
            List<Cls_ICTLDetail> sColl = new List<Cls_ICTLDetail>();
            foreach (Cls_ICTLDetail oItem in oDetailColl)
            {
                if (oItem.SCRWDH.Trim() == sSCRWDH)
                {
                    sColl.Add(oItem);
                }
            }
            return sColl;
        }

        #region 整单设置开工日期

        /// <summary>
        /// sDate goes to the stored procedure as a quoted ToShortDateString value, and that text
        /// follows the current culture's short date pattern. sReturn is written only on failure, so
        /// on success it keeps whatever the caller passed in.
        /// </summary>
        public bool Sub_setPlanBeginDate(long lngBillKey, DateTime sDate, ref string sReturn)
        {
            try
            {
                oCn.RunProc("exec h_p_K3_SetICMOSortBillBeginDate " + lngBillKey.ToString() + ",'" + sDate.ToShortDateString() + "'");
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        #endregion

        #region 整单设置完工日期

        /// <summary>
        /// Works the same way as Sub_setPlanBeginDate but calls the end-date procedure: the
        /// culture-dependent short date is sent as quoted text and sReturn changes only when the
        /// call throws.
        /// </summary>
        public bool Sub_setPlanEndDate(long lngBillKey, DateTime sDate, ref string sReturn)
        {
            try
            {
                oCn.RunProc("exec h_p_K3_SetICMOSortBillEndDate " + lngBillKey.ToString() + ",'" + sDate.ToShortDateString() + "'");
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        #endregion

       
        #region 取生产任务单信息
        /// <summary>
        /// Reads the listed columns from the list view for one HMainID. Returns null both when no
        /// rows match and when the query throws, and sReturn is set only in the second case, so a
        /// caller has to check sReturn to tell an empty result from an error.
        /// </summary>
        public DataSet Sub_GetScInfoByMainID(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet rsTemp = oCn.RunProcReturn("select  生产任务单号,部门名称,总计划数,本日计划,产品代码,产品名称,产品规格,资源名称,日期 from h_v_Sc_ProcPlanSortBillList Where HMainID=" + lngBillKey.ToString(), "xt_xtgnb");

                // Checking rsTemp for null first means the Tables[0] access is reached only when a
                // DataSet came back.
                if (rsTemp == null || rsTemp.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                return rsTemp;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return null;
            }
        }
        #endregion

        #endregion

    }
}
