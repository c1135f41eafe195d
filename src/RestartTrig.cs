/*
 * Returns the pinball after it enters this drain trigger; a double Escape quits and R reloads the
 * scene. Outside SlowmoZone's davinci phase, meiguanxi parks the ball kinematic at (0,0,10), plays
 * the vignette, sound and hand drop, and drops the ball back at its start point. Inside that
 * phase, the ball is parked and davinciCheck is set. Update then reverses the temporary bumpers,
 * reverts the phase, enables bumperListener 1.3 s later and runs restOfMei. While inside is set,
 * further entries are ignored until a return sequence finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartTrig : MonoBehaviour {
    public Dolly dollyScript;
    public Animation vigAnim;
    public AudioSource vigSource;
    private bool inside;
    public GameObject pinballObj, handObj;
    private Rigidbody pinballRigid;
    private Animation handAnim;
    public SlowmoZone slowMoScript;
    private bool davinciCheck;
    private bool doOnceIn, doOnceTempBounds;
    public Animation tempBumpersAnim;
    public GameObject bumperListener;
    private float lastClickTime;
    private bool tapped;
    private bool loaded;

    private void Start() {
        pinballRigid = pinballObj.GetComponent<Rigidbody>();
        handAnim = handObj.GetComponent<Animation>();
    }

    private void Update() {
        Cursor.visible = false;
        if (davinciCheck) {
            // Sets TempBumpersRaise to play backwards from its end, lowering the bumpers that
            // SpawnBalls raised.
            if (!doOnceTempBounds) {
                tempBumpersAnim["TempBumpersRaise"].speed = -1f;
                tempBumpersAnim["TempBumpersRaise"].time = tempBumpersAnim["TempBumpersRaise"].length;
                tempBumpersAnim.Play("TempBumpersRaise");
                StartCoroutine(nextStep());
                slowMoScript.RevertDavinci();
                doOnceTempBounds = true;
            }
            // doOnceIn is cleared on each davinci-phase entry, so restOfMei runs once per entry.
            if (slowMoScript.GetBalls() && inside && !doOnceIn) {
                Handheld.Vibrate();
                StartCoroutine(restOfMei()); //divinci part III, second part
                doOnceIn = true; //it reenables itself after the knockdowns, meaning the rest will play if a valid perpetual motion is created after one first completion
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            tapped = true;
        }
        // Double tap: presses 0.2 s apart, say at 10.0 and 10.2, quit because the second falls
        // under 0.25 s; a slower press only records its time.
        if (tapped) {
            if (Time.time - lastClickTime < 0.25f) {
                if (!loaded) {
                    Application.Quit();
                    loaded = true;
                }
            } else {
                lastClickTime = Time.time;
            }
            tapped = false;
        }
        if (Input.GetKeyDown(KeyCode.R)) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (!slowMoScript.GetDavinci()) {
            if (other.gameObject == pinballObj && !inside) {//do regular stuff
                vigAnim.Play("VignetteOut"); //the timing is weird and there's delays to it, but that dolly is why
                Handheld.Vibrate();
                StartCoroutine(meiguanxi());
                inside = true;
            }
        } else if (slowMoScript.GetDavinci() && other.gameObject == pinballObj && !inside) {//this is applied after perp motion's achieved
            // Making the body kinematic before moving it keeps physics from acting on the parked
            // ball.
            pinballRigid.isKinematic = true;
            pinballObj.transform.position = new Vector3(0, 0, 10);
            davinciCheck = true;
            doOnceIn = doOnceTempBounds = false; //each later phase reverses the bumpers and returns the ball again
            inside = true;
        }
    }

    /// <summary>
    /// Timeline: dolly out and ball parked at 0.1 s, sound at 0.48 s, hand at 1.88 s, ball released
    /// at the start point at 3.58 s. The hand is hidden, the dolly brought back and inside cleared
    /// at 4.78 s.
    /// </summary>
    IEnumerator meiguanxi() {
        yield return new WaitForSeconds(0.1f);
        dollyScript.toggleOut(true);
        pinballRigid.isKinematic = true;
        pinballObj.transform.position = new Vector3(0, 0, 10);
        yield return new WaitForSeconds(0.38f);
        vigSource.Play();
        yield return new WaitForSeconds(1.4f);
        handObj.SetActive(true);
        handAnim.Play("HandDrop");
        yield return new WaitForSeconds(1.7f);
        pinballRigid.isKinematic = false;
        pinballObj.transform.position = new Vector3(-1.129f, 0.9551983f, -1.722406f);
        yield return new WaitForSeconds(1.2f);
        handObj.SetActive(false);
        dollyScript.toggleOut(false);
        inside = false;
    }

    /// <summary>
    /// Same tail as meiguanxi, but the ball was already parked by OnTriggerEnter, so the vignette
    /// starts at once and the sound follows 0.48 s later.
    /// </summary>
    IEnumerator restOfMei() {//same as last one, just you know, faster and visually different
        vigAnim.Play("VignetteOut");
        yield return new WaitForSeconds(0.48f);
        vigSource.Play();
        yield return new WaitForSeconds(1.4f);
        handObj.SetActive(true);
        handAnim.Play("HandDrop");
        yield return new WaitForSeconds(1.7f);
        pinballRigid.isKinematic = false;
        pinballObj.transform.position = new Vector3(-1.129f, 0.9551983f, -1.722406f);
        yield return new WaitForSeconds(1.2f);
        handObj.SetActive(false);
        dollyScript.toggleOut(false);
        inside = false;
    }

    IEnumerator nextStep() {
        yield return new WaitForSeconds(1.3f);
        bumperListener.SetActive(true);
    }
}
