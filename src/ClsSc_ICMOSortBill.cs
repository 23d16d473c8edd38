/*
 * Data access for a production-plan scheduling document stored as header rows in
 * Sc_ICMOSortBillMain and detail rows in Sc_ICMOSortBillSub, plus helper queries against views and
 * stored procedures. ShowBill loads every header sharing one relation key into MainColl, each with
 * its own detail rows. FillData loads a material-issue list into oDetailColl, which GetTLColl then
 * filters by task number. Every method builds SQL text by concatenation and runs it through the
 * single ClsCN held in oCn; DeleteBill and the two status setters place their commands between
 * BeginTran and Commit and call RollBack in the catch. Most methods report failure by returning
 * false, 0 or null, some with the exception message in sReturn, while GetNewSetup and FillData let
 * exceptions reach the caller.
 */
using System;
using System.Data;
using SQLHelper;
using System.Collections.Generic;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产计划排程
    /// </summary>
    public class ClsSc_ICMOSortBill
    {
        /// <summary>
        /// MvarItemKey and MvarReportTitle are set only by the constructor here and are public for
        /// callers to read.
        /// </summary>
        public string MvarItemKey;	//菜单索引号
        public string MvarReportTitle;		//表单标题					
        /// <summary>
        /// Public relation key; ShowBill takes its key as a parameter rather than reading this
        /// field.
        /// </summary>
        public long HRelationInterID = 0;   //后台主表的内码

        /// <summary>
        /// Filled by FillData and read by GetTLColl; it is cleared at the start of each FillData,
        /// so it holds only the last department's list.
        /// </summary>
        public List<Cls_ICTLDetail> oDetailColl = new List<Cls_ICTLDetail>();   //投料明细集合--通用

        /// <summary>
        /// One entry per header row returned by ShowBill for a relation key; each entry carries its
        /// own DetailColl of sub rows.
        /// </summary>
        public List<Model.ClsSc_ICMOSortBillMain> MainColl = new List<Model.ClsSc_ICMOSortBillMain>();
        /// <summary>
        /// One connection helper shared by every method, so a transaction begun in one method spans
        /// the commands it runs through oCn until Commit or RollBack.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// True only after FillData has mapped every row; it stays false when the query returns
        /// nothing or throws.
        /// </summary>
        public bool FillTag = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_ICMOSortBill()
        {
            MvarItemKey = "3708";
            MvarReportTitle = "生产计划排程";
        }

        ~ClsSc_ICMOSortBill()
        {
            MainColl = null;
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlText(string s)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// 删除单据子表
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public void DeleteBillSub(long lngBillKey)
        {
            // 删除单据子表记录
            String strSQl = "Delete From Sc_ICMOSortBillSub where HInterID=" + lngBillKey.ToString();
            // Runs with no transaction or catch of its own; DeleteBill calls it inside one, and
            // any error goes to the caller.
            oCn.RunProc(strSQl);
        }
        /// <summary>
        /// 删除单据主表
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public void DeleteBillMain(long lngBillKey)
        {
            // 删除单据主表记录
            String strSQl = "Delete From Sc_ICMOSortBillMain where HInterID=" + lngBillKey.ToString();
            // DeleteBill calls this after DeleteBillSub, so detail rows are removed before their
            // header.
            oCn.RunProc(strSQl);
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <returns></returns>
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Both deletes run between BeginTran and Commit, so the RollBack in the catch
                // covers a failure in either one.
                oCn.BeginTran();
                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey);
                // The success message is set before Commit; if Commit throws, the catch replaces
                // it with the error text.
                sReturn = "删除单据成功！";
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
        /// 根据内码显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is matched against HRelationInterID, not HInterID, so one call can load
                // several headers; headers whose HICMOInterID is absent from
                // h_v_K3_ICMOBillUnCloseList are left out.
                DataSet odsMain = oCn.RunProcReturn("Select * from Sc_ICMOSortBillMain Where HRelationInterID=" + lngBillKey.ToString() 
                + " and HICMOInterID in (select HInterID from h_v_K3_ICMOBillUnCloseList) ", "Sc_ICMOSortBillMain");
                // With no rows, MainColl is left untouched and still holds any earlier load.
                if (odsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Cleared only once rows are found; an exception later in the loop leaves MainColl
                // partly filled while the method returns false.
                MainColl.Clear();
                for (int i = 0; i < odsMain.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ICMOSortBillMain omodel = new Model.ClsSc_ICMOSortBillMain();
                    omodel.HRelationInterID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HRelationInterID"]);
                    omodel.HYear = ClsPub.isInt(odsMain.Tables[0].Rows[i]["HYear"]);
                    omodel.HPeriod = ClsPub.isInt(odsMain.Tables[0].Rows[i]["HPeriod"]);
                    omodel.HInterID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HInterID"]);
                    omodel.HBillNo = odsMain.Tables[0].Rows[i]["HBillNo"].ToString();
                    // Convert.ToDateTime throws on an empty or unparseable HDate, and the catch
                    // turns that into a false return with the message in sReturn.
                    omodel.HDate = Convert.ToDateTime(odsMain.Tables[0].Rows[i]["HDate"].ToString().Trim());
                    omodel.HDeptID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HDeptID"].ToString());
                    omodel.HMaterID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodel.HGroupID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HGroupID"].ToString());
                    omodel.HWorkerID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HWorkerID"].ToString());
                    omodel.HUnitID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HUnitID"].ToString());
                    omodel.HSourceID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HSourceID"]);
                    omodel.HSplitNo = ClsPub.isStrNull(odsMain.Tables[0].Rows[i]["HSplitNo"].ToString());
                    omodel.HYX = ClsPub.isInt(odsMain.Tables[0].Rows[i]["HYX"]);
                    // HPlanBeginDate and HPlanEndDate go straight to Convert.ToDateTime, so a
                    // DBNull value throws and ends the whole load.
                    omodel.HPlanBeginDate = Convert.ToDateTime(odsMain.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = Convert.ToDateTime(odsMain.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(odsMain.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HSplitPlanQty = ClsPub.isDoule(odsMain.Tables[0].Rows[i]["HSplitPlanQty"]);
                    omodel.HSplitRelationQty = ClsPub.isDoule(odsMain.Tables[0].Rows[i]["HSplitRelationQty"]);
                    omodel.HRelationQty = ClsPub.isDoule(odsMain.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HKTQ = ClsPub.isBool(odsMain.Tables[0].Rows[i]["HKTQ"]);
                    omodel.HReadyTimes = ClsPub.isDoule(odsMain.Tables[0].Rows[i]["HReadyTimes"]);
                    omodel.HRemark = odsMain.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HMaker = odsMain.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = odsMain.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = odsMain.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = odsMain.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    omodel.HCheckDate = odsMain.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = odsMain.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCloseDate = odsMain.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = odsMain.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    omodel.HDeleteDate = odsMain.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = odsMain.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    omodel.HSourceInterID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    omodel.HSourceEntryID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    omodel.HSourceBillType = ClsPub.isStrNull(odsMain.Tables[0].Rows[i]["HSourceBillType"].ToString());
                    omodel.HSourceBillNo = odsMain.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel.HICMOInterID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HICMOBillNo = odsMain.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    omodel.HSeOrderInterID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel.HSeOrderEntryID = ClsPub.isLong(odsMain.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodel.HSeOrderBillNo = odsMain.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim(); 
                    //显示子表
                    DataSet odsSub = oCn.RunProcReturn("Select * from Sc_ICMOSortBillSub Where HInterID=" + omodel.HInterID.ToString(), "Sc_ICMOSortBillSub");
                    omodel.DetailColl.Clear();
                    for (int j = 0; j < odsSub.Tables[0].Rows.Count; j++)
                    {
                        Model.ClsSc_ICMOSortBillSub oModelSub = new Model.ClsSc_ICMOSortBillSub();
                        oModelSub.HInterID = ClsPub.isLong(odsSub.Tables[0].Rows[j]["HInterID"]);
                        oModelSub.HEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[j]["HEntryID"]);
                        oModelSub.HMasterDate = ClsPub.isDate(odsSub.Tables[0].Rows[j]["HMasterDate"]);
                        oModelSub.HDate = ClsPub.isDate(odsSub.Tables[0].Rows[j]["HDate"]);
                        oModelSub.HQty = ClsPub.isDoule(odsSub.Tables[0].Rows[j]["HQty"]);
                        oModelSub.HStatusTag = ClsPub.isLong(odsSub.Tables[0].Rows[j]["HStatusTag"]);
                        oModelSub.HiForeColor = odsSub.Tables[0].Rows[j]["HiForeColor"].ToString();
                        oModelSub.HiBackColor = odsSub.Tables[0].Rows[j]["HiBackColor"].ToString();
                        oModelSub.HRemark = odsSub.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                        oModelSub.HCloseMan = odsSub.Tables[0].Rows[j]["HCloseMan"].ToString().Trim();
                        oModelSub.HCloseType = ClsPub.isBool(odsSub.Tables[0].Rows[j]["HCloseType"]);
                        omodel.DetailColl.Add(oModelSub);
                    }
                    MainColl.Add(omodel);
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



        /// <summary>
        /// 获取某部门最近的内码
        /// </summary>
        /// <param name="sDeptID"></param>
        /// <returns></returns>
        public long GetRelationInterIDByDept(long sDeptID)
        {
            try
            {
                // isnull(max(...),0) yields one row even when nothing matches, so 0 means the
                // department has no undeleted header; only rows with an empty HDeleteMan count.
                DataSet ods = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_ICMOSortBillMain Where HDeptID=" + sDeptID.ToString()+" and Hdeleteman='' " , "Sc_ICMOSortBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isLong(ods.Tables[0].Rows[0]["HRelationInterID"]);
            }
            catch
            {
                // Errors also return 0, so callers cannot tell a failure from a department with no
                // headers.
                return 0;
            }
        }

        /// <summary>
        /// 获取来源的工序工作量
        /// </summary>
        /// <param name="sMaterID"></param>
        /// <param name="sProcID"></param>
        /// <param name="sSourceID"></param>
        /// <returns></returns>
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID)
        {
            try
            {
                // The three ids are passed positionally as material, process and source, and the
                // first row's HWorkQty is the result.
                DataSet ods = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty " + sMaterID.ToString() + "," + sProcID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isSingle(ods.Tables[0].Rows[0]["HWorkQty"]);
            }
            catch
            {
                // Both an empty result and an exception give 0.
                return 0;
            }
        }

        /// <summary>
        /// 获取来源已下达量,和已投量
        /// </summary>
        /// <param name="ICMOInterID"></param>
        /// <param name="sSourceID"></param>
        /// <param name="RelationQty"></param>
        /// <param name="SplitRelationQty"></param>
        /// <returns></returns>
        public bool GetSourceRelationQty(Int64 ICMOInterID, long sSourceID, ref float RelationQty, ref float SplitRelationQty)
        {
            try
            {
                // Writes through the ref parameters; on no rows or an error both are set to 0 and
                // false is returned, so callers always get assigned values.
                DataSet ods = oCn.RunProcReturn("exec h_p_Sc_SetSourceRelationQty " + ICMOInterID.ToString()+","+sSourceID.ToString(), "xt_xtgnb");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    RelationQty = 0;
                    SplitRelationQty = 0;
                    return false;
                }
                RelationQty = ClsPub.isSingle(ods.Tables[0].Rows[0]["RelationQty"]);
                SplitRelationQty =ClsPub.isSingle( ods.Tables[0].Rows[0]["SplitRelationQty"]);
                return true;
            }
            catch
            {
                RelationQty = 0;
                SplitRelationQty = 0;
                return false;
            }
        }

        /// <summary>
        /// 获取最新的制单日期
        /// </summary>
        /// <param name="HDeptID"></param>
        /// <returns></returns>
        public DateTime GetNewSetup(long HDeptID)
        {
            try
            {
                // Takes HMakeDate from the undeleted header with the latest HDate, which is not
                // necessarily the latest HMakeDate.
                DataSet ods = oCn.RunProcReturn("select top 1 HMakeDate from Sc_ICMOSortBillMain Where HDeptID=" + HDeptID.ToString() + " and HDeleteMan='' order by HDate desc", "Sc_ICMOSortBillMain");
                if (ods == null || ods.Tables[0].Rows.Count == 0)
                {
                    // With no such header, today's date at midnight is returned.
                    return DateTime.Today;
                }
                return ClsPub.isDate(ods.Tables[0].Rows[0]["HMakeDate"]);
            }
            catch (Exception err)
            {
                // Errors propagate to the caller instead of being mapped to a default.
                throw err;
            }
        }

        /// <summary>
        /// 显示投料列表
        /// </summary>
        /// <param name="HDeptID"></param>
        /// <returns></returns>
        public void FillData(long HDeptID)
        {
            // FillTag and oDetailColl are reset before the query, so a failed or empty load never
            // leaves the previous department's rows in place.
            string s = "";
            FillTag = false;
            oDetailColl.Clear();
            // The department id is the procedure's only argument; each result row becomes one
            // Cls_ICTLDetail, copied field by field.
            s = "exec h_v_Sc_GetICMOSortPPBOMQty " + HDeptID.ToString();
            try
            { 
                DataSet ods = oCn.RunProcReturn(s, "gy_Material");
                // An empty result returns with FillTag false and an empty collection.
                if (ods == null || ods.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    Cls_ICTLDetail oModel = new Cls_ICTLDetail();
                    oModel.BLS = ClsPub.isSingle(ods.Tables[0].Rows[i]["BLS"]);
                    oModel.DWYL = ClsPub.isSingle(ods.Tables[0].Rows[i]["DWYL"]);
                    oModel.FAuxQty = ClsPub.isSingle(ods.Tables[0].Rows[i]["FAuxQty"]);
                    oModel.FqtyPick = ClsPub.isSingle(ods.Tables[0].Rows[i]["FqtyPick"]);
                    oModel.GGXH = ClsPub.isStrNull(ods.Tables[0].Rows[i]["GGXH"]);
                    oModel.JHTLS = ClsPub.isSingle(ods.Tables[0].Rows[i]["JHTLS"]);
                    oModel.JLDW = ClsPub.isStrNull(ods.Tables[0].Rows[i]["JLDW"]);
                    oModel.LLS = ClsPub.isSingle(ods.Tables[0].Rows[i]["LLS"]);
                    oModel.MainGGXH = ClsPub.isStrNull(ods.Tables[0].Rows[i]["MainGGXH"]);
                    oModel.MainWLDM = ClsPub.isStrNull(ods.Tables[0].Rows[i]["MainWLDM"]);
                    oModel.MainWLMC = ClsPub.isStrNull(ods.Tables[0].Rows[i]["MainWLMC"]);
                    oModel.OrderAmount = ClsPub.isSingle(ods.Tables[0].Rows[i]["OrderAmount"]);
                    oModel.RQ = ClsPub.isStrNull(ods.Tables[0].Rows[i]["RQ"]);
                    oModel.SCRWDH = ClsPub.isStrNull(ods.Tables[0].Rows[i]["SCRWDH"]);
                    oModel.StockAmount = ClsPub.isSingle(ods.Tables[0].Rows[i]["StockAmount"]);
                    oModel.TLDH = ClsPub.isStrNull(ods.Tables[0].Rows[i]["TLDH"]);
                    oModel.WFS = ClsPub.isSingle(ods.Tables[0].Rows[i]["WFS"]);
                    oModel.WLDM = ClsPub.isStrNull(ods.Tables[0].Rows[i]["WLDM"]);
                    oModel.WLMC = ClsPub.isStrNull(ods.Tables[0].Rows[i]["WLMC"]);
                    oModel.YFSL = ClsPub.isSingle(ods.Tables[0].Rows[i]["YFSL"]);
                    oDetailColl.Add(oModel);
                }
                // Set last, so a row that throws during mapping leaves FillTag false even though
                // earlier rows remain in oDetailColl.
                FillTag = true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// 根据生产任务单号过滤明细集合
        /// </summary>
        /// <param name="sSCRWDH"></param>
        /// <returns></returns>
        public List<Cls_ICTLDetail> GetTLColl(string sSCRWDH)
        {
            // Works on the list left by the last FillData; without a prior FillData the result is
            // empty.
            List<Cls_ICTLDetail> oTLDetailColl = new List<Cls_ICTLDetail>();
            foreach (Cls_ICTLDetail item in oDetailColl)
            {
                // Only the stored value is trimmed and the comparison is case-sensitive, so an
                // argument with surrounding spaces matches nothing; a null SCRWDH would throw
                // here.
                if (item.SCRWDH.Trim() == sSCRWDH)
                {
                    oTLDetailColl.Add(item);
                }
            }
            // A new list is returned, but its items are the same objects held in oDetailColl, so
            // changes to them show in both.
            return oTLDetailColl;
        }

        /// <summary>
        /// 设置开工时间
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sDate"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool Sub_setPlanBeginDate(long lngBillKey, DateTime sDate, ref string sReturn)
        {
            try
            {
                // The date is sent as ToShortDateString text in the current culture with the time
                // dropped; no transaction is opened here, and sReturn changes only on error.
                oCn.RunProc("exec h_p_K3_SetICMOSortBillBeginDate " + lngBillKey.ToString() + ",'" + sDate.ToShortDateString() + "'");
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }

        /// <summary>
        /// 设置完工时间
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sDate"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool Sub_setPlanEndDate(long lngBillKey, DateTime sDate, ref string sReturn)
        {
            try
            {
                // Same pattern as Sub_setPlanBeginDate, but calls the end-date procedure.
                oCn.RunProc("exec h_p_K3_SetICMOSortBillEndDate " + lngBillKey.ToString() + ",'" + sDate.ToShortDateString() + "'");
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }
        /// <summary>
        /// 根据ID获得制单的信息
        /// </summary>
        public DataSet Sub_GetScInfoByMainID(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Columns are selected by their view names and returned as they are, so callers
                // read them by those names.
                DataSet ods = oCn.RunProcReturn("select  生产任务单号,部门名称,总计划数,本日计划,产品代码,产品名称,产品规格,资源名称,日期 from h_v_Sc_ICMOSortBillList Where HMainID=" + lngBillKey.ToString(), "xt_xtgnb");
                if (ods == null || ods.Tables[0].Rows.Count == 0)
                {
                    // Null means either no rows or an error; sReturn is set only in the error
                    // case, which is how callers can tell the two apart.
                    return null;
                }
                return ods;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return null;
            }
        }

        /// <summary>
        /// 根据来源单内码，来源子内码，日期更改 开工单，派工单，外协单的状态
        /// </summary>
        /// <returns></returns>
        public bool Sub_SetStatusByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Arguments in order: source id, source inter id, short date text, status, and the
                // current user's name with quotes doubled by SqlText.
                oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyMater " + lSourceID.ToString() + "," + lSourceInterID.ToString() + ",'" + dDate.ToShortDateString() + "'," + HStatus.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "'");
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // RollBack in the catch ends the transaction opened above when the procedure
                // fails.
                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 根据来源单内码，来源子内码，日期更改 开工单，派工单，外协单的开工状态
        /// </summary>
        /// <returns></returns>
        public bool Sub_SetStartByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Same argument order as Sub_SetStatusByInfo, but calls the start-status
                // procedure.
                oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyStart " + lSourceID.ToString() + "," + lSourceInterID.ToString() + ",'" + dDate.ToShortDateString() + "'," + HStatus.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "'");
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
        /// 根据单据ID获取关闭未关闭，返回 True 是关闭状态，False 是未关闭状态
        /// </summary>
        /// <returns></returns>
        public bool Sub_GetICMOSortClose(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The closed state is inferred from the procedure returning any row at all; no
                // column is read.
                DataSet ods = oCn.RunProcReturn("exec h_p_Sc_GetICMOSortClose " + lngBillKey.ToString(), "xt_xtgnb");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    // No rows and an error both give false; only the error sets sReturn.
                    return false;
                }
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
