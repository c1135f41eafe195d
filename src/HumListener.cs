/*
 * Recognises a four-note sequence once setListening has run. Note triggers call setBool with 1 to
 * 4, which marks each note and whitens rendNotes[1..4]. Any collider entering this trigger
 * restarts the idle timer, and a pinball also whitens rendNotes[0]. If more than 3 seconds pass
 * without an entry, Update clears the notes; if all four are marked first, it starts doTheThing
 * and stops listening. After musicSources[0] stops, musicSources[1] fades up and SpawnBalls runs
 * the ball sequence.
 */
using System.Collections;
using UnityEngine;

public class HumListener : MonoBehaviour {
    private bool isCounting;
    private bool onePassed;
    private bool twoPassed;
    private bool threePassed;
    private bool fourPassed;
    private bool isListening;
    public Renderer[] rendNotes;
    public AudioSource[] musicSources;
    private bool complete;
    /// <summary>
    /// Starting above 3 sends the first listening frame through the reset, greying the notes.
    /// </summary>
    private float timer = 3.1f;
    public Animation instance4Anim;
    public MonoBehaviour autoMoveNRotate;
    public Dolly dollyScript;
    public GameObject[] otherBalls;
    public Animation notesAnim;
    private bool doOnce;
    public SlowmoZone slowScript;
    public Animation tempBumpersAnim;


    private void Start() {
        for (int i = 0; i < rendNotes.Length; i++) {
            rendNotes[i].material.color = Color.gray;
        }
    }
    private void Update() {
        if (isListening) {
            if (isCounting) {
                timer += Time.deltaTime;
            }
            if (timer > 3) { //if the player had a 3-second delay of no notes passing through, reset and clear data
                if (!doOnce) {
                    onePassed = false;
                    twoPassed = false;
                    threePassed = false;
                    fourPassed = false;
                    for (int i = 0; i < rendNotes.Length; i++) {
                        rendNotes[i].material.color = Color.gray;
                    }
                    doOnce = true;
                }
            } else if (onePassed && twoPassed && threePassed && fourPassed) {
                StartCoroutine(doTheThing());
                complete = true;
                isListening = false;
            }
            // After a reset at 3.1 s the timer climbs to 3.5 s and wraps to 0, so idle progress is
            // cleared every 3.5 s.
            if (timer > 3.5f) {//just, you know, so that it doesn't constantly run on a per-frame basis and keep resetting
                doOnce = false;
                timer = 0;
            }
        }
        // musicSources[0] stops once doTheThing turns off its looping. Volume rises by deltaTime,
        // so from 0 it reaches 0.4 in about 0.4 s.
        if(complete && !musicSources[0].isPlaying) {
            if(musicSources[1].volume < .4f) {
                musicSources[1].volume += Time.deltaTime;
            } else {
                StartCoroutine(SpawnBalls());
                dollyScript.toggleOut(true);
                complete = false;
            }
        }
    }
    private void OnTriggerEnter(Collider other) {
        if (isListening) {
            if (other.gameObject.CompareTag("Pinball")) {
                rendNotes[0].material.color = Color.white;
            }
            timer = 0;
            doOnce = false;
        }
    }

    public void setListening() {
        isListening = true;
        isCounting = true;
    }
    public void setBool(int humPassed) {
        if (isCounting) { //right, idk, main part, whenever a note passes through, set a bool to recognize it and pass it to an array member
            switch (humPassed) {
                case 1:
                    onePassed = true;
                    rendNotes[1].material.color = Color.white;
                    break;
                case 2:
                    twoPassed = true;
                    rendNotes[2].material.color = Color.white;
                    break;
                case 3:
                    threePassed = true;
                    rendNotes[3].material.color = Color.white;
                    break;
                case 4:
                    fourPassed = true;
                    rendNotes[4].material.color = Color.white;
                    break;
                default:
                    Debug.Log("this shouldn't have been printed");
                    break;
            }
        }
    }

    IEnumerator SpawnBalls() {
        slowScript.SetDavinci();
        tempBumpersAnim["TempBumpersRaise"].speed = 1f; //HotAir lowered them by playing this backwards
        tempBumpersAnim.Play("TempBumpersRaise");
        // Balls 0 to 2 appear at 3.899 s intervals, the third at about 11.7 s.
        for(int i = 0; i < 3; i++) {
            yield return new WaitForSeconds(3.899f); //this is 0.5 from the end of the first notes
            otherBalls[i].SetActive(true);
        }
        // After two more intervals, DavinciEnter and musicSources[2] play backwards: the animation
        // from its end at speed -1, the audio from its last sample at pitch -1.
        yield return new WaitForSeconds(7.798f);
        instance4Anim["DavinciEnter"].speed = -1f;
        instance4Anim["DavinciEnter"].time = instance4Anim["DavinciEnter"].length;
        instance4Anim.Play("DavinciEnter");
        musicSources[2].timeSamples = musicSources[2].clip.samples - 1;
        musicSources[2].pitch = -1;
        musicSources[2].Play();
        // autoMoveNRotate, enabled by doTheThing, is switched off once the reverse playback has
        // run 3.38 s.
        yield return new WaitForSeconds(3.38f);
        autoMoveNRotate.enabled = false;
    }

    IEnumerator doTheThing() {
        notesAnim.Play("ProgAirExit");
        yield return new WaitForSeconds(3.899f); //this is 0.5 from the end of the first notes
        instance4Anim.Play("DavinciEnter");
        autoMoveNRotate.enabled = true;
        musicSources[2].Play();
        musicSources[0].loop = false;
    }
}
