/*
 * Stores maintenance-item records in the Gy_Maintain table from the public oModel fields, using
 * hand-built SQL text. AddNew and ModifyByID each open a transaction on oCn, write the row, and
 * then set HEndflag=0 on the row named by oModel.HParentID before committing. ModifyByID also
 * calls h_p_Gy_UpdateNumber with the new number and HOldNumber, so the caller must set HOldNumber
 * before the call. HavParentCode reports whether another active row already uses a number.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using System;
    using System.Data;

    public class ClsGy_Maintain_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// A single connection instance per object, so BeginTran, every RunProc and Commit or
        /// RollBack share it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Maintain_Model oModel = new ClsGy_Maintain_Model();
        public string HOldNumber;

        public ClsGy_Maintain_Ctl()
        {
            this.MvarItemKey="Gy_Maintain";
            this.MvarReportTitle="保养项目设置";
            this.oModel=new ClsGy_Maintain_Model();
        }

        /// <summary>
        /// Turns each ' into '' so text stays inside its SQL quotes. A null value remains null and
        /// ends up as '' once concatenated.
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
                // Same column set as the holiday table but without a date. IDs and level are
                // written unquoted, and the two flags are written as 1 or 0.
                oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+SqlText(oModel.HNumber)+
                    "','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+
                    ","+Convert.ToString(oModel.HEndFlag?1:0)+","+Convert.ToString(oModel.HStopflag?1:0)+",'"+SqlText(oModel.HRemark)+"')",ref Pub_Class.ClsPub.sExeReturnInfo);
                // Sits inside the transaction after the insert. If HParentID matches no row, this
                // update changes nothing.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch(Exception e)
            {
                // Rolls back both statements before the exception propagates. The method never
                // returns false.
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
                    ",HStopflag="+Convert.ToString(oModel.HStopflag?1:0)+",HRemark= '"+SqlText(oModel.HRemark)+"' Where HItemID="+sItemID.ToString(),ref Pub_Class.ClsPub.sExeReturnInfo);

                // Both numbers get a trailing period, e.g. A1 and A0 become 'A1.' and 'A0.'. This
                // runs after the row update, so the new HNumber is already stored when the
                // procedure runs.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'",ref Pub_Class.ClsPub.sExeReturnInfo);

                // Runs the parent HEndflag update again after the edit, because HParentID may have
                // been changed by the update above.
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
                // Excludes the current record through HItemID<> sItemID and ignores stopped rows,
                // so passing 0 for a new record checks against every active row.
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID.ToString(),MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
                if(Ds.Tables[0].Rows.Count==0)
                {
                    return false;
                }
                else
                {
                    // Records the first clashing row's ID in oModel.HItemID, overwriting the value
                    // held there.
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
