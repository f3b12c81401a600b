/*
 * Lets a control announce when a background task starts, passing a caption, and when it finishes.
 */
using System;


namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public delegate void BackgroundTaskHandler(object sender, string caption);

    public interface IBackgroundTaskControl
    {
        event BackgroundTaskHandler BackgroundTaskStarted;
        event EventHandler BackgroundTaskFinished;
    }
}
