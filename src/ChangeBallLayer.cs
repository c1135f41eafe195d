using UnityEngine;

public class ChangeBallLayer : MonoBehaviour
{
    public int LayerOnEnter;   //sets layer on enter
    public int LayerOnExit;   //reverts the layer back on exit

    //if the OBJECT ENTERS, and was tagged "Player", change the layer (to lane 1 or 2 see inspector) 
    private void OnTriggerEnter(Collider other)
    {
        // Only objects tagged "Player" change layer; LayerOnEnter and LayerOnExit are set per
        // trigger in the inspector.
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.layer = LayerOnEnter;
        }
    }

    //if the OBJECT LEAVES, and is tagged "Player", revert back to default layer (3)
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.layer = LayerOnExit;
        }
    }
}
