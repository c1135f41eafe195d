/*
 * A shorter plunger: a pinball entering while the parent is below local z -1.6 slackens the
 * parent's SpringJoint to 1. pullTimer restores it to 70 half a second later, launching the ball.
 */
using System.Collections;
using UnityEngine;

public class PlungerIHardlyEvenKnowHer : MonoBehaviour {
    private SpringJoint mySpring;
    public AudioSource[] sources;
    private bool prepping;
    public Animation lBumperAnim;
    private BoxCollider colliderIHardlyEvenKnowHer;

    private void Start() {
        mySpring = transform.parent.gameObject.GetComponent<SpringJoint>();
        colliderIHardlyEvenKnowHer = gameObject.GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Pinball")) {
            if (transform.parent.localPosition.z < -1.6f) {
                mySpring.spring = 1;
                if (!prepping) {
                    StartCoroutine(pullTimer());
                    prepping = true;
                }
            }
        }
    }

    IEnumerator pullTimer() {
        sources[0].Play();//rushed sound
        yield return new WaitForSeconds(.5f);
        mySpring.spring = 70;
        sources[1].Play();//plunger sound
        lBumperAnim.Play("BumperLLower");
        // Lowering the left bumper and disabling this BoxCollider at launch stops this trigger
        // from firing on later entries.
        colliderIHardlyEvenKnowHer.enabled = false;
        yield return new WaitForSeconds(1f);
        prepping = false;
    }
}
