/*
 * Stores and loads outing type records in the Gy_Leave table, each linked to a parent through
 * HParentID. ClsGy_Leave_Ctl saves the values held in oModel. AddNew inserts a record, while
 * ModifyByID rewrites one and passes its new number and HOldNumber to the h_p_Gy_UpdateNumber
 * procedure. Both clear the parent's HEndflag inside the same transaction. HavParentCode tells
 * whether another active record already uses a number, and ClsGy_Leave_View fetches one record by
 * id or number into omodel through GetInfo and holds the SQL pieces for listing active records.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;
using SQLHelper;

//ITEM:外出类型设置

namespace DAL
{
    public class ClsGy_Leave_Ctl:ClsGy_Base_Ctl
    {
        //操作类
        ClsCN oCn=new ClsCN();
        /// <summary>
        /// Carries the values that AddNew and ModifyByID write; HavParentCode may overwrite its
        /// HItemID.
        /// </summary>
        public ClsGy_Leave_Model oModel=new ClsGy_Leave_Model();
        /// <summary>
        /// Must be set to the pre-edit number before ModifyByID, which passes it to the stored
        /// procedure.
        /// </summary>
        public string HOldNumber="";

        /// <summary>
        /// 构造
        /// </summary>
        public ClsGy_Leave_Ctl()
        {
            MvarItemKey = "Gy_Leave";
            MvarReportTitle="外出类型设置";
            oModel=new ClsGy_Leave_Model();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Escapes quotes by doubling them, so a'b becomes a''b, and maps null to an empty
            // string.
            return sValue==null?"":sValue.Replace("'","''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Both booleans become 1 or 0, and HParentID and HLevel are written unquoted as
                // numbers.
                oCn.RunProc("Insert into "+MvarItemKey+"  ("+
                    "HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)"+
                    "  Values("+
                    "'"+SqlStr(oModel.HNumber)+"',"+
                    "'"+SqlStr(oModel.HName)+"',"+
                    "'"+SqlStr(oModel.HHelpCode)+"',"+
                    "'"+SqlStr(oModel.HShortNumber)+"',"+
                    oModel.HParentID.ToString()+","+
                    oModel.HLevel.ToString()+","+
                    Convert.ToString(oModel.HEndFlag==true?1:0)+","+
                    Convert.ToString(oModel.HStopflag==true?1:0)+","+
                    "'"+SqlStr(oModel.HRemark)+"'"+
                    ")",ref ClsPub.sExeReturnInfo);
                // Clears the parent's end flag in the same transaction as the insert, so either
                // both are saved or neither is.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);                
                oCn.Commit();
                return true;
            }
            catch(Exception e)
            {
                oCn.RollBack();
                throw(e);
            }
        }
        /// <summary>
        /// 修改记录，根据HItemID
        /// </summary>
        /// <param name="sItemID">外出类型ID</param>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every column is replaced from oModel, so the model should be loaded in full
                // before editing.
                oCn.RunProc("Update "+MvarItemKey+" set "+
                    " HNumber='"+SqlStr(oModel.HNumber)+"',"+
                    "HName='"+SqlStr(oModel.HName)+"',"+
                    "HShortNumber='"+SqlStr(oModel.HShortNumber)+"',"+
                    "HHelpCode='"+SqlStr(oModel.HHelpCode)+"',"+
                    "HLevel="+oModel.HLevel.ToString()+","+
                    "HParentID="+oModel.HParentID.ToString()+","+
                    "HEndflag="+Convert.ToString(oModel.HEndFlag==true?1:0)+","+
                    "HStopflag="+Convert.ToString(oModel.HStopflag==true?1:0)+","+
                    "HRemark= '"+SqlStr(oModel.HRemark)+"'"+
                    " Where HItemID="+sItemID.ToString(),ref ClsPub.sExeReturnInfo);

                // Both numbers get a trailing dot, so editing 03 to 05 sends '05.' and '03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber "+
                    "'"+MvarItemKey+"',"+
                    "'"+SqlStr(oModel.HNumber)+".',"+
                    "'"+SqlStr(HOldNumber)+".'",ref ClsPub.sExeReturnInfo);

                // Runs against the HParentID just saved, so moving a record under a new parent
                // clears that parent's flag.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);                
                oCn.Commit();
                return true;
            }
            catch(Exception e)
            {
                // Undoes the update and the procedure call together before rethrowing.
                oCn.RollBack();
                throw(e);
            }
        }

        /// <summary>
        /// 是否存在相同编码的其他记录
        /// </summary>
        /// <param name="sCode"></param>
        public override bool HavParentCode(string sCode,Int64 sItemID)
        {
            try
            {
                // Counts only records with HStopflag 0 and skips sItemID itself.
                DataSet myds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlStr(sCode)+"'"+
                    " and HItemID<>"+sItemID.ToString(),MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (myds.Tables[0].Rows.Count==0)
                    return false;
                else
                {
                    // Keeps the clashing record's id in oModel.HItemID.
                    oModel.HItemID=System.Convert.ToInt64(myds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch(Exception e)
            {
                throw(e);
            }
        }
    }
}

namespace DAL
{
    public class ClsGy_Leave_View:ClsGy_Base_View
    {
        /// <summary>
        /// Refilled by GetInfo on each lookup that finds a row.
        /// </summary>
        public ClsGy_Leave_Model omodel=new ClsGy_Leave_Model();
        private ClsCN oCn=new ClsCN();

        public ClsGy_Leave_View() //构造
        {
            MvarReportTitle="外出类型设置";
            MvarItemKey = "Gy_Leave";
            SQLName="Select HItemID,HNumber 外出类型代码,HName 外出类型 from Gy_Leave where HStopflag=0 Order by HItemID "; 
            // The query is split into select, where and order parts: at most 30 active records,
            // ordered by number.
            SQLNameForDown=" Select top 30 HItemID,HNumber 外出类型代码,HName 外出类型 from Gy_Leave ";
            SQLOrderForDown="  Order by HNumber "; 
            SQLWhereForDown="  where HStopflag=0  "; 
        }

        public void Dispose()
        {
            // Only suppresses finalization.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue==null?"":sValue.Replace("'","''");
        }

        /// <summary>
        /// 从数据库中取外出类型记录，根据ItemID
        /// </summary>
        /// <param name="sItemID">外出类型ID</param>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The numeric id is wrapped in quotes, so 5 becomes HItemID='5'.
                DataSet myds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (myds.Tables[0].Rows.Count==0)
                    return false;
                else
                    return GetInfo(myds);
            }
            catch(Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        /// 取外出类型记录，根据HNumber
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // If the number matches several rows, GetInfo reads the first one returned.
                DataSet myds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlStr(sNumber)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (myds.Tables[0].Rows.Count==0)
                    return false;
                else
                    return GetInfo(myds);
            }
            catch(Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        /// 取外出类型记录
        /// </summary>
        /// <param name="Ds">存放记录</param>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Built new each time, so no value from a previous record remains.
                omodel=new ClsGy_Leave_Model();
                omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch(Exception e)
            {
                throw(e);
            }
        }
    }
}
