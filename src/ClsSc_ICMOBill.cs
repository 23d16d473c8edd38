/*
 * Keeps one production task order header in omodel and moves it to and from the Sc_ICMOBillMain
 * table. AddBill and ModifyBill build INSERT and UPDATE text from omodel inside a transaction on
 * the inherited oCn, and ShowBill fills omodel from the stored row. The last two methods call
 * stored procedures: one decides whether a task may be deleted, the other creates a linked
 * Sc_ppbomBillmain bill from it. Text values pass through SqlText before being quoted, and numbers
 * are written unquoted. Add, Modify and Show put the error message in sReturn and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using DBUtility;


namespace DAL
{
    public class ClsSc_ICMOBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header record shared by the methods here. AddBill and ModifyBill read every column value
        /// from it, and ShowBill overwrites it with the stored row, so callers fill it before
        /// saving and read it after showing.
        /// </summary>
        public ClsSc_ICMOBillMain omodel = new ClsSc_ICMOBillMain();
        //定义单据体的Collection
        public List<ClsSc_ICMOBillSub> DetailColl = new List<ClsSc_ICMOBillSub>();

        //构造和析构							   
        public ClsSc_ICMOBill()
        {

            // Up to four detail table names, in order; this bill sets only the first and leaves
            // the other slots empty.
            MvarItemKeySub = "Sc_ICMOBillSub";  //按从表顺序设置
            MvarItemKeySub2 = "";  //按从表顺序设置
            MvarItemKeySub3 = ""; //按从表顺序设置
            MvarItemKeySub4 = "";  //按从表顺序设置
            MvarItemKey = "Sc_ICMOBillMain"; //通用主表名称
            MvarReportTitle = "生产任务单";  //设置报表主标题文字，单据不同，报表不同
            // BillType is written into HBillType on insert. AddBill also passes it to
            // ClsPub.CreateBillID to generate HInterID.
            BillType = "3710";

            

        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and only drops the reference
        /// to the detail list.
        /// </summary>
        ~ClsSc_ICMOBill()
        {

            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit between quotes in SQL text; for example
        /// O'Brien becomes O''Brien. A null input returns null, and C# concatenation then inserts
        /// nothing between the quotes.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }


        #region "修改"
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Everything run on oCn until Commit is one transaction. The UPDATE rewrites the
                // editable header columns of the row whose HInterID equals lngBillKey, not
                // omodel.HInterID. It writes dates with ToString(), which keeps the time part, and
                // writes HUpDateDate as text already held in omodel.
                oCn.BeginTran();


                //修改单据表头
                oCn.RunProc("UpDate Sc_ICMOBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HSeOrderBillNo='" + SqlText(omodel.HSeOrderBillNo)  + "',HSeOrderInterID=" + omodel.HSeOrderInterID.ToString() + ",HSeOrderEntryID=" + omodel.HSeOrderEntryID.ToString() + ",HDeptID=" + omodel.HDeptID.ToString() + ",HDeptNumber='" + SqlText(omodel.HDeptNumber) + "',HEmpID=" + omodel.HEmpID.ToString() + ",HEmpNumber='" + SqlText(omodel.HEmpNumber) + "',HCusID=" + omodel.HCusID.ToString() + ",HCusNumber='" + SqlText(omodel.HCusNumber) + "',HCenterID=" + omodel.HCenterID.ToString() + ",HCenterNumber='" + SqlText(omodel.HCenterNumber) + "',HMaterID=" + omodel.HMaterID.ToString() + ",HMaterNumber='" + SqlText(omodel.HMaterNumber) + "',HUnitID=" + omodel.HUnitID.ToString() + ",HUnitNumber='" + SqlText(omodel.HUnitNumber) + "',HBomID=" + omodel.HBomID.ToString() + ",HRoutingInterID=" + omodel.HRoutingInterID.ToString() + ",HBomNumber='" + SqlText(omodel.HBomNumber) + "',HOrderProcNo='" + SqlText(omodel.HOrderProcNo) + "',HDate='" + omodel.HDate.ToString() + "',HPlanBeginDate='" + omodel.HPlanBeginDate.ToString() + "',HPlanEndDate='" + omodel.HPlanEndDate.ToString() + "',HBeginDate='" + omodel.HBeginDate.ToString() + "',HEndDate='" + omodel.HEndDate.ToString() + "',HLevNum=" + omodel.HLevNum.ToString() + ",HReadyQty=" + omodel.HReadyQty.ToString() + ",HPlanQty=" + omodel.HPlanQty.ToString() + ",HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() + "',HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(omodel.HUpDater) + "',HUpDateDate='" + SqlText(omodel.HUpDateDate) + "',HRelationQty=" + omodel.HRelationQty.ToString() + " where HInterID=" + lngBillKey.ToString() + "");



                // Called with the same key after the header update and before Commit, so an
                // exception from it also rolls the update back through the catch block.
                DeleteRelation(ref sReturn, lngBillKey);


                // Success is reported only by returning true; every failure leaves through the
                // rethrow below instead of a false result.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }

            catch (Exception err)
            {
                // The message goes to sReturn before RollBack undoes the work done so far. The
                // exception is then rethrown, so callers get both the message and the exception.
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        #endregion


        #region "新增"
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key is generated before BeginTran and stored in omodel, so after success
                // the caller can read the new bill's key from omodel.HInterID.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // The INSERT takes HMaker from the current user and HMakeDate from the server's
                // getdate(), and writes dates as short date strings. It calls ToString on
                // HOrderProcNo, so that field must be non-null; otherwise the statement is never
                // sent and the catch rolls back.
                oCn.BeginTran();

                //向数据表中增加数据
                oCn.RunProc("Insert Into Sc_ICMOBillMain   (HBillType,HInterID,HBillNo,HDate,HSeOrderBillNo,HYear,HPeriod,HMaker,HMakeDate,HRemark,HEmpID,HEmpNumber,HSeOrderInterID,HSeOrderEntryID,HDeptID,HDeptNumber,HCusID,HCusNumber,HCenterID,HCenterNumber,HMaterID,HMaterNumber,HUnitID,HUnitNumber,HBomID,HBomNumber,HRoutingInterID,HPlanBeginDate,HPlanEndDate,HBeginDate,HEndDate,HLevNum,HReadyQty,HPlanQty,HRelationQty,HOrderProcNo)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "','" + SqlText(omodel.HSeOrderBillNo) + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate(),'" + SqlText(omodel.HRemark) + "'," + omodel.HEmpID.ToString() + ",'" + SqlText(omodel.HEmpNumber) + "'," + omodel.HSeOrderInterID.ToString() + "," + omodel.HSeOrderEntryID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HDeptNumber) + "'," + omodel.HCusID.ToString() + ",'" + SqlText(omodel.HCusNumber) + "'," + omodel.HCenterID.ToString() + ",'" + SqlText(omodel.HCenterNumber) + "',"+ omodel.HMaterID.ToString() + ",'" + SqlText(omodel.HMaterNumber) + "'," + omodel.HUnitID.ToString() + ",'" + SqlText(omodel.HUnitNumber) + "'," + omodel.HBomID.ToString() + ",'"+SqlText(omodel.HBomNumber) + "'," + omodel.HRoutingInterID.ToString() + ",'" + omodel.HPlanBeginDate.ToShortDateString() + "','" + omodel.HPlanEndDate.ToShortDateString() + "','" + omodel.HBeginDate.ToShortDateString() + "','" + omodel.HEndDate.ToShortDateString() + "'," + omodel.HLevNum.ToString() + "," + omodel.HReadyQty.ToString() + "," + omodel.HPlanQty.ToString() + "," + omodel.HRelationQty.ToString() + ",'" + SqlText(omodel.HOrderProcNo.ToString()) + "') "); 

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }

            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        #endregion



        #region "显示"

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Reads the row by key without a transaction and uses only the first row returned.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_ICMOBillMain Where HInterID=" + lngBillKey.ToString() + "", "Sc_ICMOBillMain");
                // A missing bill is the only case that returns false instead of throwing, and
                // omodel then keeps its previous values.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }



             
                        // Keys, counts and HReadyQty go through ClsPub.isLong or isInt, HPlanQty
                        // and HRelationQty through isDoule, dates through isDate, and text through
                        // ToString().Trim().
                        omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                        omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                        omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                        omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                        omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                        omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                        omodel.HEmpNumber = ds.Tables[0].Rows[0]["HEmpNumber"].ToString().Trim();
                        omodel.HCusNumber = ds.Tables[0].Rows[0]["HCusNumber"].ToString().Trim();
                        omodel.HDeptNumber = ds.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                        omodel.HCenterNumber = ds.Tables[0].Rows[0]["HCenterNumber"].ToString().Trim();
                        omodel.HMaterNumber = ds.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                        omodel.HUnitNumber = ds.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                       omodel.HBomNumber = ds.Tables[0].Rows[0]["HBomNumber"].ToString().Trim();
                        omodel.HSeOrderBillNo = ds.Tables[0].Rows[0]["HSeOrderBillNo"].ToString().Trim();
                        omodel.HSeOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSeOrderInterID"]);
                        omodel.HSeOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSeOrderEntryID"]);
                        omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                        omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                        omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                        omodel.HCenterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCenterID"]);
                        omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                        omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                        omodel.HBomID = ClsPub.isLong(ds.Tables[0].Rows[0]["HBomID"]);
                        omodel.HRoutingInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HRoutingInterID"]);
                       omodel.HLevNum = ClsPub.isInt(ds.Tables[0].Rows[0]["HLevNum"]);
                        omodel.HReadyQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HReadyQty"]);
                        omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPlanQty"]);
                        omodel.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HRelationQty"]);

                        omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanBeginDate"]);
                        omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanEndDate"]);
                        omodel.HBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginDate"]);
                        omodel.HEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HEndDate"]);
                        // HOrderProcNo goes through ClsPub.isStrNull, unlike the other text
                        // columns.
                        omodel.HOrderProcNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOrderProcNo"]);
                        // These audit columns, including their date columns, stay as trimmed text
                        // rather than going through isDate.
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

            catch (Exception err)
            {
                // No transaction was opened, so nothing is rolled back; the message is stored and
                // the exception rethrown.
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion

        #region "自定义函数"


       /// <summary>
       /// Asks the stored procedure h_p_Mes_ICMODeleteCtrl about bill lngBillKey. It returns true
       /// only when the first row has HBack equal to 0. A null result or an empty table returns
       /// false with a fixed message. Any exception becomes false with its message appended, rather
       /// than being rethrown as in the bill methods above.
       /// </summary>
       public bool Fun_AllowDeleteBill(long lngBillKey, ref string sReturn )
      {
          try
          {
              DataSet ds1 = oCn.RunProcReturn("exec h_p_Mes_ICMODeleteCtrl " + lngBillKey + "","h_p_Mes_ICMODeleteCtrl");

              if(ds1==null|| ds1.Tables[0].Rows.Count ==0)
              {
                  sReturn="判断关联数量失败,260行!  ";
                  return false;

              }
              // For example, HBack = 1 returns false with HBackRemark copied into sReturn, while
              // HBack = 0 falls through to true.
              if (ClsPub.isLong(ds1.Tables[0].Rows[0]["HBack"])!=0)
              {
                  sReturn= ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HBackRemark"]).ToString();

                  return false;
              }
              return true;


          }

          catch (Exception err)
          {
              sReturn="判断关联数量失败,272行,"+ err.Message;
              
              return false;
          }

      }

       /// <summary>
       /// 生成投料单(新)
       /// </summary>
       /// <param name="sHInterID"></param>
       /// <param name="sReturn"></param>
       /// <returns></returns>
       public bool AddPPBom(long sHInterID, ref string sReturn)
       {


           try
           {
               // Refuses a second run: if any Sc_ppbomBillmain row already points at this task
               // through HICMOInterID, it returns false with a message and creates nothing.
               DataSet ds1 = oCn.RunProcReturn("select  * from Sc_ppbomBillmain Where HICMOInterID=" + sHInterID, "Sc_ppbomBillmain");
               if (ds1.Tables[0].Rows.Count>0)
               {
                   sReturn="本任务单已经生成投料单！";
                  return false; 
               }
               
               // The key and bill number for type 3720 are generated before the procedure runs. No
               // transaction is opened in this method.
               long ln = ClsPub.CreateBillID("3720", ref ClsPub.sExeReturnInfo);
               string lsBillNo = ClsPub.CreateBillCode("3720", ref ClsPub.sExeReturnInfo, true);
               string lsUserName = ClsPub.CurUserName;

               // The procedure receives, in order, the task key, the new key, the quoted bill
               // number and the current user name. The method returns true once the call completes
               // without an exception.
               oCn.RunProc("exec h_p_Sc_AddPPBomByICMO " + sHInterID + "," + ln + ",'" + SqlText(lsBillNo) + "','" + SqlText(lsUserName) + "'");
              



              return true;


           }

           catch (Exception err)
           {
               // Rethrown without setting sReturn, so callers get only the exception.
               throw err;

           }



       }

        #endregion
    }
}
