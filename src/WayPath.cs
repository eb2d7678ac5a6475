using UnityEngine;

/// <summary>
/// While enabled, the animal runs round its waypoints, back to the first after the last. PlayerScript
/// and Animalcollision turn it on and off; disabled, the animal stands.
/// </summary>
public class WayPath : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 5f;
    int current;

    void Update()
    {
        Transform target = waypoints[current];
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target.position) < 0.01f)
        {
            current = (current + 1) % waypoints.Length;
        }
    }
}
