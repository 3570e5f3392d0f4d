/*
 * Positions a camera behind and above a target, easing x and y toward it with a fixed pitch, and
 * can briefly jitter it sideways. LateUpdate does the following, ActiveShake raises the shake flag
 * that pauses following until its coroutine clears it, and Reset snaps back to the start pose.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour {
	
	public Transform target;
	public float angle = 15f;
	public float distance = -4f;
	public float height = 2.5f;
	private  Vector3 posCamera;
	private  Vector3 angleCam;
	private bool shake;
	/// <summary>
	/// Set in Start, so other scripts reach the last-started camera through it.
	/// </summary>
	public static CameraFollow instance;
	
	void Start () {
		instance = this;
	}
	
	void LateUpdate () {
		if (target != null) {
			if (target.position.z >= 0) {
				if (!shake) {
				// A factor of 5 * deltaTime closes about 8% of the gap per frame at 60 fps (5 *
				// 0.0167 ≈ 0.083).
				posCamera.x = Mathf.Lerp (posCamera.x, target.position.x , 5 * Time.deltaTime);
				posCamera.y = Mathf.Lerp (posCamera.y, target.position.y + height, 5 * Time.deltaTime);
				posCamera.z = Mathf.Lerp (posCamera.z, target.position.z + distance, 5);
				transform.position = posCamera;
				
				angleCam.x = angle;
				angleCam.y = Mathf.Lerp (angleCam.y, 0, 1 * Time.deltaTime);
				angleCam.z =transform.eulerAngles.z ;
				transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, angleCam, 1 * Time.deltaTime);
				}
			} else {
				// With the target behind z 0 the camera eases toward x 0 and height, and this
				// branch ignores the shake flag.
				posCamera.x = Mathf.Lerp (posCamera.x, 0, 5 * Time.deltaTime);
				posCamera.y = Mathf.Lerp (posCamera.y, height, 5 * Time.deltaTime);
				posCamera.z = distance;
				transform.position = posCamera;
				angleCam.x = angle;
				angleCam.y = transform.eulerAngles.y;
				angleCam.z = transform.eulerAngles.z;
				transform.eulerAngles = angleCam;
			}
		}
	}
	
	public void Reset () {
		shake = false;			
		posCamera.x = 0;
		posCamera.y = height;
		posCamera.z = distance;
		transform.position = posCamera;
		angleCam.x = angle;
		angleCam.y = transform.eulerAngles.y;
		angleCam.z = transform.eulerAngles.z;
		transform.eulerAngles = angleCam;
	}
	
	public void ActiveShake () {
		shake = true;
		StartCoroutine(ShakeCamera());
	}
	
	IEnumerator ShakeCamera () {
		float count = 0;
		Vector3 pos = Vector3.zero;
		
		// Runs for about 0.2 seconds of smoothed frame time, moving x by up to 0.05 each frame.
		while (count <= 0.2f) {
			count += 1 * Time.smoothDeltaTime;
			pos.x = transform.position.x + Random.Range (-0.05f, 0.05f);
			pos.y = target.position.y + height;
			pos.z = target.position.z + distance;
			transform.position = pos;
			yield return 0;
		}
		
		// Rebuilds the cached position from the target before clearing shake, so following resumes
		// from where the shake ended.
		transform.position = posCamera;
		posCamera.x = transform.position.x;
		posCamera.y = target.position.y + height;
		posCamera.z = target.position.z + distance;
		transform.position = posCamera;
		angleCam.x = angle;
		angleCam.y = transform.eulerAngles.y;
		angleCam.z = transform.eulerAngles.z;
		transform.eulerAngles = angleCam;
		shake = false;
	}
}
