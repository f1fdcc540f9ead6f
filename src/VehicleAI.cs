/*
 * Drives a car with wheel colliders around a looping waypoint path, steering away from obstacles
 * found by raycasts and slowing in brake-zone triggers. Start copies MaxSpeed into a working cap
 * and picks the starting waypoint. Each frame the actuators apply torque, steering and braking,
 * then speed, sensors and AI compute the next state, and the wheel meshes follow the colliders.
 * Brake-zone triggers freeze the AI's torque choice, lower the cap and may run a timed light
 * brake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VehicleAI : MonoBehaviour
{
    #region Global Variables
    public WheelCollider FL_WheelCollider;
    public WheelCollider FR_WheelCollider;
    public WheelCollider RL_WheelCollider;
    public WheelCollider RR_WheelCollider;
    public WheelCollider[] Extra_WheelColliders;

    public Transform[] Extra_WheelTransforms;
    public Transform FL_Transform;
    public Transform FR_Transform;
    public Transform RL_Transform;
    public Transform RR_Transform;

    public Transform COM;
    public Path path;
    /// <summary>
    /// Speed cap in the units of currentSpeed; m_MaxSpeed takes this value at Start and whenever a
    /// brake zone is left.
    /// </summary>
    public int MaxSpeed;
    private bool reversing;
    private float steer;
    private float brake;
    /// <summary>
    /// Largest steering bias the sensors can add; Sensors lerps avoidanceSteer toward plus or minus
    /// this value or half of it.
    /// </summary>
    [Range(0f, 1f)]
    public float avoidSensitivity = 0.5f;
    private float avoidanceSteer;
    /// <summary>
    /// Steer per degree of bearing; at 0.01 a 45 degree bearing gives 0.45.
    /// </summary>
    [Range(0f, 0.1f)]
    public float steerSensitivity = 0.01f;
    private Vector3 steerVector;
    private float newSteer;
    /// <summary>
    /// Index into path.Waypoints of the waypoint being driven to; it wraps from the last entry to
    /// 0.
    /// </summary>
    private int WayOrder;
    private int CountOfWays;
    private bool inBrakezone;
    private bool shouldBrake;
    public float rayHeight = 1f;

    /// <summary>
    /// Scales motorTorque, clamped to -1..1, into rear-wheel torque, so full throttle is 2500.
    /// </summary>
    private int MotorFactor = 2500;
    /// <summary>
    /// Front wheel angle in degrees when steer is 1.
    /// </summary>
    private int SteerFactor = 45;
    /// <summary>
    /// Brake torque on each wheel when brake is 1.
    /// </summary>
    private int BrakeFactor = 6200;
    private float currentSpeed;
    private float motorTorque;
    public float forward_rayDistance = 8;
    public float wideAngle_rayDistance = 8;
    public float shortAngle_rayDistance = 10;
    public float sideways_rayDistance = 4;
    public Transform TargetPath;

    /// <summary>
    /// Working cap that Motor compares against; lowered to 11 inside brake zones.
    /// </summary>
    private int m_MaxSpeed;
    private bool aboveSpeedCap;
    /// <summary>
    /// While set, AI leaves motorTorque unchanged.
    /// </summary>
    private bool torqueLocked;
    #endregion

    void Start()
    {
        m_MaxSpeed = MaxSpeed;
        setupAI();
        CountOfWays = path.Waypoints.Count;
    }
    /// <summary>
    /// Picks the starting waypoint: the nearest one if it lies ahead of the car, otherwise the one
    /// after it. Waypoints must hold at least one entry, since sortedDistances[0] throws on an
    /// empty list.
    /// </summary>
    private void setupAI()
    {
        List<float> distances = new List<float>();
        List<float> sortedDistances = new List<float>();
        for (int i = 0; i < path.Waypoints.Count; i++)
        {
            distances.Add(Vector3.Distance(COM.transform.position, path.Waypoints[i].position));
        }
        for (int i = 0; i < distances.Count; i++)
        {
            sortedDistances.Add(distances[i]);
        }
        sortedDistances.Sort();
        float minValue = sortedDistances[0];
        // IndexOf returns the first index holding the minimum, so ties go to the lower index.
        int way = distances.IndexOf(minValue);
        WayOrder = way;
        TargetPath = path.Waypoints[way];
        // Points from the waypoint to the car, so an angle over 90 degrees with forward means the
        // waypoint is ahead; a waypoint straight ahead gives 180 and is kept.
        Vector3 direction = COM.transform.position - TargetPath.position;
        float angle = Vector3.Angle(transform.forward, direction);
        if (Mathf.Abs(angle) > 90)
        {
        }
        else
        {
            // A waypoint beside or behind the car is passed over for the next one, wrapping past
            // the end to 0.
            way++;
            if (way >= path.Waypoints.Count)
            {
                way = 0;
            }
            WayOrder = way;
            TargetPath = path.Waypoints[way];
        }
        CountOfWays = path.Waypoints.Count;
    }
    /// <summary>
    /// Motor() runs before Brake() because it sets aboveSpeedCap, which Brake() reads. The
    /// actuators apply the steer and torque AI() computed on the previous frame.
    /// </summary>
    private void Update()
    {
        Motor();
        Steer();
        Brake();
        // currentSpeed is refreshed here and read by AI, by the brake-zone trigger and by Motor's
        // cap check on the next frame.
        CalculateSpeed();
        Sensors();
        AI();
        RotateWheelTransforms();
    }
    /// <summary>
    /// Spins each wheel mesh by the angle its collider turned this frame and sets its yaw to the
    /// collider's steer angle minus its roll. rpm / 60 * 360 is degrees per second, so 120 rpm at
    /// deltaTime 0.02 turns 14.4 degrees.
    /// </summary>
    private void RotateWheelTransforms()
    {
        FL_Transform.Rotate(FL_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        FL_Transform.localEulerAngles = new Vector3(FL_Transform.localEulerAngles.x, FL_WheelCollider.steerAngle - FL_Transform.localEulerAngles.z, FL_Transform.localEulerAngles.z);

        FR_Transform.Rotate(FR_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        FR_Transform.localEulerAngles = new Vector3(FR_Transform.localEulerAngles.x, FR_WheelCollider.steerAngle - FR_Transform.localEulerAngles.z, FR_Transform.localEulerAngles.z);

        RL_Transform.Rotate(RL_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        RL_Transform.localEulerAngles = new Vector3(RL_Transform.localEulerAngles.x, RL_WheelCollider.steerAngle - RL_Transform.localEulerAngles.z, RL_Transform.localEulerAngles.z);

        RR_Transform.Rotate(RR_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        RR_Transform.localEulerAngles = new Vector3(RR_Transform.localEulerAngles.x, RR_WheelCollider.steerAngle - RR_Transform.localEulerAngles.z, RR_Transform.localEulerAngles.z);
        if (Extra_WheelTransforms != null)
        {
            // Extra_WheelColliders is indexed in step with Extra_WheelTransforms, so it needs at
            // least as many entries.
            for (int i = 0; i < Extra_WheelTransforms.Length; i++)
            {
                Extra_WheelTransforms[i].Rotate(Extra_WheelColliders[i].rpm / 60 * 360 * Time.deltaTime, 0, 0);
                Extra_WheelTransforms[i].localEulerAngles = new Vector3(Extra_WheelTransforms[i].localEulerAngles.x, Extra_WheelColliders[i].steerAngle - Extra_WheelTransforms[i].localEulerAngles.z, Extra_WheelTransforms[i].localEulerAngles.z);
            }
        }
    }
    /// <summary>
    /// Moves to the next waypoint when close enough, turns the waypoint's bearing into steer plus
    /// two fifths of avoidanceSteer, and picks motorTorque from the brake-zone and obstacle flags.
    /// </summary>
    private void AI()
    {
        TargetPath = path.Waypoints[WayOrder];
        float dist = Vector3.Distance(COM.transform.position, TargetPath.position);
        // Within 4.6 units of the target the index moves on, wrapping from CountOfWays - 1 back to
        // 0.
        if (dist < 4.6f)
        {
            if (WayOrder == (CountOfWays - 1))
            {
                WayOrder = 0;
            }
            else
            {
                WayOrder = WayOrder + 1;
            }
        }
        else if (dist > 3.6f)
        {
        }
        // In local space x is the sideways offset and z the forward distance, so Atan2(x, z) is a
        // signed bearing, positive to the right; local (5, 0, 5) gives 45 degrees, or 0.45 steer.
        steerVector = transform.InverseTransformPoint(path.Waypoints[WayOrder].position);
        float targetAngle = (Mathf.Atan2(steerVector.x, steerVector.z)) * Mathf.Rad2Deg;
        newSteer = Mathf.Clamp(targetAngle * steerSensitivity, -1, 1) * Mathf.Sign(currentSpeed);
        // While the car backs up under negative motorTorque, the steer direction is flipped.
        if (!reversing)
        {
            // With avoidSensitivity at most 1, steer stays within -1.4 to 1.4; newSteer 0.45 with
            // avoidanceSteer -0.5 gives 0.25.
            steer = newSteer + avoidanceSteer / 2.5f;
        }
        else
        {
            steer = -(newSteer + avoidanceSteer / 2.5f);
        }

        if (!torqueLocked)
        {
            // A clear road gives full throttle, either flag alone gives full reverse torque, and
            // with both set motorTorque keeps its last value.
            if (!inBrakezone && !shouldBrake)
            {
                motorTorque = 1;
            }
            else if (inBrakezone && !shouldBrake)
            {
                motorTorque = -1;
            }
            else if (!inBrakezone && shouldBrake)
            {
                motorTorque = -1;
            }
        }
    }

    /// <summary>
    /// Drives the rear wheels with motorTorque unless speed exceeds the working cap; above the cap
    /// drive stops and all four wheels get 5000 brake torque.
    /// </summary>
    private void Motor()
    {
        if (currentSpeed > m_MaxSpeed)
        {
            aboveSpeedCap = true;
            RL_WheelCollider.motorTorque = 0;
            RR_WheelCollider.motorTorque = 0;
            FL_WheelCollider.brakeTorque = 5000;
            FR_WheelCollider.brakeTorque = 5000;
            RL_WheelCollider.brakeTorque = 5000;
            RR_WheelCollider.brakeTorque = 5000;
        }
        else
        {
            aboveSpeedCap = false;
            // After clamping, rear torque ranges from -2500 to 2500.
            motorTorque = Mathf.Clamp(motorTorque, -1, 1);
            RL_WheelCollider.motorTorque = MotorFactor * motorTorque;
            RR_WheelCollider.motorTorque = MotorFactor * motorTorque;
        }

        // reversing is set while motorTorque is negative and the car rolls backward, even while the
        // speed cap is braking.
        if (motorTorque < 0 && Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward) < 0)
        {
            reversing = true;
        }
        else
        {
            reversing = false;
        }
    }
    /// <summary>
    /// Eases both front wheels toward SteerFactor * steer at 150 degrees per second; at deltaTime
    /// 0.02 the angle moves at most 3 degrees toward a target such as 0.25 * 45 = 11.25.
    /// </summary>
    private void Steer()
    {
        float currentSteerAngle = FL_WheelCollider.steerAngle;
        float newSteerAngle = Mathf.MoveTowards(currentSteerAngle, SteerFactor * steer, Time.deltaTime * 150);
        FL_WheelCollider.steerAngle = FR_WheelCollider.steerAngle = newSteerAngle;
    }
    /// <summary>
    /// Sets all four brake torques to brake times BrakeFactor, so BeginBrake2's 0.18 gives 1116. It
    /// is skipped while over the cap, so Motor's 5000 stays in place.
    /// </summary>
    private void Brake()
    {
        if (!aboveSpeedCap)
        {
            brake = Mathf.Clamp(brake, 0f, 1f);
            FL_WheelCollider.brakeTorque = BrakeFactor * brake;
            FR_WheelCollider.brakeTorque = BrakeFactor * brake;
            RL_WheelCollider.brakeTorque = BrakeFactor * brake;
            RR_WheelCollider.brakeTorque = BrakeFactor * brake;
        }

    }
    /// <summary>
    /// Multiplies the body's velocity magnitude by 2.237 and rounds it to a whole number; 5 units
    /// per second gives 11.185, stored as 11. MaxSpeed, 11 and 8.7 use these units.
    /// </summary>
    private void CalculateSpeed()
    {
        currentSpeed = GetComponent<Rigidbody>().velocity.magnitude * 2.237f;
        currentSpeed = Mathf.Round(currentSpeed);
        currentSpeed = Mathf.Abs(currentSpeed);
    }

    /// <summary>
    /// Casts rays from COM, raised by rayHeight, along the car's forward axis turned about its up
    /// axis. The straight-ahead ray sets shouldBrake. The angled rays build avoidanceSteer from 0
    /// in order, so each later ray starts from the earlier results.
    /// </summary>
    private void Sensors()
    {
        Vector3 sensorPos = transform.TransformDirection(new Vector3(0, 0, 1));
        avoidanceSteer = 0f;
        RaycastHit hit;
        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(0, transform.up) * sensorPos, out hit, forward_rayDistance))
        {
            Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(0, transform.up) * sensorPos * forward_rayDistance, Color.red);
            shouldBrake = true;
        }
        else
        {
            shouldBrake = false;
        }

        // Positive angles turn the ray to the right and push avoidanceSteer negative, and negative
        // angles mirror this. The Lerp t is hit distance over ray length, so a hit at 4 of 8 units
        // with avoidSensitivity 0.5 moves 0 to -0.25.
        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(30, transform.up) * sensorPos, out hit, wideAngle_rayDistance))
        {
            // NameToLayer returns -1 when no layer has that name, and then every hit counts.
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {

                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(30, transform.up) * sensorPos * wideAngle_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, -avoidSensitivity, hit.distance / wideAngle_rayDistance);
            }
        }

        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-30, transform.up) * sensorPos, out hit, wideAngle_rayDistance))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {
                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-30, transform.up) * sensorPos * wideAngle_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity, hit.distance / wideAngle_rayDistance);
            }
        }

        // These rays are shortAngle_rayDistance long but divide by forward_rayDistance. Mathf.Lerp
        // clamps t to 1, so with the defaults any hit beyond 8 of 10 units pulls fully to the
        // target.
        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(15, transform.up) * sensorPos, out hit, shortAngle_rayDistance))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {
                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(15, transform.up) * sensorPos * shortAngle_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, -(avoidSensitivity / 2), hit.distance / forward_rayDistance);
            }
        }

        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-15, transform.up) * sensorPos, out hit, shortAngle_rayDistance))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {
                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-15, transform.up) * sensorPos * shortAngle_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity / 2, hit.distance / forward_rayDistance);
            }
        }

        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(7, transform.up) * sensorPos, out hit, shortAngle_rayDistance))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {
                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(7, transform.up) * sensorPos * shortAngle_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, -(avoidSensitivity / 2), hit.distance / forward_rayDistance);
            }
        }

        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-7, transform.up) * sensorPos, out hit, shortAngle_rayDistance))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {
                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-7, transform.up) * sensorPos * shortAngle_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity / 2, hit.distance / forward_rayDistance);
            }
        }

        // The side rays use the full avoidSensitivity and run last, so a side hit near the ray's
        // end largely overrides earlier rays.
        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(90, transform.up) * sensorPos, out hit, sideways_rayDistance))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {
                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(90, transform.up) * sensorPos * sideways_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, -avoidSensitivity, hit.distance / sideways_rayDistance);
            }
        }

        if (Physics.Raycast(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-90, transform.up) * sensorPos, out hit, sideways_rayDistance))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
            {
                Debug.DrawRay(new Vector3(COM.transform.position.x, COM.transform.position.y + rayHeight, COM.transform.position.z), Quaternion.AngleAxis(-90, transform.up) * sensorPos * sideways_rayDistance, Color.red);
                avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity, hit.distance / sideways_rayDistance);
            }
        }
    }
    /// <summary>
    /// A Brakezone-tagged trigger freezes AI's torque choice and lowers the cap to 11. A timed
    /// light brake starts only outside a brake window and at speeds between 8.7 and MaxSpeed: 10
    /// with MaxSpeed 20 starts it, 8 does not.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Brakezone")
        {
            torqueLocked = true;
            m_MaxSpeed = 11;
            if (!inBrakezone && currentSpeed > 8.7 && currentSpeed < MaxSpeed)
            {
                // Started by name, with 0.4 as its t argument.
                StartCoroutine("BeginBrake2", 0.4f);
            }
        }
    }
    /// <summary>
    /// Leaving restores the cap, releases the brake and unlocks torque. A BeginBrake2 still waiting
    /// keeps inBrakezone set until it ends, so AI picks -1 torque until then.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Brakezone")
        {
            brake = 0;
            m_MaxSpeed = MaxSpeed;
            torqueLocked = false;
        }
    }
    IEnumerator BeginBrake(float t)
    {
        inBrakezone = true;
        yield return new WaitForSeconds(t);
        inBrakezone = false;
    }
    /// <summary>
    /// Applies brake 0.18 and sets inBrakezone for t seconds, then clears both. inBrakezone changes
    /// torque only after the zone is left, because torqueLocked blocks AI inside it.
    /// </summary>
    IEnumerator BeginBrake2(float t)
    {
        brake = 0.18f;
        inBrakezone = true;
        yield return new WaitForSeconds(t);
        inBrakezone = false;
        brake = 0;
    }
}
