using UnityEngine;

/// <summary>
/// Plays its sound when angular speed goes above 7, and not again until that playback has ended.
/// </summary>
public class SpinnyThing : MonoBehaviour {
    private Rigidbody rigid;
    private AudioSource source;
    private bool hasPlayed;

    private void Start() {
        rigid = gameObject.GetComponent<Rigidbody>();
        source = gameObject.GetComponent<AudioSource>();
    }
    private void Update() {
            if (rigid.angularVelocity.magnitude > 7 && !hasPlayed) { //if it's spinning at a given weight, and the sound is off cooldown, activate
            source.Play(); //there's cooldown because there's a point where a floaty bumper wobbles violently, and calls this multiple times in a row from triggers
            hasPlayed = true;
        }
        // Assumes Play starts playback within the same frame, or this would clear the flag at
        // once.
        if(!source.isPlaying && hasPlayed) { //if it's not playing and has already played, cooldown over
            hasPlayed = false;
        }
    }
}
