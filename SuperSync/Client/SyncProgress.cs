using System;
using System.Drawing;
using System.Windows.Forms;

namespace SuperSync
{
    /// <summary>
    /// The non-modal progress dialog of a sync run; Cancel asks to stop the run. It has no close box: it is
    /// shown again for the next run.
    /// </summary>
    public class SyncProgress : Form
    {
        public Label CurrentAction, TotalTimeElapsed, TotalFileCount, CurrentBytes, TotalBytesProcessed, CurrentTransferRate, TotalAverageTransferRate;
        public ProgressBar TotalProgressBar;

        public event EventHandler CancelClicked;

        public SyncProgress()
        {
            CurrentAction = new Label { AutoEllipsis = true, Location = new Point(12, 12), Size = new Size(456, 20) };
            TotalProgressBar = new ProgressBar { Location = new Point(12, 38), Size = new Size(456, 20) };
            Controls.AddRange(new Control[] { CurrentAction, TotalProgressBar });
            string[] names = { "Time elapsed:", "Files:", "Current file bytes:", "Total processed:", "Current rate:", "Average rate:" };
            Label[] values = new Label[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                values[i] = new Label { Location = new Point(150, 68 + i * 22), Size = new Size(318, 20) };
                Controls.Add(new Label { Text = names[i], Location = new Point(12, 68 + i * 22), Size = new Size(136, 20) });
                Controls.Add(values[i]);
            }
            TotalTimeElapsed = values[0];
            TotalFileCount = values[1];
            CurrentBytes = values[2];
            TotalBytesProcessed = values[3];
            CurrentTransferRate = values[4];
            TotalAverageTransferRate = values[5];
            Button cancel = new Button { Text = "&Cancel", Location = new Point(393, 204), Size = new Size(75, 28) };
            cancel.Click += delegate
            {
                if (CancelClicked != null)
                {
                    CancelClicked(this, EventArgs.Empty);
                }
            };
            Controls.Add(cancel);
            ClientSize = new Size(480, 244);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Sync Progress";
        }
    }
}
