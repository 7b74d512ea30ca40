/*
 * Drives a vehicle through a list of waypoint objects and lets it break loose as a physics body
 * when the player hits it. Start aims at the first waypoint, then Update waits out delay, builds
 * speed and moves along the current segment until its length is covered, when getNewPath picks the
 * next waypoint or stops the script. carCrashInit detaches the model and hands it to physics, and
 * reset puts it back under the vehicle once both are far from the player's car.
 */
using UnityEngine;

public class AnimatedVehicle  : MonoBehaviour
{

    public float delay;
    public float speed = 10;
    public float acceleration = 0.4f;
    public bool precise;
    public GameObject[] paths;
    public bool isLoop;
    public bool respawnAtEnd;

    private int currentPathID;
    private Vector3 origin;
    private Vector3 destination;
    private Quaternion destinationAngle;

    private float targetDistance = 1;
    private float currentDistance = 1;
    private float _speed;

    private ChildCollisionDispacther model;
    private Quaternion originalRot;

    private bool canCrash = true;

    void Start()
    {
        if (paths.Length == 0)
        {
            enabled = false;
        }
        else
        {
            // A single waypoint is driven to once, after which the script disables itself instead
            // of looping on a zero-length segment.
            if (paths.Length == 1)
                isLoop = false;

            getNewPath();
        }

        tag = "Obstacle";
        model = Main.instance.getCarModel(transform);
        model.anim = this;
        // Saved so reset can restore the model's pose after a crash.
        originalRot = model.transform.localRotation;
    }

    public void carCrashInit(Collision col)
    {
        if (!canCrash)
            return;

        // Only Player collisions count, and clearing canCrash ignores further hits until reset.
        if (col.gameObject.tag == "Player")
        {
            tag = "Untagged"; //Untag the collider
            model.rigidbody.isKinematic = false; //make rigidbody active for physics
            model.transform.parent = transform.parent; //detach from rigidbody
            
            for (int i = 0; i < model.wheels.Length; i++) //disable wheels
                model.wheels[i].enabled = false;

            canCrash = false;
        }
    }

    void getNewPath()
    {
        // currentPathID equals the path count once the last waypoint is used; with three paths and
        // respawnAtEnd the vehicle jumps to waypoint 0 and heads for waypoint 1.
        if (paths.Length == currentPathID)
        {
            if (isLoop)
            {
                if (respawnAtEnd)
                {
                    transform.position = paths[0].transform.position;
                    currentPathID = 1;
                }
                else
                    currentPathID = 0;
            }
            else
            {
                enabled = false;
                return; //if its not a looping path then disable script on last path
            }
        }

        origin = transform.position;

        destination = paths[currentPathID].transform.position;
        // Flattened to origin height so movement and turning stay horizontal.
        destination.y = origin.y;

        // Points from destination back to origin, so LookRotation faces the vehicle away from its
        // target, which is why Update moves along minus forward.
        Vector3 newDir = origin - destination;
        targetDistance = newDir.magnitude;

        destinationAngle = Quaternion.LookRotation(newDir);

        currentDistance = 0;
        currentPathID++;
    }

    void reset()
    {
        model.rigidbody.isKinematic = true; //make rigidbody inactive to preserve positioning on map
        model.transform.parent = transform; //back in parent's control
        model.transform.localPosition = Vector3.zero; //reset position to zero
        model.transform.localRotation = originalRot; //reset rotation angle to original

        for (int i = 0; i < model.wheels.Length; i++) //re-enable wheels
            model.wheels[i].enabled = true;

        tag = "Obstacle"; //retag the collider
        canCrash=true; //able to crash again
    }

    void Update()
    {
        if (delay <= 0)
        {
            if (currentDistance >= targetDistance)
            {
                getNewPath();
            }
            else
            {
                // Acceleration is added per frame, not per second: at 0.4 the default speed of 10
                // is reached after 25 frames.
                _speed = Mathf.Min(_speed + acceleration, speed);

                float valueToApply = _speed * Time.deltaTime;
                currentDistance += valueToApply;

                if (precise)
                {
                    // The ratio can pass 1 on the last frame, but Lerp clamps it, so the vehicle
                    // stops exactly on the waypoint.
                    transform.position = Vector3.Lerp(origin, destination, currentDistance / targetDistance);
                    transform.rotation = Quaternion.Lerp(transform.rotation, this.destinationAngle, 0.03f);
                }
                else
                {
                    // Re-aims from the current position every frame, so the vehicle curves toward
                    // the waypoint, while progress is still counted against the straight segment
                    // length.
                    Vector3 dir = transform.position - destination;
                    dir.y = 0;
                    destinationAngle = Quaternion.LookRotation(dir);
                    transform.rotation = Quaternion.Lerp(transform.rotation, this.destinationAngle, 0.03f);
                    transform.position = transform.position - transform.forward * valueToApply;
                }
            }
        }
        else
            delay -= Time.deltaTime;

        if (!canCrash)
        {
            float dist = (Main.instance.currentLevel.carControl.transform.position - transform.position).magnitude;
            // Reset waits until both the vehicle root and the detached model are over 60 units
            // from the player's car.
            if (dist > 60 && (Main.instance.currentLevel.carControl.transform.position - model.transform.position).magnitude > 60)
                reset();
        }

    }
}
