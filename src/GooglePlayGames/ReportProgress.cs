using System;

namespace GooglePlayGames
{
    // Used to report progress of updating an achievement or event.
    internal delegate void ReportProgress(
        string id, double progress, Action<bool> callback);
}
