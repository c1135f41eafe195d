/*
 * Counts frame time and, once 16 seconds have passed, swaps the animated horse for a ragdoll and
 * pushes every rigidbody within 15 units outward, just once.
 */
using UnityEngine;

public class HorseStart : MonoBehaviour
{
    public GameObject animHorse;
    public GameObject ragdollObj;

    private float timeTillHorse = 0f;
    private bool horseErect = true;

    void Start()
    {

    }

    void Update()
    {
        // The timer stops growing at 17, safely past the 16-second trigger.
        if (timeTillHorse < 17)
        {
            timeTillHorse += Time.deltaTime;
        }

        if (timeTillHorse >= 16 && horseErect)
        {
            // Deactivate animated horse, activate ragdoll horse
            animHorse.SetActive(false);
            ragdollObj.SetActive(true);

            // Trigger explosion force
            ExplodeHorse();
            // Clearing this flag keeps the swap and explosion from repeating on later frames.
            horseErect = false;
        }
    }

    private void ExplodeHorse()
    {
        Vector3 explosionPos = transform.position;

        // Apply explosion force
        Collider[] hits = Physics.OverlapSphere(explosionPos, 15f);
        foreach (Collider hit in hits)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();
            if (rb != null)
            {
                // The 15-unit radius matches the overlap query, and an upwards modifier of 3 also
                // lifts the bodies.
                rb.AddExplosionForce(18f, explosionPos, 15f, 3f);
            }
        }
    }
}
