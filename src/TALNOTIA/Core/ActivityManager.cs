/*
 * ActivityManager keeps a list of download and convert items, gives each a numeric id, subscribes
 * to its events and starts it. Its public methods find an item by id and pass start, pause, stop,
 * open, rename, play and delete requests to it. Item events are raised again on the manager, so
 * one subscriber can follow every item. When an item completes, its output file is located and
 * renamed to the video name together with files that share its old base name, and a download
 * marked for auto-convert queues and starts a new convert item. SaveItems writes non-playlist,
 * non-deleted items as JSON under the common application data folder.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using TALNOTIA.Enums;
using TALNOTIA.Models;

namespace TALNOTIA.Core
{
    /// <summary>
    /// Add is hidden with new rather than overridden, so a call made through a
    /// List&lt;ActivityItem&gt; reference reaches List.Add and skips id assignment, event wiring
    /// and start.
    /// </summary>
    class ActivityManager : List<TALNOTIA.Models.ActivityItem>
    {

		/// <summary>
		/// Static, so ids come from one sequence shared by every ActivityManager instance; it holds
		/// the next id to give out, starting at 0.
		/// </summary>
		private static int _counter = 0;

		/// <summary>
		/// The manager is the sender and the added item itself is passed as the event argument.
		/// </summary>
		public event EventHandler ItemAdded;
		/// <summary>
		/// The sender is the item; raised for forwarded item updates, for renames and for items
		/// reset after activation.
		/// </summary>
		public event EventHandler ItemUpdated;
        public event EventHandler ShowUpgradeLabel;
        /// <summary>
        /// Raised with the manager as sender and empty arguments, so subscribers do not learn which
        /// item finished.
        /// </summary>
        public event EventHandler AutomaticDownloadComplete;

        new public void Add(ActivityItem activityItem)
        {
            // The id is read before the increment, so the first item gets 0, the next 1, and so
            // on.
            activityItem.Id = _counter;
            activityItem.Status = ActivityItem.ActivityItemStatus.Queuing;
			// Computed before base.Add, so the new item is not yet in the list and cannot count
			// itself as Downloading.
			activityItem.UseSleepRequest = ShouldUseSleepRequest(activityItem.Id);
			Interlocked.Increment(ref _counter);

            // Handlers are attached before the item starts, so updates raised early in the run
            // reach the manager.
            activityItem.ItemUpdated += Item_ItemUpdated;
            activityItem.ItemComplete += Item_ItemComplete;
            activityItem.ShowUpgradeLabel += Item_ShowUpgradeLabel;
            activityItem.AutomaticDownloadComplete += Item_AutomaticDownloadComplete;

            base.Add(activityItem);

            // Raised after base.Add, so a subscriber can already look the item up by id, and
            // before the item starts.
            ItemAdded?.Invoke(this, activityItem);

            if(activityItem.IsPlaylist)
            {
                activityItem.StartPlaylistAsync();
            }
            else
            {
                activityItem.StartAsync();
            }

        }

        /// <summary>
        /// Cancels the item's token only in an active or paused state, then asks the item to remove
        /// itself; Queuing, completed and failed items skip cancellation.
        /// </summary>
        public void Remove(int Id)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);

            if (activityItem != null)
            {
                if (activityItem.Status == ActivityItem.ActivityItemStatus.Downloading ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Converting ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Paused ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Pausing ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Queued ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Waiting)
                {
                    if (activityItem.cancellationToken != null)
                    {
                        activityItem.cancellationToken.Cancel();
                    }
                }

                activityItem.Remove();
            }
        }

        /// <summary>
        /// The file name is joined to the app folder, so it must be a bare name, not a path.
        /// </summary>
        public void SaveItems(string fileName = "savedItems7.ysi")
        {
            try
            {
                // Convert items created by auto-convert are left out; playlists and Deleted items
                // are never saved.
                List<ActivityItem> saveItems = new List<ActivityItem>(this.Where(x =>
                        (x.Type == ActivityItem.ActivityItemType.Download && 
                            x.IsPlaylist == false && x.Status != ActivityItem.ActivityItemStatus.Deleted) ||
                        (x.Type == ActivityItem.ActivityItemType.Convert && 
                            x.IsPlaylist == false && 
                            x.AutoConvert == false &&
                            x.Status != ActivityItem.ActivityItemStatus.Deleted)
                            ).ToList());

                // File.WriteAllText does not create missing folders, so the folder is created
                // first.
                if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader")))
                {
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader"));
                }

                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\" + fileName), JsonConvert.SerializeObject(saveItems));
            }
            catch (Exception)
            {
                // Any failure, from serialisation or file access, is swallowed and the caller is
                // not told.
                return;
            }
        }

        public void Start(int Id)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);
            if (activityItem != null) 
            {
				// Recomputed because queue states may have changed since the item was added; the
				// item's own id is excluded from the earlier-item check but not from the
				// Downloading check.
				activityItem.UseSleepRequest = ShouldUseSleepRequest(activityItem.Id);
				activityItem.StartAsync();
            }
        }

        public void Pause(int Id)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);
            if (activityItem != null)
            {
                // Other states are ignored, so pausing an item that is already paused or queued
                // does nothing.
                if (activityItem.Status == ActivityItem.ActivityItemStatus.Downloading ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Converting)
                {
                    activityItem.Pause();
                }
            }
        }

        public void Stop(int Id)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);
            if (activityItem != null)
            {
                if (activityItem.Status == ActivityItem.ActivityItemStatus.Downloading ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Converting ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Queued ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Waiting ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Paused ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Pausing)
                {
                    activityItem.Stop();
                }
            }
        }

        public void Open(int Id)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);
            if (activityItem != null)
            {
                activityItem.Open();
            }
        }

        /// <summary>
        /// The new path keeps the old directory and the current extension; for Outputfile
        /// C:\v\a.mp4, NewName b and Extension mp4 it becomes C:\v\b.mp4.
        /// </summary>
        public void Rename(int Id, string NewName)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);
            if (activityItem != null)
            {
                string OldFilePath = activityItem.Outputfile;
                string OldVideoName = activityItem.VideoName;

                string LastExt = Path.Combine(Path.GetDirectoryName(OldFilePath), NewName + "." + activityItem.Extension);

                // Fields are changed before the move and put back if File.Move throws, for example
                // when the target already exists or the source is missing.
                activityItem.VideoName = NewName;
                activityItem.Outputfile = LastExt;

                try
                {
                    File.Move(OldFilePath, LastExt);
                }
                catch
                {
                    activityItem.VideoName = OldVideoName;
                    activityItem.Outputfile = OldFilePath;
                }
                finally
                {
                    // In finally, so listeners refresh whether the rename succeeded or was rolled
                    // back.
                    ItemUpdated?.Invoke(activityItem, EventArgs.Empty);
                }
            }
        }

        public void Play(int Id)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);
            if (activityItem != null)
            {
                try
                {
                    if (File.Exists(activityItem.Outputfile))
                    {
                        // Launches the output file path itself; a missing file or a launch error
                        // leaves nothing to report.
                        Process.Start(activityItem.Outputfile);
                    }
                }
                catch(Exception)
                {
                    return;
                }
            }
        }

        public void DeleteFromComputer(int Id)
        {
            ActivityItem activityItem = this.FirstOrDefault(item => item.Id == Id);
            if (activityItem != null)
            {
                try
                {
                    File.Delete(activityItem.Outputfile);
                    // Runs only if File.Delete did not throw; File.Delete does not throw for a
                    // file that is already gone, so such an item is still removed.
                    Remove(activityItem.Id);
                }
                catch(Exception)
                {
                }
            }
        }

        public void StopAll()
        {
            foreach (ActivityItem activityItem in this)
            {
                // Items with no token, or whose token is already cancelled, are skipped.
                if (activityItem.cancellationToken != null && !activityItem.cancellationToken.IsCancellationRequested)
                {
                    activityItem.Stop();
                }
            }
        }

        private void Item_ShowUpgradeLabel(object sender, EventArgs e)
        {
            ShowUpgradeLabel?.Invoke(sender, e);
        }

        private void Item_ItemUpdated(object sender, EventArgs e)
        {
            ItemUpdated?.Invoke(sender, e);
        }

        private void Item_AutomaticDownloadComplete(object sender, EventArgs e)
        {
            AutomaticDownloadComplete?.Invoke(this, EventArgs.Empty);
        }

        private void Item_ItemComplete(object sender, EventArgs e)
        {
            // The output path may lack the real extension; the directory is searched for exactly
            // one file named baseName plus an extension. For C:\v\clip with only clip.webm
            // present, Outputfile becomes C:\v\clip.webm and Extension webm; zero or several
            // matches leave both unchanged.
            ActivityItem activityItem = (ActivityItem)sender;

            if (!File.Exists(activityItem.Outputfile))
            {
                string outputDirectory = Path.GetDirectoryName(activityItem.Outputfile);
                string baseName = Path.GetFileName(activityItem.Outputfile);

                if (Directory.Exists(outputDirectory))
                {
                    var candidates = Directory.GetFiles(outputDirectory, baseName + ".*")
                                              .Where(f => Path.GetFileNameWithoutExtension(f)
                                                             .Equals(baseName, StringComparison.OrdinalIgnoreCase))
                                              .ToArray();

                    if (candidates.Length == 1)
                    {
                        activityItem.Outputfile = candidates[0];
                        activityItem.Extension = Path.GetExtension(candidates[0]).TrimStart('.');
                    }
                }
            }

            string NewFilePath = Path.Combine(Path.GetDirectoryName(activityItem.Outputfile), activityItem.VideoName + "." + activityItem.Extension);
            // The name without its last extension, with .tmp added back when the path ended in
            // .tmp; for C:\v\x1.mp4 this is x1, and with VideoName Song NewFilePath is
            // C:\v\Song.mp4.
            string OldFilePathWithoutExtension = Path.GetFileNameWithoutExtension(activityItem.Outputfile) + (activityItem.Outputfile.EndsWith(".tmp") ? ".tmp" : string.Empty);
            DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(activityItem.Outputfile));

            try
            {
                // File.Move will not overwrite, so an existing target is deleted first, unless it
                // is the output file itself.
                if (File.Exists(NewFilePath) && NewFilePath != activityItem.Outputfile)
                {
                    File.Delete(NewFilePath);
                }

                File.Move(activityItem.Outputfile, NewFilePath);
                activityItem.Outputfile = NewFilePath;

                // Renames files that start with the old name, so x1.en.vtt becomes Song.en.vtt;
                // Replace changes every occurrence of the old name within the file name.
                foreach (var files in directoryInfo.EnumerateFiles(OldFilePathWithoutExtension + "*.*"))
                {
                    string newSubtitleFilePath = Path.Combine(Path.GetDirectoryName(activityItem.Outputfile), Path.GetFileNameWithoutExtension(files.FullName).Replace(OldFilePathWithoutExtension, activityItem.VideoName) + files.Extension);

                    // An exception here ends the loop and is swallowed, leaving any later files
                    // with their old names.
                    File.Move(files.FullName, newSubtitleFilePath);
                }
            }
            catch (Exception)
            {
            }

            // Checks the file after the rename attempt, so a failed move with no file at the path
            // means no conversion is queued.
            if (activityItem.Type == ActivityItem.ActivityItemType.Download && activityItem.AutoConvert == true &&
                activityItem.IsPlaylist == false && File.Exists(activityItem.Outputfile))
            {
                // The downloaded file becomes the convert input through VideoUrl.
                ConvertItem convertItem = new ConvertItem()
                {
                    Type = ActivityItem.ActivityItemType.Convert,
                    ConvertT = activityItem.ConvertT,
                    VideoName = activityItem.VideoName,
                    VideoUrl = activityItem.Outputfile,
                    FilePath = activityItem.FilePath,
                    IsPlaylist = false,
                    ConvertQuality = activityItem.ConvertQuality,
                    DeleteOriginalFile = activityItem.DeleteOriginalFile,
                    Volume = ConvertItem.normalVolume,
                    AutoConvert = true
                };

                // Ids come from the same counter as Add, but no sleep flag is set and no
                // ItemComplete or AutomaticDownloadComplete handler is attached, so a finished
                // conversion gets none of the renaming above.
                convertItem.Id = _counter;
                convertItem.Status = ActivityItem.ActivityItemStatus.Queuing;
                Interlocked.Increment(ref _counter);

                convertItem.ItemUpdated += Item_ItemUpdated;
                convertItem.ShowUpgradeLabel += Item_ShowUpgradeLabel;

                // base.Add is used, so the hidden Add does not assign a second id, subscribe again
                // or start the item twice.
                base.Add(convertItem);

                ItemAdded?.Invoke(this, convertItem);

                convertItem.StartAsync();
            }
        }

        /// <summary>
        /// True for any active, waiting or queued item, converting included; Paused and Queuing
        /// items do not count.
        /// </summary>
        public bool isItemDownloading()
        {
            foreach (ActivityItem activityItem in this)
            {
                if (activityItem.Status == ActivityItem.ActivityItemStatus.Downloading ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Waiting ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Pausing ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Converting ||
                    activityItem.Status == ActivityItem.ActivityItemStatus.Queued)
                {
                    return true;
                }
            }
            return false;
        }

        public void RefreshItemsAfterActivate()
        {

            foreach (Models.ActivityItem activityItem in this)
            {
                // Only items with a live, uncancelled token are reset.
                if (activityItem.cancellationToken != null && !activityItem.cancellationToken.IsCancellationRequested)
                {
                    if (activityItem.Status == ActivityItem.ActivityItemStatus.Failed ||
                        activityItem.Status == ActivityItem.ActivityItemStatus.Upgrade_Plan)
                    {
                        activityItem.ETA = null;
                        activityItem.Speed = null;
                        // Failed or Upgrade_Plan items are shown as Paused, with ETA and Speed
                        // cleared, and listeners are told.
                        activityItem.Status = ActivityItem.ActivityItemStatus.Paused;
                        ItemUpdated?.Invoke(activityItem, EventArgs.Empty);
                    }
                }
            }
        }

		/// <summary>
		/// True if any item is Downloading, or if any item with a smaller id is Waiting or Queued.
		/// With item 0 Queued, asking for id 2 gives true; with only item 5 Queued and nothing
		/// Downloading, id 2 gives false.
		/// </summary>
		public bool ShouldUseSleepRequest(int Id)
		{
			var anyPreviousDownloadingInQueue = this.Any(activityItem => activityItem.Id < Id &&
								  (activityItem.Status == ActivityItem.ActivityItemStatus.Waiting ||
								   activityItem.Status == ActivityItem.ActivityItemStatus.Queued));

			var anyDownloadingInQueue = this.Any(activityItem => activityItem.Status == ActivityItem.ActivityItemStatus.Downloading);

			return anyDownloadingInQueue || anyPreviousDownloadingInQueue;
		}
	}
}
