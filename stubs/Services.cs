// Stand-in for the engine's analytics service (Unity.Services.Core, Unity.Services.Analytics):
// it records that the services and data collection started; nothing is sent anywhere.
using System;
using System.Threading.Tasks;

namespace Unity.Services.Core
{
    public static class UnityServices
    {
        internal static bool started;

        public static Task InitializeAsync()
        {
            started = true;
            return Task.CompletedTask;
        }
    }
}

namespace Unity.Services.Analytics
{
    public class AnalyticsService
    {
        public static AnalyticsService Instance { get; internal set; } = new AnalyticsService();
        /// <summary>For the host to read.</summary>
        public bool collecting { get; private set; }

        public void StartDataCollection()
        {
            if (!Core.UnityServices.started) throw new InvalidOperationException("The services were not started.");
            collecting = true;
        }
    }
}
