/*
 * Stores customer-to-material relation records in Gy_MateNumRelation, writing the common coding
 * fields plus HCusID and HMaterID from the public oModel. AddNew and ModifyByID each wrap their
 * statements in one oCn transaction, rolling back and rethrowing on an exception. After the main
 * statement, each method clears HEndflag on the row whose HItemID is oModel.HParentID. ModifyByID
 * then runs h_p_Gy_UpdateNumber with the new number and HOldNumber, which must be set first.
 * HavParentCode finds another active row holding a given number.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using System;
    using System.Data;

    public class ClsGy_MateNumRelation_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// All statements of a method run through this single instance, which lets BeginTran and
        /// Commit bracket them.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_MateNumRelation_Model oModel = new ClsGy_MateNumRelation_Model();
        public string HOldNumber;

        public ClsGy_MateNumRelation_Ctl()
        {
            this.MvarItemKey="Gy_MateNumRelation";
            this.MvarReportTitle="客户对应物料设置";
            this.oModel=new ClsGy_MateNumRelation_Model();
        }

        /// <summary>
        /// Escapes single quotes by doubling them, e.g. it's becomes it''s. Null passes through and
        /// is concatenated as an empty quoted string.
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
                // HCusID and HMaterID are appended unquoted as numbers, so they must hold values
                // the table columns accept. Text fields go through SqlText.
                oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HCusID,HMaterID)  Values('"+SqlText(oModel.HNumber)+"','"+
                    SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+Convert.ToString(oModel.HEndFlag?1:0)+","+
                    Convert.ToString(oModel.HStopflag?1:0)+",'"+SqlText(oModel.HRemark)+"',"+oModel.HCusID.ToString()+","+this.oModel.HMaterID.ToString()+")",ref Pub_Class.ClsPub.sExeReturnInfo);

                // Part of the same transaction as the insert. A failure here also undoes the new
                // row.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch(Exception e)
            {
                // Reverts the insert and the parent update, then rethrows the exception.
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The relation columns HCusID and HMaterID are rewritten together with the coding
                // fields in the same statement.
                oCn.RunProc("Update "+MvarItemKey+" set  HNumber='"+SqlText(oModel.HNumber)+"',HName='"+SqlText(oModel.HName)+"',HShortNumber='"+SqlText(oModel.HShortNumber)+"',HHelpCode='"+SqlText(oModel.HHelpCode)+"',HLevel="+oModel.HLevel.ToString()+
                    ",HParentID="+oModel.HParentID.ToString()+",HEndflag="+Convert.ToString(oModel.HEndFlag?1:0)+",HStopflag="+Convert.ToString(oModel.HStopflag?1:0)+",HCusID="+oModel.HCusID.ToString()+
                    ",HMaterID="+this.oModel.HMaterID.ToString()+",HRemark= '"+SqlText(oModel.HRemark)+"' Where HItemID="+sItemID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);

                // A period is appended to both numbers, e.g. C1 over C0 is sent as 'C1.' and
                // 'C0.'. A null HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'",ref Pub_Class.ClsPub.sExeReturnInfo);

                // Because this follows the edit, the parent named by the possibly changed
                // HParentID is the row whose HEndflag gets cleared.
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
                // Matches on HNumber only, not on HCusID or HMaterID. The current ID and rows with
                // HStopflag set are excluded.
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID.ToString(),MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
                if(Ds.Tables[0].Rows.Count==0)
                {
                    return false;
                }
                else
                {
                    // The found row's ID replaces oModel.HItemID, so callers can read which record
                    // clashes.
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
