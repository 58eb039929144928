/*
 * Displays subscription status, takes referral email addresses and offers a refresh button and an
 * extension link. On load the status comes from Subscription.GetSubscriptionLocal, and later from
 * GetSubscriptionOnline on a pool thread. Any status text containing "expired" turns the label
 * maroon and sets Sync.Expired. When the static SoloForm flag is set, the form acts as a startup
 * gate: Start is shown disabled until the Tick thread or a valid online check enables it, Escape
 * is ignored, and closing exits the application. Referral sending and status checks run off the UI
 * thread and reach controls only through Invoke or BeginInvoke.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SuperSync
{
    public partial class SubscriptionForm : Form
    {
        #region Private Variables

        /// <summary>
        /// Countdown thread, created only in solo mode. UpdateSubscription aborts it when a valid
        /// subscription arrives while the countdown label is still showing.
        /// </summary>
        private Thread TickTick;

        #endregion Private Variables

        /// <summary>
        /// Static flag shared by every instance. StartButton_Click clears it before closing, so
        /// SubscriptionForm_Close does not end the application at that point.
        /// </summary>
        public static bool SoloForm = false;

        public SubscriptionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The deadline is Tthen plus 15000 seconds, and the label shows only the Seconds component
        /// of the time left. When that component reads 0, the label is hidden, Start is enabled and
        /// the loop stops. If the deadline passes first, the loop ends without enabling Start.
        /// </summary>
        private void Tick()
        {
            short Seconds = 15000;
            DateTime Tthen = DateTime.Now;

            do
            {
                Timer.Invoke(new Action(delegate
                {
                    Timer.Text = "Start In " + Tthen.AddSeconds(Seconds).Subtract(DateTime.Now).Seconds.ToString();
                }));
                if (Tthen.AddSeconds(Seconds).Subtract(DateTime.Now).Seconds == 0)
                {
                    this.Invoke(new Action(delegate
                    {
                        Timer.Text = "";
                        Timer.Visible = false;
                        StartButton.Enabled = true;
                    }));
                    break;
                }
            } while ((Tthen.AddSeconds(Seconds) > DateTime.Now));
        }

        /// <summary>
        /// Runs on a pool thread started by btnCheckSubscription_Click, so every control change
        /// goes through Invoke. Every outcome, including an empty reply, hides the refresh button.
        /// </summary>
        private void UpdateSubscription()
        {
            Subscription S = new Subscription();
            string strSubscriptionMessage = S.GetSubscriptionOnline();
            if (!string.IsNullOrEmpty(strSubscriptionMessage))
            {
                this.Invoke(new Action(delegate
                {
                    lblSubscriptionValidity.Text = strSubscriptionMessage;
                    // A message without "expired" counts as valid. The label returns to black, and
                    // in solo mode the countdown stops and Start is enabled at once.
                    if (!(strSubscriptionMessage.IndexOf("expired") > -1))
                    {
                        if (lblSubscriptionValidity.ForeColor == Color.Maroon)
                        {
                            lblSubscriptionValidity.ForeColor = Color.Black;
                        }
                        if (SoloForm)
                        {
                            btnCheckSubscription.Visible = false;
                            if (Timer.Visible)
                            {
                                // Aborts only while the countdown label is visible, that is,
                                // before Tick has reached its zero branch, which hides the label
                                // itself.
                                TickTick.Abort();
                                Timer.Visible = false;
                            }
                            if (!StartButton.Enabled)
                            {
                                StartButton.Enabled = true;
                            }
                        }
                        else
                        {
                            btnCheckSubscription.Visible = false;
                        }
                    }
                    else if (strSubscriptionMessage.IndexOf("expired") > -1)
                    {
                        btnCheckSubscription.Visible = false;
                        if (!Sync.Expired)
                        {
                            Sync.Expired = true;
                        }
                        if (lblSubscriptionValidity.ForeColor != Color.Maroon)
                        {
                            lblSubscriptionValidity.ForeColor = Color.Maroon;
                        }
                    }
                }));
            }
            else
            {
                btnCheckSubscription.Invoke(new Action(delegate { btnCheckSubscription.Visible = false; }));
            }
        }

        /// <summary>
        /// Shows the local status at once without a network call. The online check happens only
        /// when the refresh button is pressed.
        /// </summary>
        private void SubscriptionForm_Load(object sender, EventArgs e)
        {
            lblSubscriptionValidity.Text = Subscription.GetSubscriptionLocal();
            if (lblSubscriptionValidity.Text.IndexOf("expired") > -1)
            {
                lblSubscriptionValidity.ForeColor = Color.Maroon;
                if (!Sync.Expired)
                {
                    Sync.Expired = true;
                }
            }

            // In solo mode Start is visible but disabled, and the Tick thread is started so that
            // it can enable Start later.
            if (SoloForm)
            {
                StartButton.Visible = true;
                StartButton.Enabled = false;
                TickTick = new Thread(Tick);
                TickTick.Start();
                Timer.Visible = true;
            }
        }

        private void ReferButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtReferralEmails.Text))
            {
                string[] strEmails = txtReferralEmails.Text.Split(',', ';', ':');
                // More than ten entries after splitting are rejected before any address is
                // checked.
                if (strEmails.Length > 10)
                {
                    ActionLabel.Text = "Max 10 email addresses allowed in one go.";
                    ActionLabel.ForeColor = Color.Indigo;
                    return;
                }

                bool blnValidEmail = true;
                System.Collections.Generic.List<SyncObjects> invalidEmails = new System.Collections.Generic.List<SyncObjects>();
                foreach (string email in strEmails)
                {
                    if (!Subscription.IsValidEmail(email.Trim()))
                    {
                        if (blnValidEmail) { blnValidEmail = false; }
                        SyncObjects so = new SyncObjects();
                        so.SyncObject = email.Trim();
                        invalidEmails.Add(so);
                    }
                }

                if (invalidEmails.Count > 0)
                {
                    if (invalidEmails.Count > 1)
                    {
                        ActionLabel.Text = "Invalid email addresses.";
                        ActionLabel.ForeColor = Color.Maroon;
                        // One slot holds the heading line and one slot holds each invalid address,
                        // so three invalid addresses give four lines in the MessageBoard dialog.
                        string[] strInvalidEmailLines = new string[invalidEmails.Count + 1];
                        int i = 0;
                        strInvalidEmailLines[i] = "The below email addresses are invalid!\n";
                        i++;
                        foreach (SyncObjects so in invalidEmails)
                        {
                            strInvalidEmailLines[i] = so.SyncObject;
                            i++;
                        }
                        new MessageBoard() { MessageBoxTextBoard = { Lines = strInvalidEmailLines, ForeColor = Color.Maroon }, Text = "Invalid Emails" }.ShowDialog();
                    }
                    else
                    {
                        ActionLabel.Text = "Invalid email address (" + invalidEmails[0].SyncObject + ")";
                        ActionLabel.ForeColor = Color.Maroon;
                    }
                }

                // Sending starts only when every entry passed validation.
                if (blnValidEmail && strEmails.Length <= 100)
                {
                    Task.Run(() =>
                    {
                        ReferralEmail();
                    });
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread, and again on the same thread when Retry is chosen. It locks
        /// Refer, and in solo mode Start, while sending. Every outcome re-enables Refer, but Start
        /// is re-enabled only in solo mode once the countdown label is hidden.
        /// </summary>
        private void ReferralEmail()
        {
            this.Invoke(new Action(delegate
            {
                Cursor = Cursors.WaitCursor;
                ActionLabel.Text = "Sending Referral Email...";
                ActionLabel.ForeColor = Color.Indigo;
                ReferButton.Enabled = false;
                if (SoloForm && StartButton.Enabled) { StartButton.Enabled = false; }
            }));

            if (Subscription.CheckForInternetConnection())
            {
                try
                {
                    // The box text is read back through Invoke because this runs off the UI
                    // thread. The addresses are encrypted before Referral.UpdateReferral receives
                    // them.
                    string[] ReferralMessage = Referral.UpdateReferral(EncryptEmails((string)this.Invoke(new Func<string>(delegate { return txtReferralEmails.Text; }))));
                    this.Invoke(new Action(delegate
                    {
                        Cursor = Cursors.Default;
                        txtReferralEmails.Text = "";
                        ReferButton.Enabled = true;
                        // The reply is decoded as follows. Null means the address was already
                        // referred. Exactly three lines with "Self" in the second means a
                        // self-referral. Anything else counts as sent.
                        if (ReferralMessage == null)
                        {
                            ActionLabel.Text = "Email(s) Already Referred";
                            ActionLabel.ForeColor = Color.Indigo;
                        }
                        else if (ReferralMessage.Length == 3 && ReferralMessage[1].IndexOf("Self") > -1)
                        {
                            ActionLabel.Text = "Self-email address cannot be referred.";
                            ActionLabel.ForeColor = Color.Maroon;
                        }
                        else
                        {
                            ActionLabel.Text = "Referral email has been sent.";
                            ActionLabel.ForeColor = Color.DarkGreen;
                        }
                        if (SoloForm && !Timer.Visible && !StartButton.Enabled)
                        {
                            StartButton.Enabled = true;
                        }
                    }));
                    if (ReferralMessage != null)
                    {
                        // BeginInvoke queues the result dialog without waiting, so the worker
                        // thread finishes while the modal MessageBoard stays open. A null reply
                        // shows no dialog.
                        this.BeginInvoke(new Action(delegate { new MessageBoard() { MessageBoxTextBoard = { Lines = ReferralMessage }, Text = "Referral Result", Width = 700, Height = 300 }.ShowDialog(); }));
                    }
                }
                catch
                {
                    // Any exception from encryption or the referral call ends up here. The UI is
                    // restored, and the box text is kept so the user can retry.
                    this.Invoke(new Action(delegate
                    {
                        Cursor = Cursors.Default;
                        ActionLabel.Text = "Error!! Email not sent. Please try again";
                        ActionLabel.ForeColor = Color.Maroon;
                        ReferButton.Enabled = true;
                        if (SoloForm && !Timer.Visible && !StartButton.Enabled)
                        {
                            StartButton.Enabled = true;
                        }
                    }));
                }
            }
            else
            {
                string strNoInternetMessage = "Please connect to the internet." + Environment.NewLine + "Internet connection is required to send emails.";
                MessageBoxButtons buttons = MessageBoxButtons.RetryCancel;
                // Retry calls ReferralEmail again, which re-checks the connection. Cancel restores
                // the UI and clears the status label.
                if (MessageBox.Show(strNoInternetMessage, "Connect to Internet", buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    ReferralEmail();
                }
                else
                {
                    this.Invoke(new Action(delegate
                    {
                        Cursor = Cursors.Default;
                        ActionLabel.Text = "";
                        ReferButton.Enabled = true;
                        if (SoloForm && !Timer.Visible && !StartButton.Enabled)
                        {
                            StartButton.Enabled = true;
                        }
                    }));
                }
            }
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            // Cleared before Close so that the close handler does not exit the application while
            // SyncForm opens.
            SoloForm = false;
            new SyncForm().Show();
            this.Close();
        }

        /// <summary>
        /// The button is disabled and relabelled here. UpdateSubscription later hides it whatever
        /// the reply.
        /// </summary>
        private void btnCheckSubscription_Click(object sender, EventArgs e)
        {
            btnCheckSubscription.Text = "Checking Subscription...";
            btnCheckSubscription.Enabled = false;
            Task.Run(() =>
            {
                UpdateSubscription();
            });
        }

        private void ExtendLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Subscription.GenerateToken("ExtendSubscription.aspx");
        }

        /// <summary>
        /// KeyPreview is on, so Escape reaches the form even when a child control has focus. In
        /// solo mode the key is ignored so the form cannot be dismissed.
        /// </summary>
        private void SubscriptionForm_ESC(object sender, KeyPressEventArgs e)
        {
            if (!SoloForm)
            {
                if (e.KeyChar == (char)Keys.Escape)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// In solo mode both branches end the application. The branch for a running current thread
        /// aborts TickTick first.
        /// </summary>
        private void SubscriptionForm_Close(object sender, FormClosedEventArgs e)
        {
            if (SoloForm)
            {
                if (System.Threading.Thread.CurrentThread.ThreadState == ThreadState.Running)
                {
                    TickTick.Abort();
                    Application.Exit();
                }
                else { Application.Exit(); }
            }
        }

        /// <summary>
        /// Only maroon error messages are cleared on edit. Indigo and green status messages stay.
        /// </summary>
        private void txtReferralEmails_TextChanged(object sender, EventArgs e)
        {
            if (ActionLabel.ForeColor == Color.Maroon && !string.IsNullOrEmpty(ActionLabel.Text))
            {
                ActionLabel.Text = "";
            }
        }

        private string EncryptEmails(string strEmails)
        {
            strEmails = strEmails.Replace(";", ",").Replace(":", ",").Replace(" ", "");
            string[] emails = strEmails.Split(',');
            strEmails = "";

            foreach (string email in emails)
            {
                if (strEmails == "")
                {
                    strEmails = Security.Encrypt(email, Security.EncryptionKey);
                }
                else
                {
                    strEmails = strEmails + "," + Security.Encrypt(email, Security.EncryptionKey);
                }
            }

            return strEmails;
        }

        /// <summary>
        /// Splits on commas, decrypts each piece with the same key and rejoins the results with
        /// commas.
        /// </summary>
        private string DecryptEmails(string strEmails)
        {
            string[] emails = strEmails.Split(',');
            strEmails = "";

            foreach (string email in emails)
            {
                if (strEmails == "")
                {
                    strEmails = Security.Decrypt(email, Security.EncryptionKey);
                }
                else
                {
                    strEmails = strEmails + "," + Security.Decrypt(email, Security.EncryptionKey);
                }
            }

            return strEmails;
        }
    }
}
