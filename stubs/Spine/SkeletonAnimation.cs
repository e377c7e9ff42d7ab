// Stand-in for the Spine runtime's Spine.Unity.SkeletonAnimation: a plain stand-in that draws
// nothing. Its AnimationState advances with the frames (scaled time) while the object is active.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // Each instance, a copy made by Instantiate included, has its own state.
        public readonly AnimationState state = new AnimationState();

        public virtual void ClearState()
        {
            state.ClearTracks();
        }

        private void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
