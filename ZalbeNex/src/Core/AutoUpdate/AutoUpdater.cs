using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using NLog;
using ZalbeNex.Core.Properties;

namespace ZalbeNex.Core.AutoUpdate
{
    /// <summary>
    /// Checks the update server that the settings name for newer files of the program, downloads them
    /// into the program's Update folder when the user steps in, and starts the downloaded setup. The
    /// server keeps its list of files (an <see cref="UpdateFileInfoCollection"/>) as <see cref="ListFileName"/>
    /// beside the files themselves. Run is the updater's thread: it goes through the steps of
    /// <see cref="AutoupdateState"/> until Shutdown, and tells the window of each step through its events.
    /// </summary>
    public class AutoUpdater : IAutoUpdater
    {
        public delegate void ImageSetDelegate(Image image);
        public delegate void PopupShowDelegate(AutoupdateState step);
        public delegate void SetUpdateDescriptionDelegate(string description);
        public delegate void SetTabPageDelegate(AutoupdateState step);
        public delegate void SetUpdaterExceptionMessageDelegate(string message);
        public delegate void SetFileProgressDelegate(string fileName, int percent);

        /// <summary>
        /// The update list's name, on the server and in the Update folder.
        /// </summary>
        public const string ListFileName = "update.xml";

        /// <summary>
        /// Time between two checks that found nothing new.
        /// </summary>
        public static readonly TimeSpan CheckInterval = TimeSpan.FromHours(1);

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly TimeSpan StepPause = TimeSpan.FromMilliseconds(200);

        private readonly string _serverUrl;
        private readonly string _programFolder;
        private UpdateFileInfoCollection _newFiles = new UpdateFileInfoCollection();
        private AutoupdateState _step;
        private volatile bool _shutdown;

        public event ImageSetDelegate OnImageSet;
        public event PopupShowDelegate OnPopupShow;
        public event SetUpdateDescriptionDelegate OnSetUpdateDescription;
        public event SetTabPageDelegate OnSetTabPage;
        public event SetUpdaterExceptionMessageDelegate OnSetUpdaterExceptionMessage;
        public event SetFileProgressDelegate OnFileProgress;

        /// <param name="serverUrl">The update server's address (the settings' AutoUpdateUrl).</param>
        /// <param name="programFolder">The folder of the program's files, whose versions are compared.</param>
        public AutoUpdater(string serverUrl, string programFolder)
        {
            _serverUrl = serverUrl.EndsWith("/") ? serverUrl : serverUrl + "/";
            _programFolder = programFolder;
            WebClient = new WebClient();
            Step = AutoupdateState.Check;
            TaskTime = DateTime.Now;
        }

        /// <summary>
        /// The step the updater is at; setting it shows that step's page.
        /// </summary>
        public AutoupdateState Step
        {
            get { return _step; }
            set
            {
                _step = value;
                var handler = OnSetTabPage;
                if (handler != null)
                    handler(value);
            }
        }

        /// <summary>
        /// The user goes on to the next step (download, install).
        /// </summary>
        public bool StepIn { get; set; }

        /// <summary>
        /// The user declines the step offered: the updater waits for its next check.
        /// </summary>
        public bool StepOut { get; set; }

        /// <summary>
        /// The downloaded setup is to be started when the program closes.
        /// </summary>
        public bool RunUpdaterOnExit { get; set; }

        public WebClient WebClient { get; set; }

        /// <summary>
        /// When the next check is due.
        /// </summary>
        public DateTime TaskTime { get; set; }

        /// <summary>
        /// The folder the update is downloaded into.
        /// </summary>
        public string UpdateFolder
        {
            get { return Path.Combine(_programFolder, "Update"); }
        }

        /// <summary>
        /// The files that the last check found newer than the program's.
        /// </summary>
        public UpdateFileInfoCollection NewFiles
        {
            get { return _newFiles; }
        }

        public void Shutdown()
        {
            _shutdown = true;
        }

        public void ResetShutdown()
        {
            _shutdown = false;
        }

        /// <summary>
        /// Goes through the steps until Shutdown; a step that fails tells why and waits for the next check.
        /// </summary>
        public void Run()
        {
            while (!_shutdown)
            {
                try
                {
                    DoStep();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Autoupdate, step " + Step);
                    SetImage(Resources.update_error);
                    SetExceptionMessage((Step == AutoupdateState.Downloading ? Resources.AutoUpdate_Error3 : Resources.AutoUpdate_Error2) + " " + ex.Message);
                    Wait();
                }
                Thread.Sleep(StepPause);
            }
        }

        private void DoStep()
        {
            switch (Step)
            {
                case AutoupdateState.Wait:
                    if (DateTime.Now >= TaskTime)
                        Step = AutoupdateState.Check;
                    break;
                case AutoupdateState.Check:
                    SetImage(Resources.update_check);
                    if (CheckUpdates())
                    {
                        SetImage(Resources.update_info);
                        var description = OnSetUpdateDescription;
                        if (description != null)
                            description(string.Join(Environment.NewLine, _newFiles.Cast<UpdateFileInfo>().Select(f => f.FileName + " " + f.Version + ": " + f.Description)));
                        Step = AutoupdateState.ReadyToDownload;
                        ShowPopup();
                    }
                    else
                    {
                        SetImage(Resources.update_checked);
                        Wait();
                    }
                    break;
                case AutoupdateState.ReadyToDownload:
                case AutoupdateState.ReadyToInstall:
                    if (StepIn)
                    {
                        StepIn = false;
                        Step = Step == AutoupdateState.ReadyToDownload ? AutoupdateState.Downloading : AutoupdateState.Install;
                    }
                    else if (StepOut)
                    {
                        StepOut = false;
                        RunUpdaterOnExit = Step == AutoupdateState.ReadyToInstall;
                        Wait();
                    }
                    break;
                case AutoupdateState.Downloading:
                    SetImage(Resources.update_download);
                    Download();
                    Step = AutoupdateState.ReadyToInstall;
                    ShowPopup();
                    break;
                case AutoupdateState.Install:
                    StartUpdaterAndExit();
                    Shutdown();
                    break;
            }
        }

        private void Wait()
        {
            TaskTime = DateTime.Now + CheckInterval;
            Step = AutoupdateState.Wait;
        }

        /// <summary>
        /// Reads the server's list; the files newer than the program's (or that it lacks) are kept in NewFiles.
        /// </summary>
        private bool CheckUpdates()
        {
            var list = ReadList(WebClient.DownloadString(_serverUrl + ListFileName));
            _newFiles = new UpdateFileInfoCollection();
            foreach (UpdateFileInfo file in list)
            {
                if (new Version(file.Version) > LocalVersion(Path.Combine(_programFolder, file.FileName)))
                    _newFiles.Add(file);
            }
            Logger.Info("Autoupdate: {0} of {1} files newer", _newFiles.Count, list.Count);
            return _newFiles.Count > 0;
        }

        private static Version LocalVersion(string path)
        {
            if (!File.Exists(path))
                return new Version(0, 0);
            var version = FileVersionInfo.GetVersionInfo(path);
            return new Version(version.FileMajorPart, version.FileMinorPart, version.FileBuildPart, version.FilePrivatePart);
        }

        private static UpdateFileInfoCollection ReadList(string xml)
        {
            using (var reader = new StringReader(xml))
                return (UpdateFileInfoCollection)new XmlSerializer(typeof(UpdateFileInfoCollection)).Deserialize(reader);
        }

        /// <summary>
        /// Downloads the new files into the Update folder, then the list of them, which marks the update complete.
        /// </summary>
        private void Download()
        {
            Directory.CreateDirectory(UpdateFolder);
            for (int i = 0; i < _newFiles.Count; i++)
            {
                var file = _newFiles[i];
                var path = Path.Combine(UpdateFolder, file.FileName);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                WebClient.DownloadFile(_serverUrl + file.FileName.Replace('\\', '/'), path);
                var progress = OnFileProgress;
                if (progress != null)
                    progress(file.FileName, (i + 1) * 100 / _newFiles.Count);
            }
            using (var writer = new StreamWriter(Path.Combine(UpdateFolder, ListFileName)))
                new XmlSerializer(typeof(UpdateFileInfoCollection)).Serialize(writer, _newFiles);
        }

        /// <summary>
        /// An update downloaded earlier and not installed: the updater is then ready to install it.
        /// </summary>
        public bool CheckLocalUpdates()
        {
            var list = Path.Combine(UpdateFolder, ListFileName);
            if (!File.Exists(list))
                return false;
            _newFiles = ReadList(File.ReadAllText(list));
            if (!_newFiles.Cast<UpdateFileInfo>().All(f => File.Exists(Path.Combine(UpdateFolder, f.FileName))))
                return false;
            Step = AutoupdateState.ReadyToInstall;
            return true;
        }

        public void StartUpdaterAndExit()
        {
            ExecuteSetup();
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Starts the update's setup program (its .exe or .msi); the Update folder is emptied when it has started.
        /// </summary>
        public void ExecuteSetup()
        {
            var setup = _newFiles.Cast<UpdateFileInfo>().Select(f => Path.Combine(UpdateFolder, f.FileName))
                                 .LastOrDefault(p => p.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || p.EndsWith(".msi", StringComparison.OrdinalIgnoreCase));
            try
            {
                if (setup == null)
                    throw new FileNotFoundException(Resources.AutoUpdate_Error2);
                Process.Start(new ProcessStartInfo(setup) { UseShellExecute = true });
                File.Delete(Path.Combine(UpdateFolder, ListFileName));
                RunUpdaterOnExit = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Autoupdate setup " + setup);
                SetExceptionMessage(Resources.AutoUpdate_Run_Error + " " + ex.Message);
            }
        }

        private void SetImage(Image image)
        {
            var handler = OnImageSet;
            if (handler != null)
                handler(image);
        }

        private void ShowPopup()
        {
            var handler = OnPopupShow;
            if (handler != null)
                handler(Step);
        }

        private void SetExceptionMessage(string message)
        {
            var handler = OnSetUpdaterExceptionMessage;
            if (handler != null)
                handler(message);
        }
    }
}
