/*
 * Answers two device questions for the pages: whether a network connection is present and whether
 * geolocation can be used, both through the plugins' shared singletons.
 */
using Plugin.Connectivity;

using Plugin.Geolocator;

namespace GalroTo.Helpers
{
    class Connectivity
    {
        public bool DoIHaveInternet()
        {
            // On a platform the plugin doesn't support, the check counts as connected, so callers
            // go ahead with their network calls.
            if (!CrossConnectivity.IsSupported)
                return true;

            var connectivity = CrossConnectivity.Current;
            try
            {
                return connectivity.IsConnected;
            }
            finally
            {
                //always make sure to dispose after doing a check
                CrossConnectivity.Dispose();
            }
        }

        public bool IsLocationAvailable()
        {
            var locator = CrossGeolocator.Current;

            if (!locator.IsGeolocationAvailable)
                return false;

            if (!locator.IsGeolocationEnabled)
                return false;

            // This is reached only when geolocation is both available and enabled, so it returns
            // true.
            return locator.IsGeolocationAvailable;
        }
    }
}
