// Namespaces that the game's scripts only name in a `using` (Spine, SimpleJSON, Photon, DeviceDetect,
// Google Play Games' native layer): one empty type each, so that the using resolves.
namespace Spine { internal class Placeholder { } }
namespace Spine.Unity { internal class Placeholder { } }
namespace SimpleJSON { internal class Placeholder { } }
namespace ExitGames.Client.Photon { internal class Placeholder { } }
namespace Dg.DeviceDetect { internal class Placeholder { } }
namespace GooglePlayGames.Native.PInvoke { internal class Placeholder { } }
