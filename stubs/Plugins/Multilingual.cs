// Stand-in for the Plugin.Multilingual phone plugin: the device's culture is the current culture.
using System.Globalization;

namespace Plugin.Multilingual.Abstractions
{
    public interface IMultilingual
    {
        CultureInfo DeviceCultureInfo { get; }
    }
}

namespace Plugin.Multilingual
{
    using Plugin.Multilingual.Abstractions;

    public static class CrossMultilingual
    {
        static readonly IMultilingual current = new DeviceCulture();

        public static IMultilingual Current
        {
            get { return current; }
        }

        class DeviceCulture : IMultilingual
        {
            public CultureInfo DeviceCultureInfo
            {
                // Follows CultureInfo.CurrentCulture; the real plugin reads the device's own
                // locale.
                get { return CultureInfo.CurrentCulture; }
            }
        }
    }
}
