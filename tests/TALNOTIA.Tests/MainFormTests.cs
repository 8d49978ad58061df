/*
 * Drives the real MainForm from test code. Each test gets a fresh Engine and a newly shown form,
 * and reaches the form's private fields and handlers by reflection through C and Call. Answer
 * handles modal dialogs from a timer while the dialog's own message loop runs. Dispose closes the
 * form and empties the queue so that no later test inherits queued or running items.
 */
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
    /// <summary>
    /// Every test class tagged "MainForm" belongs to this one collection, and with parallelization
    /// off they run one after another, never alongside other collections.
    /// </summary>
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
        /// <summary>
        /// Flags for private instance members; NonPublic also reaches protected ones such as
        /// ProcessCmdKey.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        MainForm form;

        public MainFormTests()
        {
            Program.Engine = new Engine();
            // The code's own free defaults, whatever a server left in the registry.
            ServerTests.Clear();
            // The language whose English strings the tests assert.
            Program.Engine.AppSettings.Language = 1033;
            // No WinForms context: Mono's would post the items' progress to this thread, unpumped.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            form = Open();
        }

        public void Dispose()
        {
            form.Dispose();
            WindowsFormsSynchronizationContext.AutoInstall = true;
            // No item a test queued holds a process slot for the tests after it.
            foreach (ActivityItem item in Program.Engine.ActivityItems.ToList())
                Program.Engine.ActivityItems.Remove(item.Id);
        }

        /// <summary>
        /// Shows the form and pumps pending messages once, so its start-up handling has run before
        /// any assertion.
        /// </summary>
        static MainForm Open()
        {
            var f = new MainForm();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Reads the form's private field of that name, cast to T.
        /// </summary>
        T C<T>(string name) => (T)typeof(MainForm).GetField(name, Private).GetValue(form);

        /// <summary>
        /// Invokes a private handler by name with its arguments in order, as the form's own events
        /// would.
        /// </summary>
        void Call(string handler, params object[] args) => typeof(MainForm).GetMethod(handler, Private).Invoke(form, args);

        DataGridView Grid => C<DataGridView>("activityDataGridView1");

        // Runs action; once a dialog T that it opens is shown, answer acts on it.
        static void Answer<T>(Action action, Action<T> answer) where T : Form
        {
            // A WinForms timer ticks on the UI thread even inside the modal loop ShowDialog runs,
            // so the answer reaches a dialog that blocks action.
            using (var t = new System.Windows.Forms.Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    // Only a visible modal form of type T counts; the timer stops before answering
                    // so the answer is given once.
                    T f = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Visible && d.Modal);
                    if (f == null)
                        return;
                    t.Stop();
                    answer(f);
                };
                t.Start();
                // action returns only after the dialog closes, so answer has run by then; the
                // timer is disposed afterwards.
                action();
            }
        }

        string Tab => C<TabControl>("tabControl").SelectedTab.Name;

        [Fact]
        public void MainWindowOpensInEnglishAndEachNavigationButtonOpensItsTab()
        {
            Assert.Equal("Paste the video URL to download:", C<Label>("labelEnterTheURL").Text);
            Assert.Equal("Progress", Grid.Columns[2].HeaderText);
            // Each button is clicked in turn and must select its own tab, ending on the download
            // tab.
            foreach (var (button, tab) in new[] { ("ConvertTabButton", "tabConvert"), ("ActivityTabButton", "tabActivity"), ("SettingsButton", "tabSettings"), ("DownloadTabButton", "tabDownload") })
            {
                C<Button>(button).PerformClick();
                Assert.Equal(tab, Tab);
            }
        }

        [Fact]
        public void PastedUrlDownloadsUnderTheFreeUsersLimits()
        {
            // Free: one URL per download, the go-pro line shown.
            Assert.False(C<RichTextBox>("richTextBoxURL").Multiline);
            Assert.True(C<LinkLabel>("linkLabelMultiplePro").Visible);
            int rows = Grid.Rows.Count;
            // The paste button reads the clipboard into the URL box.
            Clipboard.SetText("https://example.invalid/watch?v=x");
            C<Button>("buttonPasteUrl").PerformClick();
            Assert.Equal("https://example.invalid/watch?v=x", C<RichTextBox>("richTextBoxURL").Text);
            // Download adds one grid row showing the URL, switches to the activity tab and clears
            // the box.
            C<Button>("buttonDownload").PerformClick();
            Assert.Equal(rows + 1, Grid.Rows.Count);
            Assert.Equal("https://example.invalid/watch?v=x", Grid.Rows[rows].Cells[0].Value);
            Assert.Equal("tabActivity", Tab);
            Assert.Equal("", C<RichTextBox>("richTextBoxURL").Text);

            // A list is a Pro feature: the free user may download its first video.
            C<Button>("DownloadTabButton").PerformClick();
            Clipboard.SetText("https://example.invalid/playlist?list=x");
            // Pasting a list URL opens PreventMultipleURLsError, whose one-video button queues the
            // list marked to take only its first entry.
            Answer<UI.PreventMultipleURLsError>(() => C<Button>("buttonPasteUrl").PerformClick(), d => ServerTests.C<Button>(d, "buttonDownload1Video").PerformClick());
            ActivityItem item = Program.Engine.ActivityItems.Last();
            Assert.Equal("https://example.invalid/playlist?list=x", item.VideoUrl);
            Assert.True(item.IsPlaylist && item.OneVideo);
        }

        [Fact]
        public void DroppedFileIsConvertedToTheDownloadFolder()
        {
            // An empty file is enough, since the drop only uses its name.
            string file = Path.Combine(Path.GetTempPath(), "talnotia-drop.mp4");
            File.WriteAllText(file, "");
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // DragEnter must accept a file drop with the Copy effect before DragDrop is called, as
            // in a real drag.
            Call("MainForm_DragEnter", form, drop);
            Assert.Equal(DragDropEffects.Copy, drop.Effect);
            Call("MainForm_DragDrop", form, drop);
            // The drop source takes its data back once the handler returned.
            drop.Data.SetData(DataFormats.FileDrop, new string[0]);
            // The drop is posted back to the form through Task.Run and BeginInvoke.
            for (int i = 0; i < 200 && C<TextBox>("textBoxVideoFile").Text == ""; i++)
            {
                // Polls up to 200 times at 10 ms, about two seconds, pumping messages so the
                // posted handler can fill the file box.
                Thread.Sleep(10);
                Application.DoEvents();
            }
            Assert.Equal("tabConvert", Tab);
            Assert.Equal("talnotia-drop.mp4", C<TextBox>("textBoxVideoFile").Text);

            // Saving beside the download folder disables Save to and shows the download folder as
            // the convert location.
            C<CheckBox>("checkBoxSameFolder").Checked = true;
            Assert.False(C<Button>("buttonSaveTo").Enabled);
            Assert.Equal(C<LinkLabel>("linkLabelDownloadFolder").Text, C<LinkLabel>("linkLabelConvertLocation").Text);
            // The combo's index matches the ConvertType value, so Manual selects the manual
            // command entry.
            C<ComboBox>("comboBoxConvertVideo").SelectedIndex = (int)ActivityItem.ConvertType.Manual;
            int rows = Grid.Rows.Count;
            // Converting with Manual opens ManualConvert, and the command typed there is stored on
            // the new item.
            Answer<UI.ManualConvert>(() => C<Button>("buttonConvert").PerformClick(), d =>
            {
                ServerTests.C<TextBox>(d, "textBoxCommand").Text = "ffmpeg -i %1 -an %2.mp3";
                ServerTests.C<Button>(d, "buttonOK").PerformClick();
            });
            Assert.Equal(rows + 1, Grid.Rows.Count);
            Assert.Equal("talnotia-drop.mp4", Grid.Rows[rows].Cells[0].Value);
            Assert.Equal("ffmpeg -i %1 -an %2.mp3", Program.Engine.ActivityItems.OfType<ConvertItem>().Last().ManualCommand);
            Assert.Equal("tabActivity", Tab);
            Assert.Equal("", C<TextBox>("textBoxVideoFile").Text);
        }

        [Fact]
        public void ActivityButtonsFollowTheRowAndTheGridKeepsSortAndWidthsOverARestart()
        {
            var settings = Properties.Settings.Default;
            // The stored layout settings are put back in finally, so this test's sort and width do
            // not carry into later runs.
            object weight = settings["Column1FillWeight"], column = settings["SortColumn"], order = settings["SortOrder"];
            try
            {
                // Calling the added-item handler directly gives the items grid rows without
                // starting them; 900 (failed) and 901 (completed) become the last two rows.
                Call("ActivityItems_ItemAdded", Program.Engine.ActivityItems, new ActivityItem { Id = 900, VideoName = "b", Status = ActivityItem.ActivityItemStatus.Failed });
                Call("ActivityItems_ItemAdded", Program.Engine.ActivityItems, new ActivityItem { Id = 901, VideoName = "a", Status = ActivityItem.ActivityItemStatus.Completed });
                C<Button>("ActivityTabButton").PerformClick();
                int failed = Grid.Rows.Count - 2;
                Grid.Rows[failed].Selected = true;
                Call("activityDataGridView1_CellClick", Grid, new DataGridViewCellEventArgs(0, failed));
                // A failed row may be played again or deleted, but not paused or stopped.
                Assert.True(C<Button>("buttonPlay").Enabled && C<Button>("buttonDelete").Enabled);
                Assert.False(C<Button>("buttonPause").Enabled || C<Button>("buttonStop").Enabled);
                Grid.ClearSelection();
                Grid.Rows[failed + 1].Selected = true;
                Call("activityDataGridView1_CellClick", Grid, new DataGridViewCellEventArgs(0, failed + 1));
                // A completed row cannot be played, but it can be deleted.
                Assert.False(C<Button>("buttonPlay").Enabled);
                Assert.True(C<Button>("buttonDelete").Enabled);

                Grid.Sort(Grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                Assert.Equal("a", Grid.Rows[0].Cells[0].Value);
                // A left click on column 0's header (row -1) stores the sort, and the
                // width-changed handler stores the new fill weight.
                Call("activityDataGridView1_ColumnHeaderMouseClick", Grid, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Grid.Columns[1].FillWeight = 250;
                Call("activityDataGridView1_ColumnWidthChanged", Grid, new DataGridViewColumnEventArgs(Grid.Columns[1]));

                // Reopening must read both stored settings back into the grid.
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
        public void DeleteWhileRenamingAnItemKeepsTheItem()
        {
            // The item is put straight into the queue's underlying list, skipping Add so nothing
            // starts it, and the handler then gives it a grid row.
            var item = new ActivityItem { Id = 910, VideoName = "a", Status = ActivityItem.ActivityItemStatus.Completed };
            ((List<ActivityItem>)Program.Engine.ActivityItems).Add(item);
            Call("ActivityItems_ItemAdded", Program.Engine.ActivityItems, item);
            C<Button>("ActivityTabButton").PerformClick();
            // Rename from the context menu puts the item's cell into edit mode.
            Call("ActivityTabContextMenu_Rename", new UI.Controls.ActivityTabContextMenu { ActivityIdList = new List<int> { 910 } }, EventArgs.Empty);
            Assert.True(Grid.IsCurrentCellInEditMode);
            // Delete reaches ProcessCmdKey as a key-down message from the cell editor; while a
            // rename is being edited it must not remove the item, which stays Completed.
            Call("ProcessCmdKey", Message.Create(Grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero), Keys.Delete);
            Assert.Equal(ActivityItem.ActivityItemStatus.Completed, item.Status);
        }

        [Fact]
        public void SavedItemsOfEitherFileAreQueuedAtTheNextStart()
        {
            // The folder under common application data where the saved-item files are kept.
            string dir = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader")).FullName;
            // The older file, read by SavedItemInfoManager.
            File.WriteAllText(Path.Combine(dir, "savedItems.ysi"), ActivityItem.DWNLDTAG + "\nURL=http://127.0.0.1:9/old.mp4\nDQT=4\nLST=TRUE\nAUT=TRUE\n");
            // Each reopen with a new ActivityManager makes the form load saved items as it does at
            // program start.
            form.Dispose();
            Program.Engine.ActivityItems = new ActivityManager();
            form = Open();
            ActivityItem old = Program.Engine.ActivityItems.Last();
            // The old format's lines become the item's fields: DQT=4 reads as FullHD, LST and AUT
            // as playlist and auto-convert, and the folder defaults to the download path.
            Assert.Equal(("http://127.0.0.1:9/old.mp4", ActivityItem.DownloadQualityType.FullHD, true, true, Program.Engine.AppSettings.DownloadPath),
                (old.VideoUrl, old.DownloadQuality, old.IsPlaylist, old.AutoConvert, old.FilePath));
            // The old file is deleted once it has been read.
            Assert.False(File.Exists(Path.Combine(dir, "savedItems.ysi")));

            // A newer file that does not parse (a partial write) is kept for the user.
            File.WriteAllText(Path.Combine(dir, "savedItems7.ysi"), "[{\"VideoUrl\":\"http://127.0.0.1:9/v.mp4\"");
            form.Dispose();
            Program.Engine.ActivityItems = new ActivityManager();
            form = Open();
            // The unparsable file is left exactly as it was.
            Assert.Equal("[{\"VideoUrl\":\"http://127.0.0.1:9/v.mp4\"", File.ReadAllText(Path.Combine(dir, "savedItems7.ysi")));

            // What the Pro user's exit stops and saves.
            var before = new ActivityManager();
            before.Add(new ActivityItem { Type = ActivityItem.ActivityItemType.Download, VideoUrl = "http://127.0.0.1:9/v.mp4", FilePath = dir });
            before.Add(new ConvertItem { Type = ActivityItem.ActivityItemType.Convert, ConvertT = ActivityItem.ConvertType.MPEG, VideoUrl = "/absent.avi", FilePath = dir, CutVideo = true, EndTime = TimeSpan.FromSeconds(3) });
            // Stopped and saved the way the Pro exit does it, then read back by a fresh manager on
            // reopen.
            before.StopAll();
            before.SaveItems();
            form.Dispose();
            Program.Engine.ActivityItems = new ActivityManager();
            form = Open();
            ActivityItem[] restored = Program.Engine.ActivityItems.ToArray();
            // Both items come back in the order they were added, and the convert item keeps its
            // type, input, folder and cut end.
            Assert.Equal(2, restored.Length);
            Assert.Equal("http://127.0.0.1:9/v.mp4", restored[0].VideoUrl);
            var convert = Assert.IsType<ConvertItem>(restored[1]);
            Assert.Equal((ActivityItem.ConvertType.MPEG, "/absent.avi", dir, true, TimeSpan.FromSeconds(3)), (convert.ConvertT, convert.VideoUrl, convert.FilePath, convert.CutVideo, convert.EndTime));
        }

        [Fact]
        public void TheFreeUsersFirstExitWithRunningItemsWarnsAndKeepsTheWindow()
        {
            // A downloading item put straight into the list and never started, so only its status
            // marks it as running.
            var running = new ActivityItem { Status = ActivityItem.ActivityItemStatus.Downloading };
            ((List<ActivityItem>)Program.Engine.ActivityItems).Add(running);
            try
            {
                // The first close is held back: the window stays visible and the free user's
                // warning is open.
                form.Close();
                Assert.True(form.Visible);
                Form warning = Assert.Single(Application.OpenForms.OfType<UI.WarningSavingItemsBasic>());
                warning.Close();
                // Once the warning has been seen, a second close goes through and disposes the
                // form.
                form.Close();
                Assert.True(form.IsDisposed);
            }
            finally
            {
                // Removed by reference in finally, so later tests see no running item even when an
                // assertion failed.
                Program.Engine.ActivityItems.Remove(running);
            }
        }

        [Fact]
        public void PlayTabListsTheMediaFilesOfATypedOrRecentFolder()
        {
            // Only a.mp4 and b.mp3 should be listed; c.txt is not a media file.
            string dir = Folder("talnotia-play", "a.mp4", "b.mp3", "c.txt");
            string other = Folder("talnotia-play2", "x.mp3");
            C<TabControl>("tabControl").SelectedTab = C<TabPage>("tabPlay");
            var box = C<TextBox>("textBoxChooseDirectoryPlay");
            var list = C<ListBox>("listBoxPlay");
            box.Text = dir;
            // Enter in the folder box lists that folder's media files.
            Call("textBoxChooseDirectoryPlay_KeyDown", box, new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { "a.mp4", "b.mp3" }, list.Items.Cast<string>().OrderBy(n => n));

            var recent = C<ComboBox>("comboBoxPlay");
            // The first entry of the recent list is a caption, not a folder.
            Assert.Equal("Recent folders", recent.Items[0]);
            box.Text = "";
            list.Items.Clear();
            // Selecting a recent folder fills the box and lists its two media files.
            recent.SelectedIndex = recent.Items.Add(dir);
            Assert.Equal(dir, box.Text);
            Assert.Equal(2, list.Items.Count);

            // A folder chosen with "..." after a recent one: a double-click plays the listed folder's file.
            ChooseWithDotDotDot(other);
            Assert.Equal(other, box.Text);
            Assert.True(Plays(list, "x.mp3", other));

            // The recent folders keep the earlier choice after the newer one.
            ChooseWithDotDotDot(dir);
            // Choosing dir again does not move it, so the order stays as the folders were first
            // chosen.
            Assert.Equal(new object[] { "Recent folders", dir, other }, recent.Items.Cast<object>());

            // A folder typed after a recent one: the same.
            recent.SelectedIndex = 2;
            box.Text = dir;
            Call("textBoxChooseDirectoryPlay_KeyDown", box, new KeyEventArgs(Keys.Return));
            Assert.True(Plays(list, "b.mp3", dir));
        }

        // A fresh folder of the files named: the media ones are scripts that leave a "played" file in it when run, the others empty.
        static string Folder(string name, params string[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), name);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            foreach (string file in files)
            {
                string path = Path.Combine(dir, file);
                // Media names get a shell script that touches played in the folder, and chmod
                // makes them executable so that opening one runs its script.
                File.WriteAllText(path, file.EndsWith(".txt") ? "" : $"#!/bin/sh\ntouch '{dir}/played'\n");
                System.Diagnostics.Process.Start("chmod", $"+x '{path}'").WaitForExit();
            }
            return dir;
        }

        // "..." with the folder preset in the dialog, which is then taken with OK.
        void ChooseWithDotDotDot(string dir)
        {
            // The dialog starts at dir, so its accept button takes dir.
            C<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = dir;
            // Answer<Form> takes any visible modal form, here the folder dialog.
            Answer<Form>(() => C<Button>("buttonSearchPlay").PerformClick(), d => ((Button)d.AcceptButton).PerformClick());
        }

        // Double-clicks the file in the list; true once its script has run in dir.
        bool Plays(ListBox list, string file, string dir)
        {
            list.SelectedIndex = list.Items.IndexOf(file);
            // The double-click lands one pixel inside the selected item's rectangle, so the
            // handler finds that item at the point.
            var at = list.GetItemRectangle(list.SelectedIndex).Location;
            Call("listBoxPlay_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, at.X + 1, at.Y + 1, 0));
            // Waits up to 50 × 100 ms, five seconds, for the played file to appear.
            for (int i = 0; i < 50 && !File.Exists(dir + "/played"); i++)
                Thread.Sleep(100);
            return File.Exists(dir + "/played");
        }

        [Fact]
        public void SettingsTabShowsTheFreeLicenceBoxAndSwitchesEveryText()
        {
            C<Button>("SettingsButton").PerformClick();
            Assert.StartsWith("Version " + typeof(MainForm).Assembly.GetName().Version, C<Label>("labelVersion").Text);
            // A free user sees only the activate button; the transfer button and the licence box
            // stay hidden.
            Assert.True(C<Button>("buttonSettingsActivate").Visible);
            Assert.False(C<Button>("buttonTransferLicense").Visible || C<TextBox>("textBoxLicense").Visible);

            var languages = C<ComboBox>("comboBoxLanguages");
            // Selecting another language updates the setting and changes every text checked below
            // away from English.
            languages.SelectedItem = languages.Items.Cast<KeyValuePair<int, string>>().First(l => l.Key == 1031);
            Assert.Equal(1031, Program.Engine.AppSettings.Language);
            Assert.NotEqual("Download", C<Button>("DownloadTabButton").Text);
            Assert.NotEqual("Preferences", C<Label>("lblPreferences").Text);
            Assert.NotEqual("Progress", Grid.Columns[2].HeaderText);
            // Switching back to the English language restores the English texts.
            languages.SelectedItem = languages.Items.Cast<KeyValuePair<int, string>>().First(l => l.Key == 1033);
            Assert.Equal("Download", C<Button>("DownloadTabButton").Text);
            Assert.Equal(1033, Program.Engine.AppSettings.Language);
        }
    }
}
