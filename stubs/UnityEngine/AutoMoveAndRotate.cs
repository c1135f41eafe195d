// Stand-in for the standard assets' behaviour that moves and turns its object, which can't be had
// here: it only turns its object while enabled.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public Vector3 degreesPerSecond;

        void Update()
        {
            transform.localEulerAngles = transform.localEulerAngles + degreesPerSecond * Time.deltaTime;
        }
    }
}
