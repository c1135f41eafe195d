/*
 * When a pinball enters while the parent sits below local z 4.27, the parent's SpringJoint is
 * slackened to 1 and pullTimer runs a timed launch. It moves the dolly out, plays sounds and five
 * animations after 0.5 s, and restores the spring to 70 after 5.2 s to fire the ball.
 */
using System.Collections;
using UnityEngine;

public class Plunger : MonoBehaviour {
    private SpringJoint mySpring;
    public AudioSource[] sources;
    private bool prepping;
    public GameObject Eilmer;
    public Animation[] miscAnims;
    public Dolly myDolly;

    private void Start() {
        mySpring = transform.parent.gameObject.GetComponent<SpringJoint>();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Pinball")) {
            if(transform.parent.localPosition.z < 4.27f) {
                mySpring.spring = 1;
                // prepping blocks a second sequence until 1 s after the launch, when the dolly is
                // also brought back.
                if (!prepping) {
                    StartCoroutine(pullTimer());
                    prepping = true;
                }
            }
        }
    }

    IEnumerator pullTimer() {
        myDolly.toggleOut(true);
        yield return new WaitForSeconds(.5f);
        sources[0].Play();//rushed sound
        sources[2].Play();//whisper sound
        miscAnims[0].Play("MainCamTransition2"); //small zoom in on main camera
        miscAnims[1].Play("FlyManFly");//flyman moves
        miscAnims[2].Play("Monk1");//monk1 stands up
        miscAnims[3].Play("Monk2");//monk2 walks
        miscAnims[4].Play("BumperRLower");//kinda useless
        yield return new WaitForSeconds(5.2f);
        mySpring.spring = 70;
        sources[1].Play();//plunger sound
        yield return new WaitForSeconds(1f);
        prepping = false;
        myDolly.toggleOut(false);
    }
}
