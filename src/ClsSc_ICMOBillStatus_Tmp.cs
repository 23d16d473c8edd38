/*
 * Reads and writes rows of the Sc_ICMOBillStatus_Tmp table, one row per HInterID, through the
 * public omodel field. AddBill and ModifyBill copy every omodel field into a row inside one
 * transaction. ShowBill copies a stored row back into omodel. IsStarted, IsEnded, Fun_SetStart and
 * Fun_SetEnd read or stamp the begin and end dates and the status columns of a single row. A
 * caller fills omodel before a write and reads it after ShowBill, so one instance carries state
 * between calls. Every method copies the exception message into sReturn before rethrowing, and the
 * methods that write also roll back first.
 */
using System;
using System.Data;

using DBUtility;
namespace DAL
{
    /// <summary>
    ///ClsSc_ICMOBillStatus 的摘要说明
    /// </summary>
    public class ClsSc_ICMOBillStatus_Tmp : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 定义实体
        /// </summary>
        public Model.ClsSc_ICMOBillStatus_Tmp omodel = new  Model.ClsSc_ICMOBillStatus_Tmp ();
        /// <summary>
        /// 初始化参数
        /// </summary>
        public ClsSc_ICMOBillStatus_Tmp()
        {
             //明细单据键值
             MvarItemKeySub="";
             // All four detail keys stay empty, so only the main key set below names a table for
             // this bill.
             MvarItemKeySub2="";
             MvarItemKeySub3="";
             MvarItemKeySub4="";
             //单据键值
             MvarItemKey="Sc_ICMOBillStatus_Tmp";
             //主标题
             MvarReportTitle="生产状态临时表";
             //单据类型编码
             BillType="3722";
        }
        ~ClsSc_ICMOBillStatus_Tmp()
        {
        }
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据ID</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
        
             // Overwrites every column except HInterID on the row whose HInterID equals
             // lngBillKey, using the current omodel values. It then calls DeleteRelation for the
             // same key. Both steps share one transaction, so they are committed together or
             // rolled back together.
             try
            {
              
                //数据库操作开始
                  oCn.BeginTran();		

 // Dates are written as quoted ToShortDateString text and numbers as ToString text, so their
 // literal form follows the current culture. Flags go through BoolToString, and text goes through
 // SqlText so an embedded quote cannot end the literal.
 oCn.RunProc(" UpDate Sc_ICMOBillStatus_Tmp set "+
" HYear="+omodel.HYear.ToString()+""+
" ,HPeriod="+omodel.HPeriod.ToString()+""+
" ,HBillType='"+SqlText(omodel.HBillType)+"'"+
" ,HDate='"+omodel.HDate.ToShortDateString()+"'"+
" ,HICMOInterID="+omodel.HICMOInterID.ToString()+""+
" ,HICMOBillNo='"+SqlText(omodel.HICMOBillNo)+"'"+
" ,HSplitNO='"+SqlText(omodel.HSplitNO)+"'"+
" ,HICMOStatus="+omodel.HICMOStatus.ToString()+""+
" ,HMaterID="+omodel.HMaterID.ToString()+""+
" ,HMaterNumber='"+SqlText(omodel.HMaterNumber)+"'"+
" ,HUnitID="+omodel.HUnitID.ToString()+""+
" ,HUnitNumber='"+SqlText(omodel.HUnitNumber)+"'"+
" ,HSourceID="+omodel.HSourceID.ToString()+""+
" ,HSourceNumber='"+SqlText(omodel.HSourceNumber)+"'"+
" ,HPlanQty="+omodel.HPlanQty.ToString()+""+
" ,HSplitPlanQty="+omodel.HSplitPlanQty.ToString()+""+
" ,HSplitRelationQty="+omodel.HSplitRelationQty.ToString()+""+
" ,HDatePlanQty="+omodel.HDatePlanQty.ToString()+""+
" ,HUnitFinishQty="+omodel.HUnitFinishQty.ToString()+""+
" ,HDateFinishQty="+omodel.HDateFinishQty.ToString()+""+
" ,HBadQty="+omodel.HBadQty.ToString()+""+
" ,HUnitBadQty="+omodel.HUnitBadQty.ToString()+""+
" ,HWasterQty="+omodel.HWasterQty.ToString()+""+
" ,HSumTimes="+omodel.HSumTimes.ToString()+""+
" ,HFinishFlag="+ Pub_Class.ClsPub.BoolToString(omodel.HFinishFlag) +""+
" ,HCurWorkFlag="+ Pub_Class.ClsPub.BoolToString(omodel.HCurWorkFlag) +""+
" ,HCurQualityFlag="+ Pub_Class.ClsPub.BoolToString(omodel.HCurQualityFlag) +""+
" ,HBeginDate='"+omodel.HBeginDate.ToShortDateString()+"'"+
" ,HEndDate='"+omodel.HEndDate.ToShortDateString()+"'"+
" ,HRemark='"+SqlText(omodel.HRemark)+"'"+
" ,HSourceInterID="+omodel.HSourceInterID.ToString()+""+
" ,HSourceEntryID="+omodel.HSourceEntryID.ToString()+""+
" ,HSourceBillNo='"+SqlText(omodel.HSourceBillNo)+"'"+
" ,HSourceBillType='"+SqlText(omodel.HSourceBillType)+"'"+
" ,HRelationInterID="+omodel.HRelationInterID.ToString()+""+
" where HInterID=" + lngBillKey.ToString ());

//删除关联信息
DeleteRelation (ref  sReturn, lngBillKey);

//返回单据信息
                 sReturn ="修改单据成功！";
//数据库结束
                  oCn.Commit();	

                // sReturn is assigned after DeleteRelation, so any message DeleteRelation put
                // there is replaced by the success text.
                return true;
            }
            catch (Exception se)
            {
             
                 // The message is stored before the rollback and rethrow, so the caller gets it
                 // through sReturn as well as through the exception.
                 sReturn = se.Message;
                  oCn.RollBack();	
                throw se;
                
            }
        }
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"> 返回信息</param>
        /// <returns></returns>
        public override bool AddBill( ref string sReturn)
        {
            try
            {
                 // The new key is stored in omodel before the transaction opens. After success the
                 // caller can read the new row's id from omodel.HInterID; after a failure omodel
                 // still holds that id.
                 omodel .HInterID =Pub_Class.ClsPub.CreateBillID(BillType,ref  Pub_Class.ClsPub.sExeReturnInfo); 
                //数据库操作开始
                  oCn.BeginTran();	
                  //单据主表插入
                  oCn.RunProc("Insert Into Sc_ICMOBillStatus_Tmp "+
                  "(HInterID,HYear,HPeriod,HBillType,HDate,HICMOInterID,"+
                  "HICMOBillNo,HSplitNO,HICMOStatus,HMaterID,HMaterNumber,"+
                  "HUnitID,HUnitNumber,HSourceID,HSourceNumber,HPlanQty,"+
                  "HSplitPlanQty,HSplitRelationQty,HDatePlanQty,HUnitFinishQty,HDateFinishQty,"+
                  "HBadQty,HUnitBadQty,HWasterQty,HSumTimes,HFinishFlag,"+
                  "HCurWorkFlag,HCurQualityFlag,HBeginDate,HEndDate,HRemark,"+
                  "HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID)"+
                  "  values("+omodel.HInterID.ToString()+","+omodel.HYear.ToString()+","+omodel.HPeriod.ToString()+",'"+SqlText(omodel.HBillType)+"','"+omodel.HDate.ToShortDateString()+"',"+omodel.HICMOInterID.ToString()+
                  ",'"+SqlText(omodel.HICMOBillNo)+"','"+SqlText(omodel.HSplitNO)+"',"+omodel.HICMOStatus.ToString()+","+omodel.HMaterID.ToString()+",'"+SqlText(omodel.HMaterNumber)+"',"+omodel.HUnitID.ToString()+
                  ",'"+SqlText(omodel.HUnitNumber)+"',"+omodel.HSourceID.ToString()+",'"+SqlText(omodel.HSourceNumber)+"',"+omodel.HPlanQty.ToString()+","+omodel.HSplitPlanQty.ToString()+
                  ","+omodel.HSplitRelationQty.ToString()+","+omodel.HDatePlanQty.ToString()+","+omodel.HUnitFinishQty.ToString()+","+omodel.HDateFinishQty.ToString()+","+omodel.HBadQty.ToString()+
                  ","+omodel.HUnitBadQty.ToString()+","+omodel.HWasterQty.ToString()+","+omodel.HSumTimes.ToString()+","+ Pub_Class.ClsPub.BoolToString(omodel.HFinishFlag)+","+ Pub_Class.ClsPub.BoolToString(omodel.HCurWorkFlag)+
                  ","+ Pub_Class.ClsPub.BoolToString(omodel.HCurQualityFlag)+",'"+omodel.HBeginDate.ToShortDateString()+"','"+omodel.HEndDate.ToShortDateString()+"','"+SqlText(omodel.HRemark)+"',"+omodel.HSourceInterID.ToString()+
                  ","+omodel.HSourceEntryID.ToString()+",'"+SqlText(omodel.HSourceBillNo)+"','"+SqlText(omodel.HSourceBillType)+"',"+omodel.HRelationInterID.ToString()+") ");
                
             
                 // Unlike ModifyBill, no DeleteRelation call follows the insert.
                 sReturn = "新增单据成功！";
//数据库结束
                  oCn.Commit();	

                return true;
            }
            catch (Exception se)
            {
                sReturn = se.Message;

              // The rollback undoes the insert when it has run, and the exception is then passed
              // on unchanged.
              oCn.RollBack();	
                throw se;
            }
           
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回提示信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //返回单据数据
                string sTableName ="Sc_ICMOBillStatus_Tmp";
                DataSet OutData;
                // Reads every column of the matching row, then copies the columns one by one into
                // omodel using the ClsPub converters. HInterID is not among the columns copied.
                OutData = oCn.RunProcReturn("Select * from Sc_ICMOBillStatus_Tmp" + " Where HInterID=" + lngBillKey.ToString(), sTableName);
                // When no row matches, the method returns false with a not-found message and
                // leaves omodel as it was.
                if (OutData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                           //单据主表数据
omodel.HYear =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HYear"]);
omodel.HPeriod =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HPeriod"]);
omodel.HBillType =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HBillType"]);
omodel.HDate =Pub_Class.ClsPub .isDate(OutData.Tables [0].Rows[0]["HDate"]);
omodel.HICMOInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HICMOInterID"]);
omodel.HICMOBillNo =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HICMOBillNo"]);
omodel.HSplitNO =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSplitNO"]);
omodel.HICMOStatus =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HICMOStatus"]);
omodel.HMaterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HMaterID"]);
omodel.HMaterNumber =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HMaterNumber"]);
omodel.HUnitID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HUnitID"]);
omodel.HUnitNumber =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HUnitNumber"]);
omodel.HSourceID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceID"]);
omodel.HSourceNumber =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSourceNumber"]);
// Quantities are read as double through isDoule. Ids, status and HSumTimes are read as long.
omodel.HPlanQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HPlanQty"]);
omodel.HSplitPlanQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HSplitPlanQty"]);
omodel.HSplitRelationQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HSplitRelationQty"]);
omodel.HDatePlanQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HDatePlanQty"]);
omodel.HUnitFinishQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HUnitFinishQty"]);
omodel.HDateFinishQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HDateFinishQty"]);
omodel.HBadQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HBadQty"]);
omodel.HUnitBadQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HUnitBadQty"]);
omodel.HWasterQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HWasterQty"]);
omodel.HSumTimes =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSumTimes"]);
// The three flag columns are converted back through isBool, pairing with BoolToString on the write
// side.
omodel.HFinishFlag =Pub_Class.ClsPub .isBool(OutData.Tables [0].Rows[0]["HFinishFlag"]);
omodel.HCurWorkFlag =Pub_Class.ClsPub .isBool(OutData.Tables [0].Rows[0]["HCurWorkFlag"]);
omodel.HCurQualityFlag =Pub_Class.ClsPub .isBool(OutData.Tables [0].Rows[0]["HCurQualityFlag"]);
omodel.HBeginDate =Pub_Class.ClsPub .isDate(OutData.Tables [0].Rows[0]["HBeginDate"]);
omodel.HEndDate =Pub_Class.ClsPub .isDate(OutData.Tables [0].Rows[0]["HEndDate"]);
omodel.HRemark =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HRemark"]);
omodel.HSourceInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceInterID"]);
omodel.HSourceEntryID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceEntryID"]);
omodel.HSourceBillNo =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSourceBillNo"]);
omodel.HSourceBillType =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSourceBillType"]);
omodel.HRelationInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HRelationInterID"]);
                sReturn ="显示单据成功！";
                return true;
            }
            catch (Exception se)
            {
                sReturn = se.Message;
                // Nothing was written, so there is no rollback here; the exception is rethrown
                // after its message is stored.
                throw se;
            }
        }
        /// <summary>
        /// Reports whether a row has a start date. It reads only HBeginDate and returns true when
        /// that date is later than the fixed cutoff in the comparison below; a date at or before
        /// the cutoff counts as not started.
        /// </summary>
        public bool IsStarted( long HInterID,long HEntryID, ref string sReturn)
        {
            try
            {
                //返回单据数据
                string sTableName = "Sc_ICMOBillStatus_Tmp";
                DataSet OutData;
                OutData = oCn.RunProcReturn("select HBeginDate from Sc_ICMOBillStatus_Tmp where HInterID=" + HInterID.ToString() + " ", sTableName);
                if (OutData.Tables[0].Rows.Count == 0)
                {
                    // A missing row also returns false, the same as not started; only the text in
                    // sReturn tells the two cases apart.
                    sReturn = "单据未找到！";
                    return false;
                }

                // The comparison is strict, so a stored date equal to the cutoff still counts as
                // not started.
                if (Pub_Class.ClsPub.isDate(OutData.Tables[0].Rows[0]["HBeginDate"]) > Pub_Class.ClsPub.isDate("1900-01-01"))
                {
                    sReturn = "已开工！";
                    return true;
                }
                else
                {
                    sReturn = "未开工！";
                    return false;
                }
              
              
             
            }
            catch (Exception se)
            {
                sReturn = se.Message;
                throw se;
            }
        }
        /// <summary>
        /// Marks one row as started. The first update clears HCurWorkFlag on every row that shares
        /// HSourceID, and the second sets this row's status to 1, sets its flag and stamps its
        /// start date. The order matters. Example: rows A and B both have HSourceID 5, and A is
        /// current. Starting B clears both flags, then sets B, leaving only B current. Run the
        /// other way round, the clear would also wipe B.
        /// </summary>
        public bool Fun_SetStart( long HInterID,long HEntryID,long HSourceID, ref string sReturn)
        {
            try
            {
                //数据库操作开始
                oCn.BeginTran();
                //一个计划只有一个开工
                oCn.RunProc("UpDate Sc_ICMOBillStatus_Tmp set HCurWorkFlag=0 where HSourceID=" + HSourceID.ToString() + " ");
                // HBeginDate is overwritten on every call, so starting an already started row
                // replaces its earlier start date with the server date.
                oCn.RunProc("UpDate Sc_ICMOBillStatus_Tmp set HICMOStatus=1,HCurWorkFlag=1,HBeginDate='"+  Pub_Class.ClsPub.GetServerDate(-1) +"' where HInterID=" + HInterID.ToString() + " ");
                
               
               sReturn = "修改单据成功！";
//数据库结束
                  oCn.Commit();	

                return true;
            }
            catch (Exception se)
            {
             
                 sReturn = se.Message;
                  oCn.RollBack();	
                throw se;
                
            }
        }
        /// <summary>
        /// Works like IsStarted but tests HEndDate, which Fun_SetEnd stamps.
        /// </summary>
        public bool IsEnded(long HInterID, long HEntryID, ref string sReturn)
        {
            try
            {
                //返回单据数据
                string sTableName = "Sc_ICMOBillStatus_Tmp";
                DataSet OutData;
                OutData = oCn.RunProcReturn("select HEndDate from Sc_ICMOBillStatus_Tmp where HInterID=" + HInterID.ToString() + " ", sTableName);
                if (OutData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // The cutoff comparison is strict here too, so a date equal to the cutoff counts
                // as not finished.
                if (Pub_Class.ClsPub.isDate(OutData.Tables[0].Rows[0]["HEndDate"]) > Pub_Class.ClsPub.isDate("1900-01-01"))
                {
                    sReturn = "已完工！";
                    return true;
                }
                else
                {
                    sReturn = "未完工！";
                    return false;
                }



            }
            catch (Exception se)
            {
                sReturn = se.Message;
                throw se;
            }
        }
        /// <summary>
        /// Marks one row as finished in a single update. It sets the status to 3, clears
        /// HCurWorkFlag, sets HFinishFlag and stamps HEndDate with the server date. Other rows with
        /// the same HSourceID are left unchanged.
        /// </summary>
        public bool Fun_SetEnd(long HInterID, long HEntryID, ref string sReturn)
        {
            try
            {
                //数据库操作开始
                oCn.BeginTran();
                oCn.RunProc("UpDate Sc_ICMOBillStatus_Tmp set HICMOStatus=3,HCurWorkFlag=0,HFinishFlag=1,HEndDate='" + Pub_Class.ClsPub.GetServerDate(-1) + "' where HInterID=" + HInterID.ToString() + " ");


                sReturn = "修改单据成功！";
                //数据库结束
                oCn.Commit();

                return true;
            }
            catch (Exception se)
            {

                sReturn = se.Message;
                // The rollback undoes the update before the exception is rethrown.
                oCn.RollBack();
                throw se;

            }
        }
        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example ab'c becomes ab''c. A null value becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
}
