using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// What the form tests share: a small lookup list, a hook that acts on the next modal form
    /// once it is open, and access to a form's own controls.
    /// </summary>
    static class Forms
    {
        public static DataTable Units()
        {
            DataTable table = new DataTable("dm_don_vi");
            table.Columns.Add("ma");
            table.Columns.Add("ten");
            table.Columns.Add("ky_hieu");
            table.Columns.Add("active", typeof(int));
            table.Columns.Add("chon", typeof(int));
            table.Rows.Add("DV01", "Phòng Hành chính", "PHC", 0, 1);
            table.Rows.Add("DV02", "Phòng Đào tạo", "PDT", 1, 0);
            table.Rows.Add("DV03", "Phòng Tài chính", "PTC", 1, 1);
            table.Rows.Add("DV04", "Khoa Công nghệ", "KCN", 1, 0);
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// Runs act on the modal form that the caller is about to open, from inside its loop.
        /// </summary>
        public static void OnModal(Action<Form> act)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form modal = null;
                foreach (Form form in Application.OpenForms)
                    if (form.Modal) modal = form;
                if (modal == null) return;
                timer.Stop();
                act(modal);
            };
            timer.Start();
        }

        /// <summary>
        /// The Enter key as a form handles it: through its dialog keys.
        /// </summary>
        public static void PressEnter(Form form)
        {
            typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { Keys.Enter });
        }

        /// <summary>
        /// A key pressed on a control, from its KeyDown event on.
        /// </summary>
        public static void Press(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                           .Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Click(object form, string linkName)
        {
            form.GetType().GetMethod(linkName + "_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, null });
        }
    }
}
