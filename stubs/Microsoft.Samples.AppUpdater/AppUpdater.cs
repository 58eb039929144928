// Stands in for Microsoft.Samples.AppUpdater's AppUpdater: reads the version manifest at UpdateUrl, e.g.
//   <update version="1.2.0.0"><file url="SuperSyncClient.exe" /></update>
// (each url absolute or relative to the manifest), finds it newer when its version is above the application's (the
// assembly that created the updater) and above what this run already fetched, and downloads the files into a folder
// named after that version beside the application (filled as <version>.part until all files are there).
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;

namespace Microsoft.Samples.AppUpdater
{
    /// <summary>
    /// Polling runs on a one-shot timer that each poll re-arms, so a slow poll never overlaps the
    /// next. CheckForUpdates keeps the manifest it read for DownloadUpdate to reuse. The download
    /// runs on a background thread, and an interlocked flag allows one at a time. OnUpdateComplete
    /// is posted to the synchronization context of the constructing thread, or raised on the
    /// download thread when there is none.
    /// </summary>
    public enum ChangeDetectionModes { VersionBased }

    public class UpdateCompleteEventArgs : EventArgs
    {
        public UpdateCompleteEventArgs(bool updateSucceeded)
        {
            UpdateSucceeded = updateSucceeded;
        }

        public bool UpdateSucceeded { get; private set; }
    }

    // Intervals in seconds.
    public class UpdatePoller
    {
        public int InitialPollInterval { get; set; } = 10;

        public int PollInterval { get; set; } = 3600;
    }

    public class UpdateDownloader
    {
        public int UpdateRetryAttempts { get; set; } = 1;
    }

    public class AppUpdater : Component, ISupportInitialize
    {
        public delegate void UpdateCompleteEventHandler(object sender, UpdateCompleteEventArgs e);

        public event UpdateCompleteEventHandler OnUpdateComplete;

        private readonly Version _running;
        private readonly SynchronizationContext _ui;
        private Version _fetched;
        private XmlDocument _manifest;
        private Timer _timer;
        private int _downloading;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppUpdater(IContainer container)
        {
            container.Add(this);
            _running = Assembly.GetCallingAssembly().GetName().Version;
            _ui = SynchronizationContext.Current;
            Poller = new UpdatePoller();
            Downloader = new UpdateDownloader();
        }

        // With AutoFileLoad a poll that finds a newer version downloads it.
        public bool AutoFileLoad { get; set; }

        public ChangeDetectionModes ChangeDetectionMode { get; set; }

        public UpdatePoller Poller { get; private set; }

        public UpdateDownloader Downloader { get; private set; }

        public string UpdateUrl { get; set; }

        public bool IsInitialized
        {
            get { return _timer != null; }
        }

        // Starts polling: first after Poller.InitialPollInterval, then every Poller.PollInterval.
        public void Initialize()
        {
            _timer = new Timer(Poll);
            _timer.Change(Poller.InitialPollInterval * 1000L, Timeout.Infinite);
        }

        private void Poll(object state)
        {
            try
            {
                if (AutoFileLoad && CheckForUpdates())
                {
                    DownloadUpdate();
                }
            }
            catch (Exception)
            {
                // site unreachable or manifest unreadable: the next poll tries again
            }
            try
            {
                _timer.Change(Poller.PollInterval * 1000L, Timeout.Infinite);
            }
            catch (ObjectDisposedException) { }
        }

        public bool CheckForUpdates()
        {
            XmlDocument doc = ReadManifest();
            Version v = new Version(doc.DocumentElement.GetAttribute("version"));
            Version fetched = _fetched;
            return v > _running && (fetched == null || v > fetched);
        }

        private XmlDocument ReadManifest()
        {
            XmlDocument doc = new XmlDocument();
            using (WebClient web = new WebClient())
            {
                doc.Load(new XmlTextReader(UpdateUrl, new StringReader(web.DownloadString(UpdateUrl))));
            }
            _manifest = doc;
            return doc;
        }

        // Downloads in a background thread (one at a time) and raises OnUpdateComplete on the creating thread.
        public void DownloadUpdate()
        {
            XmlDocument doc = _manifest;
            if (Interlocked.Exchange(ref _downloading, 1) == 1)
            {
                return;
            }
            new Thread(delegate () { Download(doc); }) { IsBackground = true }.Start();
        }

        private void Download(XmlDocument doc)
        {
            bool ok = false;
            try
            {
                doc = doc ?? ReadManifest();
                Version v = new Version(doc.DocumentElement.GetAttribute("version"));
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, v.ToString()), part = dir + ".part";
                Directory.CreateDirectory(part);
                foreach (XmlElement f in doc.DocumentElement.SelectNodes("file"))
                {
                    Uri from = new Uri(new Uri(doc.BaseURI), f.GetAttribute("url"));
                    for (int i = 1; ; i++)
                    {
                        try
                        {
                            using (WebClient web = new WebClient())
                            {
                                web.DownloadFile(from, Path.Combine(part, Path.GetFileName(from.LocalPath)));
                            }
                            break;
                        }
                        catch (WebException)
                        {
                            if (i >= Downloader.UpdateRetryAttempts)
                            {
                                throw;
                            }
                        }
                    }
                }
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
                Directory.Move(part, dir);
                _fetched = v;
                ok = true;
            }
            catch (Exception)
            {
                // reported through UpdateSucceeded
            }
            finally
            {
                _downloading = 0;
            }
            UpdateCompleteEventArgs args = new UpdateCompleteEventArgs(ok);
            if (_ui != null)
            {
                _ui.Post(delegate { Raise(args); }, null);
            }
            else
            {
                Raise(args);
            }
        }

        private void Raise(UpdateCompleteEventArgs args)
        {
            if (OnUpdateComplete != null)
            {
                OnUpdateComplete(this, args);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _timer != null)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
