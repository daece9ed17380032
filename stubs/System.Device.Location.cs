// Stand-in for the phone's location device (System.Device.Location). Started, the watcher reports one fix
// taken from the environment variable PHONE_LOCATION, "latitude,longitude,horizontalAccuracy,verticalAccuracy",
// and none without it, as a phone with location off.
using System;
using System.Globalization;

namespace System.Device.Location
{
    public class GeoCoordinate
    {
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public double HorizontalAccuracy { get; set; }

        public double VerticalAccuracy { get; set; }
    }

    public class GeoPosition<T>
    {
        public T Location { get; set; }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        public GeoPositionChangedEventArgs(GeoPosition<T> position)
        {
            Position = position;
        }

        public GeoPosition<T> Position { get; private set; }
    }

    public class GeoCoordinateWatcher
    {
        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;

        public void Start()
        {
            var setting = Environment.GetEnvironmentVariable("PHONE_LOCATION");
            if (string.IsNullOrEmpty(setting))
                return;
            var values = Array.ConvertAll(setting.Split(','), v => double.Parse(v, CultureInfo.InvariantCulture));
            var fix = new GeoCoordinate(values[0], values[1]) { HorizontalAccuracy = values[2], VerticalAccuracy = values[3] };
            PositionChanged?.Invoke(this, new GeoPositionChangedEventArgs<GeoCoordinate>(new GeoPosition<GeoCoordinate> { Location = fix }));
        }

        public void Stop()
        {
            // The one fix has been reported already; there is nothing more to stop.
        }
    }
}
