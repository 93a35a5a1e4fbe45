using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SOLVETRA;
using SOLVETRA.Windows.Forms.Controls;
using SOLVETRA.Windows.Forms.Dialogs;
using Xunit;
using static Tests.Folders;

namespace Tests
{
    public class ControlsTests : IDisposable
    {
        // A key of its own under HKCU (Mono keeps it in ~/.mono/registry), removed after each test.
        private readonly string key = @"Software\SolvetraTests" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        /// <summary>
        /// Runs answer on the first form that opens while show runs (a modal loop pumps the timer).
        /// </summary>
        private static T Answer<T>(Func<T> show, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form == null) return;
                timer.Stop();
                answer(form);
            };
            timer.Start();
            try { return show(); }
            finally { timer.Stop(); }
        }

        /// <summary>
        /// Types the path into Mono's file dialog form and presses its open/save button.
        /// </summary>
        private static void Choose(Form form, string path, ref string filter)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            FileDialog dialog = (FileDialog)form.GetType().GetField("owner", flags).GetValue(form);
            filter = dialog.Filter;
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
        }

        private class ClickableTrackBar : GraphicTrackBar
        {
            public void Click(int x)
            {
                Send(0x0201, x);
                Send(0x0202, x);
            }

            public void Send(int msg, int x)
            {
                Message m = Message.Create(Handle, msg, IntPtr.Zero, (IntPtr)x);
                WndProc(ref m);
            }
        }

        private class TestSettings : ApplicationSettings
        {
            public TestSettings(string file) : base(file) { }

            public override void SetDefaultValues()
            {
                SetDefaultValue("main", "name", "default");
                SetDefaultValue("main", "count", 3);
            }
        }

        [Fact]
        public void DirectorySelectorKeepsAndReloadsRecentFolders()
        {
            string oldest = NewFolder(), older = NewFolder(), newer = NewFolder();
            RegistryKey stored = Registry.CurrentUser.CreateSubKey(key);
            stored.SetValue("last_dir_3", oldest);
            stored.SetValue("last_dir_2", older);

            DirectorySelector selector = new DirectorySelector();
            selector.SetInitialDirectories(key, "last_dir");
            selector.SelectedDirectory = newer;
            Assert.Equal(newer, selector.GetSelectedPath());
            selector.Dispose();

            // Renumbered newest first by the number after the key name; the stale values are gone.
            RegistryKey values = Registry.CurrentUser.OpenSubKey(key);
            Assert.Equal(new[] { "last_dir_0", "last_dir_1", "last_dir_2" }, values.GetValueNames().OrderBy(n => n));
            Assert.Equal(newer, values.GetValue("last_dir_0"));
            Assert.Equal(older, values.GetValue("last_dir_1"));
            Assert.Equal(oldest, values.GetValue("last_dir_2"));
        }

        [Fact]
        public void MessageBoxWithCheckBoxRemembersDontShowAgain()
        {
            MessageBox_WithCheckBox box = new MessageBox_WithCheckBox(key, "notice");
            box.SetText("Text");
            box.Checked = true;
            box.Shown += delegate { box.Close(); };
            box.ShowDialog();
            Assert.Equal("ok", Registry.CurrentUser.OpenSubKey(key).GetValue("notice"));

            bool shown = false;
            MessageBox_WithCheckBox again = new MessageBox_WithCheckBox(key, "notice");
            again.Shown += delegate { shown = true; again.Close(); };
            again.ShowDialog();
            Assert.False(shown);

            // The non-modal form shows its text, closes on OK and hands the checkbox state to its own
            // callback, also while a second one is open.
            bool? reported = null, other = null;
            MessageBox_WithCheckBox.Show("Title", "Text", "Check", false, null, state => reported = state);
            MessageBox_WithCheckBox open = System.Windows.Forms.Application.OpenForms.OfType<MessageBox_WithCheckBox>().Single();
            MessageBox_WithCheckBox.Show("Title", "Other", "Check", false, null, state => other = state);
            for (int i = 0; i < 10; i++) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(open.Controls.OfType<DevExpress.XtraEditors.LabelControl>().Single(l => l.Text == "Text").Height >= open.Font.Height);
            open.Checked = true;
            open.Controls.OfType<DevExpress.XtraEditors.SimpleButton>().Single().PerformClick();
            Assert.True(reported);
            Assert.Null(other);
            Assert.True(open.IsDisposed);
            System.Windows.Forms.Application.OpenForms.OfType<MessageBox_WithCheckBox>().Single().Close();
            Assert.False(other);
        }

        [Fact]
        public void PathLabelShownBeforeItsPathIsSet()
        {
            Form form = new Form();
            PathLabel label = new PathLabel { Width = 80 };
            form.Controls.Add(label);
            form.Show();
            Assert.Equal("", label.Text);
            label.Text = @"C:aabb\cccile.txt";
            label.Refresh();
            form.Close();
        }

        [Fact]
        public void CustomButtonsDialogReturnsAndRemembersTheChoice()
        {
            MessageBox_WithCheckBoxAndCustomButtons box = new MessageBox_WithCheckBoxAndCustomButtons(key, "choice");
            box.AddButton(1, "One");
            box.AddButton(2, "Two");
            box.Checked = true;
            box.Shown += delegate { box.Controls.OfType<Button>().Single(b => (int)b.Tag == 2).PerformClick(); };
            box.ShowDialog();
            Assert.Equal(2, box.ReturnValue);

            MessageBox_WithCheckBoxAndCustomButtons again = new MessageBox_WithCheckBoxAndCustomButtons(key, "choice");
            again.AddButton(1, "One");
            again.Shown += delegate { again.Close(); };
            again.ShowDialog();
            Assert.Equal(2, again.ReturnValue);
        }

        [Fact]
        public void OpenSaveFileDialogBuildsFiltersAndKeepsTheFolder()
        {
            string dir = NewFolder();
            string file = Path.Combine(dir, "a.xml");
            File.WriteAllText(file, "");
            string filter = null;
            foreach (string[] pair in new[] {
                new[] { "xml", "xml Dateien (*.xml)|*.xml|Alle Dateien (*.*)|*.*" },
                new[] { ".xml", "xml Dateien (*.xml)|*.xml|Alle Dateien (*.*)|*.*" },
                new[] { "desc (*.x)|*.x", "desc (*.x)|*.x|Alle Dateien (*.*)|*.*" } })
            {
                OpenSaveFileDialog.LastDirectory = "";
                Assert.Equal(file, Answer(() => OpenSaveFileDialog.GetFilename(true, null, pair[0], dir), form => Choose(form, file, ref filter)));
                Assert.Equal(pair[1], filter);
                Assert.Equal(dir + Path.DirectorySeparatorChar, OpenSaveFileDialog.LastDirectory);
            }

            string newFile = Path.Combine(dir, "b.csv");
            Assert.Equal(newFile, Answer(() => OpenSaveFileDialog.GetFilename(false, null, "xml|csv", dir), form => Choose(form, newFile, ref filter)));
            Assert.Equal("xml Dateien (*.xml)|*.xml|csv Dateien (*.csv)|*.csv", filter);
        }

        [Fact]
        public void PleaseWaitSimpleShowsUntilStop()
        {
            PleaseWaitSimple wait = PleaseWaitSimple.ShowDialog("Caption", "Message");
            for (int i = 0; i < 40 && !wait.Visible; i++) Thread.Sleep(50);
            Assert.True(wait.Visible);
            wait.Stop();
            for (int i = 0; i < 40 && wait.Visible; i++) Thread.Sleep(50);
            Assert.False(wait.Visible);
        }

        [Fact]
        public void GraphicTrackBarStepsTowardAClickAndFollowsADrag()
        {
            ClickableTrackBar bare = new ClickableTrackBar();  // no knob image yet
            bare.Click(75);
            Assert.Equal(50, bare.CurrentValue);

            ClickableTrackBar bar = new ClickableTrackBar();
            bar.Knob = new System.Drawing.Bitmap(10, 10);
            bar.StepForClick = 10;
            bar.CurrentValue = 50;

            bar.Click(140);
            Assert.Equal(60, bar.CurrentValue);
            bar.Click(3);
            Assert.Equal(50, bar.CurrentValue);
            bar.Click(90);  // one step would pass the click at 60
            Assert.Equal(60, bar.CurrentValue);

            bar.StepForClick = 0;
            bar.Click(120);
            Assert.Equal(80, bar.CurrentValue);

            bar.Send(0x0201, 120);  // grab the knob, drag it to x 30
            bar.Send(0x0200, 30);
            bar.Send(0x0202, 30);
            Assert.Equal(20, bar.CurrentValue);
        }

        [Fact]
        public void RemainingTimeWithProgressBarEstimatesFromTheShareDone()
        {
            RemainingTimeWithProgressBar control = new RemainingTimeWithProgressBar();
            control.StartTimer();
            typeof(RemainingTimeWithProgressBar).GetField("startTicks", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(control, DateTime.Now.Ticks - 305 * TimeSpan.TicksPerSecond / 10);
            control.SetProgressBarValue(25);

            RemainingTime time = control.Controls.OfType<RemainingTime>().Single();
            Assert.Equal(30, time.TotalTime);
            Assert.Equal(91, time.Remaining);  // 30.5 s for a quarter leaves 91.5 s
        }

        [Fact]
        public void ApplicationObjectSaveCheckSavesThroughTheHandler()
        {
            ApplicationObject app = new ApplicationObject();
            string saved = null;
            app.SaveApplicationDataHandler = delegate(string name) { saved = name; return true; };
            app.FileName = "data.sav";
            app.NeedsSaving = true;
            Assert.True(Answer(() => app.SaveCheck(), form => form.DialogResult = DialogResult.Yes));
            Assert.Equal("data.sav", saved);
            Assert.False(app.NeedsSaving);

            app.NeedsSaving = true;
            app.SaveApplicationDataHandler = delegate { return false; };
            Assert.False(Answer(() => app.SaveCheck(), form => form.DialogResult = DialogResult.Yes));
            Assert.True(app.NeedsSaving);
            Assert.True(Answer(() => app.SaveCheck(), form => form.DialogResult = DialogResult.No));
            Assert.False(app.NeedsSaving);
        }

        [Fact]
        public void ApplicationObjectRoundTripsThroughHKCU()
        {
            ApplicationObject app = new ApplicationObject();
            app.Settings["RegistryRoot"] = key;
            app.HKCUWrite("Grid", "name", "value");
            app.HKCUWrite("Grid", "count", 7);
            app.HKCUWrite("Grid", "flag", true);
            app.HKCUWrite("Grid", "box", new CheckBox { Checked = true });
            app.HKCUWrite("Grid", "Recent_1", "x");
            Assert.Equal("value", app.HKCUReadString("Grid", "name"));
            Assert.Equal(7, app.HKCUReadInt("Grid", "count"));
            Assert.True(app.HKCUReadBool("Grid", "flag"));
            Assert.True(app.HKCUReadCheckbox("Grid", "box", false));
            using (RegistryKey grid = Registry.CurrentUser.OpenSubKey(key + @"\Grid", true)) grid.SetValue("Recent_2", 2);
            Assert.Equal("x", Assert.Single(app.HKCUGetStringList("Grid", "recent").Values.Cast<string>()));
            Assert.Equal("none", app.HKCUReadString("Grid", "missing", "none"));
            Assert.Equal("none", app.HKCUReadString(null, "missing", "none"));
            // HKLM (writable here as root) skips non-text values the same way.
            using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(key + @"\List")) machine.SetValue("Recent_2", 2);
            try { Assert.Empty(app.HKLMGetStringList("List", "recent")); }
            finally { Registry.LocalMachine.DeleteSubKeyTree(key); }

            app.HKCUWriteWithTimestamp("A", "path", "first");
            Thread.Sleep(20);
            app.HKCUWriteWithTimestamp("B", "path", "second");
            Assert.Equal("second", app.GetNewerString("A", "path", "B", "path"));
            Assert.Equal("second", app.GetNewerString("B", "path", "A", "path"));

            app.HKCUDelete("Grid");
            Assert.Equal("", app.HKCUReadString("Grid", "name"));
        }

        [Fact]
        public void ApplicationSettingsLoadWithDefaultsSaveAndReload()
        {
            string file = Path.Combine(NewFolder(), "app.ini");
            File.WriteAllText(file, "[main]\nname = loaded\n");
            TestSettings settings = new TestSettings(file);
            Assert.Equal("loaded", settings.GetString("main", "name"));
            Assert.Equal(3, settings.GetInt("main", "count"));
            Assert.Equal(5, settings.GetInt("other", "count", 5));

            ApplicationObject app = new ApplicationObject();
            app.Configuration = settings;
            Assert.Equal(3, app.GetSettingAsInt("main", "count", 0));
            Assert.True(app.GetSettingAsBool("main", "flag", true));

            settings.SetValue("main", "flag", false);
            settings.Save();
            TestSettings reloaded = new TestSettings(file);
            Assert.False(reloaded.GetBool("main", "flag", true));
            Assert.Equal("loaded", reloaded.GetString("main", "name"));
        }
    }
}
