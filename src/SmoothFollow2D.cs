/*
 * Follows a target's x each frame, damped and clamped to 0..maxPos when smoothing is on. The same
 * frame's step also scrolls a background transform and a renderer's texture offset for parallax.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {

	[SerializeField] private Transform background;
	[SerializeField] private GameObject totalBackground; 

	[SerializeField] private Transform target;
	
	public bool useSmoothing;
	private float smoothTime = 0.3f;
	
	[SerializeField] private float maxPos;
	
	private Transform thisTransform;
	private Vector2 velocity;
	
	void Start () {
		thisTransform = transform;
		velocity = new Vector2(0.5f, 0.5f); 
	}
	
	void Update () {	
		//Calculamos la posición
		Vector2 pos = Vector2.zero;
		if(useSmoothing) {
			
			// Outside 0..maxPos the damping goal is that edge, so following stops at 0 or maxPos.
			if(target.position.x < 0){
				pos.x = Mathf.SmoothDamp (thisTransform.position.x, 0, ref velocity.x, smoothTime);
			} else if(target.position.x > maxPos) {
				pos.x = Mathf.SmoothDamp (thisTransform.position.x, maxPos, ref velocity.x, smoothTime);
			} else {
				pos.x = Mathf.SmoothDamp (thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);	
			}
			
		} else {
			
			// Without smoothing the x copies the target directly, unclamped.
			pos.x = target.position.x;
		}

		
		//Actualizar la posición del transform
		Vector3 newPos = new Vector3(pos.x, pos.y, transform.position.z);
		// Parallax is a fifth of the frame's x step: moving 1 unit shifts the background 0.2 and
		// lowers the texture x offset by 0.2/110.
		float parallaxAmount = (newPos.x - transform.position.x) / 5;
		// Time.time past 1 clamps the Slerp factor to 1, so the position then equals newPos.
		transform.position = Vector3.Slerp(transform.position, newPos, Time.time);
		background.position = new Vector3(background.position.x+parallaxAmount, background.position.y, background.position.z);
		totalBackground.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(totalBackground.GetComponent<Renderer>().material.mainTextureOffset.x - parallaxAmount/110, 0);
		
		
	}
}
