/*
 * Reads every row of the h_v_Sc_LEDBoardDisplay view for an LED board, ordered by production line,
 * date and priority, through its own ClsCN connection cast to ClsSqlHelper.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;



namespace DAL
{
    /// <summary>
    /// LED数据包装
    /// </summary>
    public class ClsSc_LEDInfoBoard
    {

        private ClsCN oCn = new ClsCN();


        /// <summary>
        /// 显示信息
        /// </summary>
        /// <returns></returns>
        public DataSet ShowBill(ref string sReturn)
        {

            try
            {

                //显示主表
                DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from h_v_Sc_LEDBoardDisplay order by 产线,日期,优先级", "h_v_Sc_LEDBoardDisplay");
                // Both an empty result and an exception return null, so callers can tell them
                // apart only by the text left in sReturn.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "记录未找到！";
                    return null;
                }
                sReturn = "显示成功！";
                return ds;

            }
            catch (Exception e)
            {
                sReturn = e.Message;

                return null;
            }
        }


    }
}
