namespace xLib.Tool.Decal { }
namespace xLib.xSystem { }
namespace xLib.xDecal { }
namespace xLib.xDelegate { }
namespace UnityEngine.Advertisements { }
