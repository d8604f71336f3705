/*
 * Sends one support mail, optionally with attachments, through SmtpClient.SendAsync, shows its
 * progress and reports the outcome through returnFromMailingEvent. StartMailSend builds the
 * message and starts the send, and mySMTPClient_SendCompleted maps the result onto sendStatus.
 * statusTimer reads sendStatus every 500 ms to set the label, and on Retry it resends once on the
 * retry port. closeTimer then counts five seconds, hides the form unless sending is hidden, and
 * raises the event. A user close during a send cancels it, hides the window and reports
 * UserCancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Carbon.Configs;
using Carbon.Logger;
using Carbon.DataModel;
using System.ComponentModel;

namespace Carbon.Forms
{
    public class MailForm : Form
    {
        /// <summary>
        /// The first four values are outcomes and the rest are progress states; myStatusTimer_Tick
        /// maps each value to label text.
        /// </summary>
        public enum mailSendStatus
        {
            Succeed = 0,
            Failed = 1,
            Cancelled = 2,
            UserCancelled = 3,

            Initialized = 4,
            Started = 5,
            Retry = 6,
            Finished = 7
        }

        private readonly System.Windows.Forms.Timer closeTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Seconds before the result is reported; every StartMailSend resets it to 5.
        /// </summary>
        private int closeTime = 5;
        /// <summary>
        /// One message at a time: each send replaces it, and SendCompleted or a failed start
        /// disposes it.
        /// </summary>
        private System.Net.Mail.MailMessage mailMessage;
        private System.Net.Mail.SmtpClient smtpClient;
        /// <summary>
        /// Shared by StartMailSend, the completion handler, both timers and FormClosing; the status
        /// timer acts on whatever value it finds.
        /// </summary>
        private mailSendStatus sendStatus = mailSendStatus.Initialized;

        private readonly System.Windows.Forms.Timer statusTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// When true, this class never shows or hides the window.
        /// </summary>
        private bool hiddenSending;
        /// <summary>
        /// Only ever set to true, so across the life of one MailForm only the first failed send
        /// gets a retry.
        /// </summary>
        private bool already_retried = false;

        /// <summary>
        /// Kept so the Retry branch can resend the same contact text and attachments.
        /// </summary>
        private ContactClass _cc;
        private string[] _files;

        public MailForm(bool _hiddenSending)
        {
            InitializeComponent();

            this.BackColor = AppsColorTheme.WindowBackgroundColor;
            Icon = AppsImages.ApplicationForm;
            this.BackgroundImage = AppsImages.SplashScreen;

            hiddenSending = _hiddenSending;

            Text = AppsConfig.ApplicationName + " - Daten senden";
            closeTimer.Interval = 1000;
            closeTimer.Tick += myCloseTimer_Tick;

            statusTimer.Interval = 500;
            statusTimer.Tick += myStatusTimer_Tick;

            // Starts on the normal mail port with SSL; the retry switches Port, and SendCompleted
            // switches it back.
            smtpClient = new System.Net.Mail.SmtpClient(AppsConfig.ARHOST_MAIL, AppsConfig.ARHOST_MAIL_Port);
            smtpClient.Credentials = new NetworkCredential(AppsConfig.CredentialsMail.UserName, AppsConfig.CredentialsMail.Password);
            smtpClient.EnableSsl = true;
            smtpClient.SendCompleted += mySMTPClient_SendCompleted;
        }

        /// <summary>
        /// Raised by the close countdown with the final status, or by FormClosing with
        /// UserCancelled; both check for subscribers first.
        /// </summary>
        public event ReturnFromMailing returnFromMailingEvent;
        public delegate void ReturnFromMailing(mailSendStatus _mailSendStatus);

        /// <summary>
        /// While Started, each tick steps the label through "Daten werden gesendet", then ".",
        /// "..", "..." and back to no dots. Any other text restarts the cycle at no dots.
        /// </summary>
        private void myStatusTimer_Tick(object sender, EventArgs e)
        {
            switch (sendStatus)
            {
                case mailSendStatus.Succeed:
                    toolStripStatusLabel.Text = "Senden war erfolgreich";
                    break;
                case mailSendStatus.Failed:
                    toolStripStatusLabel.Text = "Senden ist fehlgeschlagen";
                    break;
                case mailSendStatus.Cancelled:
                    toolStripStatusLabel.Text = "Senden wurde abgebrochen";
                    break;
                case mailSendStatus.UserCancelled:
                    toolStripStatusLabel.Text = "Senden wurde vom Benutzer abgebrochen";
                    break;
                case mailSendStatus.Initialized:
                    toolStripStatusLabel.Text = "Senden wird vorbereitet";
                    break;
                case mailSendStatus.Started:
                    var sendingString = toolStripStatusLabel.Text;
                    if (sendingString.EndsWith("t..."))
                    {
                        toolStripStatusLabel.Text = "Daten werden gesendet";
                    }
                    else if (sendingString.EndsWith("t.."))
                    {
                        toolStripStatusLabel.Text = "Daten werden gesendet...";
                    }
                    else if (sendingString.EndsWith("t."))
                    {
                        toolStripStatusLabel.Text = "Daten werden gesendet..";
                    }
                    else if (sendingString == "Daten werden gesendet")
                    {
                        toolStripStatusLabel.Text = "Daten werden gesendet.";
                    }
                    else
                    {
                        toolStripStatusLabel.Text = "Daten werden gesendet";
                    }
                    break;
                // StartMailSend sets the status back to Initialized before this tick returns, so
                // the retry runs once. The port is switched before the resend so that the send
                // uses the retry port.
                case mailSendStatus.Retry:
                    toolStripStatusLabel.Text = "Wiederhole Vorgang";
                    already_retried = true;
                    smtpClient.Port = AppsConfig.ARHOST_MAIL_RetryPort;
                    StartMailSend(_cc, _files);
                    break;
                case mailSendStatus.Finished:
                    toolStripStatusLabel.Text = "Senden wurde beendet";
                    break;
                default:
                    toolStripStatusLabel.Text = "";
                    break;
            }
        }

        /// <summary>
        /// After five ticks, about five seconds, it stops both timers, hides unless sending is
        /// hidden, and reports the status at that moment.
        /// </summary>
        private void myCloseTimer_Tick(object sender, EventArgs e)
        {
            closeTime -= 1;
            if (closeTime == 0)
            {
                closeTimer.Stop();
                statusTimer.Stop();
                if (!hiddenSending)
                {
                    Hide();
                }

                if (returnFromMailingEvent == null)
                {
                    return;
                }
                returnFromMailingEvent(sendStatus);
            }
        }

        /// <summary>
        /// Sends with no attachments.
        /// </summary>
        public void StartMailSend(ContactClass cc)
        {
            StartMailSend(cc, null); 
        }

        /// <summary>
        /// Resets the countdown and status and starts the status timer before sending. Sender and
        /// recipient are fixed, the subject carries the software id, and the body is cc.Message. A
        /// null files array means no attachments, and paths that do not exist are skipped.
        /// </summary>
        public void StartMailSend(ContactClass cc, string[] files)
        {
            toolStripStatusLabel.Text = "";

            _cc = cc;
            _files = files;

            if (!hiddenSending)
            {
                Show();
            }

            closeTime = 5;
            sendStatus = mailSendStatus.Initialized;
            statusTimer.Start();

            try
            {
                mailMessage = new System.Net.Mail.MailMessage(new System.Net.Mail.MailAddress("noreply@mailhost.example"), new System.Net.Mail.MailAddress(@"support@mailhost.example"))
                {
                    Subject = "Draromex-Support: " + AppsConfig.SoftwareId,
                    Body = cc.Message
                };

                if(files != null)
                {
                    foreach (string fileName in _files)
                    {
                        if(File.Exists(fileName))
                        {
                            mailMessage.Attachments.Add(new System.Net.Mail.Attachment(fileName, "application/octet-stream"));
                        }
                    }
                }

                try
                {
                    // SendAsync returns at once and the outcome arrives in SendCompleted; the
                    // status becomes Started only if this call does not throw.
                    smtpClient.SendAsync(mailMessage, null);
                    sendStatus = mailSendStatus.Started;
                }
                catch (Exception ex)
                {
                    // A failed start raises no SendCompleted, so the close countdown has to start
                    // here.
                    sendStatus = mailSendStatus.Failed;
                    ErrorLogging.GetInstance().WriteLogException("MailForm:SendAsync", "", ex.Message);
                    closeTimer.Start();
                    mailMessage.Dispose();
                }
            }
            catch (Exception ex)
            {
                sendStatus = mailSendStatus.Failed;
                ErrorLogging.GetInstance().WriteLogException("MailForm:StartMailSend", "", ex.Message);
                closeTimer.Start();
                // The null check covers a first call whose message construction threw before any
                // message was assigned.
                if (mailMessage != null)
                    mailMessage.Dispose();
            }
        }

        /// <summary>
        /// Runs when SendAsync ends and disposes the message first. The status order is: already
        /// Cancelled returns at once, a cancelled send reports Cancelled, an error leads to Retry
        /// or Failed, and anything else is Succeed.
        /// </summary>
        private void mySMTPClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            mailMessage.Dispose();
            // The retry port holds for the one retry; the next send starts on the mail port again.
            smtpClient.Port = AppsConfig.ARHOST_MAIL_Port;
            // FormClosing sets Cancelled and reports UserCancelled itself, so no countdown starts
            // here.
            if (sendStatus == mailSendStatus.Cancelled)
            {
                return;
            }
            sendStatus = mailSendStatus.Finished;
            if (e.Cancelled)
            {
                sendStatus = mailSendStatus.Cancelled;
                closeTimer.Start();
                return;
            }
            if (e.Error != null)
            {
                ErrorLogging.GetInstance().WriteLogException("MailForm:SendCompleted", "", e.Error.ToString());

                // A first error only sets Retry; the status timer performs the resend, and no
                // countdown starts until that second attempt ends.
                if (!already_retried)
                {
                    sendStatus = mailSendStatus.Retry;
                    
                }
                else
                {
                    sendStatus = mailSendStatus.Failed;
                    closeTimer.Start();
                }

                return;
            }
            sendStatus = mailSendStatus.Succeed;
            closeTimer.Start();
        }

        /// <summary>
        /// Closes not started by the user, and any close after a successful send, go ahead. Other
        /// user closes are turned into hiding plus a UserCancelled report, and e.Cancel keeps the
        /// form alive for reuse.
        /// </summary>
        private void MailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                statusTimer.Stop();
                // Only a running send is cancelled. Setting Cancelled first makes SendCompleted
                // return early, and any exception here is swallowed.
                if ((smtpClient != null) && sendStatus == mailSendStatus.Started)
                {
                    sendStatus = mailSendStatus.Cancelled;
                    smtpClient.SendAsyncCancel();
                }
            }
            catch (Exception)
            {
            }

            if (e.CloseReason != CloseReason.UserClosing || sendStatus == mailSendStatus.Succeed)
            {
                return;
            }
            if (!hiddenSending)
            {
                Hide();
            }
            closeTimer.Stop();
            statusTimer.Stop();
            if (returnFromMailingEvent == null)
            {
            }
            else
            {
                returnFromMailingEvent(mailSendStatus.UserCancelled);
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Also releases the SMTP client and both timers, which this form owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                smtpClient.Dispose();
                closeTimer.Dispose();
                statusTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            statusStrip = new StatusStrip();
            toolStripStatusLabel = new ToolStripStatusLabel();
            statusStrip.SuspendLayout();
            SuspendLayout();
            statusStrip.BackColor = Color.Transparent;
            statusStrip.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            statusStrip.Items.AddRange(new ToolStripItem[]
            {

                toolStripStatusLabel
            });
            statusStrip.Location = new Point(0, 335);
            statusStrip.Name = "statusStrip";
            statusStrip.Padding = new Padding(1, 0, 16, 0);
            statusStrip.Size = new Size(539, 22);
            statusStrip.SizingGrip = false;
            statusStrip.TabIndex = 2;
            statusStrip.Text = "statusStrip";
            toolStripStatusLabel.BackColor = Color.Transparent;
            toolStripStatusLabel.ForeColor = Color.White;
            toolStripStatusLabel.Name = "toolStripStatusLabel";
            toolStripStatusLabel.Size = new Size(522, 17);
            toolStripStatusLabel.Spring = true;
            toolStripStatusLabel.Text = "toolStripStatusLabel";
            AutoScaleDimensions = new SizeF(7f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(539, 357);
            Controls.Add(statusStrip);
            Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MailForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "MailForm";
            FormClosing += MailForm_FormClosing;
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Handle
        private IContainer components;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        #endregion
    }
}
