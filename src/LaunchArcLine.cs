/*
 * Draws a projectile arc in a LineRenderer from launch speed, launch angle and the magnitude of 2D
 * gravity. Awake caches the renderer and gravity, Start draws the arc once, and inspector edits
 * redraw it during play. The arc is sampled at resolution+1 evenly spaced x values from launch to
 * landing range.
 */
using UnityEngine;

[RequireComponent(typeof (LineRenderer))]
public class LaunchArcLine : MonoBehaviour {

	private LineRenderer lineRenderer;
	public float vel;
	public float angle;
	public int resolution =10;
	private float gravity;
	private float angleRad;

	void Awake(){
		lineRenderer = GetComponent<LineRenderer> ();
		gravity = Mathf.Abs(Physics2D.gravity.y);
	}


	void OnValidate(){
		// lineRenderer is null until Awake runs, and inspector edits redraw only in play mode.
		if (lineRenderer!= null && Application.isPlaying) {
			renderArc ();
		}
	}

	// Use this for initialization
	void Start () {
		renderArc ();
	}

	void renderArc () {
		lineRenderer.SetVertexCount (resolution + 1);
		lineRenderer.SetPositions (calculateArcArray ());

	}

	Vector3[] calculateArcArray () 
	{
		Vector3[] arcArray = new Vector3[resolution+1];

		angleRad = Mathf.Deg2Rad * angle;
		// Flat-ground range formula v²·sin(2θ)/g; for example, vel 10, angle 45 and gravity 9.81
		// give about 10.19.
		float maxDist = ((vel * vel) * Mathf.Sin (2 * angleRad)) / gravity;

		for (int i = 0; i <= resolution; i++) {
			float t = (float)i / resolution;
			arcArray [i] = calculateArcPoint (t, maxDist);

		}
		return arcArray;
	}

	Vector3 calculateArcPoint (float t, float maxDist) 
	{
		float x = t * maxDist;
		float y = x*Mathf.Tan(angleRad) - ((gravity*x*x)/(2*vel*vel*Mathf.Cos(angleRad)*Mathf.Cos(angleRad)));
		return new Vector3 (x, y );
	}

}
