using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TALNOTIA.Core;
using TALNOTIA.Models;
using Xunit;

namespace TALNOTIA.Tests
{
    [CollectionDefinition("MainForm", DisableParallelization = true)]
    public class MainFormCollection
    {
    }

    /// <summary>
    /// Builds the main window on a fresh engine (a display is needed: run under xvfb-run) and
    /// drives it through its own buttons and handlers.
    /// </summary>
    [Collection("MainForm")]
    public class MainFormTests : IDisposable
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        MainForm form;

        public MainFormTests()
        {
            Program.Engine = new Engine();
            Program.Engine.AppSettings.Language = 1033;
            // The code's own free defaults, in memory only, whatever a server left in the registry.
            typeof(AppSettings).GetField("featuresLimits", Private).SetValue(Program.Engine.AppSettings, new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("pornhub", "2"), new KeyValuePair<string, string>("ffmpeg", "2"), new KeyValuePair<string, string>("youtube", "2")
            });
            form = Open();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        static MainForm Open()
        {
            // The form installs a WinForms context on this thread; xunit would then wait on it unpumped.
            var context = SynchronizationContext.Current;
            var f = new MainForm();
            f.Show();
            Application.DoEvents();
            SynchronizationContext.SetSynchronizationContext(context);
            return f;
        }

        T C<T>(string name) => (T)typeof(MainForm).GetField(name, Private).GetValue(form);

        void Call(string handler, params object[] args) => typeof(MainForm).GetMethod(handler, Private).Invoke(form, args);

        DataGridView Grid => C<DataGridView>("activityDataGridView1");

        string Tab => C<TabControl>("tabControl").SelectedTab.Name;

        [Fact]
        public void MainWindowOpensInEnglishAndEachNavigationButtonOpensItsTab()
        {
            Assert.Equal("Paste the video URL to download:", C<Label>("labelEnterTheURL").Text);
            Assert.Equal("Home | Supported sites | FAQ | Contact us | Respect IP", C<LinkLabel>("linkLabelAbout").Text);
            Assert.Equal("Progress", Grid.Columns[2].HeaderText);
            foreach (var (button, tab) in new[] { ("ConvertTabButton", "tabConvert"), ("ActivityTabButton", "tabActivity"), ("SettingsButton", "tabSettings"), ("DownloadTabButton", "tabDownload") })
            {
                C<Button>(button).PerformClick();
                Assert.Equal(tab, Tab);
            }
        }

        [Fact]
        public void DownloadButtonAddsAnActivityRowUnderTheFreeUsersLimits()
        {
            // Free: one URL per download, the go-pro lines shown.
            Assert.False(C<RichTextBox>("richTextBoxURL").Multiline);
            Assert.Equal(31F, C<TableLayoutPanel>("downloadTabFullTable").RowStyles[2].Height);
            Assert.True(C<LinkLabel>("linkLabelMultiplePro").Visible);
            Assert.Equal(30F, C<TableLayoutPanel>("tableLayoutPanel12").RowStyles[0].Height);
            int rows = Grid.Rows.Count;
            C<RichTextBox>("richTextBoxURL").Text = "https://example.invalid/watch?v=x";
            C<Button>("buttonDownload").PerformClick();
            Assert.Equal(rows + 1, Grid.Rows.Count);
            Assert.Equal("https://example.invalid/watch?v=x", Grid.Rows[rows].Cells[0].Value);
            Assert.Equal("tabActivity", Tab);
            Assert.Equal("", C<RichTextBox>("richTextBoxURL").Text);
        }

        [Fact]
        public void DroppedFileIsConvertedToTheDownloadFolder()
        {
            string file = Path.Combine(Path.GetTempPath(), "talnotia-drop.mp4");
            File.WriteAllText(file, "");
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Call("MainForm_DragEnter", form, drop);
            Assert.Equal(DragDropEffects.Copy, drop.Effect);
            Call("MainForm_DragDrop", form, drop);
            // The drop is posted back to the form through Task.Run and BeginInvoke.
            for (int i = 0; i < 200 && C<TextBox>("textBoxVideoFile").Text == ""; i++)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            Assert.Equal("tabConvert", Tab);
            Assert.Equal("talnotia-drop.mp4", C<TextBox>("textBoxVideoFile").Text);

            C<CheckBox>("checkBoxSameFolder").Checked = true;
            Assert.False(C<Button>("buttonSaveTo").Enabled);
            Assert.Equal(C<LinkLabel>("linkLabelDownloadFolder").Text, C<LinkLabel>("linkLabelConvertLocation").Text);
            C<ComboBox>("comboBoxConvertVideo").SelectedIndex = 0;
            int rows = Grid.Rows.Count;
            C<Button>("buttonConvert").PerformClick();
            Assert.Equal(rows + 1, Grid.Rows.Count);
            Assert.Equal("talnotia-drop.mp4", Grid.Rows[rows].Cells[0].Value);
            Assert.Equal("tabActivity", Tab);
            Assert.Equal("", C<TextBox>("textBoxVideoFile").Text);
        }

        [Fact]
        public void ActivityButtonsFollowTheRowAndTheGridKeepsSortAndWidthsOverARestart()
        {
            var settings = Properties.Settings.Default;
            object weight = settings["Column1FillWeight"], column = settings["SortColumn"], order = settings["SortOrder"];
            try
            {
                Call("ActivityItems_ItemAdded", Program.Engine.ActivityItems, new ActivityItem { Id = 900, VideoName = "b", Status = ActivityItem.ActivityItemStatus.Failed });
                Call("ActivityItems_ItemAdded", Program.Engine.ActivityItems, new ActivityItem { Id = 901, VideoName = "a", Status = ActivityItem.ActivityItemStatus.Completed });
                C<Button>("ActivityTabButton").PerformClick();
                int failed = Grid.Rows.Count - 2;
                Grid.Rows[failed].Selected = true;
                Call("activityDataGridView1_CellClick", Grid, new DataGridViewCellEventArgs(0, failed));
                Assert.True(C<Button>("buttonPlay").Enabled && C<Button>("buttonDelete").Enabled);
                Assert.False(C<Button>("buttonPause").Enabled || C<Button>("buttonStop").Enabled);
                Grid.ClearSelection();
                Grid.Rows[failed + 1].Selected = true;
                Call("activityDataGridView1_CellClick", Grid, new DataGridViewCellEventArgs(0, failed + 1));
                Assert.False(C<Button>("buttonPlay").Enabled);
                Assert.True(C<Button>("buttonDelete").Enabled);

                Grid.Sort(Grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                Assert.Equal("a", Grid.Rows[0].Cells[0].Value);
                Call("activityDataGridView1_ColumnHeaderMouseClick", Grid, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Grid.Columns[1].FillWeight = 250;
                Call("activityDataGridView1_ColumnWidthChanged", Grid, new DataGridViewColumnEventArgs(Grid.Columns[1]));

                form.Dispose();
                form = Open();
                Assert.Equal(250F, Grid.Columns[1].FillWeight);
                Assert.Equal(0, Grid.SortedColumn.Index);
                Assert.Equal(SortOrder.Ascending, Grid.SortOrder);
            }
            finally
            {
                settings["Column1FillWeight"] = weight;
                settings["SortColumn"] = column;
                settings["SortOrder"] = order;
                settings.Save();
            }
        }

        [Fact]
        public void PlayTabListsTheMediaFilesOfATypedOrRecentFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "talnotia-play");
            Directory.CreateDirectory(dir);
            foreach (string name in new[] { "a.mp4", "b.mp3", "c.txt" })
                File.WriteAllText(Path.Combine(dir, name), "");
            var box = C<TextBox>("textBoxChooseDirectoryPlay");
            var list = C<ListBox>("listBoxPlay");
            box.Text = dir;
            Call("textBoxChooseDirectoryPlay_KeyDown", box, new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { "a.mp4", "b.mp3" }, list.Items.Cast<string>().OrderBy(n => n));

            var recent = C<ComboBox>("comboBoxPlay");
            Assert.Equal("Recent folders", recent.Items[0]);
            box.Text = "";
            list.Items.Clear();
            recent.SelectedIndex = recent.Items.Add(dir);
            Assert.Equal(dir, box.Text);
            Assert.Equal(2, list.Items.Count);
        }

        [Fact]
        public void SettingsTabShowsTheFreeLicenceBoxAndSwitchesEveryText()
        {
            C<Button>("SettingsButton").PerformClick();
            Assert.StartsWith("Version " + typeof(MainForm).Assembly.GetName().Version, C<Label>("labelVersion").Text);
            Assert.True(C<Button>("buttonSettingsActivate").Visible);
            Assert.False(C<Button>("buttonTransferLicense").Visible || C<TextBox>("textBoxLicense").Visible);
            Assert.Equal(0F, C<TableLayoutPanel>("tableLayoutPanel20").RowStyles[2].Height);
            Assert.Equal(84F, C<TableLayoutPanel>("tableLayoutPanelSettings").RowStyles[2].Height);

            var languages = C<ComboBox>("comboBoxLanguages");
            languages.SelectedItem = languages.Items.Cast<KeyValuePair<int, string>>().First(l => l.Key == 1031);
            Assert.Equal(1031, Program.Engine.AppSettings.Language);
            Assert.NotEqual("Download", C<Button>("DownloadTabButton").Text);
            Assert.NotEqual("Preferences", C<Label>("lblPreferences").Text);
            Assert.NotEqual("Progress", Grid.Columns[2].HeaderText);
            languages.SelectedItem = languages.Items.Cast<KeyValuePair<int, string>>().First(l => l.Key == 1033);
            Assert.Equal("Download", C<Button>("DownloadTabButton").Text);
            Assert.Equal(1033, Program.Engine.AppSettings.Language);
        }
    }
}
