/*
 * Loads one bill, stored as a header row in Sc_MouldRepairCheckBillMain and entry rows in
 * Sc_MouldRepairCheckBillSub that share the same HInterID, into the public omodel and DetailColl
 * members. The constructor registers the table keys, bill type codes and print title on the
 * ClsXt_BaseBill base. ShowBill then queries both tables through the inherited oCn connection,
 * copies the header columns into omodel and rebuilds DetailColl from the entry rows in HEntryID
 * order. Both members are reused across calls on the same instance, so callers should read them
 * only after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Subclass of ClsXt_BaseBill whose ShowBill override fills omodel and DetailColl for one bill
    /// key.
    /// </summary>
    public class ClsSc_MouldRepairCheckBill :  ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded; ShowBill overwrites its fields in place rather than
        /// replacing the object, so a lookup that finds no header leaves the previous bill's values
        /// here.
        /// </summary>
        public ClsSc_MouldRepairCheckBillMain omodel = new ClsSc_MouldRepairCheckBillMain();
        /// <summary>
        /// Entry rows of the last bill loaded, in HEntryID order; ShowBill clears the list before
        /// refilling it, so repeated calls do not accumulate rows from earlier bills.
        /// </summary>
        public List<ClsSc_MouldRepairCheckBillSub> DetailColl = new List<ClsSc_MouldRepairCheckBillSub>();


        /// <summary>
        /// Registers this bill's table keys, print title and type codes on the base class; only one
        /// entry table is mapped, so keys 2 to 4 stay empty.
        /// </summary>
        public ClsSc_MouldRepairCheckBill()
        {
            //这里设置本类对应的单据序列, 这个序列包含以下是:
            base.MvarItemKeySub = "Sc_MouldRepairCheckBillSub"; ;  	        //对应的分录号1, 比如  Ic_InBillSub，如果没有，设为 “”
            base.MvarItemKeySub2 = "";  	//对应的分录号2, 比如  Ic_InBillSub2，如果没有，设为 “”
            base.MvarItemKeySub3 = "" ;  	//对应的分录号3, 比如  Ic_InBillSub3，如果没有，设为 “”
            base.MvarItemKeySub4 = "";  	//对应的分录号4, 比如  Ic_InBillSub4，如果没有，设为 “”

            base.MvarItemKey = "Sc_MouldRepairCheckBillMain";        //对应的序列,比如  Ic_InBillMain , 这个是对应的头表序列
            base.MvarReportTitle = "模具维修验收单";   //在单据上面打印的 标题
            base.BillType = "3815";              //本序列对应的 单据类型, 这是对应一个内码，通过 oBasicInf.GetInterIDByNumber("HBillTypeID", ref  格式进行查询
            base.HBillSubType = "3815";    		//本序列对应的单据子类型, 这同样是对照一个表来得到的
        }
        /// <summary>
        /// The finalizer drops the entry list reference and leaves omodel untouched.
        /// </summary>
        ~ClsSc_MouldRepairCheckBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey, and true
        /// once the header and entries are loaded; on any exception it stores the message in
        /// sReturn and rethrows, so callers must handle both the false result and the exception.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // The key is appended to the SQL text as a number, so for lngBillKey 1024 the
                // query ends with Where HInterID=1024; only the first returned row is read below.
                DataSet ods = oCn.RunProcReturn("Select * from Sc_MouldRepairCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldRepairCheckBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //单据头
                omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                // Columns read through ToString and Trim turn a database null into an empty
                // string, while numeric and date columns go through the ClsPub converters.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // The make, update, back, check, close and delete dates are kept as trimmed
                // strings rather than parsed, unlike HDate above.
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //单据头字段
                omodel.HMouldID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HMouldID"]);
                omodel.HCheckBeginDate = ods.Tables[0].Rows[0]["HCheckBeginDate"].ToString().Trim();
                omodel.HCheckResult = ods.Tables[0].Rows[0]["HCheckResult"].ToString().Trim();
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                //单据体

                DataSet osub = oCn.RunProcReturn("Select * from Sc_MouldRepairCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldRepairCheckBillSub");
                // Because the list is cleared only after the header is found, a not-found call
                // keeps the previous entries, and a found bill with no entry rows leaves the list
                // empty.
                DetailColl.Clear();
                // Rows arrive sorted by HEntryID, so list position follows entry number: stored
                // entries 3, 1, 2 end up at indexes 0, 1, 2 as entries 1, 2, 3.
                for (int i = 0; i < osub.Tables[0].Rows.Count; i++)
                {
                    // Creating a new model object for each row keeps the list items independent of
                    // one another.
                    Model.ClsSc_MouldRepairCheckBillSub iewsub = new ClsSc_MouldRepairCheckBillSub();

                    iewsub.HInterID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HInterID"]);
                    iewsub.HEntryID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HEntryID"]);
                    iewsub.HSourceInterID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HSourceInterID"]);
                    iewsub.HSourceEntryID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HSourceEntryID"]);
                    iewsub.HSourceBillType = osub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    iewsub.HSourceBillNo = osub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    iewsub.HRelationQty = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HRelationQty"]);
                    iewsub.HRelationMoney = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HRelationMoney"]);
                    iewsub.HCloseMan = Pub_Class.ClsPub.isStrNull(osub.Tables[0].Rows[i]["HCloseMan"]);
                    iewsub.HCloseType = Pub_Class.ClsPub.isBool(osub.Tables[0].Rows[i]["HCloseType"]);
                    iewsub.HEntryCloseDate = Pub_Class.ClsPub.isDate(osub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    iewsub.HRemark = osub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //单据体字段
                    iewsub.HRepairCheckID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HRepairCheckID"]);
                    iewsub.HRepairCheckContent = osub.Tables[0].Rows[i]["HRepairCheckContent"].ToString().Trim();
                    iewsub.HManagerID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl.Add(iewsub);
                }

                sReturn = "显示单据成功！";
                return true;
            }

            catch (Exception er)
            {
                // The message is written to the ref parameter before rethrowing, so a caller that
                // catches the exception can still read it from sReturn. A column missing from the
                // result set also ends up here, because the DataRow indexer throws for unknown
                // names.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}
