/*
 * On trigger contact with a Pinball-tagged collider, pushes the ball away and enlarges scaleObj;
 * leaving the trigger restores the scale and re-arms the hit sound. Type1 bumpers push against the
 * ball's current X and Z direction and report the hit to BumperListener. Other bumpers push along
 * desiredVec, applied at the bumper's position.
 */
using UnityEngine;

public class Bumper : MonoBehaviour
{
    public GameObject scaleObj;
    public Vector3 desiredVec;
    public AudioClip bumpClip;
    public bool type1 = true;
    AudioSource source;
    bool hasPlayed = false;
    public BumperListener bumpListen;

    // Start is called before the first frame update
    void Start()
    {
        source = this.gameObject.GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Pinball"))
        {
            if (type1)
            { // if type1 (entering normal to board)
                float dirX = other.GetComponent<Rigidbody>().velocity.x > 0 ? -25 : 25; // ternary operators ftw!
                // Z is asymmetric: a ball moving toward +Z gets -25, while any other ball gets
                // only +10.
                float dirZ = other.GetComponent<Rigidbody>().velocity.z > 0 ? -25 : 10; // ternary operators ftw!

                other.GetComponent<Rigidbody>().AddForce(new Vector3(dirX, 0, dirZ));
                source.pitch = Random.Range(.8f, 1.2f);

                // getChecking stays false until the listener's ReadyUp delay ends, so early hits
                // still push the ball but are not counted.
                if (bumpListen.getChecking())
                {
                    bumpListen.registerBump(); //tells the listener a valid bump has been hit
                }

            }

            else
            {
                other.GetComponent<Rigidbody>().AddForceAtPosition(desiredVec * 35, this.transform.position);
            }

            scaleObj.transform.localScale = new Vector3(1.15f, 1.15f, 1f);

            // hasPlayed is cleared only in OnTriggerExit, so the clip starts at most once per stay
            // inside the trigger.
            if (!source.isPlaying && !hasPlayed)
            {
                source.clip = bumpClip;
                source.Play();
                hasPlayed = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Pinball"))
        {
            scaleObj.transform.localScale = new Vector3(1f, 1f, 1f);
            hasPlayed = false;
        }
    }
}
