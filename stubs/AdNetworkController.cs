// Stand-in for the ad networks' controller (not rebuilt): no video is ever ready unless a test's own
// call says so.
public class AdNetworkController
{
    public static AdNetworkController instance = new AdNetworkController();

    bool videoAvailable;

    public bool isVideoAvailable() => videoAvailable;

    // Stand-in only, for a test.
    public void setVideoAvailable(bool available) => videoAvailable = available;
}
