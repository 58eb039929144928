/*
 * Shows the license text from a rich-text resource and gates the program on it. Accept records
 * acceptance, opens SubscribeForm and closes this form, while Reject or closing without accepting
 * ends the application.
 */
using System;
using System.Windows.Forms;

namespace SuperSync
{
    public partial class AgreementForm : Form
    {
        public bool TermsAccepted;

        public AgreementForm()
        {
            InitializeComponent();
        }

        private void AgreementForm_Load(object sender, EventArgs e)
        {
            AgreementBox.Rtf = SuperSync.Properties.Resources.Agreement;
        }

        private void AcceptButton_Click(object sender, EventArgs e)
        {
            // Set before Close so that AgreementForm_Close sees acceptance and does not exit the
            // application.
            TermsAccepted = true;
            new SubscribeForm().Show();
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void AgreementForm_Close(object sender, FormClosedEventArgs e)
        {
            if (!TermsAccepted)
            {
                Application.Exit();
            }
        }
    }
}
