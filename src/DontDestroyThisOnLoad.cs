using UnityEngine;

public class DontDestroyThisOnLoad : MonoBehaviour {
	void Awake(){
		// The count includes this object, so more than one means a copy with this tag already
		// survives from an earlier load.
		if (GameObject.FindGameObjectsWithTag (gameObject.tag).Length > 1) {
			// if there are more then 1, destroy this gameobject
			Destroy (gameObject);
		} 
		DontDestroyOnLoad (gameObject);
	}
	
}
