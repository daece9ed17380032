// Stand-in for the Flurry analytics SDK (an analytics service, not rebuilt): prints what would be sent.
using System;

namespace FlurryWP7SDK
{
    public static class Api
    {
        public static void StartSession(string apiKey)
        {
            Console.WriteLine("[analytics] session started ({0})", apiKey);
        }

        public static void SetLocation(double latitude, double longitude, float accuracy)
        {
            Console.WriteLine("[analytics] location {0}, {1} (accuracy {2})", latitude, longitude, accuracy);
        }

        public static void LogError(string message, Exception exception)
        {
            Console.WriteLine("[analytics] error: {0}", message);
        }
    }
}
