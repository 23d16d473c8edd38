/*
 * Saves Gy_Property rows, and each row also carries HPropertyTypeID. Callers set oModel, plus
 * HOldNumber when editing, and then call AddNew or ModifyByID. Both methods wrap their statements
 * in one transaction on oCn, and on any exception they roll back and rethrow. Each save also
 * clears HEndflag on the row whose HItemID equals oModel.HParentID. HavParentCode reports whether
 * a different non-stopped row already uses a given number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using SQLHelper;//2010/4/27 增加
using Model;//2010/4/27 增加
using Pub_Class;

namespace DAL
{
  public  class ClsGy_Property_Ctl:ClsGy_Base_Ctl
    {
       public Model.ClsGy_Property_Model oModel = new Model.ClsGy_Property_Model();
        public ClsGy_Property_Ctl()
        {
            // Every statement in this class targets the table named in MvarItemKey.
            MvarItemKey = "Gy_Property";
            MvarReportTitle ="辅助属性设置";
            oModel = new ClsGy_Property_Model();
        }

        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the pre-edit number, which must be set before ModifyByID. A null value reaches the
        /// procedure as a lone "." after SqlText.
        /// </summary>
        public string HOldNumber;

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 辅助属性保存新增
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                //开始事务
                oCn.BeginTran();
                // HPropertyTypeID goes in as an unquoted number, and the two flags as 1 or 0.
                // HItemID is not supplied.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HPropertyTypeID)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HPropertyTypeID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Runs inside the insert's transaction, so the flag change and the new row succeed
                // or fail together.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
    

        /// <summary>
        /// 修改辅助属性保存并且级联修改下级辅助属性代码
        /// </summary>
        /// <param name="sItemID">辅助属性内码</param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                //开始事务
                oCn.BeginTran();

                // Writes every model column, including HPropertyTypeID, onto the row given by
                // sItemID rather than oModel.HItemID.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HPropertyTypeID=" + oModel.HPropertyTypeID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Appends a dot to both numbers. For example, new A1 and old A0 are sent as 'A1.'
                // and 'A0.', after the row update in the same transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// 修改保存时检查非当前条目是否有同样的编码
        /// </summary>
        /// <param name="sCode">辅助属性代码</param>
        /// <param name="sItemID">辅助属性内码</param>
        /// <returns>找到返回TRUE，未找到FALSE</returns>
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>"+sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);

                // An empty result means no other non-stopped row uses sCode.
                if (dsTemp.Tables[0].Rows.Count ==0) return false;
                // Writes the conflicting row's id into oModel.HItemID. For example, code 03
                // checked for item 4 while item 9 holds it returns true and leaves 9 there.
                oModel.HItemID = Convert.ToInt64(dsTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
            
        }

    }
}
