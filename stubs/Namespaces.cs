// Stand-in for namespaces the game only imports (tweening, skeletal animation, localization and other plug-ins, and engine modules): each needs one type to exist.
namespace DG.Tweening { internal static class NamespacePlaceholder { } }
namespace Spine { internal static class NamespacePlaceholder { } }
namespace Spine.Unity { internal static class NamespacePlaceholder { } }
namespace I2.Loc { internal static class NamespacePlaceholder { } }
namespace Anima2D { internal static class NamespacePlaceholder { } }
namespace FancyScrollView.Scripts { internal static class NamespacePlaceholder { } }
namespace Pathfinding.Serialization.JsonFx { internal static class NamespacePlaceholder { } }
namespace HoraceEngine { internal static class NamespacePlaceholder { } }
namespace Prime { internal static class NamespacePlaceholder { } }
namespace USS { internal static class NamespacePlaceholder { } }
namespace GameEvents { internal static class NamespacePlaceholder { } }
namespace Assets.Scripts.MySceneScripts.Ch4___tutorial_level___rescue { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Rendering { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Playables { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Assertions { internal static class NamespacePlaceholder { } }
namespace UnityEngine.iOS { internal static class NamespacePlaceholder { } }
