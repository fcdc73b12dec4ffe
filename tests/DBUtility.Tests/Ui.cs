/*
 * Runs every piece of test code on one background STA thread that hosts a WinForms message loop,
 * and scripts the modal windows that code opens. Run puts a delegate on a blocking queue, which a
 * 20 ms timer on that thread drains. It then blocks the test thread until the delegate and its
 * cleanup finish, and rethrows any failure. OnDialog arms a polling timer that waits for the next
 * visible modal form and hands it to a callback; AnswerMessages, SaveAs and Pick are built on it.
 * Get, Call and Click reach private fields and handlers by reflection, and Db wraps the SQLHelper
 * connection classes to seed and read tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DBUtility.Tests
{
    /// <summary>Runs test code on one UI thread with a message loop, and answers dialogs.</summary>
    public static class Ui
    {
        /// <summary>
        /// Hidden main form of the message loop; Run's cleanup disposes every other open form but
        /// never this one.
        /// </summary>
        private static Form oHost;
        private static Thread oThread;
        /// <summary>
        /// Filled by Run from test threads and drained only by the timer on the UI thread.
        /// </summary>
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new System.Collections.Concurrent.BlockingCollection<Action>();

        /// <summary>Starts the UI thread; its own timer takes the work, so no call crosses threads into the message loop.</summary>
        private static void Start()
        {
            // Once the thread exists, later calls return at once, so all Run calls share one
            // thread and one loop.
            if (oThread != null) return;
            oThread = new Thread(() =>
            {
                // Created on the new thread so its Tick fires there; each tick runs every queued
                // action in order.
                System.Windows.Forms.Timer oPoll = new System.Windows.Forms.Timer { Interval = 20 };
                oPoll.Tick += (s, e) =>
                {
                    Action a;
                    while (Work.TryTake(out a)) a();
                };
                oPoll.Start();
                // Zero opacity and no taskbar entry keep the host invisible, while Application.Run
                // keeps pumping until it closes.
                oHost = new Form { ShowInTaskbar = false, Opacity = 0 };
                Application.Run(oHost);
            });
            // WinForms needs a single-threaded apartment for features such as the common file
            // dialogs.
            oThread.SetApartmentState(ApartmentState.STA);
            // A background thread lets the test process exit while the loop is still running.
            oThread.IsBackground = true;
            oThread.Start();
        }

        public static void Run(Action act)
        {
            Start();
            Exception oError = null;
            ManualResetEvent oDone = new ManualResetEvent(false);
            Work.Add(() =>
            {
                try { act(); }
                catch (Exception e) { oError = e; }
                finally
                {
                    // Disposes OnDialog timers that never found a window, so they cannot answer a
                    // later test's dialog, and then disposes every form the test left open.
                    foreach (System.Windows.Forms.Timer t in Pending) t.Dispose();
                    Pending.Clear();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != oHost).ToList()) f.Dispose();
                    // An exception from the test body wins over one recorded by a dialog callback;
                    // DialogError is cleared so the next Run starts fresh.
                    oError = oError ?? DialogError;
                    DialogError = null;
                    oDone.Set();
                }
            });
            oDone.WaitOne();
            // Rethrown on the test thread with the same message and the original as its inner
            // exception.
            if (oError != null) throw new Exception(oError.Message, oError);
        }

        public static T Run<T>(Func<T> fun)
        {
            // Written on the UI thread and read only after Run has waited for the work to finish.
            T r = default(T);
            Run(() => { r = fun(); });
            return r;
        }

        private static Exception DialogError;
        private static readonly List<System.Windows.Forms.Timer> Pending = new List<System.Windows.Forms.Timer>();

        /// <summary>When the next modal window opens, hands it to act (on the UI thread); given up when Run ends.</summary>
        public static void OnDialog(Action<Form> act)
        {
            // Must be called from inside Run: a WinForms timer ticks on the thread that created
            // it, and Pending is shared with Run's cleanup on that thread.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            Pending.Add(t);
            t.Tick += (s, e) =>
            {
                // Polls while the code under test sits in its own ShowDialog loop; until a form is
                // both modal and visible, the tick returns and keeps polling.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                if (f == null) return;
                // Removed before act runs, so act can arm another OnDialog for a nested or
                // following window without this timer firing again.
                t.Stop();
                Pending.Remove(t);
                t.Dispose();
                try { act(f); }
                catch (Exception ex)
                {
                    // The first dialog failure is kept, and closing the form ends its ShowDialog
                    // so the blocked caller returns and Run cannot hang.
                    DialogError = DialogError ?? ex;
                    f.Close();
                }
            };
            t.Start();
        }

        /// <summary>Answers the next message boxes in turn, keeping their texts.</summary>
        public static List<string> AnswerMessages(params DialogResult[] answers)
        {
            List<string> oTexts = new List<string>();
            Answer(oTexts, answers);
            return oTexts;
        }

        private static void Answer(List<string> oTexts, DialogResult[] answers)
        {
            // One answer per window: with OK, OK the first box records its text, gets OK and arms
            // another watch; the second empties the queue and stops the chain.
            Queue<DialogResult> q = new Queue<DialogResult>(answers);
            Action<Form> next = null;
            next = f =>
            {
                // Text is the label-like controls joined by spaces, plus the private field that
                // MessageText reads.
                oTexts.Add(string.Join(" ", AllControls(f).Where(c => c is Label || c.GetType().Name.Contains("Label")).Select(c => c.Text)) + MessageText(f));
                // Setting DialogResult on a modal form closes it.
                f.DialogResult = q.Dequeue();
                if (q.Count > 0) OnDialog(next);
            };
            OnDialog(next);
        }

        private static string MessageText(Form f)
        {
            // Gives an empty string when the form's type has no such private field.
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return fi == null ? "" : Convert.ToString(fi.GetValue(f));
        }

        public static IEnumerable<Control> AllControls(Control c)
        {
            // Depth-first: each child comes before its own children.
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in AllControls(x)) yield return y;
            }
        }

        public static void Pump()
        {
            Wait(50);
        }

        /// <summary>Runs the message loop for about ms milliseconds (timers fire meanwhile).</summary>
        public static void Wait(int ms)
        {
            // DoEvents lets timers, including OnDialog pollers, fire while UI-thread code waits;
            // the body runs at least once even for 0.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < end);
        }

        /// <summary>Answers the next file dialog with sPath, and the iMessages message boxes that follow with Yes, keeping their texts.</summary>
        public static List<string> SaveAs(string sPath, int iMessages = 1)
        {
            List<string> oTexts = new List<string>();
            OnDialog(f =>
            {
                // The path goes into the last ComboBox of exactly that type. The message-box
                // answers are armed before Save is pressed, because the boxes open after the
                // click.
                AllControls(f).Where(c => c.GetType() == typeof(ComboBox)).Last().Text = sPath;
                Answer(oTexts, Enumerable.Repeat(DialogResult.Yes, iMessages).ToArray());
                AllControls(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
            return oTexts;
        }

        /// <summary>Presses the picker's OK after typing sFind into its find box; with null, cancels.</summary>
        public static void Pick(string sFind, Action<Pub_Control.frmHlpInfo_View> check = null)
        {
            OnDialog(f =>
            {
                Pub_Control.frmHlpInfo_View v = (Pub_Control.frmHlpInfo_View)f;
                if (sFind == null) { Click(v, "cmdCancel_Click"); return; }
                v.txtFindInfo.Text = sFind;
                if (check != null) check(v);
                Click(v, "cmdOK_Click");
            });
        }

        public static object Get(object o, string sName)
        {
            Type t = o.GetType();
            // Walks up the base types because GetField does not return private fields declared in
            // a base class; throws MissingMemberException if no level has the field.
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(sName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, sName);
        }

        public static T Get<T>(object o, string sName)
        {
            return (T)Get(o, sName);
        }

        public static object Call(object o, string sName, params object[] args)
        {
            MethodInfo m = null;
            // Each level is searched only among its own methods, matching name and argument count;
            // the first match wins among overloads.
            for (Type t = o.GetType(); m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == sName && x.GetParameters().Length == args.Length);
            }
            // Unwraps the reflection wrapper so the test sees the handler's own exception.
            try { return m.Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Presses key k in control c as the message loop hands it on: the form's and the control's pre-processing first, then the control.</summary>
        public static void Key(Control c, Keys k)
        {
            Message m = Message.Create(c.Handle, 0x100, (IntPtr)k, IntPtr.Zero);
            // The control's handle is created if needed. Only when pre-processing does not consume
            // the message is it delivered to the control's window procedure, and Pump then runs
            // whatever it triggered.
            if (c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed) c.WindowTarget.OnMessage(ref m);
            Pump();
        }

        public static void Click(object o, string sHandler)
        {
            // The handler gets a null sender and EventArgs.Empty, so it must take exactly two
            // parameters.
            Call(o, sHandler, null, EventArgs.Empty);
            Pump();
        }
    }

    /// <summary>SQL against the stand-in database, for setting up and reading test data.</summary>
    public static class Db
    {
        public static void Exec(string sSql)
        {
            // Each call makes a new connection object.
            new SQLHelper.ClsCN().RunProc(sSql);
        }

        public static void ExecK3(string sSql)
        {
            new SQLHelper.ClsCNK3().RunProc(sSql);
        }

        public static DataTable Query(string sSql)
        {
            // The result table is named "t"; only the first table is returned.
            return new SQLHelper.ClsCN().RunProcReturn(sSql, "t", null).Tables[0];
        }

        public static object Scalar(string sSql)
        {
            DataTable t = Query(sSql);
            // Returns null when the query yields no rows.
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        /// <summary>Empties the module's tables.</summary>
        public static void Clean()
        {
            foreach (string s in new[] { "Xt_CheckItem", "Xt_BillType", "Xt_CheckFlowMain", "Xt_CheckFlowSub", "Xt_CheckUserRight", "Gy_Czygl",
                "System_UserGroup", "Xt_grdField", "Xt_BillCheckRecord", "Xt_BillCounter", "Gy_AccPeriod", "Gy_PayPeriod" })
            {
                // Each listed table is emptied in turn by a plain delete.
                Exec("delete from " + s);
            }
        }
    }
}
