/*
 * Spins a rigidbody wheel with the arrow keys by adding torque about its local X axis each physics
 * step, and passes its spin rate to a renderer's shader as a clamped motion amount.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // This raises the spin cap so the wheel can reach the speeds that the divide-by-100
        // scaling in FixedUpdate expects.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Update the shader's motion amount according to the wheel's movement speed
        float motion = -m_Rigidbody.angularVelocity.x / 100f;
        // For example, an X angular velocity of -40 gives motion 0.4, which is clamped to 0.25.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motion, -0.25f, 0.25f));
    }
}
