using System.Device.Location;
using Microsoft.Advertising.Mobile.UI;

namespace MarcoFranssen.Phone.Helpers
{
    public static class AdControlExtensions
    {
        /// <summary>
        /// Gives the ad control the device's first position fix, then stops the watcher.
        /// </summary>
        public static void TrackGeoLocation(this AdControl adControl)
        {
            var watcher = new GeoCoordinateWatcher();
            watcher.PositionChanged += (sender, args) =>
            {
                watcher.Stop();
                adControl.Latitude = args.Position.Location.Latitude;
                adControl.Longitude = args.Position.Location.Longitude;
            };
            watcher.Start();
        }
    }
}
