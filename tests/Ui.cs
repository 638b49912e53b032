using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NotepadExpress.Tests
{
    /// <summary>
    /// Drives the program as a user does: the main window, its menus, dialogs and editor.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Method to start the main window as the program does, shown.
        /// </summary>
        public static MainForm Start()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Method to run a menu item of a window by its name.
        /// </summary>
        public static void Menu(Form form, String name)
        {
            form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Name == name).PerformClick();
        }

        /// <summary>
        /// Method to get the selected tab page of the main window.
        /// </summary>
        public static TabPageEx Tab(MainForm form)
        {
            return (TabPageEx)form.GetTabControl().SelectedTab;
        }

        /// <summary>
        /// Method to get the editor of a tab page.
        /// </summary>
        public static RichTextBox Editor(TabPageEx tp)
        {
            return (RichTextBox)tp.Controls[0];
        }

        /// <summary>
        /// Method to get a control of a window by its name.
        /// </summary>
        public static T Get<T>(Control parent, String name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Method to answer the next modal dialogs in turn, each once it is shown.
        /// </summary>
        public static void Answer(params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            Form answered = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f != answered);

                if (dialog != null)
                {
                    answered = dialog;
                    if (queue.Count == 1)
                        timer.Dispose();
                    queue.Dequeue()(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Method to press a button of a dialog by its text.
        /// </summary>
        public static void Press(Form dialog, String text)
        {
            dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>
        /// Method to answer a file dialog with a file path.
        /// </summary>
        public static Action<Form> FileDialog(String path, String button)
        {
            // Mono's file dialog first shows the Desktop folder and stops on a message box when it is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            return dialog =>
            {
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Press(dialog, button);
            };
        }
    }
}
