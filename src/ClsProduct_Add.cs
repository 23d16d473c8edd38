/*
 * Saves a product cost bill as one header row in Product_Base and one row each in Product_gyjd and
 * Product_material, all inside one transaction on oCn. A caller fills the three model objects and
 * then calls AddBill. AddBill reads the new header's identity back into omodel1.HInterID and uses
 * it as product_id for both child rows, so the header insert must come first. Text values are
 * placed into the SQL as quoted literals through SqlText.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;

namespace DAL
{
    /// <summary>
    ///  成品加工卡记录(费用单)
    /// </summary> 
    public class ClsProduct_Add : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header values for AddBill; its HInterID is overwritten with the new row's identity once
        /// the header is inserted.
        /// </summary>
        public Model.ClsProduct_Base omodel1 = new Model.ClsProduct_Base();
        /// <summary>
        /// Values for the 14 strg columns of the Product_gyjd row.
        /// </summary>
        public Model.ClsProduct_gyjd omodel2 = new Model.ClsProduct_gyjd();
        /// <summary>
        /// Values for the 16 strm columns of the Product_material row.
        /// </summary>
        public Model.ClsProduct_material omodel3 = new Model.ClsProduct_material();

        /// <summary>
        /// Connection whose transaction each bill method opens and then commits or rolls back.
        /// </summary>
        public SQLHelper.ClsCNK3 oCn = new SQLHelper.ClsCNK3();

        /// <summary>
        /// Sets the view keys, report title and bill type that the base bill class uses for this
        /// bill.
        /// </summary>
        public ClsProduct_Add()
        {
            //网格显示时对应的视图名
            this.MvarItemKeySub = "Product_Base";
            //在修改单据权限时,设置子视图名Key
            this.MvarItemKeySub2 = "";
            //单据权限相关2,不用于修改单据
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Product_Base";
            this.MvarReportTitle = "费用单明细记录";
            //单据类型
            this.BillType = "18020";
        }
        ~ClsProduct_Add()
        {
        }

        /// <summary>
        /// Converts any value to text and doubles each single quote so it can sit inside a quoted
        /// SQL literal, e.g. it's becomes it''s; a null value becomes an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 作废删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns> 
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                oCn.RollBack();
                throw Ex;
            }
        }

        public override bool AddBill(ref string sReturn)
        {
            try
            {
                DataSet tDs = new DataSet();

                oCn.BeginTran();
                //提交单据主表数据
                oCn.RunProc("Insert Into Product_Base (kname,pname,ptuhao,jixing,pcolour,qita) " +
                       " values('" + SqlText(omodel1.kname) + "','" + SqlText(omodel1.pname) + "','" + SqlText(omodel1.ptuhao) + "','" + SqlText(omodel1.jixing) + "','" + SqlText(omodel1.pcolour) + "','" + SqlText(omodel1.qita) + "') ");
                // 获得Product_Base的Hinterid
                tDs = oCn.RunProcReturn("select @@IDENTITY", "Product_Base");
                // Without an identity row the header cannot be linked, so the transaction is
                // undone and false is returned before any child row is written.
                if (tDs == null || tDs.Tables[0].Rows.Count == 0)
                {
                    oCn.RollBack();
                    return false;
                }
                // The identity is read right after the header insert and before the child inserts,
                // because @@IDENTITY reports the last identity made in the session and a later
                // insert could replace it.
                omodel1.HInterID = Pub_Class.ClsPub.isLong(tDs.Tables[0].Rows[0][0]);

                // Child rows carry the header's identity as an unquoted number in product_id.
                oCn.RunProc("Insert Into Product_gyjd (product_id,strg1,strg2,strg3,strg4,strg5,strg6,strg7,strg8,strg9,strg10,strg11,strg12,strg13,strg14) " +
                        " values(" + omodel1.HInterID.ToString() + ",'" + SqlText(omodel2.strg1) + "','" + SqlText(omodel2.strg2) + "','" + SqlText(omodel2.strg3) + "','" + SqlText(omodel2.strg4) + "','" + SqlText(omodel2.strg5) + "','" + SqlText(omodel2.strg6) + "','" + SqlText(omodel2.strg7) + "','" + SqlText(omodel2.strg8) + "','" + SqlText(omodel2.strg9) + "','" + SqlText(omodel2.strg10) + "','" + SqlText(omodel2.strg11) + "','" + SqlText(omodel2.strg12) + "','" + SqlText(omodel2.strg13) + "','" + SqlText(omodel2.strg14) + "') ");

                oCn.RunProc("Insert Into Product_material (product_id,strm1,strm2,strm3,strm4,strm5,strm6,strm7,strm8,strm9,strm10,strm11,strm12,strm13,strm14,strm15,strm16) " +
                        " values(" + omodel1.HInterID.ToString() + ",'" + SqlText(omodel3.strm1) + "','" + SqlText(omodel3.strm2) + "','" + SqlText(omodel3.strm3) + "','" + SqlText(omodel3.strm4) + "','" + SqlText(omodel3.strm5) + "','" + SqlText(omodel3.strm6) + "','" + SqlText(omodel3.strm7) + "','" + SqlText(omodel3.strm8) + "','" + SqlText(omodel3.strm9) + "','" + SqlText(omodel3.strm10) + "','" + SqlText(omodel3.strm11) + "','" + SqlText(omodel3.strm12) + "','" + SqlText(omodel3.strm13) + "','" + SqlText(omodel3.strm14) + "','" + SqlText(omodel3.strm15) + "','" + SqlText(omodel3.strm16) + "') ");

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;

            }
            catch (Exception Ex)
            {
                // On any failure the message is passed back through sReturn, the transaction is
                // rolled back and the exception goes on to the caller.
                sReturn = Ex.Message;
                oCn.RollBack();
                throw Ex;
            }
        }
    }
}
