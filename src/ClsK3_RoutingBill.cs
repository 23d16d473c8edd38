/*
 * Reads a routing bill for display and checks whether a material already has a routing. ShowBill
 * queries the view h_v_k3_RoutingList twice with the same HInterID. It takes the header from the
 * first row and builds one process-step line from every row. IsExistRouting checks the
 * Gy_RoutingBillMain table named in the constructor, not the view.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using System.Collections.Generic;
using Model;
using System.Data.SqlClient;


namespace DAL
{

    public class ClsK3_RoutingBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header model overwritten by each ShowBill call.
        /// </summary>
        public ClsK3_RoutingBillMain omodel = new Model.ClsK3_RoutingBillMain();
        /// <summary>
        /// Process steps in hsubid order, rebuilt by ShowBill.
        /// </summary>
        public List<ClsK3_RoutingBillSub> DetailColl = new List<ClsK3_RoutingBillSub>();
        public ClsK3_RoutingBill()
            : base()
        {
            MvarItemKeySub = "Gy_RoutingBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The main key names the table used by IsExistRouting, while ShowBill reads the view
            // instead.
            MvarItemKey = "Gy_RoutingBillMain";

            MvarReportTitle = "工艺路线";
            BillType = "3301";
        }
        ~ClsK3_RoutingBill()
        {
            DetailColl = null;
        }
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            return true;
        }
        public override bool AddBill(ref string sReturn)
        {
            return true;
        }
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Several view columns have Chinese captions, such as the bill number and routing
                // name. The strings used to index them must match the view's column names exactly,
                // or the row lookup throws.
                DataSet dsDetail = oCn.RunProcReturn("Select * from h_v_k3_RoutingList Where HInterID=" + lngBillKey.ToString(), "h_v_k3_RoutingList");
                if (dsDetail.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = dsDetail.Tables[0].Rows[0]["单据号"].ToString().Trim();
                omodel.HName = dsDetail.Tables[0].Rows[0]["工艺名称"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HMaterID"].ToString());


                // The same view is queried again, now ordered by hsubid. DetailColl therefore
                // follows that order, even though each line stores HEntryID.
                DataSet dsSub = oCn.RunProcReturn("Select * from h_v_k3_RoutingList Where HInterID=" + lngBillKey.ToString() + " Order by hsubid "
                   , "h_v_k3_RoutingList");
                // Clearing after the query keeps steps from a previously shown routing out of the
                // list.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsK3_RoutingBillSub Sub = new ClsK3_RoutingBillSub();
                    Sub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    Sub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    Sub.HProcID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HProcID"]);
                    Sub.HProcNumber = dsSub.Tables[0].Rows[i]["工序代码"].ToString().Trim();
                    Sub.HProcName =dsSub.Tables[0].Rows[i]["工序名称"].ToString().Trim();
                    Sub.HCenterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HCenterID"]);
                    Sub.HCenterNumber = dsSub.Tables[0].Rows[i]["工作中心代码"].ToString().Trim();
                    Sub.HCenterName = dsSub.Tables[0].Rows[i]["工作中心名称"].ToString().Trim();
                    // Process number and run time are read as integers and work quantity as single
                    // precision, so fractional run times are not kept as fractions.
                    Sub.HProcNo = ClsPub.isInt(dsSub.Tables[0].Rows[i]["工序号"]);
                    Sub.HUnitTime =ClsPub.isInt( dsSub.Tables[0].Rows[i]["运行时间"]);
                    Sub.HWorkQty = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["加工数量"]);
                    Sub.HRemark = dsSub.Tables[0].Rows[i]["备注"].ToString().Trim();
                    Sub.HTimeUnit = ClsPub.isInt(dsSub.Tables[0].Rows[i]["HTimeUnit"]) ;
                    Sub.HTimeUnitNumber = dsSub.Tables[0].Rows[i]["时间单位代码"].ToString().Trim();
                    Sub.HTimeUnitName = dsSub.Tables[0].Rows[i]["时间单位"].ToString().Trim();
                    DetailColl.Add(Sub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // The message is stored in the caller's ref variable before the exception
                // propagates.
                sReturn = er.Message;
                throw er;
            }
        }
        /// <summary>
        /// 是否存在相同的工艺路线
        /// </summary>
        /// <param name="HMaterID"></param>
        /// <returns></returns>
        public bool IsExistRouting(long HMaterID)
        {
            DataSet dsDetail = new DataSet();
            // Returns true when at least one Gy_RoutingBillMain row has this HMaterID, and false
            // when none does. Any value, including zero, is accepted and simply looked up.
            dsDetail = oCn.RunProcReturn("select * from Gy_RoutingBillMain where hmaterid=" + HMaterID.ToString(), "Gy_RoutingBillMain");
            if (dsDetail.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
