// Stand-in for the vehicle-physics package EVP (not its code): a plain car that turns its steer,
// throttle and handbrake inputs into its Rigidbody's velocity and heading each physics step.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float steerInput;
        /// <summary>Negative drives backwards.</summary>
        public float throttleInput;
        public float handbrakeInput;

        public float maxSpeedForward = 20f;
        public float maxSpeedReverse = 6f;
        public float acceleration = 8f;
        public float brakeDeceleration = 20f;
        public float turnRate = 60f;

        Rigidbody body;
        float speed;

        void Awake()
        {
            body = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {
            if (body.isKinematic)
                return;

            // The speed along the heading is taken from the body, so outside changes count.
            speed = Vector3.Dot(body.velocity, transform.forward);
            float target = throttleInput >= 0 ? throttleInput * maxSpeedForward : throttleInput * maxSpeedReverse;
            float rate = handbrakeInput > 0 ? brakeDeceleration * handbrakeInput : acceleration;
            if (handbrakeInput > 0)
                target = 0;
            speed = Mathf.MoveTowards(speed, target, rate * Time.deltaTime);

            // Steering turns the heading in proportion to speed, reversed when backing.
            float turn = steerInput * turnRate * Mathf.Clamp(speed / 5f, -1f, 1f) * Time.deltaTime;
            transform.rotation = Quaternion.AngleAxis(turn, Vector3.up) * transform.rotation;
            body.velocity = transform.forward * speed;
        }
    }
}
