/*
 * Stores holiday records in the Gy_Holiday table by building SQL text from the public oModel
 * fields, which a caller fills before calling AddNew or ModifyByID. Each write runs inside a
 * transaction on this class's own oCn. After the main statement, each write clears HEndflag on the
 * row whose HItemID equals oModel.HParentID. ModifyByID also expects HOldNumber to be set first,
 * because it passes the old and new numbers to h_p_Gy_UpdateNumber. HavParentCode looks for
 * another active row with a given number and copies that row's ID into oModel.HItemID.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using System;
    using System.Data;

    public class ClsGy_Holiday_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Every statement in a method goes through this one instance, so BeginTran, each RunProc
        /// and Commit or RollBack act on the same connection object.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Holiday_Model oModel = new ClsGy_Holiday_Model();
        public string HOldNumber;

        public ClsGy_Holiday_Ctl()
        {
            this.MvarItemKey="Gy_Holiday";
            this.MvarReportTitle="节假日设置";
            this.oModel=new ClsGy_Holiday_Model();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Day
        /// becomes O''Day. Null stays null, and concatenating null gives an empty string, so a null
        /// field is written as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue==null?null:sValue.Replace("'","''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Numeric fields go in unquoted through ToString, and booleans become 1 or 0.
                // HHolidayDate is written as quoted text, not as a typed date.
                oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HHolidayDate)  Values('"+SqlText(oModel.HNumber)+
                    "','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+
                    ","+Convert.ToString(oModel.HEndFlag?1:0)+","+Convert.ToString(oModel.HStopflag?1:0)+",'"+SqlText(oModel.HRemark)+"','"+SqlText(this.oModel.HHolidayDate)+"')",ref Pub_Class.ClsPub.sExeReturnInfo);
                // Runs after the insert inside the same transaction, so the new child row and the
                // parent's flag change commit or roll back together.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch(Exception e)
            {
                // Undoes every statement run since BeginTran, then passes the exception on, so
                // callers see an exception rather than a false return.
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update "+MvarItemKey+" set  HNumber='"+SqlText(oModel.HNumber)+"',HName='"+SqlText(oModel.HName)+"',HShortNumber='"+SqlText(oModel.HShortNumber)+
                    "',HHelpCode='"+SqlText(oModel.HHelpCode)+"',HLevel="+oModel.HLevel.ToString()+",HParentID="+oModel.HParentID.ToString()+",HEndflag="+Convert.ToString(oModel.HEndFlag?1:0)+
                    ",HStopflag="+Convert.ToString(oModel.HStopflag?1:0)+",HHolidayDate='"+SqlText(this.oModel.HHolidayDate)+"',HRemark= '"+SqlText(oModel.HRemark)+"' Where HItemID="+sItemID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);

                // Appends a period to both numbers before passing them, e.g. new 01 and old 02 are
                // sent as '01.' and '02.'. If HOldNumber was never set, it is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'",ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        public override bool HavParentCode(string sCode,Int64 sItemID)
        {
            try
            {
                // HItemID<> leaves out the record being edited, and only rows with HStopflag=0
                // count as a match.
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID.ToString(),MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
                if(Ds.Tables[0].Rows.Count==0)
                {
                    return false;
                }
                else
                {
                    // Side effect: the ID of the first matching row overwrites oModel.HItemID,
                    // replacing whatever the caller had placed there.
                    oModel.HItemID=Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
