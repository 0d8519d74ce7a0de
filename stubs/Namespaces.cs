// Stand-in for the tweening package and Unity's Standard Assets: the scripts only name their namespaces.
namespace DG.Tweening
{
}

namespace UnityStandardAssets.Utility
{
}
