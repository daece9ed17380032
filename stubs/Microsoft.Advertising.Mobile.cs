// Stand-in for the Microsoft Advertising SDK's ad control (an ad service, not rebuilt): it keeps the position
// that it is given and shows no ads.
namespace Microsoft.Advertising.Mobile.UI
{
    public class AdControl
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
