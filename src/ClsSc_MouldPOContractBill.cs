/*
 * Saves and reads mould purchase contract bills as a single header row in
 * Sc_MouldPOContractBillMain. AddBill gets a new HInterID from ClsPub.CreateBillID and inserts
 * omodel as a new row. ModifyBill rewrites an existing row from omodel, and ShowBill fills omodel
 * from the row with a given key. Each write runs between oCn.BeginTran and Commit. On failure the
 * write rolls back, puts the message in sReturn and rethrows. Every text value passes through
 * SqlStr before it is quoted into the SQL, and the methods here read and write only the header,
 * not DetailColl.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
	/// <summary>
	///模具采购合同
	/// </summary>
    public class ClsSc_MouldPOContractBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Header being saved or just loaded. AddBill and ModifyBill read from it and ShowBill
        /// writes into it, so callers fill it before saving and read it after showing.
        /// </summary>
        public Model.ClsSc_MouldPOContractBillMain omodel = new Model.ClsSc_MouldPOContractBillMain();
        public System.Collections.Generic.List<Model.ClsSc_MouldPOContractBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSc_MouldPOContractBillSub>();
        public ClsSc_MouldPOContractBill()
        {
            this.MvarItemKeySub = "Sc_MouldPOContractBillSub";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // MvarItemKey names the header table, and GetByID also uses it to build its query.
            this.MvarItemKey = "Sc_MouldPOContractBillMain";
            this.MvarReportTitle = "模具采购合同";
            // Both codes are 3836. AddBill writes these instance values, not omodel.HBillType or
            // omodel.HBillSubType, into the new row.
            this.BillType = "3836";
            this.HBillSubType = "3836";
        }
        ~ClsSc_MouldPOContractBill()
        {
            this.DetailColl = null;
        }
        //SQL 文本值转义单引号
        private static string SqlStr(object oValue)
        {
            // For example, ab'c becomes ab''c, which SQL Server stores back as ab'c. A null
            // becomes an empty string, so a null model field is saved as ''.
            return oValue == null ? "" : oValue.ToString().Replace("'", "''");
        }
        /// <summary>
        /// Overwrites the header row for lngBillKey with omodel inside one transaction; bill
        /// type and status are not updated here.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //修改单据
                string sSql;
                // The transaction is opened before the statement is built, so every exception in
                // the try block reaches RollBack with a transaction open.
                oCn.BeginTran();
                sSql = "UpDate Sc_MouldPOContractBillMain set   ";

                // HUpDater comes from ClsPub.CurUserName and HUpDateDate from the server clock via
                // getdate(), not from omodel, so each modify stamps the current user and time.
                sSql = sSql + "HBillNo='" + SqlStr(omodel.HBillNo) + "',HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() +
                    "',HRemark='" + SqlStr(omodel.HRemark) + "',HUpDater='" + SqlStr(ClsPub.CurUserName) + "',HUpDateDate=getdate(),";

                // HMaker, HMakeDate, the check-flow fields and the main-source fields are not in
                // this list, so a modify keeps their stored values. Numbers and dates are quoted
                // from ToString() and left to SQL Server to convert.
                sSql += "HContractName='" + SqlStr(omodel.HContractName) + "',HDeptID='" + omodel.HDeptID.ToString() + "',HEmpID='" + omodel.HEmpID.ToString() + "',HSupID='" + omodel.HSupID.ToString()
                    + "',HCurID='" + omodel.HCurID.ToString() + "',HPlanEndDate='" + omodel.HPlanEndDate.ToString() + "',HAnalyse='" + SqlStr(omodel.HAnalyse) + "',HKeyAolve='" + SqlStr(omodel.HKeyAolve)
                    + "',HPlanResult='" + SqlStr(omodel.HPlanResult) + "',HAdvice='" + SqlStr(omodel.HAdvice) + "',HMouldNo='" + SqlStr(omodel.HMouldNo) + "',HName='" + SqlStr(omodel.HName) + "',HModel='" + SqlStr(omodel.HModel)
                    + "',HModel2='" + SqlStr(omodel.HModel2) + "',HQty='" + omodel.HQty.ToString() + "',HPrice='" + omodel.HPrice.ToString() + "',HMoney='" + omodel.HMoney.ToString() + "',HDesignLife='" + omodel.HDesignLife.ToString()
                    + "',HExplanation='" + SqlStr(omodel.HExplanation) + "',HInnerBillNo='" + SqlStr(omodel.HInnerBillNo)


                    + "' where HInterID='" + lngBillKey.ToString() + "'"; ;
                oCn.RunProc(sSql);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                //停止写入数据库
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool AddBill(ref string sReturn)
        {
            try
            {

                //保存单据
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                string sSql;

                // The 40 columns are matched to the values purely by position, so a new field must
                // go at the same place in both lists. HMaker, HMakeDate, the main-source fields
                // and HPrintQty are taken from omodel as they are, so the caller must set them
                // before calling.
                sSql = "Insert Into Sc_MouldPOContractBillMain (HYear,HPeriod,HBillType,HBillSubType,HInterID,HDate,HBillNo,HBillStatus,HCheckItemNowID,HCheckItemNextID,HCheckFlowID,HRemark,HBackRemark,HMaker,HMakeDate,HMainSourceBillType,HMainSourceInterID,HMainSourceEntryID," +
                        "HMainSourceBillNo,HPrintQty,HContractName,HDeptID,HEmpID,HSupID,HCurID " +
                       ",HPlanEndDate,HAnalyse,HKeyAolve,HPlanResult,HAdvice,HMouldNo,HName,HModel,HModel2,HQty,HPrice,HMoney,HDesignLife,HExplanation,HInnerBillNo) "
                       + " values('" + omodel.HYear.ToString() + "','" + omodel.HPeriod.ToString() + "','" + this.BillType + "','"
                       + this.HBillSubType + "','" + omodel.HInterID.ToString() + "','" + omodel.HDate.ToString() + "','"
                       + SqlStr(omodel.HBillNo) + "','" + omodel.HBillStatus.ToString() + "','" + omodel.HCheckItemNowID.ToString() + "','"
                       + omodel.HCheckItemNextID.ToString() + "','" + omodel.HCheckFlowID.ToString() + "','" + SqlStr(omodel.HRemark) + "','"
                       + SqlStr(omodel.HBackRemark) + "','" + SqlStr(omodel.HMaker) + "','" + SqlStr(omodel.HMakeDate) + "','" + SqlStr(omodel.HMainSourceBillType) + "','"
                       + omodel.HMainSourceInterID.ToString() + "','" + omodel.HMainSourceEntryID.ToString() + "','" + SqlStr(omodel.HMainSourceBillNo) + "','"
                       + omodel.HPrintQty.ToString() + "','" + SqlStr(omodel.HContractName) + "','" + omodel.HDeptID.ToString() + "','" + omodel.HEmpID.ToString() + "','" + omodel.HSupID.ToString() +
                       "','" + omodel.HCurID.ToString() + "','" + omodel.HPlanEndDate.ToString() + "','" + SqlStr(omodel.HAnalyse) + "','" + SqlStr(omodel.HKeyAolve) + "','" + SqlStr(omodel.HPlanResult) + "','" + SqlStr(omodel.HAdvice) + "','" + SqlStr(omodel.HMouldNo) + "','" + SqlStr(omodel.HName) + "','" + SqlStr(omodel.HModel) + "','" + SqlStr(omodel.HModel2) + "','" + omodel.HQty.ToString() + "','" + omodel.HPrice.ToString() + "','" + omodel.HMoney.ToString() + "','" + omodel.HDesignLife.ToString() + "','" + SqlStr(omodel.HExplanation) + @"','" + SqlStr(omodel.HInnerBillNo) + "') ";
                
                // Only the insert runs inside the transaction, and Commit makes it permanent once
                // RunProc returns.
                oCn.BeginTran();
                oCn.RunProc(sSql);
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                //停止写入数据库
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // If no header row is found, the call returns false with a message and omodel
                // keeps its previous values.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldPOContractBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldPOContractBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                // Values are copied onto the existing omodel. Unlike the repair bill, the header's
                // HCloseType is read here, and no detail rows are loaded.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // Audit dates stay as trimmed text, so a null column becomes an empty string
                // rather than a date value.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);


                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HContractName = ds.Tables[0].Rows[0]["HContractName"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HAnalyse = ds.Tables[0].Rows[0]["HAnalyse"].ToString().Trim();
                omodel.HKeyAolve = ds.Tables[0].Rows[0]["HKeyAolve"].ToString().Trim();
                omodel.HPlanResult = ds.Tables[0].Rows[0]["HPlanResult"].ToString().Trim();
                omodel.HAdvice = ds.Tables[0].Rows[0]["HAdvice"].ToString().Trim();
                omodel.HMouldNo = ds.Tables[0].Rows[0]["HMouldNo"].ToString().Trim();
                omodel.HName = ds.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HModel = ds.Tables[0].Rows[0]["HModel"].ToString().Trim();
                omodel.HModel2 = ds.Tables[0].Rows[0]["HModel2"].ToString().Trim();
                // Quantity, price, money and design life are read with isDoule. These are the same
                // doubles that AddBill and ModifyBill write back through ToString().
                omodel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                omodel.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPrice"]);
                omodel.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HMoney"]);
                omodel.HDesignLife = ClsPub.isDoule(ds.Tables[0].Rows[0]["HDesignLife"]);
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                







                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the message reaches the caller before the
                // exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }

        }
        /// <summary>
        /// Looks up a header by comparing HMaterID to HInterID in the table named by MvarItemKey.
        /// It returns false when no row matches and otherwise returns the result of GetInfo on the
        /// fetched DataSet.
        /// </summary>
        public bool GetByID(int HMaterID)
        {
            try
            {

                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID='" + HMaterID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return (false);
                return GetInfo(ds);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsSc_MouldPOContractBillMain();
                return (true);
            }
            catch (Exception ex) { throw ex; }
        }
    }
}
