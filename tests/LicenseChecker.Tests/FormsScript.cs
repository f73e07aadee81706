using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LicenseChecker.Tests
{
    /// <summary>
    /// Drives the modal dialogs from a Windows Forms timer, as a user would: each step waits for its form
    /// in Application.OpenForms, then acts on it. Message boxes are read and closed, their texts kept in
    /// Messages. Create it on the thread that opens the dialogs, before opening them.
    /// </summary>
    sealed class FormsScript : IDisposable
    {
        readonly Queue<KeyValuePair<Func<Form>, Action<Form>>> m_Steps = new Queue<KeyValuePair<Func<Form>, Action<Form>>>();
        readonly Timer m_Timer = new Timer() { Interval = 100 };
        readonly Stopwatch m_Watch = Stopwatch.StartNew();

        public List<string> Messages { get; } = new List<string>();

        public bool Done => m_Steps.Count == 0;

        public FormsScript()
        {
            m_Timer.Tick += (s, e) => Tick();
            m_Timer.Start();
        }

        /// <summary>
        /// When the form named p_name is open, act on it
        /// </summary>
        public FormsScript On(string p_name, Action<Form> p_action)
        {
            m_Steps.Enqueue(new KeyValuePair<Func<Form>, Action<Form>>(() => Open(f => f.Name == p_name), p_action));
            return this;
        }

        /// <summary>
        /// When a message box is open, keep its text and close it
        /// </summary>
        public FormsScript Message()
        {
            m_Steps.Enqueue(new KeyValuePair<Func<Form>, Action<Form>>(() => Open(IsMessageBox), f =>
            {
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.Close();
            }));
            return this;
        }

        /// <summary>
        /// When an open file dialog is open, type the file's path and press Open
        /// </summary>
        public FormsScript OnOpenFileDialog(string p_path)
        {
            m_Steps.Enqueue(new KeyValuePair<Func<Form>, Action<Form>>(() => Open(f => f.Text == "Open"), f =>
            {
                var controls = All(f).ToList();
                controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = p_path;
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }));
            return this;
        }

        static IEnumerable<Control> All(Control p_parent)
        {
            return p_parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static T Find<T>(Form p_form, string p_name) where T : Control
        {
            return (T)p_form.Controls.Find(p_name, true).Single();
        }

        /// <summary>
        /// Raises a control's Click, as a mouse click on it does
        /// </summary>
        public static void Click(Control p_control)
        {
            Raise(p_control, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Raises a control's KeyPress, as typing the key in it does
        /// </summary>
        public static void KeyPress(Control p_control, char p_key)
        {
            Raise(p_control, "OnKeyPress", new KeyPressEventArgs(p_key));
        }

        static void Raise(Control p_control, string p_method, EventArgs p_args)
        {
            typeof(Control).GetMethod(p_method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p_control, new object[] { p_args });
        }

        static bool IsMessageBox(Form p_form)
        {
            return p_form.GetType().FullName.Contains("MessageBox");
        }

        static Form Open(Func<Form, bool> p_match)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && p_match(f));
        }

        void Tick()
        {
            if (m_Watch.Elapsed > TimeSpan.FromSeconds(30))
            {
                // a step that never came: close everything, the test then fails on Done
                m_Timer.Stop();
                foreach (var form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                {
                    form.Close();
                }
                return;
            }
            if (m_Steps.Count == 0)
            {
                return;
            }
            var step = m_Steps.Peek();
            var found = step.Key();
            if (found == null)
            {
                return;
            }
            // run after this tick, since Mono fires no tick while one runs: a step that opens a modal
            // box then leaves the timer free to go on within the box's loop
            m_Steps.Dequeue();
            found.BeginInvoke((Action)(() => step.Value(found)));
        }

        public void Dispose()
        {
            m_Timer.Stop();
            m_Timer.Dispose();
            // a refused sign-in calls Application.Exit, whose quit message would end the next dialog
            Application.DoEvents();
        }
    }
}
