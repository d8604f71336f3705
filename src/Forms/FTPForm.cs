/*
 * Uploads one local file to the configured FTP host while showing a splash-style status window,
 * then hides that window after a short countdown. UploadFtpWebRequest builds the FtpWebRequest and
 * starts the request-stream phase asynchronously. It then pumps the UI message loop while polling
 * the FTPState wait handle. EndGetUploadStreamCallback copies the file on a background thread and
 * sends percentage text to the label through Invoke. It then starts the response phase, and
 * EndGetResponseCallback, or any failure, sets the wait handle that releases the loop. On success,
 * uploads whose path contains logs.zip or filter_config.zip send a notification mail through the
 * owned MailForm.
 */
using Carbon.Classes.Network;
using Carbon.Configs;
using Carbon.Logger;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Carbon.DataModel;

namespace Carbon.Forms
{
    public class FTPForm : Form
    {

        /// <summary>
        /// Ticks once per second while running; only UploadFtpWebRequest starts it, and
        /// OnCloseTimerTick stops it.
        /// </summary>
        private readonly System.Windows.Forms.Timer closeTimer;
        /// <summary>
        /// Built with hidden sending enabled, so it sends notification mails without showing its
        /// own window; this form disposes it.
        /// </summary>
        private readonly MailForm mailForm;
        /// <summary>
        /// Seconds left before the window hides: set to 5 after a failed upload and 3 after a
        /// successful one, just before the timer starts.
        /// </summary>
        private int closeTime;
        public string fileToUpload;
        /// <summary>
        /// Replaced on every call to UploadFtpWebRequest; the callbacks reach the request through
        /// FTPState instead.
        /// </summary>
        private FtpWebRequest uploadRequest;
        public bool startup_update;

        public FTPForm()
        {
            closeTimer = new System.Windows.Forms.Timer();
            mailForm = new MailForm(true);
            closeTime = 5;
            fileToUpload = "";

            InitializeComponent();

            Icon = AppsImages.ApplicationForm;
            this.BackgroundImage = AppsImages.SplashScreen;

            closeTimer.Interval = 1000;
            closeTimer.Tick += OnCloseTimerTick;
        }

        /// <summary>
        /// Counts down one per tick and hides at exactly zero; with closeTime 3 the form hides on
        /// the third tick, about three seconds after Start.
        /// </summary>
        private void OnCloseTimerTick(object sender, EventArgs e)
        {
            closeTime -= 1;
            if (closeTime == 0)
            {
                closeTimer.Stop();
                Hide();
            }
        }

        private void UpdateStatusLabel(string text)
        {
            statusLabel.Text = text;
        }

        /// <summary>
        /// Integer percent of bytes sent, for example count 4096 and length 10000 give 409600 /
        /// 10000 = 40. The cast to long before multiplying keeps count * 100 from overflowing int
        /// for counts above about 21 million. A zero length returns 0, which the upload loop treats
        /// as "no progress text".
        /// </summary>
        private long calc_percentage(int count, long fileLength)
        {
            long percentage;
            try
            {
                if (fileLength == 0) { return 0; }

                percentage = (long)count * 100 / fileLength;
            }
            catch (Exception ex)
            {
                ErrorLogging.GetInstance().WriteLogException("calc_percentage", "StreamLength: " + fileLength + " | Count: " + count, ex.Message);
                percentage = 0;
            }

            return percentage;
        }

        /// <summary>
        /// Runs on a worker thread after the file data is sent. It sets OperationComplete on
        /// success and on failure alike, so the polling loop in UploadFtpWebRequest always ends
        /// once this callback runs.
        /// </summary>
        private void EndGetResponseCallback(IAsyncResult ar)
        {
            var state = (FTPState)ar.AsyncState;
            try
            {
                var fresponse = (FtpWebResponse)state.Request.EndGetResponse(ar);
                fresponse.Close();
                state.StatusDescription = fresponse.StatusDescription;

                state.OperationComplete.Set();
            }
            catch (Exception ex)
            {
                state.OperationException = ex;
                state.OperationComplete.Set();
                return;
            }
        }

        /// <summary>
        /// Blocks the caller until the upload ends, yet keeps the window responsive. silentMode
        /// leaves the window hidden, deletes log files without asking, and picks the silent wording
        /// of the notification mail.
        /// </summary>
        public void UploadFtpWebRequest(string fileToUploadParam, bool silentMode)
        {
            Text = AppsConfig.ApplicationName + " Datei-Upload";
            statusLabel.Text = "";

            if(!silentMode)
                Show();

            statusLabel.Refresh();
            // Keeps the text after the last slash or backslash, so "C:\data\logs.zip" gives
            // "logs.zip"; with no separator LastIndexOfAny returns -1 and the whole string is
            // used.
            string fileName = fileToUploadParam.Substring(fileToUploadParam.LastIndexOfAny(new[] { '\\', '/' }) + 1);

            // Only the bare file name is appended to the host, so the local folder structure is
            // not kept on the server.
            Uri uploadUri = new Uri(AppsConfig.ARHOST_FTP + "/" + fileName);

            uploadRequest = (FtpWebRequest)WebRequest.Create(uploadUri);

            // The proxy is applied only when it is both switched on and configured.
            if (AppsConfig.UseProxy && AppsConfig.AppProxyConfig != null)
                uploadRequest.Proxy = AppsConfig.AppProxyConfig;

            uploadRequest.Method = WebRequestMethods.Ftp.UploadFile;
            uploadRequest.Credentials = new NetworkCredential(AppsConfig.CredentialsFTPDraromex.UserName, AppsConfig.CredentialsFTPDraromex.Password);

            statusLabel.Text = "Verbinde mit Server 1";
            statusLabel.Refresh();

            // Carries the request, the local path and the result fields between this method and
            // the two callbacks.
            var state = new FTPState
            {
                Request = uploadRequest,
                FileName = fileToUploadParam
            };

            var waitHandle = state.OperationComplete;
            uploadRequest.BeginGetRequestStream(EndGetUploadStreamCallback, state);

            // The callback updates the label through Invoke, which waits for the UI thread.
            // Waiting at most 10 ms per pass and then calling DoEvents lets those updates run; a
            // plain blocking wait would stall both threads.
            bool waitResult = false;
            do
            {
                waitResult = waitHandle.WaitOne(10, true);
                Application.DoEvents();
            } while(!waitResult);

            // Holds whatever exception either callback caught; null means the server answered the
            // upload.
            if (state.OperationException != null)
            {
                // An exception whose text contains this phrase ends the method here, with no log
                // entry, no message and no close countdown.
                if (state.OperationException.ToString().Contains("Die Anfrage wurde abgebrochen"))
                    return;

                ErrorLogging.GetInstance().WriteLogException("upload", fileToUploadParam, state.OperationException.ToString());
                statusLabel.Text = state.OperationException.ToString();
                statusLabel.Refresh();
                // The error text stays visible for five seconds before the window hides.
                closeTime = 5;
                closeTimer.Start();
            }
            else
            {
                statusLabel.Text = "Datei erfolgreich an Server 1 gesendet.";
                statusLabel.Refresh();

                // The match is a substring test on the full local path, so a path like
                // "old_logs.zip.bak" also takes this branch.
                if (state.FileName.Contains("logs.zip"))
                {
                    if (!silentMode)
                    {
                        // The default button is the second one, so pressing Enter keeps the files.
                        if (MessageBox.Show("Möchten Sie die alten Fehlerberichte löschen?", "Fehlerberichte löschen?",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            try
                            {
                                // Deletes only .txt and .xml files directly in the logs folder.
                                // The first failure stops the deletion and is logged, and the
                                // notification mail below is still sent.
                                var files = Directory.GetFiles(AppsConfig.GetPathOfProgram("logs"));
                                foreach (string file in files)
                                {
                                    if (file.EndsWith(".txt") || file.EndsWith(".xml"))
                                        File.Delete(file);
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLogging.GetInstance().WriteLogException("UploadFtpWebRequest:delete_logs", "", ex.Message);
                            }
                        }
                    }
                    else
                    {
                        // In silent mode the same deletion runs without asking.
                        try
                        {
                            var files = Directory.GetFiles(AppsConfig.GetPathOfProgram("logs"));
                            foreach (string file in files)
                            {
                                if (file.EndsWith(".txt") || file.EndsWith(".xml"))
                                    File.Delete(file);
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLogging.GetInstance().WriteLogException("UploadFtpWebRequest:delete_logs", "", ex.Message);
                        }
                    }

                    // The mail goes out whether or not files were deleted; only the message text
                    // depends on silentMode.
                    try
                    {
                        if (!silentMode)
                            mailForm.StartMailSend(new ContactClass("Dies ist eine automatisch generierte Nachricht:\r\n\r\nFehlerberichte wurden hochgeladen."));
                        else
                            mailForm.StartMailSend(new ContactClass("Dies ist eine automatisch generierte Nachricht:\r\n\r\nFehlerberichte wurden automatisch hochgeladen (silent_mode)."));
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging.GetInstance().WriteLogException("UploadFtpWebRequest:mail", "", ex.Message);
                    }
                }
                else if (state.FileName.Contains("filter_config.zip"))
                {
                    // Configuration uploads only trigger a mail; no local files are removed.
                    try
                    {
                        if (!silentMode)
                            mailForm.StartMailSend(new ContactClass("Dies ist eine automatisch generierte Nachricht:\r\n\r\nFilter- und Konfigurationsdateien wurden hochgeladen."));
                        else
                            mailForm.StartMailSend(new ContactClass("Dies ist eine automatisch generierte Nachricht:\r\n\r\nFilter- und Konfigurationsdateien wurden automatisch hochgeladen (silent_mode)."));
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging.GetInstance().WriteLogException("UploadFtpWebRequest:mail", "", ex.Message);
                    }
                }

                // A successful upload hides the window after three seconds.
                closeTime = 3;
                closeTimer.Start();
            }

        }

        /// <summary>
        /// Runs on a worker thread. It copies the file in 2048-byte reads until Read returns 0, so
        /// the last pass writes zero bytes. For a 5000-byte file the label shows 40, 81 and 100
        /// percent, then 100 again on the empty read. Text is sent only while the form is visible,
        /// so a silent upload shows no progress.
        /// </summary>
        private void EndGetUploadStreamCallback(IAsyncResult ar)
        {
            var state = (FTPState)ar.AsyncState;
            Stream requestStream = null;
            try
            {
                requestStream = state.Request.EndGetRequestStream(ar);

                var buffer = new byte[2048];
                int readBytes = 0;

                int totalBytes = 0;

                using (var fileStream = File.OpenRead(state.FileName))
                {
                    var fileLength = fileStream.Length;

                    do
                    {
                        readBytes = fileStream.Read(buffer, 0, 2048);
                        requestStream.Write(buffer, 0, readBytes);
                        totalBytes += readBytes;

                        var currentPercent = calc_percentage(totalBytes, fileLength);

                        if (currentPercent != 0 && Visible)
                        {
                            statusLabel.Invoke(new UpdateStatusLabelCallback(UpdateStatusLabel),
                            (currentPercent + " % hochgeladen."));
                        }
                    } while (readBytes != 0);
                }

                // Closing the stream ends the file data; only then is the server's response
                // requested.
                requestStream.Close();
                state.Request.BeginGetResponse(EndGetResponseCallback, state);
            }
            catch (Exception ex)
            {
                // Aborting releases the request stream and the connection of the failed upload.
                state.Request.Abort();
                // A failure here means the response phase never starts, so this path has to set
                // the exception and release the wait handle itself.
                state.OperationException = ex;
                state.OperationComplete.Set();
                return;
            }
        }

        /// <summary>
        /// Besides designer components, this releases the owned MailForm and the close timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                mailForm.Dispose();
                closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            statusLabel = new Label();
            SuspendLayout();
            statusLabel.BackColor = Color.Transparent;
            statusLabel.Font = new Font("Verdana", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            statusLabel.ForeColor = Color.White;
            statusLabel.Location = new Point(12, 339);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(518, 25);
            statusLabel.TabIndex = 0;
            statusLabel.Text = "label1";
            statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            AutoScaleDimensions = new SizeF(7f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            BackgroundImageLayout = ImageLayout.Center;
            ClientSize = new Size(552, 361);
            Controls.Add(statusLabel);
            Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FTPForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FTPForm";
            ResumeLayout(false);
        }

        #region delegates
        /// <summary>
        /// Signature used with Control.Invoke to run UpdateStatusLabel on the UI thread.
        /// </summary>
        private delegate void UpdateStatusLabelCallback(string text);
        #endregion
        #region Handle
        private Label statusLabel;
        private IContainer components;
        #endregion
    }
}
