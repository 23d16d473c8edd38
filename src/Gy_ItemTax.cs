/*
 * Maintains Gy_ItemTax records linked to a parent through HParentID. ClsGy_ItemTax_Ctl writes
 * records from its oModel field, and ClsGy_ItemTax_View reads them back into its omodel field.
 * AddNew and ModifyByID each run their statements in one transaction and clear HEndflag on the
 * parent named by HParentID. ModifyByID also passes the new and old numbers to the
 * h_p_Gy_UpdateNumber procedure, so HOldNumber must hold the number from before the edit.
 * HavParentCode checks for a duplicate number among active records, and the view's lookups by id,
 * number or name all end in GetInfo, which copies the first matching row.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;
using SQLHelper;

//ITEM:税目设置

namespace DAL
{
    /// <summary>
    /// Write side for tax item records; set the fields on oModel before calling AddNew or
    /// ModifyByID.
    /// </summary>
    public class ClsGy_ItemTax_Ctl:ClsGy_Base_Ctl
    {
        //操作类
        ClsCN oCn=new ClsCN();
        public ClsGy_ItemTax_Model oModel=new ClsGy_ItemTax_Model();
        /// <summary>
        /// Number the record had before editing; read only by ModifyByID and left empty unless the
        /// caller sets it.
        /// </summary>
        public string HOldNumber="";

        /// <summary>
        /// 构造
        /// </summary>
        public ClsGy_ItemTax_Ctl()
        {
            MvarItemKey = "Gy_ItemTax";
            MvarReportTitle="税目资料设置";
            oModel=new ClsGy_ItemTax_Model();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Doubles single quotes, so a'b is written as a''b inside the literal; null becomes an
            // empty string.
            return sValue==null?"":sValue.Replace("'","''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HItemID is not in the column list, so the new id comes from the table; the two
                // flags are written as 1 or 0.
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
                // Runs after the insert in the same transaction, so the new record and the cleared
                // parent flag are saved together; with HParentID 0 the update targets HItemID 0.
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
        /// <param name="sItemID">税目资料ID</param>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every editable field is rewritten from oModel, so a field left at its default
                // overwrites the stored value.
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

                // A dot is appended to both numbers, so new 0102 and old 0101 are sent as '0102.'
                // and '0101.'; with HOldNumber empty, the old argument is just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber "+
                    "'"+MvarItemKey+"',"+
                    "'"+SqlStr(oModel.HNumber)+".',"+
                    "'"+SqlStr(HOldNumber)+".'",ref ClsPub.sExeReturnInfo);

                // Clears the flag on the parent now held in HParentID, which may differ from the
                // one before the edit.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);                
                oCn.Commit();
                return true;
            }
            catch(Exception e)
            {
                // Rolls back every statement of the edit, including the stored procedure call.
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
                // Stopped records are ignored and the record's own id is excluded, so saving an
                // unchanged number is not a clash; with id 0 the number is checked against all
                // active records.
                DataSet myds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlStr(sCode)+"'"+
                    " and HItemID<>"+sItemID.ToString(),MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (myds.Tables[0].Rows.Count==0)
                    return false;
                else
                {
                    // On a clash the found id overwrites oModel.HItemID, so a caller that later
                    // saves from oModel must reset it.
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

    //ITEM:税目基本资料

    /// <summary>
    /// 税目资料
    /// </summary>
    public class ClsGy_ItemTax_View:ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by GetInfo after each successful lookup.
        /// </summary>
        public ClsGy_ItemTax_Model omodel=new ClsGy_ItemTax_Model();
        private ClsCN oCn=new ClsCN();

        public ClsGy_ItemTax_View() //构造
        {
            MvarReportTitle="税目资料设置";
            MvarItemKey = "Gy_ItemTax";
            // The list query returns active records ordered by HItemID, with the code and name
            // columns aliased.
            SQLName="Select HItemID,HNumber 税目资料代码,HName 税目资料 from Gy_ItemTax where HStopflag=0 Order by HItemID "; 
        }

        public void Dispose()
        {
            // Only suppresses finalization; nothing is released.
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
        /// 从数据库中取税目资料记录，根据ItemID
        /// </summary>
        /// <param name="sItemID">税目资料ID</param>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The id is sent quoted, for example HItemID='7'.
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
        /// 取税目资料记录，根据HNumber
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Number lookup; like the other lookups it returns false on no match and leaves
                // omodel as it was.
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
        /// 取税目资料记录，根据HName
        /// </summary>
        public override bool GetInfoByName(string sName)
        {
            try
            {
                // Name lookup; if several records share the name, only the first row returned is
                // used.
                DataSet myds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HName='"+SqlStr(sName)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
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
        /// 取税目资料记录
        /// </summary>
        /// <param name="Ds">存放记录</param>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is built on each call, so values from a prior record never leak
                // into this one.
                omodel=new ClsGy_ItemTax_Model();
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
