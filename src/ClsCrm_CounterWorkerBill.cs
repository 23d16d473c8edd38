/*
 * Stores and loads competitor registration bills in the Crm_CounterWorkerBillMain table. AddBill
 * gets a new HInterID from ClsPub.CreateBillID and inserts a header built from the public omodel.
 * ModifyBill updates that header by key and then calls DeleteRelation, and ShowBill reads a header
 * row back into omodel. Both write methods run their SQL inside one transaction on the inherited
 * oCn, committing on success and rolling back before rethrowing on any exception. Text values pass
 * through SqlText before they are embedded in the SQL strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;

using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// Crm_CounterWorkerBillMain 的摘要说明
    /// 竞争对手登记
    /// </summary>
    public class ClsCrm_CounterWorkerBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header that AddBill and ModifyBill write and ShowBill fills. Callers set its fields
        /// before writing and read them after showing.
        /// </summary>
        public Model.ClsCrm_CounterWorkerBillMain omodel = new Model.ClsCrm_CounterWorkerBillMain();

        public List<Model.ClsCrm_CounterWorkerBillSub> DetailColl = new List<Model.ClsCrm_CounterWorkerBillSub>();

        /// <summary>
        /// Besides the table keys, sets MvarItemKeyForWeb to a view name and BillType to "4002".
        /// AddBill writes BillType into HBillType and passes it to CreateBillID.
        /// </summary>
        public ClsCrm_CounterWorkerBill()
        {
            MvarItemKeySub = "Crm_CounterWorkerBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CounterWorkerBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_CounterWorkerBillMain";//可为空


            //单据名称
            MvarReportTitle = "竞争对手";
            //单据类型
            BillType = "4002";


        }
        ~ClsCrm_CounterWorkerBill()
        {
            DetailColl = null;
        }

        //SQL 字符串转义
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value stays inside a SQL string literal, for
            // example it's becomes it''s. A null value becomes an empty string, not NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        /// <summary>
        /// Overwrites the editable header columns of row lngBillKey from omodel, setting HUpDater
        /// to the current user and HUpDateDate to the server's getdate(). HBillType, HInterID,
        /// HBillNo and the maker columns are left as they are.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {

            // The update and DeleteRelation share one transaction, so if removing the relation
            // records throws, the header change is rolled back too.
            try
            {
                //开启事务
                oCn.BeginTran();

                //UPDATE 单据头
                oCn.RunProc("UpDate Crm_CounterWorkerBillMain set "
                + "  HDate = '" + omodel.HDate.ToShortDateString() + "'"
                + ",HComName = '" + SqlText(omodel.HComName) + "'"
                + ",HManager ='" + SqlText(omodel.HManager) + "'"
                + ",HPrice = " + omodel.HPrice.ToString() + ""
                + ",HAbility ='" + SqlText(omodel.HAbility) + "'"
                + ",HProduct ='" + SqlText(omodel.HProduct) + "'"
                + ",HAdvantage = '" + SqlText(omodel.HAdvantage) + "'"
                + ",HInferior ='" + SqlText(omodel.HInferior) + "'"
                + ",HPolicy ='" + SqlText(omodel.HPolicy) + "'"
                + ",HExplanation ='" + SqlText(omodel.HExplanation) + "'"
                + ",HInnerBillNo ='" + SqlText(omodel.HInnerBillNo) + "'"
                + ",HYear=" + omodel.HYear.ToString() + ""
                + ",HPeriod=" + omodel.HPeriod.ToString() + ""
                + ",HRemark='" + SqlText(omodel.HRemark) + "'"
                + ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'"
                + ",HUpDateDate=getdate() "
                + "where HInterID=" + lngBillKey.ToString() + ""
                );



                //删除关联单据记录
                this.DeleteRelation(ref sReturn, lngBillKey); 

                // sReturn is set before Commit, so if Commit throws, the catch replaces it with
                // the exception message.
                sReturn = "修改单据成功！";
                //提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back before rethrowing so that a partly applied change is not kept.
                // sReturn holds the message for callers that catch the exception.
                sReturn = ex.Message;
                //还原事务
                oCn.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// Creates a new header row. The ID is fetched first, then one INSERT fills the bill type,
        /// ID, number, date, year, period, maker (current user and server time) and the competitor
        /// fields from omodel. HDate is sent as its short date string in the current culture, and
        /// HPrice as its default ToString text.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            // CreateBillID runs before BeginTran, outside the transaction that the catch rolls
            // back. Its result is stored in omodel.HInterID, so the caller can read the new key
            // after success.
            try
            {
                //获取单据ID
                omodel.HInterID = ClsPub.CreateBillID(this.BillType,ref ClsPub.sExeReturnInfo);
                //开启事务
                oCn.BeginTran();

                //INSERT 单据头
                oCn.RunProc("Insert Into Crm_CounterWorkerBillMain "
                    + "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate"
                    + ",HComName,HManager,HPrice,HAbility,HProduct,HAdvantage,HInferior"
                    + ",HPolicy,HExplanation,HInnerBillNo"
                    + ",HRemark) "
                    + " values("

                                + "'" + this.BillType + "'"
                                + "," + omodel.HInterID.ToString() + ""
                                + ",'" + SqlText(omodel.HBillNo) + "'"
                                + ",'" + omodel.HDate.ToShortDateString() + "'"
                                + "," + omodel.HYear.ToString() + ""
                                + "," + omodel.HPeriod.ToString() + ""
                                + ",'" + SqlText(ClsPub.CurUserName) + "'"
                                + ",getdate()"
                                + ",'" + SqlText(omodel.HComName) + "'"
                                + ",'" + SqlText(omodel.HManager) + "'"
                                + "," +omodel.HPrice.ToString() + ""
                                + ",'" + SqlText(omodel.HAbility) + "'"
                                + ",'" + SqlText(omodel.HProduct) + "'"
                                + ",'" + SqlText(omodel.HAdvantage) + "'"
                                + ",'" + SqlText(omodel.HInferior) + "'"
                                + ",'" + SqlText(omodel.HPolicy) + "'"
                                + ",'" + SqlText(omodel.HExplanation) + "'"
                                + ",'" + SqlText(omodel.HInnerBillNo) + "'"
                                + ",'" + SqlText(omodel.HRemark) + "'"
                    + ") "
                ); 

                sReturn = "新增单据成功！";
                //提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the insert is rolled back, but omodel.HInterID keeps the ID that was
                // already obtained.
                sReturn = ex.Message;
                //还原事务
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Fills only omodel's header fields from the row with key lngBillKey. When that row is
        /// absent it returns false with a message and leaves omodel unchanged.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet ds = this.oCn.RunProcReturn("Select * from Crm_CounterWorkerBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CounterWorkerBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // Editable columns go through ClsPub.isStrNull, while audit columns such as HMaker
                // and HCheckDate are taken as trimmed ToString() text, so those dates stay in text
                // form.
                omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HComName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HComName"]);
                omodel.HManager = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HManager"]);
                omodel.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPrice"]);
                omodel.HAbility = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAbility"]);
                omodel.HProduct = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProduct"]);
                omodel.HAdvantage = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAdvantage"]);
                omodel.HInferior = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInferior"]);

                omodel.HPolicy = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPolicy"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // The error text is copied into sReturn before the exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }



        }
        


    }
}
