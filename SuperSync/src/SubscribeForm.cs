/*
 * Runs an email one-time-code check before a device is subscribed or logged back in. The
 * Subscribe/Login button saves the typed address and starts SendEmail on a background task. A
 * successful send turns the same text box into code entry and renames the button "Proceed". The
 * button's text serves as the form's state: "Subscribe" or "Login" means request a code, and
 * anything else means check the entered code. When the code matches, registration runs through
 * Subscription, the static MachineCount chooses the outcome, and on success the form opens
 * SubscriptionForm or SyncForm before closing itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using System.Diagnostics;
using System.Data;
using System.Threading.Tasks;
using System.Security.Cryptography;

namespace SuperSync
{
    public partial class SubscribeForm : Form
    {
        /// <summary>
        /// Holds the code currently expected. Each send overwrites it, so only the most recently
        /// sent code passes the check in SubscribeButton_Click.
        /// </summary>
        private int OTP;
        private string Email;
        /// <summary>
        /// Counts resend clicks. Once it is above zero, ValidateEmail keeps the button enabled
        /// without checking email format. At 3 the resend button is hidden.
        /// </summary>
        private short OTPAttempts;
        /// <summary>
        /// Read after registration. Above 10 shows the device-limit screen, 1 sends the
        /// subscription email, and any other value sends a device-change notice. OnClose exits the
        /// application when it is 0 or above 10. Nothing in this class assigns it.
        /// </summary>
        public static short MachineCount;

        //Constructor
        public SubscribeForm()
        {
            InitializeComponent();
        }
        /*Function to send OTP to user*/
        private void SendEmail()
        {
            // SendEmail runs on a pool thread, so every control change goes through Invoke onto
            // the UI thread.
            this.Invoke((Action)(() =>
            {
                this.Cursor = Cursors.WaitCursor;
            }));

            // SubscribeForm_Load puts "Login" into the title for existing devices, so the mail
            // purpose is taken from the window title.
            string Purpose = "Subscription";
            if(this.Text.IndexOf("Login") > -1)
            {
                Purpose = "Login";
            }
            UpdateValidationTextWhileTask("Sending OTP message for email validation.", Color.Indigo);
            try
            {
                //Generate random 6-digit number
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    byte[] bytes = new byte[4];
                    rng.GetBytes(bytes);
                    // The unsigned value mod 900000 falls in 0..899999, and adding 100000 gives
                    // 100000..999999, so the code always has six digits. For example, 1234567 %
                    // 900000 = 334567, and adding 100000 gives 434567.
                    this.OTP = (int)(BitConverter.ToUInt32(bytes, 0) % 900000) + 100000;
                }
                //Send OTP to user.
                Emails.OnlineMailer("OTPEmail", this.Email, Purpose, this.OTP.ToString());

                //Enable email box,resend button
                UpdateValidationTextWhileTask("OTP message has been sent on your email address." + Environment.NewLine + this.Email, Color.DarkGreen);
                this.Invoke((Action)(() =>
                {
                    // The first successful send switches to code-entry mode. On a resend the text
                    // is already "Proceed", so only the box and resend button are re-enabled after
                    // OTPButton_Click disabled them.
                    if (SubscribeButton.Text != "Proceed")
                {
                    EmailBox.Enabled = true;
                    EmailLabel.Text = "Enter OTP:";
                    SubscribeButton.Text = "Proceed";
                    OTPButton.Visible = true;
                }
                else
                {
                    EmailBox.Enabled = true;
                    OTPButton.Enabled = true;
                }
                // The box is cleared so the code is typed fresh. The address stays in the Email
                // field.
                EmailBox.Text = "";   //clear text box
                EmailBox.Focus();    //Put cursor into email box.
                SubscribeButton.Enabled = true;
                }));
                
            }
            catch (Exception ex)
            {
                // Controls are re-enabled first so the user can retry whatever caused the failure.
                this.Invoke((Action)(() =>
                {
                    SubscribeButton.Enabled = true;
                    EmailBox.Enabled = true;
                }));
                // The error is logged only when a connection check succeeds. Otherwise the failure
                // is reported as a lost connection.
                if (Subscription.CheckForInternetConnection())
                {
                    Subscription.ErrorLog(ex.Source + " | " + ex.Message, "SuperSync OTP Form", Email);
                    UpdateValidationTextWhileTask("Error!! Unable to send OTP message :( Error has been logged.", Color.Red);
                }
                else
                {
                    UpdateValidationTextWhileTask("Internet connection lost. Please connect to internet.", Color.Maroon);
                }
                // The resend button is re-enabled only in code-entry mode. In email mode it is
                // still hidden.
                this.Invoke((Action)(() =>
                {
                    if (SubscribeButton.Text == "Proceed")
                    {
                        OTPButton.Enabled = true;
                    }
                    EmailBox.Enabled = true;
                    EmailBox.Focus();    //Put cursor into email box.
                    SubscribeButton.Enabled = true;
                }));
            }
            // Reached after both success and failure, so the wait cursor is always reset.
            this.Invoke((Action)(() =>
            {
                this.Cursor = Cursors.Default;
            }));
        }
        /*Function to enable/disable submit button.*/
        private void ValidateEmail()
        {
            //OTP
            if (this.OTPButton.Visible || this.OTPAttempts>0)
            {
                // Code-entry mode (resend visible, or any resend so far) skips the format check.
                // OTPAttempts keeps this branch active after the third resend hides the button.
                if (SubscribeButton.Enabled == false)
                {
                    SubscribeButton.Invoke((Action)(() =>
                    {
                        SubscribeButton.Enabled = true;
                    }));
                }
            }
            //Email
            else
            {
                // In email mode the button tracks IsValidEmail. The Enabled checks avoid an Invoke
                // when nothing changes.
                if (Subscription.IsValidEmail(EmailBox.Text))
                {
                    if (SubscribeButton.Enabled == false)
                    {
                        SubscribeButton.Invoke((Action)(() =>
                        {
                            SubscribeButton.Enabled = true;
                        }));
                    }
                }
                else
                {
                    if (SubscribeButton.Enabled == true)
                    {
                        SubscribeButton.Invoke((Action)(() =>
                        {
                            SubscribeButton.Enabled = false;
                        }));
                    }
                }
            }
        }
        /*Function to update Validation label text on whenever text is changed in email box*/
        private void EmailBox_TextChanged(object sender, EventArgs e)
        {
            // Validation runs on a pool thread, which is why ValidateEmail changes the button only
            // through Invoke.
            Task.Run(() =>
            {
                ValidateEmail();
            });
        }
        /*Function to update validation label text while tasks.*/
        private void UpdateValidationTextWhileTask(string strText, Color ColourName)
        {
            // Invoke lets this be called from the background send as well as from the UI thread.
            // It returns only after the label has been updated.
            ValidationLabel.Invoke((Action)(() =>
            {
                ValidationLabel.Text = strText;
                ValidationLabel.ForeColor = ColourName;
            }));
        }

        //Form Events
        private void OnClose(object sender, FormClosedEventArgs e)
        {
            // When the count is between 1 and 10, closing leaves the application running for the
            // SyncForm or SubscriptionForm that was shown just before this.Close().
            if (SubscribeForm.MachineCount > 10 || SubscribeForm.MachineCount==0)
            {
                Application.Exit();
            }
        }

        private void SubscribeForm_Load(object sender, EventArgs e)
        {
            // Clears the designer placeholder text.
            ValidationLabel.Text = "";
            //If user already exists
            if (Subscription.ExistingDevice)
            {
                SubscribeButton.Text = "Login";
                // The title must contain "Login", because SendEmail reads it to choose the mail
                // purpose.
                this.Text = "Re-Login - SuperSync";    //Setting login text for connecting update validation function.
            }
        }

        private void SubscribeButton_Click(object sender, EventArgs e)
        {
            //If user enters email and request for OTP
            if (SubscribeButton.Text == "Subscribe" || SubscribeButton.Text=="Login")
            {
                // The address is captured here, so typing the code into the same box later does
                // not change where mail goes.
                Email = EmailBox.Text;
                //Disable email box and enter OTP button
                EmailBox.Enabled = false;
                SubscribeButton.Enabled = false;
                // Forces the disabled controls to repaint before the background send begins.
                this.Update();
                //Start sending OTP.
                Task.Run(() =>
                {
                    SendEmail();
                });
            }
            //If user enters OTP
            else
            {
                //If OTP matches
                if (EmailBox.Text.Trim() == this.OTP.ToString())
                {
                    EmailBox.Enabled = false;
                    OTPButton.Enabled = false;
                    SubscribeButton.Enabled = false;
                    Subscription SubscriptionClass = new Subscription();
                    DateTime EndDate = new DateTime();

                    //Task given to register/login user
                    Task<DateTime> LoginRegisterTask = Task.Run(() =>
                    {
                        // EndDate is assigned inside the lambda and read only after Wait, which
                        // blocks the UI thread until registration returns.
                        return EndDate = SubscriptionClass.LoginRegisterMember(this.Email);
                    });
                    LoginRegisterTask.Wait();

                    // Wait throws if the task faulted, so this is true whenever execution reaches
                    // it.
                    if (LoginRegisterTask.IsCompleted)
                    {
                        //If machine limit is exceeded.
                        if (SubscribeForm.MachineCount > 10)
                        {
                            EmailLabel.Text = "Device limit has exceeded.";
                            EmailLabel.ForeColor = Color.Red;
                            ValidationLabel.Text = "Please de-register one of the devices to register this device.";
                            ValidationLabel.ForeColor = Color.Red;
                            EmailBox.Visible = false;
                            OTPButton.Visible = false;
                            SubscribeButton.Visible = false;
                            HelpLabel.Visible = true;
                        }
                        //Subscription/Login successful
                        else
                        {
                            //Calculate remaining days to end of subscription
                            double remainingdays = Math.Round((EndDate - DateTime.Now).TotalDays);

                            //If user refreshes his/her subscription.
                            if (Subscription.ExistingDevice)
                            {
                                EmailLabel.Text = "Login Successful";
                            }
                            //If user subscribes on a new device
                            else
                            {
                                EmailLabel.Text = "Subscription Successful";
                                if (SubscribeForm.MachineCount == 1)
                                {
                                    //Send subscription email further
                                    Emails.SubscriptionEmail(this.Email, remainingdays.ToString() + " days");
                                }
                                //If users changes device
                                else
                                {
                                    //Send email to super email account that this device has been changed.
                                    try
                                    {
                                        // A failure of this notice is only logged and does not
                                        // stop the login.
                                        Emails.OnlineMailer("Notification", AppInfo.SuperEmail, "Change in Device", "Change in Device - " + this.Email);
                                    }
                                    catch (Exception ex)
                                    {
                                        Subscription.ErrorLog(ex.Source + " - " + ex.Message, "SuperSync Subscribe Form", "Change in Device - " + this.Email);
                                    }
                                }
                            }
                            EmailLabel.ForeColor = Color.DarkGreen;

                            //If subscription time has expired
                            if (Math.Round((EndDate - DateTime.Now).TotalDays) < 0)
                            {
                                ValidationLabel.Text = "Your SuperSync subscription has expired.\nLaunching subscription window...";
                                ValidationLabel.ForeColor = Color.Maroon;

                                Subscription.Wait(5);
                                // SoloForm is set before the new SubscriptionForm is constructed
                                // and shown.
                                SubscriptionForm.SoloForm = true;
                                new SubscriptionForm().Show();
                                this.Close();
                            }
                            //If subscription is active
                            else
                            {
                                ValidationLabel.Text = "SuperSync is subscribed till " + EndDate.ToLongDateString() + " | " + remainingdays + " day(s)";
                                ValidationLabel.Text += "\nStarting SuperSync...";

                                // Five or fewer remaining days are shown in purple as a warning.
                                if (remainingdays <= 5)
                                {
                                    ValidationLabel.ForeColor = Color.Purple;
                                }
                                else
                                {
                                    ValidationLabel.ForeColor = Color.DarkGreen;
                                }
                                Subscription.Wait(5);
                                new SyncForm().Show();
                                this.Close();
                            }
                        }    //End Of MachineCount Else Block   
                    }    //End Of LoginRegisterTask IsCompleted
                }    //End Of OTP Mathc
                //Invalid OTP
                else
                {
                    // A mismatch leaves all controls enabled. Entry attempts are not counted, only
                    // resends.
                    ValidationLabel.Text = "Invalid OTP";
                    ValidationLabel.ForeColor = Color.Red;
                }
            }    //End Of SubscribeButton if Else Block
        }
        //Re-Sending OTP
        private void OTPButton_Click(object sender, EventArgs e)
        {
            // Counted before sending, so the third click hides the button.
            this.OTPAttempts++;    //Incrementing OTP attempts
            ValidationLabel.Text = "";
            //Disable email box and enter OTP button
            EmailBox.Enabled = false;
            SubscribeButton.Enabled = false;
            OTPButton.Enabled = false;
            // The send runs in the background, so the visibility check below runs immediately and
            // does not wait for the send to finish.
            Task.Run(() =>
            {
                SendEmail();
            });

            //If OTP has been resent three times.
            if (this.OTPAttempts == 3)
            {
                OTPButton.Visible = false;
            }
        }
        //Opening help window
        private void HelpLabel_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help page through the system's default handler for the link.
            Process.Start("http://help.example/SuperSync/HelpTopics");
        }
    }
}
