/*
 * Tells the user the subscription has expired and offers a link that calls
 * Subscription.GenerateToken for the extension page. A countdown on a background thread runs while
 * the Start Sync button stays hidden, and the button closes the form.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace SuperSync
{
    public partial class ExtendForm : Form
    {
        public ExtendForm()
        {
            InitializeComponent();
        }

        private void ExtendForm_Load(object sender, EventArgs e)
        {
            // The countdown runs on its own thread so the form stays responsive, and every label
            // change is marshalled back with Invoke.
            Thread x = new Thread(Tick);
            x.Start();
        }

        private void ExtendLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Subscription.GenerateToken("ExtendSubscription.aspx");
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Tick()
        {
            short Seconds = 10000;
            DateTime Tthen = DateTime.Now;

            do
            {
                WaitLabel.Invoke(new Action(delegate
                {
                    // Shows the Seconds component of the remaining TimeSpan, not the total: with
                    // 9,999.4 seconds left that is 2:46:39.4, so the label reads 39.
                    WaitLabel.Text = "Sync starts in " + Tthen.AddSeconds(Seconds).Subtract(DateTime.Now).Seconds.ToString() + " second(s).";
                }));
                if (Tthen.AddSeconds(Seconds).Subtract(DateTime.Now).Seconds == 0)
                {
                    this.Invoke(new Action(delegate
                    {
                        WaitLabel.Text = "";
                        WaitLabel.Visible = false;
                    }));
                    break;
                }
            } while ((Tthen.AddSeconds(Seconds) > DateTime.Now));

            this.Invoke(new Action(delegate { StartButton.Visible = true; }));
        }
    }
}
