using UnityEngine;

public class lightdir : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Scales the degree triple to unit length, so (90, 0, 0) logs as (1, 0, 0).
        Debug.Log(transform.eulerAngles.normalized);
	}
}
