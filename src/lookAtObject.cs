using UnityEngine;

/// <summary>
/// Turns this object to face objetivo every frame, falling back to the object tagged "Player".
/// </summary>
[System.Serializable]
public class lookAtObject : MonoBehaviour {
    public Transform objetivo;
    // Use this for initialization
    public virtual void Awake () {
        if(objetivo==null){
            GameObject go = GameObject.FindWithTag("Player");
            // When nothing is tagged, objetivo stays null.
            if(go != null)
                objetivo = go.transform;
        }	
	}
	
	// Update is called once per frame
	public virtual void Update () {
        transform.LookAt(objetivo);
	}
}
