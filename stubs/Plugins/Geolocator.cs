// Stand-in for the Plugin.Geolocator phone plugin: a GPS receiver that has no fix until the phone
// stand-in (or a test) gives it a position.
using System;
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetPositionAsync(int timeoutMilliseconds);
    }
}

namespace Plugin.Geolocator
{
    using Plugin.Geolocator.Abstractions;

    public static class CrossGeolocator
    {
        static readonly IGeolocator current = new GpsReceiver();

        public static IGeolocator Current
        {
            get { return current; }
        }

        /// <summary>
        /// The position the receiver reports; null means no fix.
        /// </summary>
        public static Position Fix { get; set; }
    }

    class GpsReceiver : IGeolocator
    {
        public double DesiredAccuracy { get; set; }

        public bool IsGeolocationAvailable
        {
            get { return true; }
        }

        public bool IsGeolocationEnabled
        {
            get { return CrossGeolocator.Fix != null; }
        }

        public Task<Position> GetPositionAsync(int timeoutMilliseconds)
        {
            Position fix = CrossGeolocator.Fix;
            if (fix == null)
                return Task.FromException<Position>(new TimeoutException("No GPS fix"));
            return Task.FromResult(new Position { Latitude = fix.Latitude, Longitude = fix.Longitude });
        }
    }
}
