/*
 * Turns a list of mail attachments into icon-and-name labels on a tool strip and, when previews
 * are on, opens a preview on double-click that fetches the bytes through a handler the host
 * supplies. AddAttachments cleans each attachment's name and works out its extension, then hands
 * it to AddAttachmentItemWithExtension, which builds the label and gets its icon from GetFileIcon.
 * Two static settings, the theme and the preview switch, are shared by every instance and are read
 * as each label is made. A double-click creates a preview control whose data requests come back
 * through InvokeAttachmentDataRequest to whoever subscribed to AttachmentDataRequested.
 */
namespace Mail.AttachmentPresentation
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;

	internal class AttachmentPresenter
	{
		/// <summary>
		/// Handlers receive the selected attachment's ID and return its bytes;
		/// InvokeAttachmentDataRequest passes on whatever they return, null included.
		/// </summary>
		public delegate byte[] AttachmentDataRequestHandler(object SelectedAttachmentID);

		/// <summary>
		/// Logging source name, set once in the constructor and passed to every ErrorLog call.
		/// </summary>
		private string m_ClassName;

		/// <summary>
		/// Static, so one value serves every instance; only Enable wires the double-click preview,
		/// and it is read when a label is built, so changing it later leaves existing labels as
		/// they were.
		/// </summary>
		public static SelriVel.UI.MailPreview.MailControl.PreviewAttachment PreviewAttachmentSetting;

		/// <summary>
		/// Also static; only the Default theme produces labels, and any other value makes both add
		/// methods do nothing.
		/// </summary>
		public static SelriVel.UI.MailPreview.MailControl.AttachmentUITheme UiTheme;

		private AttachmentPresenter.AttachmentDataRequestHandler m_AttachmentDataRequested;

		/// <summary>
		/// The accessors swap the backing delegate with a compare-and-exchange loop instead of a
		/// lock: if another thread changed the field between the read and the swap, CompareExchange
		/// returns that newer value and the loop retries with it, so no concurrent add or remove is
		/// lost.
		/// </summary>
		public event AttachmentPresenter.AttachmentDataRequestHandler AttachmentDataRequested
        {
			add
			{
				AttachmentPresenter.AttachmentDataRequestHandler handler = m_AttachmentDataRequested;
				AttachmentPresenter.AttachmentDataRequestHandler previous;
				do
				{
					previous = handler;
					AttachmentPresenter.AttachmentDataRequestHandler combined = (AttachmentPresenter.AttachmentDataRequestHandler)Delegate.Combine(previous, value);
					handler = Interlocked.CompareExchange<AttachmentPresenter.AttachmentDataRequestHandler>(ref m_AttachmentDataRequested, combined, previous);
				}
				while (handler != previous);
			}
			remove
			{
				AttachmentPresenter.AttachmentDataRequestHandler handler = m_AttachmentDataRequested;
				AttachmentPresenter.AttachmentDataRequestHandler previous;
				do
				{
					previous = handler;
					// Delegate.Remove drops the last matching entry; removing a handler that was
					// never added leaves the list unchanged.
					AttachmentPresenter.AttachmentDataRequestHandler combined = (AttachmentPresenter.AttachmentDataRequestHandler)Delegate.Remove(previous, value);
					handler = Interlocked.CompareExchange<AttachmentPresenter.AttachmentDataRequestHandler>(ref m_AttachmentDataRequested, combined, previous);
				}
				while (handler != previous);
			}
		}

		internal void AddAttachments(ArrayList attachments, ref ToolStrip toolStrip)
		{
			TORTEZA.SysMessagingItems.Attachment attachment = null;
			try
			{
				// Null and empty lists both return without touching the tool strip; the null case
				// is caught by the inner check.
				if (attachments != null && attachments.Count <= 0)
				{
					return;
				}
				try
				{
					if (attachments == null)
					{
						return;
					}
					for (int index = 0; index < attachments.Count; index++)
					{
						try
						{
							// Null entries are skipped, and an exception for one attachment is
							// logged before the loop moves on, so one bad item does not drop the
							// rest.
							if (attachments[index] == null)
							{
								continue;
							}
							string strFilename = null;
							attachment = (TORTEZA.SysMessagingItems.Attachment)attachments[index];
							if (!string.IsNullOrEmpty(attachment.FileName))
							{
								// Strips trailing NUL characters left over from fixed-length name
								// fields.
								attachment.FileName = attachment.FileName.TrimEnd('\0');
							}
							else
							{
								attachment.FileName = "Untitled";
							}
							if (attachment.IsEmbeded)
							{
								// For embedded items the shown name is the sanitized name without
								// its last extension, e.g. "Minutes.v1.msg" gives "Minutes.v1"; a
								// name with no dot stays whole.
								string baseName = attachment.FileName;
								baseName = ReplaceInvalidFileNameChars(baseName);
								if (baseName.Contains("."))
								{
									baseName = baseName.Substring(0, baseName.LastIndexOf('.'));
								}
								else
								{
									baseName = attachment.FileName;
									baseName = ReplaceInvalidFileNameChars(baseName);
								}
								// With no stored extension, one is derived from the embedded
								// item's runtime type and saved back on the attachment, where it
								// picks the icon, while the label shows the file name as it
								// stands. If the type lookup throws, as with no embedded item, the
								// name becomes the base name plus ".eml".
								if (string.IsNullOrEmpty(attachment.Extension))
								{
									try
									{
										string typeName = attachment.EmbeddedMessage.GetType().ToString().ToLower();
										if (!string.IsNullOrEmpty(typeName))
										{
											if (typeName.Equals("torteza.sysmessagingitems.contactitem"))
											{
												attachment.Extension = ".Vcf";
											}
											else if (typeName.Equals("torteza.sysmessagingitems.appointmentitem"))
											{
												attachment.Extension = ".ics";
											}
											else
											{
												// For any other embedded type the extension is the
												// lowered type name from its last dot, e.g.
												// "torteza.sysmessagingitems.mailitem" gives
												// ".mailitem".
												attachment.Extension = typeName.Substring(typeName.LastIndexOf("."), typeName.Length - typeName.LastIndexOf("."));
											}
											strFilename = attachment.FileName;
										}
									}
									catch (Exception)
									{
										strFilename = baseName + ".eml";
									}
								}
								else
								{
									// A stored extension replaces the one stripped above:
									// "Minutes.v1.msg" with ".msg" gives "Minutes.v1.msg".
									strFilename = baseName + attachment.Extension;
								}
							}
							else
							{
								strFilename = attachment.FileName;
								strFilename = ReplaceInvalidFileNameChars(strFilename);
							}
							// The extension, not the name, chooses the icon, so a plain attachment
							// with no stored extension gets the generic icon for ".".
							AddAttachmentItemWithExtension(strFilename, attachment.Attachment_ID, false, Color.Empty, ref toolStrip, attachment.Extension);
							attachment = null;
						}
						catch (Exception ex)
						{
							Logging.ErrorLog.Instance.LogError(m_ClassName, "AddAttachments", ex);
						}
					}
				}
				catch (Exception ex2)
				{
					Logging.ErrorLog.Instance.LogError(m_ClassName, "AddAttachments", ex2);
				}
			}
			finally
			{
				attachments = null;
			}
		}

		/// <summary>
		/// Each character the platform forbids in file names becomes '_', e.g. "a/b:c" gives
		/// "a_b_c", and the result is cut to 250 characters, which drops the end of a long name,
		/// extension included.
		/// </summary>
		private string ReplaceInvalidFileNameChars(string Str)
		{
			string result = Str;
			char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
			for (int i = 0; i < invalidFileNameChars.Length; i++)
			{
				char oldChar = invalidFileNameChars[i];
				result = result.Replace(oldChar, '_');
			}
			if (result.Length > 250)
			{
				result = result.Substring(0, 250);
			}
			return result;
		}

		/// <summary>
		/// Same as AddAttachmentItemWithExtension except that the icon comes from the file name's
		/// own extension; a null name throws at EndsWith and is only logged.
		/// </summary>
		public void AddAttachmentItem(string fileName, object attachmentId, bool useBackColor, Color backColor, ref ToolStrip toolStrip)
		{
			try
			{
				if (fileName.EndsWith("\0"))
				{
					fileName = fileName.TrimEnd('\0');
				}
				if (UiTheme == SelriVel.UI.MailPreview.MailControl.AttachmentUITheme.Default)
				{
					ToolStripLabel toolStripLabel = new ToolStripLabel();
					if (useBackColor)
					{
						toolStripLabel.BackColor = backColor;
					}
					else
					{
						toolStripLabel.BackColor = toolStrip.BackColor;
					}
					toolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					using (System.Drawing.Icon icon = GetFileIcon(fileName, System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Icons\\"))
					{
						toolStripLabel.Image = icon?.ToBitmap();
					}
					toolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
					toolStripLabel.Text = fileName;
					toolStripLabel.AutoSize = true;
					toolStripLabel.Tag = attachmentId;
					toolStripLabel.DoubleClickEnabled = true;
					toolStripLabel.Dock = DockStyle.Fill;
					toolStrip.Items.Add(toolStripLabel);
					if (PreviewAttachmentSetting == SelriVel.UI.MailPreview.MailControl.PreviewAttachment.Enable)
					{
						toolStripLabel.DoubleClick += Attachment_DoubleClick;
					}
					toolStripLabel = null;
				}
			}
			catch (Exception ex)
			{
				Logging.ErrorLog.Instance.LogError(m_ClassName, "AddAttachment", ex);
			}
			finally
			{
				attachmentId = null;
			}
		}

		public void AddAttachmentItemWithExtension(string fileName, object attachmentId, bool useBackColor, Color backColor, ref ToolStrip toolStrip, string extension)
		{
			try
			{
				if (fileName.EndsWith("\0"))
				{
					fileName = fileName.TrimEnd('\0');
				}
				if (UiTheme == SelriVel.UI.MailPreview.MailControl.AttachmentUITheme.Default)
				{
					ToolStripLabel toolStripLabel = new ToolStripLabel();
					if (useBackColor)
					{
						toolStripLabel.BackColor = backColor;
					}
					else
					{
						toolStripLabel.BackColor = toolStrip.BackColor;
					}
					toolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					// GetFileIcon runs before the label is added, so if it throws, e.g. while
					// creating the icon folder, the error is logged and no label appears. The
					// bitmap is a separate copy, so the icon can be disposed at the end of this
					// block.
					using (System.Drawing.Icon icon = GetFileIcon(extension, System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Icons\\"))
					{
						toolStripLabel.Image = icon?.ToBitmap();
					}
					toolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
					toolStripLabel.Text = fileName;
					toolStripLabel.AutoSize = true;
					toolStripLabel.Tag = attachmentId;
					toolStripLabel.DoubleClickEnabled = true;
					toolStripLabel.Dock = DockStyle.Fill;
					toolStrip.Items.Add(toolStripLabel);
					// Labels are added even when previews are off; they simply do not respond to
					// double-click.
					if (PreviewAttachmentSetting == SelriVel.UI.MailPreview.MailControl.PreviewAttachment.Enable)
					{
						toolStripLabel.DoubleClick += Attachment_DoubleClick;
					}
					toolStripLabel = null;
				}
			}
			catch (Exception ex)
			{
				Logging.ErrorLog.Instance.LogError(m_ClassName, "AddAttachment", ex);
			}
			finally
			{
				attachmentId = null;
			}
		}

		/// <summary>
		/// Each double-click builds a fresh preview control pointed at the shared temp folder,
		/// creating that folder first if it is missing; the clicked label is passed on as sender.
		/// </summary>
		private void Attachment_DoubleClick(object sender, EventArgs e)
		{
			string memberName = "Attachment_DoubleClick";
			SelriVel.UI.MailPreview.MailControl mailControl = null;
			try
			{
				string mTempStoragePath = SysPreviewControls.Classes.SysPreviewControlsHelper.m_TempStoragePath;
				if (!System.IO.Directory.Exists(mTempStoragePath))
				{
					System.IO.Directory.CreateDirectory(mTempStoragePath);
				}
				SelriVel.UI.MailPreview.MailControl.m_strPreViewFolderPath = mTempStoragePath;
				mailControl = new SelriVel.UI.MailPreview.MailControl();
				// Removing before adding keeps at most one subscription of this presenter's
				// method, through which the preview control asks for the bytes.
				mailControl.EventGetSelectedAttachmentData -= InvokeAttachmentDataRequest;
				mailControl.EventGetSelectedAttachmentData += InvokeAttachmentDataRequest;
				mailControl.AttachmentPreview_Click(sender, e);
			}
			catch (Exception ex)
			{
				Logging.ErrorLog.Instance.LogError(m_ClassName, memberName, ex);
			}
			finally
			{
				mailControl = null;
			}
		}

		/// <summary>
		/// With several handlers subscribed, the multicast call returns only the last one's bytes;
		/// with none, or if a handler throws (logged), the result is null.
		/// </summary>
		internal byte[] InvokeAttachmentDataRequest(object selectedAttachmentId)
		{
			string memberName = "mailControlObj_EventGetSelectedAttachmentData";
			byte[] result = null;
			try
			{
				if (m_AttachmentDataRequested != null)
				{
					result = m_AttachmentDataRequested(selectedAttachmentId);
				}
			}
			catch (Exception ex)
			{
				Logging.ErrorLog.Instance.LogError(m_ClassName, memberName, ex);
			}
			return result;
		}

		/// <summary>
		/// The shell picks icons by extension, so an empty template file is copied to "Archiving"
		/// plus the extension in the icon folder and queried; the copies are kept and reused on
		/// later calls. Folder and template creation sit outside the try, so their failures reach
		/// the caller.
		/// </summary>
		private System.Drawing.Icon GetFileIcon(string fileName, string iconFolderPath)
		{
			SelriVel.UI.MailPreview.Helper.SHFILEINFO psfi = default(SelriVel.UI.MailPreview.Helper.SHFILEINFO);
			string extension = null;
			SelriVel.UI.MailPreview.SHGFI shgfi;
			System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(iconFolderPath);
			if (!directoryInfo.Exists)
			{
				directoryInfo.Create();
			}
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(iconFolderPath + "Archiving.C");
			if (!fileInfo.Exists)
			{
				System.IO.FileStream fileStream = fileInfo.Create();
				fileStream.Close();
			}
			shgfi = SelriVel.UI.MailPreview.SHGFI.Icon | SelriVel.UI.MailPreview.SHGFI.SmallIcon;
			try
			{
				if (!string.IsNullOrEmpty(fileName) && fileName.Contains("."))
				{
					// The extension is taken from the last dot, so "Minutes.v1.pdf" and ".pdf"
					// both give ".pdf"; null, empty or dotless input falls back to ".".
					extension = fileName.Substring(fileName.LastIndexOf('.'));
				}
				else
				{
					extension = ".";
				}
				if (!System.IO.File.Exists(iconFolderPath + "Archiving" + extension))
				{
					System.IO.File.Copy(iconFolderPath + "Archiving.C", iconFolderPath + "Archiving" + extension);
				}
				// The return value is ignored; if the call or the copy fails, psfi keeps its
				// default and hIcon stays zero, which the next step turns into null.
				SelriVel.UI.MailPreview.Helper.SHGetFileInfo(iconFolderPath + "Archiving" + extension, 0, out psfi, (uint)Marshal.SizeOf(psfi), shgfi);
			}
			catch (Exception ex)
			{
				Logging.ErrorLog.Instance.LogError(m_ClassName, "GetFileIcon", ex);
			}
			try
			{
				// A null result leaves the caller's label without an image. The shell's handle is
				// copied into an icon that owns its own and then destroyed.
				System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(psfi.hIcon).Clone();
				DestroyIcon(psfi.hIcon);
				return icon;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// SHGetFileInfo with the icon flag hands out a handle the caller must release, and this
		/// import does that.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(System.IntPtr hIcon);

		/// <summary>
		/// Only sets the logging source name; the static settings are not touched here.
		/// </summary>
		public AttachmentPresenter()
		{
			m_ClassName = "AttachmentPresenter";
		}
	}
}
