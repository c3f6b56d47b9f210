// Stand-in for namespaces the game imports but takes nothing from: UniqueNet, HeadHuntingNetwork
// (in-house network DLLs), DG.Tweening (DOTween) and P31RestKit (Prime31). A namespace exists only
// with a type in it, so each holds a placeholder.
namespace UniqueNet
{
    internal static class Placeholder
    {
    }
}

namespace HeadHuntingNetwork
{
    internal static class Placeholder
    {
    }
}

namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}

namespace P31RestKit
{
    internal static class Placeholder
    {
    }
}
