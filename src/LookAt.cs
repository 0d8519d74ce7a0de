using UnityEngine;

public class LookAt : MonoBehaviour {

	public Transform t;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		 
		// The player is found again every frame. If none is found, the exception is swallowed and
		// t keeps its last value.
		try
		{
		t=GameObject.FindWithTag("Player").transform;

		}
		catch { }
		if (t!=null) {
			this.transform.LookAt (t);
		}
	}
}
