using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndGameTrig : MonoBehaviour
{

	public Animation[] endBlimpAnim; //Array of animator components for blimp and vignette
	public GameObject[] pinballs; //Array of physics-based pinball objects
	private bool gameIsOver; //Loser reached the end yet?
	private bool flyBallsFly; //Make balls fly to the sky upon game over

	public GameObject[] cams; //Array of gameplay and ending cameras

	void OnTriggerEnter(Collider other){
		//Enter only for pinball-tagged entries upon gameplay over
		if(other.CompareTag("Pinball") && !gameIsOver){
			// cams needs two entries and endBlimpAnim two entries, used in this order.
			cams[0].SetActive(false); // disable audio-enabled gameplay camera
			cams[1].SetActive(true); // enable non-audio dead camera
			endBlimpAnim[0].Play("HindenburgExplode"); // trigger Hindenburg explosion anim
			endBlimpAnim[1].Play("VignetteOut2"); //trigger vignette dulling anim
			StartCoroutine(GameOver()); //start next set of animations with a wait
			gameIsOver = true; //Set game over to true to prevent repeating effects
		}//End enter
	}//End onTriggerEnter

	IEnumerator GameOver(){ //Handle game over animations
		yield return new WaitForSeconds(0.5f); // blimp May take a bit to go down
		foreach(GameObject ball in pinballs){ //For each ball in the array
			// Balls are made kinematic first so physics stops fighting the manual lift in
			// FixedUpdate.
			ball.GetComponent<Rigidbody>().isKinematic = true; //Freeze Ball Physics
		}
		flyBallsFly = true; //Let's make those balls fly
		// After 15 s the application quits; Application.Quit has no effect in the editor.
		yield return new WaitForSeconds(15.0f); //Fly the bounds, then quit
		Application.Quit(); //GAME OVER
	}//End GameOver

	void FixedUpdate(){ // Based on Kinematic physics, in fixed update to avoid hiccups
		if(flyBallsFly){ //If we don't want to fly, just don't spam if statements
			foreach(GameObject ball in pinballs){ //go through pinball array
				// The bound checks world y while the move changes local y. Each fixed step adds
				// Time.deltaTime, about 1 unit per second.
				if(ball.transform.position.y<12.0f){ //as long as the ball is in the bounds of the sky world space (12)
					ball.transform.localPosition = new Vector3 (ball.transform.localPosition.x, ball.transform.localPosition.y + Time.deltaTime, ball.transform.localPosition.z);
				}//End if not over bounds
			}//End foreach
		} // End if flyBalls is True, let's all fly.
	}//End FixedUpdate
}
