using System;
using PlanEmitiranja.Model;

namespace PlanBrowser
{
    /// <summary>
    /// All four item methods take an integer item ID. MarkPlayed also takes that item's start time.
    /// </summary>
    internal interface IPlanBrowserUI
    {
        void ScrollToTime(DateTime StartTime);

        void Terminate();

        void MarkDeleted(int stavkaID);

        void MarkAdded(int stavkaID);

        /// <summary>
        /// Marks a blok as played in the UI to trigger real-time progress updates
        /// </summary>
        /// <param name="stavkaID">The ID of the blok that ended</param>
        /// <param name="startTime">The start time of the blok</param>
        void MarkPlayed(int stavkaID, DateTime startTime);

    }
}
