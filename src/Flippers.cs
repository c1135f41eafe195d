using UnityEngine;

public class Flippers : MonoBehaviour
{

	public float restPos;
  	private HingeJoint hinge;
  	private AudioSource source;
  	public AudioClip[] flipperClips;
  	public AudioClip[] flipoutClips;
  	private bool hasPlayed=false;

  	private JointSpring spring;

  	public GameObject inputOverlay;

  	private int lastPlayed;

  	private bool pressed = false;

    public float pressedPos = 45f, strength = 10000f, dampening=100f;

    public bool leftFlipper = true;

    void Start(){
    	hinge = GetComponent<HingeJoint>();
    	hinge.useSpring = true;
    	source=this.gameObject.GetComponent<AudioSource>();
    	inputOverlay.SetActive(true);
    }//END START

    void Update()
    {
        // JointSpring is a struct and hinge.spring returns a copy, so a new spring is built each
        // frame and assigned back at the end.
        spring = new JointSpring ();
        spring.spring = strength;
        spring.damper = dampening;

        if(pressed){
        	if(leftFlipper==true){ //is a left flipper
        		// Both sides use the same target angle; only the clip index differs, so each array
        		// needs two entries.
        		spring.targetPosition = pressedPos;
        		lastPlayed=0;
	        	// hasPlayed gives one press sound per press and one release sound per release;
	        	// lastPlayed picks the release clip that matches the side.
	        	if(!hasPlayed){
	        		source.clip = (flipperClips[0]);
	        		source.Play();
	        		hasPlayed=true;
	        	}//END IF hasPlayed is false

	        }//END LEFT FLIPPER

	        if(leftFlipper==false){ //is a right flipper
	        	spring.targetPosition = pressedPos;
	        	lastPlayed=1;
	        	if(!hasPlayed){
	        		source.clip=(flipperClips[1]);
	        		source.Play();
	        		hasPlayed=true;
	        	} //END IF hasPlayed is false
	        } //END IS RIGHT FLIPPER
        }//END IF PRESSED; use clips "up"
        
        else{ //If not pressed, use Release clip and flip to rest
        	spring.targetPosition=restPos;

        	if(hasPlayed){
				source.clip=(flipoutClips[lastPlayed]);
				source.Play();
	        	hasPlayed=false;
	        }//END if hasPlayed is true
        }//END SPRING LOGIC

        hinge.spring = spring;
    }

    /// <summary>
    /// Input arrives only through these overlay callbacks; pressed holds until onRelease.
    /// </summary>
    public void onPress(){ //For Input Overlay
    	pressed=true;
    }

    public void onRelease(){ //For Input Overlay
    	pressed=false;
    }
}
