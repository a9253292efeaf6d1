using UnityEngine;
using Rooster;

public class Rotate : MonoBehaviour
{

	public float speed;
	Transform trans;
	Vector3 rotation;

    
	// Use this for initialization
	void Start () {
		trans = transform;
		rotation = trans.localRotation.eulerAngles;
	}
	
    // Update is called once per frame
	void Update () {
		
		// Speed is subtracted once per frame, so it is degrees per frame, clockwise.
		rotation.z -= speed;
		trans.localRotation = Quaternion.Euler(rotation);
	}


}
