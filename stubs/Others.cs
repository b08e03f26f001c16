// Namespaces that the game's scripts only name in a `using` (Spine, SimpleJSON, Photon, DeviceDetect,
// Google Play Games' native layer): one empty type each, so that the using resolves.
namespace Spine { internal class Placeholder { } }
namespace Spine.Unity { internal class Placeholder { } }
namespace SimpleJSON { internal class Placeholder { } }
namespace ExitGames.Client.Photon { internal class Placeholder { } }
namespace Dg.DeviceDetect { internal class Placeholder { } }
namespace GooglePlayGames.Native.PInvoke { internal class Placeholder { } }

// Stand-ins for two device plug-ins: iOS haptic feedback (logged) and the Facebook share of SPShareUtility (logged).
public class iOSHapticFeedback
{
    public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, Success, Warning, Failure, None }

    public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();

    public void Trigger(iOSFeedbackType feedbackType) { UnityEngine.Debug.Log("[Haptic] " + feedbackType); }
}

public static class SPShareUtility
{
    public static void FacebookShare(string text, UnityEngine.Texture2D image) { UnityEngine.Debug.Log("[Share] Facebook: " + text); }
}
