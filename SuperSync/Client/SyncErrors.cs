namespace SuperSync
{
    /// <summary>
    /// The message board that lists the errors of a sync run.
    /// </summary>
    public class SyncErrors : MessageBoard
    {
        public SyncErrors()
        {
            Text = "Sync Errors";
        }

        public void AddError(string text)
        {
            MessageBoxTextBoard.AppendText(text);
        }
    }
}
