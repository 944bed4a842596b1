using UnityEngine;

namespace Fancy.Mob.Internal
{
    
    /// <summary>
    /// 自转。
    /// </summary>
    public class RotateSelf : MonoBehaviour
    {
        public float rotateSpeed = 30;

        [Tooltip("x:0 | y:1 | z:2")] public int rotateAngleIndex = 0;

        private Vector3 _angles;

        void Start()
        {
            _angles = Vector3.zero;
        }

        void Update()
        {

            // Only the chosen axis turns each frame; the step stays 0 on the rest, so they keep their
            // starting angles. Index must be 0 to 2. Example: 30 deg/s at 0.02 s gives 0.6 degrees a
            // frame.
            _angles[rotateAngleIndex] = rotateSpeed * Time.unscaledDeltaTime;

            transform.Rotate(_angles, Space.Self);
        }
    }
}
