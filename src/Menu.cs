using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Table select menu: holding a side spins the camera rig toward ±180 degrees, and settling there
/// zooms the camera in and loads the next scene.
/// </summary>
public class Menu : MonoBehaviour {
    private float timeSinceLastEsc;
    private bool countTime;
    private float angle = 5f;
    private float timeRolloff;
    private AudioSource ambientSource;
    private bool movedLeft;
    private float acc = 15;
    private float maxAcc = 100;
    private float distToTarg;
    private float selectTimer;
    private float journeyLength;
    private Transform camTrans;
    private bool started;
    private float startTime;
    public SpriteRenderer[] controls;
    private Color originColor;
    private int lastPlayed;
    private bool loaded;
    private float RolloffMax = 1.25f;
    private bool pressed;
    private bool isLeft;


    private void Start() {
        ambientSource = gameObject.GetComponent<AudioSource>();
        camTrans = transform.GetChild(0);
        originColor = controls[0].color;
    }
    private void Update() {
        Cursor.visible = false;
        if (countTime) {
            timeSinceLastEsc += Time.deltaTime;
            if(timeSinceLastEsc > .4f) {//more than x seconds no press
                timeSinceLastEsc = 0;
                countTime = false;
            } else if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.Quit();
            }//the first press only starts the count below, so this will only trigger on second call
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {//if esc is pressed once, count time between it and the next press
            countTime = true;
        }
        // The angular distance left to ±180; at angle 170 it is 10.
        distToTarg = 180 - Mathf.Abs(angle);
        transform.localEulerAngles = new Vector3(0, angle);//rotates irrelevant of all following stuff
        if(timeRolloff > 0) {//if time remains for rolloff, it adds to the angle, getting faster and faster over the rolloff time
            if (movedLeft) {
                angle += acc * Time.deltaTime;
            } else {
                angle -= acc * Time.deltaTime;
            }
        }
        // Exact zero relies on the release branch clamping timeRolloff to 0; while any rolloff
        // remains the snap and zoom stay off.
        if(distToTarg < 20 && timeRolloff == 0) {//if angular distance THEN rolloff is over THEN do this stuff
            if (movedLeft) {
                angle = Mathf.MoveTowards(angle, 180, Time.deltaTime*10);//increment angle towards 180 degrees, slowly but surely
            } else {
                angle = Mathf.MoveTowards(angle, -180, Time.deltaTime*10);//increment angle towards -180 degrees, slowly but surely
            }//this is done for the purpose of it not exceeding min/max
            selectTimer += Time.deltaTime;
            // Needs over a second of settling and under one degree off target before the zoom
            // starts.
            if (selectTimer > 1 && Mathf.Abs(distToTarg) < 1) {//if the selection time is over a second and it's really close (the right dist) load stuff
                if (!started) {
                    startTime = Time.time;
                    started = true;
                }

                // At 1.25 units per second over the roughly 3.6-unit path, the zoom takes close to
                // three seconds.
                float distCovered = (Time.time - startTime) * 1.25f;

                // Fraction of journey completed = current distance divided by total distance.
                journeyLength = Vector3.Distance(new Vector3(0, .5f, -7.5f), new Vector3(.19f, .94f, -4.02f));
                float fractionOfJourney = distCovered / journeyLength;

                // Set our position as a fraction of the distance between the markers.
                camTrans.localPosition = Vector3.Lerp(new Vector3(0, .5f, -7.5f), new Vector3(.19f, .94f, -4.02f), fractionOfJourney);
                var dist = Vector3.Distance(camTrans.localPosition, new Vector3(.19f, .94f, -4.02f));
                // Lerp clamps to the end point, so dist reaches 0 and loaded stops the scene load
                // from firing again each frame.
                if(dist < .001f && !loaded) {
                    SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
                    loaded = true;
                }
            }
        } else {
            selectTimer = 0;
            started = false;
            camTrans.localPosition = Vector3.Lerp(camTrans.localPosition, new Vector3(0, .5f, -7.5f), Time.deltaTime);
        }
        if (pressed) {
            if(!ambientSource.isPlaying) {
                ambientSource.Play();
            }
            ambientSource.volume += Time.deltaTime;
            // acc climbs from 15 by 15 per second up to 100, and only while rolloff can still
            // grow.
            if(acc < maxAcc && timeRolloff < RolloffMax) {
                acc += Time.deltaTime * 15;
            }
            if (isLeft) {
                lastPlayed = 0;
                movedLeft = true;
                if(timeRolloff < RolloffMax) {
                    // Rolloff builds at two thirds of real time up to 1.25 and drains at full
                    // speed after release.
                    timeRolloff += Time.deltaTime/1.5f;
                }
                controls[0].color = Color.white;
            } else if(!isLeft){
                lastPlayed = 1;
                if (timeRolloff < RolloffMax) {
                    timeRolloff += Time.deltaTime/1.5f;
                }
                movedLeft = false;
                controls[1].color = Color.white;
            }
        } else {
            ambientSource.volume -= Time.deltaTime;
            // Returning acc to 15 over time keeps the next press starting from a slow spin.
            acc = Mathf.MoveTowards(acc, 15, Time.deltaTime * 50);
            if(timeRolloff > 0) {
                timeRolloff -= Time.deltaTime;
            } else {
                timeRolloff = 0;
            }
            controls[0].color = originColor;
            controls[1].color = originColor;
        }
    }

    public void onPress(bool leftFlipper) {
        pressed = true;
        isLeft = leftFlipper;
    }
    public void onRelease() {
        pressed = false;
    }
}
