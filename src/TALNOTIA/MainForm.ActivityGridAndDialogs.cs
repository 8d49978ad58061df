/*
 * Handles the main window's events for the play list, the activity grid and its context menu, and
 * the license, upgrade and update dialogs. Context-menu commands read the ids carried by the
 * ActivityTabContextMenu sender and pass them to Program.Engine.ActivityItems. ProcessCmdKey does
 * the same for the Delete key, and for Enter it commits a rename begun by the Rename command.
 * Gated actions ask AllowFeatureUse first and, when refused, go to ShowUpgradePlan or ShowPaywall
 * depending on IsPro. Dialogs are kept in static Program fields while modal and reset to null
 * afterwards, and handlers for update and license events reach the UI thread through BeginInvoke.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TALNOTIA.Core;
using TALNOTIA.Models;
using TALNOTIA.Models.Data;
using TALNOTIA.Properties;
using TALNOTIA.UI;
using TALNOTIA.UI.Controls;

namespace TALNOTIA
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// On Enter, a folder that does not exist clears the box and shows an error; otherwise the
		/// list is refilled from that folder. isCombo is cleared so that double-clicks build paths
		/// from this text box and not from the combo box.
		/// </summary>
		private void textBoxChooseDirectoryPlay_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (!System.IO.Directory.Exists(this.textBoxChooseDirectoryPlay.Text))
				{
					this.textBoxChooseDirectoryPlay.Text = null;
					MessageBox.Show(Program.Engine.Localization.GetKey("msg.play.err.notexists", ""), null, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				// Emptied first so that entries from the previously chosen folder are not left
				// among the new ones.
				this.listBoxPlay.Items.Clear();

				Program.Engine.AppSettings.GetFilesItems(this.textBoxChooseDirectoryPlay.Text, this.listBoxPlay);
				isCombo = false;
			}
		}

		/// <summary>
		/// Launches the selected file through Process.Start, which uses the file's shell
		/// association. The path is a folder joined to the file name with a backslash. The folder
		/// comes from the combo box when isCombo is set, otherwise from the text box.
		/// IndexFromPoint ignores double-clicks on empty space below the items, and a failed start
		/// is ignored.
		/// </summary>
		private void listBoxPlay_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.listBoxPlay.IndexFromPoint(e.Location) != ListBox.NoMatches)
			{
				try
				{
					if (isCombo)
					{
						Process.Start(comboBoxPlay.SelectedItem.ToString() + "\\" + this.listBoxPlay.SelectedItem.ToString());
					}
					else
					{
						Process.Start(this.textBoxChooseDirectoryPlay.Text.ToString() + "\\" + this.listBoxPlay.SelectedItem.ToString());
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Removes every id the menu carries. A null or empty list does nothing, as in the other
		/// menu handlers below.
		/// </summary>
		private void ActivityContextMenu_RemoveActivityItem(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				foreach (int activityItemId in contextMenu.ActivityIdList)
				{
					Program.Engine.ActivityItems.Remove(activityItemId);
				}
			}
		}

		/// <summary>
		/// Acts only on the first selected id, as Open does. Remove, pause, stop, delete and
		/// convert loop over all ids.
		/// </summary>
		private void ActivityContextMenu_Play(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				Program.Engine.ActivityItems.Play(contextMenu.ActivityIdList[0]);
			}
		}

		private void ActivityTabContextMenu_OpenContainingFolder(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				Program.Engine.ActivityItems.Open(contextMenu.ActivityIdList[0]);
			}
		}

		/// <summary>
		/// Adds a new convert entry for each selected item still found in the list, and ids with no
		/// match are skipped by the null check. The source is the item's Outputfile, and the output
		/// folder is that file's own folder. Format and quality are the combo-box indices cast
		/// straight to the enums, so the order of the combo items must match the order of the enum
		/// members.
		/// </summary>
		private void ActivityTabContextMenu_ConvertActivityItem(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				foreach (int activityItemId in contextMenu.ActivityIdList)
				{
					ActivityItem item = Program.Engine.ActivityItems.FirstOrDefault(x => x.Id == activityItemId);
					if (item != null)
					{
						// Volume is set to the normal level and DeleteOriginalFile is false, so
						// the converted copy is added next to the original.
						ConvertItem convertItem = new ConvertItem()
						{
							Type = ActivityItem.ActivityItemType.Convert,
							ConvertT = (ActivityItem.ConvertType)this.comboBoxConvertVideo.SelectedIndex,
							VideoName = item.VideoName,
							VideoUrl = item.Outputfile,
							FilePath = System.IO.Path.GetDirectoryName(item.Outputfile),
							IsPlaylist = false,
							ConvertQuality = (ActivityItem.ConvertQualityType)this.comboBoxQuality.SelectedIndex,
							Volume = ConvertItem.normalVolume,
							DeleteOriginalFile = false
						};
						Program.Engine.ActivityItems.Add(convertItem);
					}
				}
			}
		}

		/// <summary>
		/// Pauses each selected item in turn.
		/// </summary>
		private void ActivityTabContextMenu_Pause(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				foreach (int activityItemId in contextMenu.ActivityIdList)
				{
					Program.Engine.ActivityItems.Pause(activityItemId);
				}
			}
		}

		/// <summary>
		/// Stops each selected item in turn.
		/// </summary>
		private void ActivityTabContextMenu_Stop(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				foreach (int activityItemId in contextMenu.ActivityIdList)
				{
					Program.Engine.ActivityItems.Stop(activityItemId);
				}
			}
		}

		/// <summary>
		/// Hands every selected id to DeleteFromComputer, one at a time.
		/// </summary>
		private void ActivityTabContextMenu_DeleteFromComputer(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				foreach (int activityItemId in contextMenu.ActivityIdList)
				{
					Program.Engine.ActivityItems.DeleteFromComputer(activityItemId);
				}
			}
		}

		/// <summary>
		/// Starts in-place editing of the first selected item's row. The row is found by comparing
		/// its ActivityItemId cell with the id as text. Column 0 becomes the current cell and the
		/// whole grid is made editable. The Enter branch of ProcessCmdKey commits the new name and
		/// sets the grid back to read-only.
		/// </summary>
		private void ActivityTabContextMenu_Rename(object sender, EventArgs e)
		{
			ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
			if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
			{
				int rowIdx = -1;
				DataGridViewRow row = (from DataGridViewRow r in this.activityDataGridView1.Rows
									   where r.Cells["ActivityItemId"].Value.ToString().Equals(contextMenu.ActivityIdList[0].ToString())
									   select r).FirstOrDefault();

				if (row != null)
				{
					rowIdx = row.Index;
					DataGridViewCell c = activityDataGridView1.Rows[rowIdx].Cells[0];
					activityDataGridView1.CurrentCell = c;
					activityDataGridView1.ReadOnly = false;
					activityDataGridView1.BeginEdit(true);
				}
			}
		}

		/// <summary>
		/// When the copyurl feature is allowed, collects the original URLs of the selected Download
		/// items and puts them on the clipboard. Other item types are skipped, and the clipboard is
		/// left alone if none qualify. When the feature is refused, a two-button prompt offers the
		/// upgrade path for feature code 40.
		/// </summary>
		private void ActivityTabContextMenu_CopyUrl(object sender, EventArgs e)
		{
			if (Program.Engine.AppSettings.AllowFeatureUse("copyurl"))
			{
				ActivityTabContextMenu contextMenu = (ActivityTabContextMenu)sender;
				if (contextMenu.ActivityIdList != null && contextMenu.ActivityIdList.Count >= 1)
				{
					string ActivityOriginalUrls = null;
					foreach (int activityItemId in contextMenu.ActivityIdList)
					{
						if (Program.Engine.ActivityItems.First(x => x.Id == activityItemId).Type == ActivityItem.ActivityItemType.Download)
						{
							// Because the string starts as null, each URL is preceded by a
							// newline. Two downloads give NewLine+url1+NewLine+url2, so the copied
							// text begins with an empty line.
							ActivityOriginalUrls += Environment.NewLine + Program.Engine.ActivityItems.First(x => x.Id == activityItemId).VideoUrl;
						}
					}
					if (ActivityOriginalUrls != null)
						Clipboard.SetText(ActivityOriginalUrls);
				}
			}
			else
			{
				// Localized texts store line breaks as a literal backslash-n, which is turned into
				// real newlines here.
				string sMesssage = Program.Engine.Localization.GetKey("tab.convert.dragdrop", "").Replace(@"\n", Environment.NewLine);
				string sLButton = Program.Engine.Localization.GetKey("tab.convert.dragdrop.left.button", "").Replace(@"\n", Environment.NewLine);
				string sRButton = Program.Engine.Localization.GetKey("tab.convert.dragdrop.right.button", "").Replace(@"\n", Environment.NewLine);
				CustomMessageBox FunctionsMissingPopUp = new CustomMessageBox(sMesssage,
																			  sLButton, sRButton,
																			  DialogResult.Cancel, DialogResult.OK);
				// Only an OK result opens a page. Pro users get the upgrade plan and others the
				// paywall.
				if (FunctionsMissingPopUp.ShowDialog(this) == DialogResult.OK)
				{
					if (Program.Engine.AppSettings.IsPro)
					{
						ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("40"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "40");
					}
					else
					{
						ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("40"), Program.Engine.AppSettings.ShowPaywallInBrowser, "40");
					}
				}
				// A form shown with ShowDialog is not disposed when it closes, so it is released
				// here.
				FunctionsMissingPopUp.Dispose();
			}
		}

		/// <summary>
		/// Sees keys before the focused control does, and acts only while the Activity tab is
		/// selected. Enter on an editable current cell saves the edited name. Delete outside edit
		/// mode removes the item of every selected row. The base call always runs, so the key still
		/// gets its default handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Enter on activityDataGridView?
			if (keyData == Keys.Return && tabControl.SelectedTab.Name == "tabActivity" && activityDataGridView1.CurrentCell != null && !activityDataGridView1.CurrentCell.ReadOnly)
			{
				// The item id comes from the row's ActivityItemId cell. The new name is read from
				// EditedFormattedValue because the edit has not been committed yet.
				int actId = int.Parse(activityDataGridView1.Rows[activityDataGridView1.CurrentCell.RowIndex].Cells["ActivityItemId"].Value.ToString());
				Program.Engine.ActivityItems.Rename(actId, activityDataGridView1.CurrentCell.EditedFormattedValue.ToString());
				activityDataGridView1.EndEdit();
				activityDataGridView1.Refresh();
				// Runs the cell-click handler for the same cell so it acts on the row that now
				// shows the new name.
				activityDataGridView1_CellClick(this, new DataGridViewCellEventArgs(activityDataGridView1.CurrentCell.ColumnIndex, activityDataGridView1.CurrentCell.RowIndex));
				// Undoes the Rename command's switch so that typing no longer edits cells.
				activityDataGridView1.ReadOnly = true;
			}
			// Delete on activityDataGridView?
			else if (keyData == Keys.Delete && tabControl.SelectedTab.Name == "tabActivity" && !activityDataGridView1.IsCurrentCellInEditMode)
			{
				foreach (DataGridViewRow row in activityDataGridView1.SelectedRows)
				{
					Program.Engine.ActivityItems.Remove(int.Parse(row.Cells["ActivityItemId"].Value.ToString()));
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// The tooltip shows the slider value times 5, so a slider value of 12 shows 60.
		/// </summary>
		private void trackBarVolume_Scroll(object sender, EventArgs e)
		{
			this.toolTip.SetToolTip(this.trackBarVolume, (trackBarVolume.Value * 5).ToString());
		}

		/// <summary>
		/// Hovering over the URL box runs the same action as the paste button.
		/// </summary>
		private void richTextBoxURL_MouseEnter(object sender, EventArgs e)
		{
			ButtonPasteUrl_Click(this, null);
		}

		/// <summary>
		/// With ffmpeg allowed, the check box and AppSettings.AutoConvert are flipped together so
		/// they stay in step. Otherwise both are forced off and the upgrade path for feature code 3
		/// opens.
		/// </summary>
		private void checkBoxAutoConvertTo_Click(object sender, EventArgs e)
		{
			if (Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"))
			{
				if (checkBoxAutoConvertTo.Checked == false)
				{
					checkBoxAutoConvertTo.Checked = true;
					Program.Engine.AppSettings.AutoConvert = true;
				}
				else
				{
					checkBoxAutoConvertTo.Checked = false;
					Program.Engine.AppSettings.AutoConvert = false;
				}
			}
			else
			{
				checkBoxAutoConvertTo.Checked = false;
				Program.Engine.AppSettings.AutoConvert = false;
				if (Program.Engine.AppSettings.IsPro)
				{
					ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("3"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "3");
				}
				else
				{
					ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("3"), Program.Engine.AppSettings.ShowPaywallInBrowser, "3");
				}
			}
		}

		/// <summary>
		/// Focus moves to the auto-convert box. The Visible check keeps the upgrade prompt from
		/// showing when the index changes while the form is hidden.
		/// </summary>
		private void comboBoxConvert_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.checkBoxAutoConvertTo.Focus();
			if (Visible && !Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"))
			{
				if (Program.Engine.AppSettings.IsPro)
				{
					ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("3"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "3");
				}
				else
				{
					ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("3"), Program.Engine.AppSettings.ShowPaywallInBrowser, "3");
				}
			}
		}

		/// <summary>
		/// The licenseForm null check stops a second activation dialog from opening while one is
		/// already shown.
		/// </summary>
		private void ActivateButton_Click(object sender, EventArgs e)
		{
			if (!Program.Engine.AppSettings.IsPro && (Program.licenseForm == null))
			{
				ShowActivateForm(Program.Engine.AppSettings.GetPaywallURL("29"));
			}
		}

		/// <summary>
		/// Program.licenseForm holds the dialog only while it is modal, which is what
		/// ActivateButton_Click tests. OpenPaywall lets the dialog ask for the paywall, which opens
		/// on top of it through LicenseForm_OpenPaywall.
		/// </summary>
		private void ShowActivateForm(string link)
		{
			Program.licenseForm = new LicenseForm();
			Program.licenseForm.Link = link;
			Program.licenseForm.OpenPaywall += LicenseForm_OpenPaywall;
			Program.licenseForm.ShowDialog(this);
			Program.licenseForm = null;
		}

		/// <summary>
		/// ft is the feature code of the caller and is passed to the form as From. In browser mode
		/// the link is opened through Process.Start and a failed start is ignored. Otherwise the
		/// form is stored in Program.paywallForm while modal and can call back for activation.
		/// </summary>
		private void ShowPaywall(string link, bool showInBrowser, string ft)
		{
			if (showInBrowser)
			{
				try
				{
					System.Diagnostics.Process.Start(link);
				}
				catch (Exception)
				{
				}
			}
			else
			{
				Program.paywallForm = new PaywallForm();
				Program.paywallForm.From = ft;
				Program.paywallForm.OpenActivation += Paywall_OpenActivation;
				Program.paywallForm.Link = link;
				Program.paywallForm.ShowDialog(this);
				Program.paywallForm = null;
			}
		}

		/// <summary>
		/// Shows the link in a modal window whose size comes from the interstitial width and height
		/// settings.
		/// </summary>
		private void ShowInterstitialAds(string link)
		{
			Program.interstitialAds = new InterstitialAds();
			Program.interstitialAds.Width = Program.Engine.AppSettings.InterstitialWidth;
			Program.interstitialAds.Height = Program.Engine.AppSettings.InterstitialHeight;
			Program.interstitialAds.Link = link;
			Program.interstitialAds.ShowDialog(this);
			Program.interstitialAds = null;
		}

		/// <summary>
		/// Same flow as ShowInterstitialAds, but the window gets code 41 and the type-in-pitch
		/// size. Both methods use the Program.interstitialAds field.
		/// </summary>
		private void ShowTypeInPitch(string link)
		{
			Program.interstitialAds = new InterstitialAds("41");
			Program.interstitialAds.Width = Program.Engine.AppSettings.TypeInPitchWidth;
			Program.interstitialAds.Height = Program.Engine.AppSettings.TypeInPitchHeight;
			Program.interstitialAds.Link = link;
			Program.interstitialAds.ShowDialog(this);
			Program.interstitialAds = null;
		}

		/// <summary>
		/// Same browser-or-form choice as ShowPaywall, with the form kept in
		/// Program.upgradePlanForm while it is modal.
		/// </summary>
		private void ShowUpgradePlan(string link, bool showInBrowser, string ft)
		{
			if (showInBrowser)
			{
				try
				{
					System.Diagnostics.Process.Start(link);
				}
				catch (Exception)
				{
				}
			}
			else
			{
				Program.upgradePlanForm = new UpgradePlan();
				Program.upgradePlanForm.From = ft;
				Program.upgradePlanForm.Link = link;
				Program.upgradePlanForm.ShowDialog(this);
				Program.upgradePlanForm = null;
			}
		}

		/// <summary>
		/// The event carries the link used by the activation dialog.
		/// </summary>
		private void Paywall_OpenActivation(object sender, OpenActivationEventArgs e)
		{
			ShowActivateForm(e.Data);
		}

		private void UpgradePlan_OpenActivation(object sender, OpenActivationEventArgs e)
		{
			ShowActivateForm(e.Data);
		}

		/// <summary>
		/// Uses feature code 29, the same code ActivateButton_Click uses.
		/// </summary>
		private void LicenseForm_OpenPaywall(object sender, EventArgs e)
		{
			ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("29"), Program.Engine.AppSettings.ShowPaywallInBrowser, "29");
		}

		private void linkLabelMultiplePro_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!Program.Engine.AppSettings.IsPro)
			{
				ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("2"), Program.Engine.AppSettings.ShowPaywallInBrowser, "2");
			}
		}

		/// <summary>
		/// Runs the same handler as the search button.
		/// </summary>
		private void linkLabelDownloadFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ButtonSearch_Click(this, new EventArgs());
		}

		/// <summary>
		/// Replaces Engine.ClientServerCommunication and subscribes the two update events, which
		/// open the dialogs below. It adds the app-version and hash requests, sends both in one
		/// SubmitXmlRequest, and only then reads each response by name.
		/// </summary>
		private void buttonCheckForUpdate_Click(object sender, EventArgs e)
		{
			Program.Engine.ClientServerCommunication = new ClientServerCommunication();

			Program.Engine.ClientServerCommunication.ComponentUpdateAvailable += CheckForUpdate_ComponentUpdateAvailable;
			Program.Engine.ClientServerCommunication.ApplicationUpdateAvailable += CheckForUpdate_ApplicationUpdateAvailable;

			Program.Engine.ClientServerCommunication.GetLastAppVerRequest();
			Program.Engine.ClientServerCommunication.GetLastYTDLHash();

			Program.Engine.ClientServerCommunication.SubmitXmlRequest();

			ApiResponseAct LastAppVer = Program.Engine.ClientServerCommunication.GetApiResponse("get_last_app_ver");
			ApiResponseAct LastYTDLHash = Program.Engine.ClientServerCommunication.GetApiResponse("get_last_ytdl_hash");

			bool appVer = Program.Engine.ClientServerCommunication.Checkforupdate(LastAppVer);

			// Check if there is an update or not.
			if (!appVer && !Program.Engine.ClientServerCommunication.CheckforYTDLupdate(LastYTDLHash))
			{
				string statusMessage = Program.Engine.Localization.GetKey("msg.manual.check.upd", "");

				var formattedMessage = statusMessage.Replace("%1", Application.ProductVersion).Replace(" (%2)", "");

				MessageBox.Show(
				formattedMessage, Application.ProductName, MessageBoxButtons.OK,
				MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Switches to the UI thread with BeginInvoke and shows the component update dialog for the
		/// URL in the event.
		/// </summary>
		void CheckForUpdate_ComponentUpdateAvailable(object sender, ComponentUpdateEventArgs e)
		{
			this.BeginInvoke(new Action(() =>
			{
				UpdateComponent updateComponent = new TALNOTIA.UI.UpdateComponent();
				updateComponent.url = e.Url;
				updateComponent.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				updateComponent.ShowDialog();
			})
			);
		}

		/// <summary>
		/// Same switch to the UI thread. The dialog is kept in Program.updateForm and gets the URL,
		/// release notes and version from the event.
		/// </summary>
		void CheckForUpdate_ApplicationUpdateAvailable(object sender, ApplicationUpdateEventArgs e)
		{
			this.BeginInvoke(new Action(() =>
			{
				Program.updateForm = new UpdateForm();
				Program.updateForm.url = e.Url;
				Program.updateForm.releasenotes = e.ReleaseNotes;
				Program.updateForm.version = e.Version;
				Program.updateForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				Program.updateForm.ShowDialog();
			})
			);
		}

		private void button4_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start("https://www.facebook.com/examplepage/");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The selected item is a KeyValuePair whose Key is the language id. Choosing the current
		/// language does nothing. Otherwise the setting, the localization and the form's texts are
		/// updated in that order.
		/// </summary>
		private void comboBoxLanguages_SelectedIndexChanged(object sender, EventArgs e)
		{
			KeyValuePair<int, string> item = (KeyValuePair<int, string>)((System.Windows.Forms.ComboBox)sender).SelectedItem;
			if (item.Key != Program.Engine.AppSettings.Language)
			{
				Program.Engine.AppSettings.Language = item.Key;
				Program.Engine.Localization.SetLanguageId(Program.Engine.AppSettings.Language);
				SetLanguage();
			}
		}

		/// <summary>
		/// After a Yes, sends license_transfer and deletes the stored Info registry key. It then
		/// resets IsPro, the serial number and the tier, and calls the after-transfer API.
		/// YoutubeDL is rebuilt with the process count for the new IsPro value, then ads and texts
		/// are refreshed. Any exception is ignored, and the finally block always restores the
		/// cursor.
		/// </summary>
		private void buttonTransferLicense_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// The dialog title adds a registered mark to the display name.
				if (MessageBox.Show(this, Program.Engine.Localization.GetKey("transferlic.firstmsg", "").Replace("%AppName%", Application.ProductName), Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA ®"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
				{
					Program.Engine.ClientServerCommunication = new ClientServerCommunication();
					Program.Engine.ClientServerCommunication.LicenseTransfer();
					Program.Engine.ClientServerCommunication.SubmitXmlRequest();
					ApiResponseAct LT = Program.Engine.ClientServerCommunication.GetApiResponse("license_transfer");

					Program.Engine.AppSettings.DeleteRegistryKey("Info", true);

					Program.Engine.AppSettings.IsPro = false;
					Program.Engine.AppSettings.SerialNumber = String.Empty;
					Program.Engine.AppSettings.Tier = String.Empty;

					Program.Engine.ClientServerCommunication = new ClientServerCommunication();
					Program.Engine.ClientServerCommunication.CallApiAfterTransfer();
					Program.Engine.YoutubeDL = new YoutubeDL(Program.Engine.AppSettings.GetNbrDownloadProcesses(Program.Engine.AppSettings.IsPro));

					this.SetHorizontalAd();
					this.SetVerticalAd();
					this.SetLanguage();
					MessageBox.Show(this, Program.Engine.Localization.GetKey("transferlic.secondmsg", "").Replace("%1", Program.Engine.AppSettings.SerialNumber), Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA ®"), MessageBoxButtons.OK);

					Program.frmMain.UpgradeToPremium(Program.Engine.AppSettings.IsPro);
				}
				else
				{
					// After a No, texts and premium state are still refreshed from the current
					// settings.
					SetLanguage();
					Program.frmMain.UpgradeToPremium(Program.Engine.AppSettings.IsPro);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void buttonSettingsActivate_Click(object sender, EventArgs e)
		{
			ShowActivateForm(Program.Engine.AppSettings.GetPaywallURL("30"));
		}

		private void linkLabelTerms_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The kit type is appended as the kt query value.
				Process.Start("https://www.vendor.example/terms.html?kt=" + Program.Engine.AppSettings.KitType);
			}
			catch (Exception)
			{
			}
		}

		private void linkLabelPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start("https://www.vendor.example/privacy.html?kt=" + Program.Engine.AppSettings.KitType);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Shows the about dialog modally, then disposes it because ShowDialog does not.
		/// </summary>
		private void linkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			AboutForm form = new AboutForm();
			form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			form.ShowDialog();
			form.Dispose();
		}

		/// <summary>
		/// Swaps in the hover image, and MouseLeave puts the normal image back.
		/// </summary>
		private void ActivateButton_MouseEnter(object sender, EventArgs e)
		{
			ActivateButton.BackgroundImage = Properties.Resources.activate_button_hover;
		}

		private void ActivateButton_MouseLeave(object sender, EventArgs e)
		{
			ActivateButton.BackgroundImage = Properties.Resources.activate_button;
		}

		/// <summary>
		/// Hover uses the lighter green. Leaving, pressing and releasing all restore the base green
		/// of panel8.
		/// </summary>
		private void linkLabelMultiplePro_MouseEnter(object sender, EventArgs e)
		{
			panel8.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreenHover;
		}

		private void linkLabelMultiplePro_MouseLeave(object sender, EventArgs e)
		{
			panel8.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
		}

		private void linkLabelMultiplePro_MouseDown(object sender, MouseEventArgs e)
		{
			panel8.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
		}

		private void linkLabelMultiplePro_MouseUp(object sender, MouseEventArgs e)
		{
			panel8.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
		}

		/// <summary>
		/// Colors whichever LinkLabel raised the event, so several links can share these four
		/// handlers.
		/// </summary>
		private void linkLabel6_MouseEnter(object sender, EventArgs e)
		{
			var linkLabel = (LinkLabel)sender;
			linkLabel.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreenHover;
		}

		private void linkLabel6_MouseLeave(object sender, EventArgs e)
		{
			var linkLabel = (LinkLabel)sender;
			linkLabel.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
		}

		private void linkLabel6_MouseDown(object sender, MouseEventArgs e)
		{
			var linkLabel = (LinkLabel)sender;
			linkLabel.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
		}

		private void linkLabel6_MouseUp(object sender, MouseEventArgs e)
		{
			var linkLabel = (LinkLabel)sender;
			linkLabel.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
		}

		/// <summary>
		/// Sorts the activity grid by turning each cell's display text back into a value that can
		/// be compared. Columns 1, 2, 3 and 5 are parsed as size, progress, speed and duration.
		/// Text that is blank or fails to parse counts as zero, so such cells sort with the
		/// smallest. The remaining columns compare as plain strings.
		/// </summary>
		private void activityDataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			var strVal1 = string.Empty;
			var strVal2 = string.Empty;
			if (e.CellValue1 != null)
			{
				strVal1 = e.CellValue1.ToString();
			}
			if (e.CellValue2 != null)
			{
				strVal2 = e.CellValue2.ToString();
			}

			if (e.Column.Index == 0)
			{
				// Thumbnail (non sortable)
				e.SortResult = String.Compare(strVal1, strVal2);
			}
			else if (e.Column.Index == 1)
			{
				// Size
				long size1 = 0;
				long size2 = 0;
				try
				{
					// A null cell has already become an empty string. TrimEnd makes a cell holding
					// only spaces count as blank.
					if (!String.IsNullOrEmpty(strVal1.TrimEnd()))
					{
						size1 = strVal1.GetBytesSize();
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (!string.IsNullOrEmpty(strVal2.TrimEnd()))
					{
						size2 = strVal2.GetBytesSize();
					}
				}
				catch (Exception)
				{
				}
				e.SortResult = size1.CompareTo(size2);
			}
			else if (e.Column.Index == 2)
			{
				// Progress
				int progress1 = 0;
				int progress2 = 0;
				try
				{
					if (!string.IsNullOrEmpty(strVal1.TrimEnd()))
					{
						progress1 = strVal1.GetProgressNumericValue();
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (!string.IsNullOrEmpty(strVal2.TrimEnd()))
					{
						progress2 = strVal2.GetProgressNumericValue();
					}
				}
				catch (Exception)
				{
				}
				e.SortResult = progress1.CompareTo(progress2);
			}
			else if (e.Column.Index == 3)
			{
				// Speed
				long speed1 = 0;
				long speed2 = 0;
				try
				{
					if (!string.IsNullOrEmpty(strVal1.TrimEnd()))
					{
						speed1 = strVal1.GetSpeedNumericValue();
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (!string.IsNullOrEmpty(strVal2.TrimEnd()))
					{
						speed2 = strVal2.GetSpeedNumericValue();
					}
				}
				catch (Exception)
				{
				}
				e.SortResult = speed1.CompareTo(speed2);
			}
			else if (e.Column.Index == 4)
			{
				// status (non sortable)
				e.SortResult = String.Compare(strVal1, strVal2);
			}
			else if (e.Column.Index == 5)
			{
				// Duration
				TimeSpan duration1 = TimeSpan.Parse("00:00:00");
				// TimeSpan.Parse reads forms such as 00:04:10, which is 250 seconds. Text that
				// fails keeps the zero set here.
				TimeSpan duration2 = TimeSpan.Parse("00:00:00");

				try
				{
					if (!string.IsNullOrEmpty(strVal1.TrimEnd()))
					{
						duration1 = TimeSpan.Parse(strVal1.TrimEnd());
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (!string.IsNullOrEmpty(strVal2.TrimEnd()))
					{
						duration2 = TimeSpan.Parse(strVal2.TrimEnd());
					}
				}
				catch (Exception)
				{
				}
				e.SortResult = duration1.CompareTo(duration2);
			}
			else
			{
				e.SortResult = String.Compare(strVal1, strVal2);
			}

			// If the values are equal, sort on the ActivityItemId.
			if (e.SortResult == 0)
			{
				// On a tie, two visible or two hidden rows compare by the id in column 6. A
				// visible row compared with a hidden one returns +1, so hidden rows come first in
				// ascending order.
				var row1_Is_Visible = activityDataGridView1.Rows[e.RowIndex1].Visible;
				var row2_Is_Visible = activityDataGridView1.Rows[e.RowIndex2].Visible;
				if (row1_Is_Visible && row2_Is_Visible)
				{
					// The id is parsed as an int, so 9 sorts before 10, where a string comparison
					// would put "10" first.
					e.SortResult = int.Parse(activityDataGridView1.Rows[e.RowIndex1].Cells[6].Value.ToString()).CompareTo(int.Parse(activityDataGridView1.Rows[e.RowIndex2].Cells[6].Value.ToString()));
				}
				else if (!row1_Is_Visible && !row2_Is_Visible)
				{
					e.SortResult = int.Parse(activityDataGridView1.Rows[e.RowIndex1].Cells[6].Value.ToString()).CompareTo(int.Parse(activityDataGridView1.Rows[e.RowIndex2].Cells[6].Value.ToString()));
				}
				else if (row1_Is_Visible && !row2_Is_Visible)
				{
					e.SortResult = +1;
				}
				else if (!row1_Is_Visible && row2_Is_Visible)
				{
					e.SortResult = -1;
				}
			}
			// Handled tells the grid to use SortResult instead of its default comparison.
			e.Handled = true;
		}

		/// <summary>
		/// Runs on a thread-pool thread so the timer tick does not wait on network calls. Each tick
		/// replaces Engine.ClientServerCommunication and subscribes to its completion event. It
		/// calls the free or the paid endpoint depending on whether a serial number is stored, then
		/// rebuilds YoutubeDL with the process count for the current IsPro.
		/// </summary>
		private void timerCallApi_Tick(object sender, EventArgs e)
		{
			Task.Run(() =>
			{
				Program.Engine.ClientServerCommunication = new ClientServerCommunication();
				Program.Engine.ClientServerCommunication.ServerComunicationFinished += Engine_ServerComunicationFinished;
				if (String.IsNullOrEmpty(Program.Engine.AppSettings.SerialNumber))
				{
					Program.Engine.ClientServerCommunication.CallApiFree();
				}
				else
				{
					Program.Engine.ClientServerCommunication.CallApiPaid(Program.Engine.AppSettings.SerialNumber);
				}
				Program.Engine.YoutubeDL = new YoutubeDL(Program.Engine.AppSettings.GetNbrDownloadProcesses(Program.Engine.AppSettings.IsPro));
			});
		}

		/// <summary>
		/// Switches to the UI thread before refreshing the premium state.
		/// </summary>
		private void LicenseManager_LicenseActive(object sender, LicenseManagerEventArgs e)
		{
			this.BeginInvoke(new Action(() =>
			{
				this.UpgradeToPremium(Program.Engine.AppSettings.IsPro);
			})
			);
		}

		/// <summary>
		/// The optional link becomes BuyLink. The dialog is kept in Program.wrongLicense while
		/// modal and centered on its parent.
		/// </summary>
		private void ShowWrongLicense(string message, string link = null)
		{
			Program.wrongLicense = new WrongLicense(message, false, false);
			if (link != null)
				Program.wrongLicense.BuyLink = link;
			Program.wrongLicense.StartPosition = FormStartPosition.CenterParent;
			Program.wrongLicense.ShowDialog();
			Program.wrongLicense = null;
		}

		private void LicenseManager_LicenseInvalidOrNotFound(object sender, LicenseManagerEventArgs e)
		{
			this.BeginInvoke(new Action(() =>
			{
				ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid", "").Replace(@"\n", Environment.NewLine));
			})
			);
		}

		private void LicenseManager_LicenseAlreadyInUse(object sender, LicenseManagerEventArgs e)
		{
			this.BeginInvoke(new Action(() =>
			{
				ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.inuse", "").Replace(@"\n", Environment.NewLine));
			})
			);
		}

		/// <summary>
		/// A suspended license shows the same invalid-license message as
		/// LicenseManager_LicenseInvalidOrNotFound.
		/// </summary>
		private void LicenseManager_LicenseSuspended(object sender, LicenseManagerEventArgs e)
		{
			this.BeginInvoke(new Action(() =>
			{
				ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid", "").Replace(@"\n", Environment.NewLine));
			})
			);
		}
	}
}
