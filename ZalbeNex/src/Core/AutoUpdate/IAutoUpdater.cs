/*
 * Declares the contract of an auto-updater. It exposes its current AutoupdateState stage with two
 * step flags, a WebClient for transfers and a task time. Events push images, popups, update text,
 * tab changes, error messages and file progress to a listener. Its methods run it, shut it down or
 * undo that, check for local updates, and start setup or the updater on exit.
 */
using System;
using System.Net;
using EventHandler = System.EventHandler;

namespace ZalbeNex.Core.AutoUpdate
{
    public interface IAutoUpdater
    {
        AutoupdateState Step { get; set; }
        bool StepIn { get; set; }
        bool StepOut { get; set; }
        bool RunUpdaterOnExit { get; set; }
        WebClient WebClient { get; set; }
        DateTime TaskTime { get; set; }

        event AutoUpdater.ImageSetDelegate OnImageSet;
        event AutoUpdater.PopupShowDelegate OnPopupShow;
        event AutoUpdater.SetUpdateDescriptionDelegate OnSetUpdateDescription;
        event AutoUpdater.SetTabPageDelegate OnSetTabPage;
        event AutoUpdater.SetUpdaterExceptionMessageDelegate OnSetUpdaterExceptionMessage;
        event AutoUpdater.SetFileProgressDelegate OnFileProgress;      

        void Shutdown();

        void ResetShutdown();

        void Run();

        bool CheckLocalUpdates();       

        void StartUpdaterAndExit();

        void ExecuteSetup();       
    }
}
