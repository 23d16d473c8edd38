using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 15: the source-bill lists (Cls_S_*): Refresh opens frmHlpBillList over the list's view, its
    // condition dialog comes first, and the picked lines come back in oBillSelectColl.
    public class SourceBillTests
    {
        /// <summary>
        /// Runs a list's Refresh call as a user does: the condition dialog gets the conditions (field,
        /// comparison, value) and OK; on the list the lines that bPick takes are selected and 返回 is
        /// clicked (退出 when bPick is null). Gives the driver (its Messages) and the rows the list showed.
        /// </summary>
        internal static FormDriver Open(Cls_S_Xt_BaseBill oList, Func<Cls_S_Xt_BaseBill, bool> call, string[][] conds,
            Func<DataRowView, bool> bPick, out bool bResult, out DataView oRows)
        {
            using (FormDriver d = new FormDriver())
            {
                d.On<frmBillQueryCondition_New>(f =>
                {
                    DataGridView g = FormDriver.Field<DataGridView>(f, "grdCondition");
                    for (int i = 0; i < conds.Length; i++)
                    {
                        g.Rows[i].Cells[2].Value = conds[i][0];
                        g.Rows[i].Cells[3].Value = conds[i][1];
                        g.Rows[i].Cells[4].Value = conds[i][2];
                    }
                    FormDriver.Click(f, "cmdOK");
                });
                d.On<frmHlpBillList>(f => f.grdMain.DataSource != null, f =>
                {
                    f.grdMain.ClearSelection();
                    if (bPick == null) { FormDriver.Click(f, "tc"); return; }
                    foreach (DataGridViewRow r in f.grdMain.Rows) r.Selected = bPick((DataRowView)r.DataBoundItem);
                    FormDriver.Click(f, "fh");
                });
                bResult = call(oList);
                oRows = oList.oFrm.grdMain.DataSource as DataView;
                return d;
            }
        }

        static string Run(Cls_S_Xt_BaseBill oList, Func<Cls_S_Xt_BaseBill, bool> call)
        {
            bool b;
            DataView v;
            FormDriver d = Open(oList, call, new string[0][], null, out b, out v);
            if (d.Messages.Count > 0) return string.Join(" / ", d.Messages);
            return v == null ? "the list was not filled" : null;
        }

        [Fact]
        public void EveryListRunsItsQuery()
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<Cls_S_Xt_BaseBill>(Jobs.SourceBills))
            {
                Cls_S_Xt_BaseBill o = (Cls_S_Xt_BaseBill)Activator.CreateInstance(t);
                string s;
                if (o.ViewName != "" && (s = Run(o, x => x.Refresh(""))) != null) lFail.Add(t.Name + ".Refresh: " + s);
                if (o.ViewName2 != "" && (s = Run((Cls_S_Xt_BaseBill)Activator.CreateInstance(t), x => x.Refresh2(""))) != null) lFail.Add(t.Name + ".Refresh2: " + s);
                if (o.sShowItemSql.Trim() != "" && o.DisSourceBillList(" where 1=1") == null) lFail.Add(t.Name + ".DisSourceBillList: " + ClsPub.sExeReturnInfo);
            }
            Sweep.Check(lFail);
        }
    }
}
