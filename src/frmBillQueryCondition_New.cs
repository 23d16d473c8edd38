/*
 * Handles F7 lookups on the condition grid of a bill query form. The handler acts only when the
 * cursor is in the value column (index 4). It reads the caption in column 2 and picks the matching
 * lookup view (warehouse, department, process, group, supplier, customer, currency, employee,
 * material or unit) or a date dialog. When the user makes a selection, it writes the trimmed code
 * (HNumber) or name (HName) into the value cell. It then copies the cell's text into the active
 * editing control, so the editor and the cell agree.
 */
using System;
using System.Windows.Forms;


using Pub_Class;
using DBUtility;

namespace DAL
{
    public partial class frmBillQueryCondition_New : Pub_Control.frmBillQueryCondition_Base
    {
        public frmBillQueryCondition_New()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 快捷键处理
        /// </summary>
        public override void Sub_GridKeyView(int sKeyCode, int sRow, int sCol, DataGridView grdCondition, DataGridViewTextBoxEditingControl oEdit)
        {
            // All ten lookup views are created on every call, whatever the key or column. At most
            // one of them is shown, chosen by the caption.
            ClsIF_Department_View oDept = new ClsIF_Department_View();          //部门
            ClsIF_Customer_View oCust = new ClsIF_Customer_View();              //客户
            ClsIF_Currency_View oCurr = new ClsIF_Currency_View();              //币别
            ClsIF_Employee_View oEmployee = new ClsIF_Employee_View();          //职员
            ClsIF_Material_View oMater = new ClsIF_Material_View();            //物料
            ClsIF_Unit_View oUnit = new ClsIF_Unit_View();                      //计量单位
            ClsIF_Group_View oGroup = new ClsIF_Group_View();                    //班组
            ClsIF_Process_View oProcess = new ClsIF_Process_View();              //工序
            ClsIF_Supplier_View oSuppiler = new ClsIF_Supplier_View();          //供应商
            ClsIF_Warehouse_View oWarehouse = new ClsIF_Warehouse_View();            //仓库

            // The caption is read from column 2 and the value is written to column 4. A key press
            // in any other column returns at once and changes nothing.
            const int sColCaption = 2;
            const int sColValue = 4;

            if (sCol != sColValue) return;

            // sKeyCode is compared against System.Windows.Forms.Keys values: 118 is Keys.F7 and
            // 117 is Keys.F6.
            switch (sKeyCode)
            {
                case 118:   //F7
                    // The caption must match a case label exactly, character for character. An
                    // unlisted caption leaves the cell as it is, but the copy to oEdit below still
                    // runs. If the caption cell's Value is null, ToString throws a
                    // NullReferenceException.
                    switch (grdCondition.Rows[sRow].Cells[sColCaption].Value.ToString())
                    {
                        // Captions that end in 代码 receive the picked record's HNumber; plain
                        // captions and those ending in 名称 receive HName. For example, 收料仓库代码 opens
                        // the warehouse view and stores HNumber, while 收料仓库 opens the same view
                        // and stores HName.
                        case "仓库代码":
                        case "收料仓库代码":
                        case "发料仓库代码":
                        case "发货仓库代码":
                        case "调入仓库代码":
                        case "调出仓库代码":
                            // The value cell is written only when RefreshView returns true.
                            // Otherwise the existing value stays, and the same holds in every case
                            // below.
                            if (oWarehouse.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oWarehouse.oModel.HNumber.Trim();
                            }
                            break;
                        case "仓库":
                        case "收料仓库":
                        case "发料仓库":
                        case "发货仓库":
                        case "调入仓库":
                        case "调出仓库":
                            if (oWarehouse.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oWarehouse.oModel.HName.Trim();
                            }
                            break;
                        // 生产车间名称 and 生产车间代码 use the same department view as 部门.
                        case "部门":
                        case "部门名称":
                        case "生产车间名称":
                            if (oDept.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oDept.oModel.HName.Trim();
                            }
                            break;
                        case "部门代码":
                        case "生产车间代码":
                            if (oDept.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oDept.oModel.HNumber.Trim();
                            }
                            break;
                        // In this form, process and group lookups use ClsIF_Process_View and
                        // ClsIF_Group_View.
                        case "工序":
                        case "工序名称":
                            if (oProcess.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oProcess.oModel.HName.Trim();
                            }
                            break;
                        case "工序代码":
                            if (oProcess.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oProcess.oModel.HNumber.Trim();
                            }
                            break;
                        case "班组":
                        case "班组名称":
                            if (oGroup.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oGroup.oModel.HName.Trim();
                            }
                            break;
                        case "班组代码":
                            if (oGroup.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oGroup.oModel.HNumber.Trim();
                            }
                            break;
                        case "供应商":
                        case "供应商名称":

                            if (oSuppiler.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oSuppiler.oModel.HName.Trim();
                            }
                            break;
                        case "供应商代码":

                            if (oSuppiler.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oSuppiler.oModel.HNumber.Trim();
                            }
                            break;
                        case "客户":
                        case "客户名称":
                            if (oCust.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCust.oModel.HName.Trim();
                            }
                            break;
                        case "客户代码":
                            if (oCust.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCust.oModel.HNumber.Trim();
                            }
                            break;
                        case "币别":
                        case "币别名称":
                        case "货币":
                            if (oCurr.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCurr.oModel.HName.Trim();
                            }
                            break;
                        case "币别代码":
                        case "货币代码":
                            if (oCurr.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCurr.oModel.HNumber.Trim();
                            }
                            break;
                        // All of these role captions share one employee view. Only the 代码/名称 form
                        // of the caption decides whether HNumber or HName is stored.
                        case "业务员":
                        case "业务员名称":
                        case "职员":
                        case "职员名称":
                        case "主管":
                        case "负责人":
                        case "保管员":
                        case "验收员":
                        case "领料员":
                        case "经办人":
                        case "操作员名称":
                        case "主管名称":
                            if (oEmployee.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oEmployee.oModel.HName.Trim();
                            }
                            break;
                        case "业务员代码":
                        case "主管代码":
                        case "负责人代码":
                        case "保管员代码":
                        case "验收员代码":
                        case "领料员代码":
                        case "经办人代码":
                        case "操作员代码":
                        case "职员代码":
                            if (oEmployee.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oEmployee.oModel.HNumber.Trim();
                            }
                            break;
                        // The material view exposes its record as omodel, in lower case, while the
                        // other views use oModel.
                        case "物料名称":
                        case "主件物料名称":
                            if (oMater.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oMater.omodel.HName.Trim();
                            }
                            break;
                        case "物料代码":
                        case "主件物料代码":
                            if (oMater.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oMater.omodel.HNumber.Trim();
                            }
                            break;

                        // The 主件 captions use the same unit view as the plain unit captions.
                        case "计量单位":
                        case "计量单位名称":
                        case "主件计量单位名称":
                            if (oUnit.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oUnit.oModel.HName.Trim();
                            }
                            break;
                        case "计量单位代码":
                        case "主件计量单位代码":
                            if (oUnit.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oUnit.oModel.HNumber.Trim();
                            }
                            break;
                        // Date captions open FrmSelectDate as a modal dialog instead of a lookup
                        // view. The cell is written only when the dialog reports isSelected.
                        case "日期":
                        case "单据日期":

                            DBUtility.FrmSelectDate ofrmSelDate = new FrmSelectDate();
                            ofrmSelDate.ShowDialog();
                            if (ofrmSelDate.isSelected)
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = ofrmSelDate.MC1.SelectionStart.ToShortDateString();
                                grdCondition.Rows[sRow].Cells[sColValue].Value = ofrmSelDate.MC1.SelectionEnd.ToShortDateString();
                            }
                            break;
                    }
                    // Runs after every F7 in the value column, matched or not. While a cell is
                    // being edited, DataGridView shows and later commits the editing control's
                    // text, so without this line the picked value would not show in the editor and
                    // could be overwritten when editing ends. isStrNull turns the cell's object
                    // value into text.
                    oEdit.Text = ClsPub.isStrNull(grdCondition.Rows[sRow].Cells[sColValue].Value);
                    break;
                // F6 shows only a message box; it changes neither the grid nor the editor.
                case 117:
                    System.Windows.Forms.MessageBox.Show("此功能尚未开放！", "提示");
                    break;
            }

        }

    }
}
