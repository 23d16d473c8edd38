/*
 * Holds one item's fields and answers lookups against the database through a per-instance
 * SQLHelper.ClsCN object. GetInfoByName reads a field name from the h_v_Gy_DataInTmp_DuSubsidyItem
 * view, while the child, duplicate and delete methods query or change the Xt_Xtgnb table by id.
 * Queries are built by string concatenation, with single quotes doubled in string arguments.
 * Errors are caught and turned into empty or false results.
 */
using System;
using Pub_Class;
using System.Data;

namespace BaseSet
{
    public class ClsGy_DataInTmp_DuSubsidyItem
    {
        public string MvarItemKey
        {
            set { _mvarItemKey = value; }
            get { return _mvarItemKey; }
        }

        public string MvarReportTitle
        {
            set { _mvarReportTitle = value; }
            get { return _mvarReportTitle; }
        }

        private SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();

        public long HItemID;
        public string HNumber;
        public string HHelpCode;
        public string HName;
        public string HShortNumber;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HLevel;
        public long HParentID;
        public string HOldNumber;
        private string _mvarItemKey;
        private string _mvarReportTitle;

        public ClsGy_DataInTmp_DuSubsidyItem()
        {
            // These defaults only set the properties; the query methods below name their tables
            // directly.
            MvarItemKey = "Xt_Xtgnb";
            MvarReportTitle = "系统功能表设置";
        }

        public bool AddNew()
        {
            return true;
        }

        public bool ModifyByID(long sItemID)
        {
            return true;
        }

        public string GetInfoByName(string sName, int sColName)
        {
            string mvarSmDm = "";
            try
            {
                // Only sName needs quote doubling; sColName is an int, compared as a quoted
                // literal against HColName.
                DataSet RsTmp = oCN.RunProcReturn("Select * from h_v_Gy_DataInTmp_DuSubsidyItem Where HName='" + sName.ToString().Replace("'", "''") + "' and HColName='" + sColName.ToString() + "'", "h_v_Gy_DataInTmp_DuSubsidyItem");
                // No match returns "", the same as an exception, so callers cannot tell a miss
                // from a failure.
                if (RsTmp.Tables[0].Rows.Count == 0) return mvarSmDm;
                // When several rows match, only the first row's HFieldName is used.
                mvarSmDm = ClsPub.isStrNull(RsTmp.Tables[0].Rows[0]["HFieldName"]);

                return mvarSmDm;
            }
            catch (Exception)
            {
                return mvarSmDm;
            }
        }

        public bool HavChildCodes(long sItemID)
        {
            try
            {
                // Any row whose sjgnbm equals this id counts as a child; query errors also yield
                // false.
                DataSet RsTmp = oCN.RunProcReturn("Select id from Xt_Xtgnb Where sjgnbm='" + sItemID.ToString() + "'", "Xt_Xtgnb");
                if (RsTmp.Tables[0].Rows.Count == 0) return false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool HavParentCode(string sCode, long sItemID)
        {
            return true;
        }

        public bool HavSameNumber(long sItemID, string sNumber)
        {
            try
            {
                // Excluding the item's own id lets an unchanged number pass: item 5 saving "A01"
                // is a duplicate only if another id has gnbm "A01".
                DataSet RsTmp = oCN.RunProcReturn("Select id from Xt_Xtgnb Where id<>'" + sItemID.ToString() + "' and gnbm='" + (sNumber ?? "").Replace("'", "''") + "'", "Xt_Xtgnb");
                if (RsTmp.Tables[0].Rows.Count == 0) return false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteByID(long sItemID, ref string s)
        {
            try
            {
                // Returns true even when no row had that id; s is set only on failure.
                oCN.RunProc("Delete from Xt_Xtgnb where id='" + sItemID.ToString() + "'");
                return true;
            }
            catch (Exception ex)
            {
                s = ex.Message;
                return false;
            }
        }
    }
}
