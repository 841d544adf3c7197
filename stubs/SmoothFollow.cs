// Stand-in for the camera-follow script of Unity's standard assets: only the target that
// CollisionDetection clears; nothing moves here.
namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Transform target;
    }
}
