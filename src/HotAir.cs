using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HotAir : MonoBehaviour
{
 
  AudioSource source;

  [Header("0 sheep, 1 duck, 2 chicken")]
  public GameObject[] animals;

  public Animation hotAirAnim; //hardcoded

  public Animation cageAnim; //hardcoded

  public Animation camAnim;

  public Animation labelAnim;

  public TextMesh[] progLabel;

  public AudioSource[] droneSources;

  public AudioSource[] backMusicSource;

  public GameObject airBalloonCamObj;

  private int currentStep;

  public GameObject myNotes;
  public HumListener myHum;
  private bool ready;

  public GameObject vinylMusic; //which scripted music to turn on

  public Animation tempBumpers; //bring back the bumpers for another section



    void Start()
    {
    	source=gameObject.GetComponent<AudioSource>();
      	StartCoroutine(startGame());
    }//END ON START

    void OnTriggerEnter(Collider other)
    {
      // Hits are ignored while the hit sound, balloon or crate animation plays, so one ball
      // contact advances at most one step.
      if(other.CompareTag("Pinball") && !source.isPlaying && !hotAirAnim.isPlaying && !cageAnim.isPlaying){
      	source.pitch = Random.Range(0.85f,1.2f);
        source.Play(); //Sound will begin as soon as ball enters
      	cageAnim.Play("CrateShake"); //Plays each hit
      	// ready turns true 5.9 s after Start; earlier hits only shake the crate.
      	if(ready){
	      	switch (currentStep){ //Plays a different animation based on current step
			    case 0:
			      	hotAirAnim.Play("SheepEnter"); //core part of game, main animatin
			      	break;
			    case 1:
			      	hotAirAnim.Play("DuckEnter");
			    	break;
			    case 2:
			      	hotAirAnim.Play("RoosterEnter");
			      	// Started by name, so the string must match the coroutine's method name.
			      	StartCoroutine("flyBirbsFly"); //Run methodical bird flying sequence routine
			      	break;
			    default:
			      	break;
			} //End switch
		    // Steps 0 to 2 index animals, progLabel and droneSources, each needing three entries;
		    // step 3 is terminal and only replays the sound and shake.
		    if(currentStep<=2){ //If step is less than 3 (3 is end of game)
			    progLabel[currentStep].color = Color.white; //Turn labels for current step and animal white to show positivity
			    animals[currentStep].SetActive(false); //Hide animals (parent is animal position in animation tree)
			    if(!droneSources[currentStep].isPlaying){ //If drone sound for this step is not yet playing,
			    	droneSources[currentStep].Play(); //play it
			    	// The backing track stops only when a drone that was not already playing
			    	// starts.
			    	backMusicSource[0].Stop(); //stop backing soundtrack
			    }
			}//END IF Step is <3
			if(currentStep<3) //Also if step is less than 3
				currentStep++; //next step
		} //END IF ready
    } //END IF pinball Ball

  }//END TriggerConstantEvent

  IEnumerator flyBirbsFly(){ //Slow scripted events for birds flying away
    tempBumpers.Play("TempBumpersRaise");
    yield return new WaitForSeconds(10);
  	hotAirAnim.Play("HotAirTakeOff");
  	yield return new WaitForSeconds(15); //Wait for 15 seconds
  	vinylMusic.SetActive(true); //Turn on vinyl music
  	// Only droneSources[0] is checked. AudioSource volume clamps at 0, which ends the loop; from
  	// 1.0, ten 0.1 steps take about 2 s.
  	while(droneSources[0].volume!=0){ //While this droneSource's volume isn't 0 due to lerping
			for(int i=0;i<droneSources.Length;i++){ //for each item in the droneSource array (3)
			droneSources[i].volume-=.1f; //Decrease that item's volume manually
			//drone is the sound of the plant for for the entire experience, music is what we stop, or vinyl music is what's over the drone
  			}//End for each decreasing droneSource Volume
	  		yield return new WaitForSeconds(.2f); //Wait before rechecking
	}//End while any droneSource volum is not equal 0
	// A speed of -1 with time set to the clip length plays the clip backward from its end.
	labelAnim ["ProgAirEnter"].speed=-1; //enter the animation in reverse
	labelAnim ["ProgAirEnter"].time=labelAnim["ProgAirEnter"].length; //Jump to the end of the animation in reverse
	labelAnim.Play ("ProgAirEnter"); //Bring back labels and sheep etc in reverse (hide them)
	backMusicSource[0].Play(); //Play back music
	tempBumpers["TempBumpersRaise"].speed =-1;  //take bumpers down
	tempBumpers["TempBumpersRaise"].time=tempBumpers["TempBumpersRaise"].length;
	tempBumpers.Play("TempBumpersRaise");
  	// Timeline so far: 10 s to take-off, 15 s to vinyl, then the drone fade, then 6.2 s before the
  	// high note and muted music.
  	yield return new WaitForSeconds(6.2f);
  	backMusicSource[1].volume=0.35f; //Increase high note volume to indicate awkward moment
  	backMusicSource[1].Play(); //Play high note
  	backMusicSource[2].volume=0.0f; //Start original music muted
  	backMusicSource[2].Play(); //Play original music
  	myNotes.SetActive(true); //Start button prompts
  	myHum.setListening(); //Listen for low notes
  } //END Bird Flying Lightly Coroutine
  IEnumerator startGame(){ //Delay input and initial animations
  	yield return new WaitForSeconds(5.9f);
  	labelAnim.gameObject.SetActive(true);
  	ready = true;
  }

}//END HOTAIR
