using UnityEngine;

/// <summary>
/// Plays a sound when something enters; bottom triggers pick a clip by travel direction and note
/// triggers also report to HumListener.
/// </summary>
public class SoundTrig : MonoBehaviour {
    public AudioSource source;
    private bool hasPlayed;
    public bool bottomTrig = true;
    public AudioClip[] slideClips;
    public bool waterPlane, sendsHum;
    public HumListener myHumListen;
    public int myHumNum;
    private void OnTriggerEnter(Collider other) {
        if (bottomTrig) {//essentially: chooses specified sound based on direction
            // Needs a Rigidbody on the entering object; with zero z velocity no sound plays.
            var newVelo = other.gameObject.GetComponent<Rigidbody>().velocity;
            if (newVelo.z < 0) {
                source.Stop();
                source.clip = slideClips[1];
                if (!hasPlayed) {
                    source.Play();
                    hasPlayed = true;
                }
            } else if (newVelo.z > 0) {
                source.Stop();
                source.clip = slideClips[0];
                if (!hasPlayed) {
                    source.Play();
                    hasPlayed = true;
                }
            }
        } else if (!waterPlane) { //chooses obvious and only sound
            if (!hasPlayed) {
                source.clip = slideClips[0];
                source.Play();
                hasPlayed = true;
            }
        } else if (!hasPlayed) {//adds randomized pitch to plane sound
            // The int Random.Range excludes its maximum, so every clip can be picked.
            source.clip = slideClips[Random.Range(0, slideClips.Length)];
            source.pitch = Random.Range(0.85f, 1.1f);
            source.Play();
            hasPlayed = true;
        }
        if (sendsHum) {//passes over note based info in the lower puzzle
            // Sent on every entry whatever the sound did; HumListener ignores it until listening
            // starts.
            myHumListen.setBool(myHumNum);
        }
    }
    private void OnTriggerExit(Collider other) {
        // Any object leaving clears the flag, even one other than the object that entered.
        hasPlayed = false; //allows repeated sounds following first encounter
    }
}
