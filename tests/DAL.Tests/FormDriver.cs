using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DAL.Tests
{
    /// <summary>
    /// Works the dialogs that a call opens, without a mouse (SendKeys does nothing under Mono): a
    /// timer on the test's thread looks at Application.OpenForms while the dialog's modal loop runs,
    /// and does each step, in order, on the first open form of the step's type that is ready for it.
    /// A message box is read (into Messages) and closed. Past the time limit every open form is
    /// closed, so a call that waits for a dialog comes back.
    /// </summary>
    internal sealed class FormDriver : IDisposable
    {
        readonly Timer oTimer = new Timer { Interval = 40 };
        readonly List<Func<bool>> lSteps = new List<Func<bool>>();
        int iStep;
        DateTime tEnd;
        public readonly List<string> Messages = new List<string>();
        readonly List<Form> lStrays = new List<Form>();

        /// <summary>
        /// The condition dialogs that the call under test opens. Any other is cancelled: a list
        /// (Cls_S_*) made but never shown leaves its frmHlpBillList's timer armed, and at the next
        /// message loop on the thread that opens the list's condition dialog.
        /// </summary>
        public Func<Form, bool> Mine;
        public bool Done { get { return iStep == lSteps.Count; } }

        public FormDriver(int iSeconds = 20)
        {
            tEnd = DateTime.Now.AddSeconds(iSeconds);
            oTimer.Tick += Tick;
            oTimer.Start();
        }

        /// <summary>A step: once a shown form of type T meets bReady, act on it.</summary>
        public FormDriver On<T>(Func<T, bool> bReady, Action<T> act) where T : Form
        {
            lSteps.Add(delegate
            {
                T f = Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible && (Mine == null || !(x is Pub_Control.frmBillQueryCondition_Base) || Mine(x)) && bReady(x));
                if (f == null) return false;
                // Run after this tick: a timer does not tick again inside its own handler, so a
                // dialog or message box that the act opens would never be worked.
                f.BeginInvoke((Action)(() => act(f)));
                return true;
            });
            return this;
        }

        public FormDriver On<T>(Action<T> act) where T : Form
        {
            return On<T>(f => true, act);
        }

        void Tick(object sender, EventArgs e)
        {
            Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
            if (oBox != null)
            {
                FieldInfo fText = oBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(fText != null ? Convert.ToString(fText.GetValue(oBox)) : oBox.Text);
                oBox.Close();
                if (tEnd > DateTime.Now.AddSeconds(1)) tEnd = DateTime.Now.AddSeconds(1);
                return;
            }
            foreach (Pub_Control.frmBillQueryCondition_Base f in Application.OpenForms.OfType<Pub_Control.frmBillQueryCondition_Base>()
                .Where(x => x.Visible && Mine != null && !Mine(x) && !lStrays.Contains(x)).ToList())
            {
                lStrays.Add(f);
                f.BeginInvoke((Action)(() => Click(f, "cmdCancel")));
            }
            if (DateTime.Now > tEnd)
            {
                Messages.Add("timed out at step " + iStep);
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList()) f.Close();
                tEnd = DateTime.MaxValue;
                return;
            }
            if (!Done && lSteps[iStep]()) iStep++;
        }

        /// <summary>Clicks a button or a tool strip button of the form by its field name.</summary>
        public static void Click(Form f, string sName)
        {
            object o = FindField(f.GetType(), f, sName);
            if (o is Button) ((Button)o).PerformClick();
            else if (o is ToolStripItem) ((ToolStripItem)o).PerformClick();
            else throw new ArgumentException(f.Name + " has no button " + sName);
        }

        static object FindField(Type t, object o, string sName)
        {
            for (; t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null) return fi.GetValue(o);
            }
            return null;
        }

        public static T Field<T>(Form f, string sName) where T : class
        {
            return FindField(f.GetType(), f, sName) as T;
        }

        public void Dispose()
        {
            oTimer.Stop();
            oTimer.Dispose();
        }
    }
}
