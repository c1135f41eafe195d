using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BumperListener : MonoBehaviour
{
    private Renderer dispSprite;
    public Texture[] phases; //Array of phase sprites
    private int curPhase;
    public AudioClip[] Clips; //Array of sound bits
    private AudioSource Source;
    private float hitAmt;
    private float speed;
    private float shakeTimer = 0.1f; //How long to shake for per hit
    private bool shaking; // Already shaking? Overlap!
    private bool amtReached; //Reached 100 bumps?
    public Transform[] propellers; //Propellers
    public AudioSource planeSource; //Plane Engine Sound Object
    private float journeyLength;
    private float journeyLength2;
    private float startTime;
    private float xRotTarg = 75;
    private bool noteStart; //Planes taking off yet?
    public GameObject[] planes; //List of planes
    private Animation planeAnim; //Plane animation component
    private bool checking; //Ready to time bumps?
    public Dolly dollyScript;
    public AudioSource[] musicSources; //List of background audio sources
    private bool endMusicStarted; //End music started yet?
    public GameObject[] arrowObj; //Upside-down arrows under overlay
    void Start(){
        // Writing to sharedMaterial changes the material asset itself, so every renderer sharing
        // it sees the new colour and texture.
        dispSprite=this.gameObject.GetComponent<Renderer>();
        Source=this.gameObject.GetComponent<AudioSource>();
        dispSprite.sharedMaterial.SetColor("_EmissionColor",Color.black);
        // This is about 0.324 units, so the position lerp below finishes roughly 0.16 s after
        // take-off starts.
        journeyLength = Vector3.Distance(new Vector3(.077f,-.32f,.2f),new Vector3(0.077f,-0.002f,.137f));
        journeyLength2 = Vector3.Distance(new Vector3(1.5821f,1.5821f,1.5821f),new Vector3(3.235266f,3.235266f,3.235266f));
        // The planes array needs a plane with an Animation at index 0 and the blimp at index 1.
        planeAnim = planes[0].GetComponent<Animation>();
        StartCoroutine(ReadyUp());
    }
    void Update(){
        // musicSources[1] must already be playing on the first frame, or the end music starts at
        // once; the flag limits this to a single run.
        if(!musicSources[1].isPlaying && !endMusicStarted){ //If first music source is over, and end music not played yet,
            musicSources[2].Play(); // play end music
            arrowObj[0].SetActive(true);
            arrowObj[1].SetActive(true);
            StartCoroutine(WaitForVinyl());
            endMusicStarted = true;
        }
        if(checking){ // If ready to receive bumps
            if(!amtReached){ // If not got all the bumps yet
                CheckHit(); // see if it's been x seconds since last bump and bring phase down if so
                ChangePhase(); // update graphic based on phase
            }
            else{ // If amt reached
                if(!noteStart){
                    // This block runs once; startTime anchors all the timed lerps below.
                    startTime = Time.time; // get elapsed time for plane positions
                    dollyScript.toggleOut(true); //show background without blur lane
                    musicSources[0].loop = false;//Stop looping both main audio sources
                    musicSources[1].loop = false;
                    StartCoroutine(GoPlanesGo()); // Run planes thing
                    noteStart = true;//Set planes already started event to true
                }
                //Multipurpose time events
                Color emissionColor = Color.Lerp (Color.black, Color.grey, (Time.time - startTime)/3); //Brighten bumper icon
                dispSprite.sharedMaterial.SetColor("_EmissionColor",emissionColor); //Update bumper icon
                // Lerp clamps t to 0..1. fracJ reaches 1 when distCovered is 15, i.e. 7.5 s after
                // take-off, and then the rotation holds at 90.
                float distCovered = (Time.time - startTime)*2f; //Time-constrained movement speed
                float fracJ=distCovered/15f; //Time Multiplier for <select property> over 15 seconds
                xRotTarg = Mathf.Lerp(75f,90f,fracJ); //Edit bumper x rotaton based on plane take-off
                float fracJourney= distCovered/journeyLength; //Time/Distance multiplied to get actual target movement over 1s
                float fracJourney2= distCovered/journeyLength2; //Time/Distance multiplied to get actual target movement over 1s
                //Update plane X,Z pos and size to something approaching the size and position of the bumper.
                this.transform.position=Vector3.Lerp(new Vector3(.077f,-.32f,.2f),new Vector3(0.077f,-0.002f,.137f),fracJourney);
                this.transform.localScale = Vector3.Lerp(new Vector3(1.59821f,1.59821f,1.59821f),new Vector3(3.235266f,3.235266f,3.235266f),fracJourney2);
            } //End if AmtReached
            if(!shaking){ // If not spinning the propellers faster
                // The angle is rebuilt from absolute time rather than accumulated, so a change in
                // speed also moves the current angle.
                this.transform.localEulerAngles= new Vector3 (xRotTarg,180,Time.time * -speed); //Update plane speed
                propellers[0].localEulerAngles= new Vector3 (0,0,Time.time * -speed); //update first propeller rotation
                propellers[1].localEulerAngles= new Vector3 (0,0,Time.time * -speed); //update second propeller rotation
            }
            else{
                if(shakeTimer>0)
                    shakeTimer -= Time.deltaTime; //countdown for extra spim
                else
                    shaking = false; //Stop extra spin
                // amtReached is only set in a frame where shaking is true, which is right after a
                // bump.
                if(hitAmt >=2){ //Double check amount has been reached
                    amtReached=true;
                }
            }// end if Not Shaking
        } // End if checking allowed
    } //End Update Event Function
    void ChangePhase(){
        // Each 0.2 band of hitAmt selects one texture, so phases needs at least 9 entries; at
        // hitAmt 0 curPhase keeps its last value.
        if(hitAmt>0 && hitAmt <=.2) //Cool Down
            curPhase=0;
        else if(hitAmt> 0.2 && hitAmt<=.4) //Cool Down
            curPhase=1;
        else if(hitAmt> 0.4 && hitAmt<=.6) //Cool Down
            curPhase=2;
        else if(hitAmt> 0.6 && hitAmt<=.8) // Bumping Happening
            curPhase=3;
        else if(hitAmt>0.8 &&hitAmt<=1)  //Bumping Happening
            curPhase=4;
        else if(hitAmt>1 &&hitAmt<=1.2) //Bumping Happening
            curPhase=5;
        else if(hitAmt>1.2 &&hitAmt<=1.4)  //Bumping Happening
            curPhase=6;
        else if(hitAmt>1.4 &&hitAmt<=1.6) //Bumping Happening
            curPhase=7;
        else if(hitAmt>1.8 &&hitAmt<=2) //Bumping Happening
            curPhase=8;
        dispSprite.sharedMaterial.mainTexture=phases[curPhase]; // update graphics
    }//End ChangePhase
    void PlaySound(){
        // registerBump adds before calling this. The float 0.2f is just above the double .2, so
        // the first bump plays Clips[1] at pitch 0.9. Clips needs at least 4 entries, and a value
        // outside every band replays the previous clip.
        if(hitAmt>0 && hitAmt <=.2){
            Source.clip=Clips[0];
            Source.pitch = 1.0f;
        }
        else if(hitAmt> 0.2 && hitAmt<=.4){
            Source.clip=Clips[1];
            Source.pitch = 0.9f;
        }
        else if(hitAmt> 0.4 && hitAmt<=.6){
            Source.clip=Clips[2];
            Source.pitch = 0.8f;
        }
        else if(hitAmt> 0.6 && hitAmt<=.8){
            Source.clip=Clips[3];
            Source.pitch = 0.9f;}
        else if(hitAmt>0.8 &&hitAmt<=1){
            Source.clip=Clips[1];
            Source.pitch = 1.1f;

        }
        else if(hitAmt>1 &&hitAmt<=1.2){
            Source.clip=Clips[1];
            Source.pitch = 1.15f;
        }
        else if(hitAmt>1.2 &&hitAmt<=1.4){
            Source.clip=Clips[1];
            Source.pitch = 1.2f;

        }
        else if(hitAmt>1.4 &&hitAmt<=1.6){
            Source.clip=Clips[1];
            Source.pitch = 1.25f;

        }
        else if(hitAmt>1.6 &&hitAmt<=1.8){
            Source.clip=Clips[1];
            Source.pitch = 1.35f;
        }
        else if(hitAmt>1.8 &&hitAmt<=2){
            Source.clip=Clips[1];
            Source.pitch = 1.45f;
        }
        Source.Play();
    }//End PlaySound
    public void registerBump(){ //Called from bumper trigger zone
        // Each bump adds 0.2 to the meter, 75 to propeller speed and 0.2 to engine volume; ten
        // quick bumps reach the cap of 2.
        if(!amtReached){ //do not register if max already reached
            hitAmt += 0.2f; //Add to bump amount
            shaking = true; //Shake plane propellers
            shakeTimer = 0.1f; //each hit shakes for the full time
            PlaySound(); // Play sound
            speed += 75f; // add to propeller speed
            planeSource.volume += 0.2f; // add to plane engine volume
            if(!planeSource.isPlaying) //If plane source sound is not playing
                planeSource.Play(); // play plane source sound
        }
    }//End registerBump
    void CheckHit(){ //Called every update frame for cooldown
        if(hitAmt >0){ //If not at minimum (0)
            // The meter drains 0.2 per second, so each bump fades in about one second. Speed
            // drains in proportion to the current meter.
            hitAmt -= Time.deltaTime/5f; //Cool down bumps
            speed -= Time.deltaTime*hitAmt; //Cool down propeller speed
            planeSource.volume -= Time.deltaTime/5; //Cool down plane engine volume
        }
        else if(hitAmt <0){ //If somehow below 0,
            hitAmt = 0; //reset
            speed = 0; //Stop propeller turn
            planeSource.Stop(); // Stop plane sound
        }
        // The clamp runs here, after registerBump, so hitAmt can sit above 2 until the next frame.
        if(hitAmt>2){
            hitAmt=2;
        }//Set at max(2) if greater than
    }//End CheckHit
    //Events triggered by coroutines
    IEnumerator GoPlanesGo(){ //Concurrent Coroutine to Update Time Events/Start Take-Off
        // Timeline from take-off: blimp swaps in at 4 s, the dolly resumes at 13 s, the blimp
        // hides at 23 s.
        planeAnim.Play("PlaneTakeoff"); //Take plane off-- transform child tree to enable blimp transformation
        yield return new WaitForSeconds(4.0f); //wait for plane to take off
        planes[0].SetActive(false); //Turn off plane
        planes[1].SetActive(true); // Turn on blimp
        yield return new WaitForSeconds(9.0f); //Wait for blimp score to slide back in
        dollyScript.toggleOut(false); //turn off non-blur lane
        yield return new WaitForSeconds(10.0f); //Wait for music to end
        planes[1].SetActive(false); // Turn off blimp
    }//End GoPlanesGo
    IEnumerator ReadyUp(){ //Delay script to wait for other script events
        yield return new WaitForSeconds(1.16f);
        // Until this is set, Update skips all meter logic and Bumper ignores hits.
        checking = true;
    }//End ReadyUp
    IEnumerator WaitForVinyl(){
        yield return new WaitForSeconds(64.0f);
        musicSources[3].loop = true;
        // playOnAwake is cleared before activation so only the Play call below starts the source.
        musicSources[3].playOnAwake = false;
        musicSources[3].gameObject.SetActive(true);
        musicSources[3].Play();
    }//End WaitForVinyl
    public bool getChecking(){ //Getter to read from other scripts
        return checking;
    }
}
