// Stand-in for the Silverlight for Windows Phone Toolkit's TransitionFrame: a frame whose page changes are
// animated on the phone; here it navigates as the plain frame does.
namespace Microsoft.Phone.Controls
{
    public class TransitionFrame : PhoneApplicationFrame
    {
    }
}
