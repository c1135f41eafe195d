using UnityEngine;

/// <summary>
/// Eases time scale over 0.2 s to 0.35 while the main ball is inside and back to 1 once it leaves.
/// </summary>
public class SlowmoZone : MonoBehaviour {
    private float curTime, totalTime = .2f;
    private float initialTimeScale;
    private bool slowMo;
    public GameObject pinballObj;
    private bool davinciphase;
    private GameObject curObject;
    private void Start() {
        initialTimeScale = Time.timeScale;
    }
    private void Update() {
        // Each Lerp starts from the scale at the moment of entry or exit, so a quick exit blends
        // from wherever the last ease left off.
        if (curTime < totalTime) {
            if (!slowMo) {
                curTime += Time.deltaTime;
                Time.timeScale = Mathf.Lerp(initialTimeScale, 1, curTime / totalTime);
            } else {
                curTime += Time.deltaTime;
                Time.timeScale = Mathf.Lerp(initialTimeScale, 0.35f, curTime / totalTime);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject == pinballObj) {//both 1 and 3 are the same, except 3 also kills the physics of the pinball
            initialTimeScale = Time.timeScale;
            curTime = 0;
            slowMo = true;
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject == pinballObj) {
            initialTimeScale = Time.timeScale;
            curTime = 0;
            slowMo = false;
        }
        // While the later phase is set, any other ball leaving is turned off, so the extra balls
        // vanish one by one.
        if (davinciphase && other.gameObject != pinballObj && other.CompareTag("Pinball")) {
            curObject = other.gameObject; //basically, I couldn't figure out a way to destroy scene based pinballs that weren't this one
            curObject.SetActive(false); //rather than destroy, just disable them, 1 at a time, when they escape the loop
        }
    }

    public void SetDavinci() {
        davinciphase = true;
    }

    public void RevertDavinci() {
        davinciphase = false;
    }

    public bool GetDavinci() {
        return davinciphase;
    }

    public bool GetBalls() {
        return true;
    }
}
