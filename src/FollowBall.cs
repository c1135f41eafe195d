using UnityEngine;

public class FollowBall : MonoBehaviour
{
  public GameObject pinballObj;
  private float dist;
  public bool followRot;
  public GameObject rippleObj;
  public Vector3 center;
  private Renderer myRend;
  
  void Start()
  {
    myRend=gameObject.GetComponent<Renderer>();
  }
  void Update()
  {
    dist = Vector3.Distance(pinballObj.transform.position,center); //Calculate distance from board center to ball
    // Beyond 2 units from center the overlay stays where it was last placed; its height is fixed
    // at -0.154.
    if(dist < 2){ //if it's close enough, update xz position and rot if necessary
      this.gameObject.transform.position= new Vector3 (pinballObj.transform.position.x,-.154f,pinballObj.transform.position.z);
      if(followRot)
        this.gameObject.transform.rotation = Quaternion.Inverse(pinballObj.transform.rotation);
    }
    // Ripple shows within 1.4 units, a tighter radius than the follow radius.
    if(dist < 1.4) //Show ripple if close enough
      rippleObj.SetActive(true);
    else
      rippleObj.SetActive(false);
    // The renderer hides whenever the ball rises above y 0.35.
    if(pinballObj.transform.position.y > .35f) //hide overlay if pinball is out of bounds (minus a liiiiil mittle)
      myRend.enabled=false;
    else
      myRend.enabled=true; //Show Overlay
  }
}
