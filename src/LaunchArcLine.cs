using UnityEngine;

[RequireComponent(typeof (LineRenderer))]
public class LaunchArcLine : MonoBehaviour {

	private LineRenderer lr;
	public float vel;
	public float angle;
	public int resolution =10;
	private float grvty;
	private float angleRad;

	void Awake(){
		lr = GetComponent<LineRenderer> ();
		grvty = Mathf.Abs(Physics2D.gravity.y);
	}


	void OnValidate(){
		// lr is null until Awake runs, and inspector edits redraw only in play mode.
		if (lr!= null && Application.isPlaying) {
			renderArch ();
		}
	}

	// Use this for initialization
	void Start () {
		renderArch ();
	}

	void renderArch () {
		lr.SetVertexCount (resolution + 1);
		lr.SetPositions (calculateArchArray ());

	}

	Vector3[] calculateArchArray () 
	{
		Vector3[] arcArray = new Vector3[resolution+1];

		angleRad = Mathf.Deg2Rad * angle;
		// This is the level-ground range v²·sin(2θ)/g. For example, vel 10, angle 45 and g 9.81
		// give about 10.19.
		float maxDist = ((vel * vel) * Mathf.Sin (2 * angleRad)) / grvty;

		for (int i = 0; i <= resolution; i++) {
			// resolution must be at least 1; the resolution+1 samples include both ends, t=0 and
			// t=1.
			float t = (float)i / resolution;
			arcArray [i] = calculateArchPoint (t, maxDist);

		}
		return arcArray;
	}

	Vector3 calculateArchPoint (float t, float maxDist) 
	{
		float x = t * maxDist;
		float y = x*Mathf.Tan(angleRad) - ((grvty*x*x)/(2*vel*vel*Mathf.Cos(angleRad)*Mathf.Cos(angleRad)));
		return new Vector3 (x, y );
	}

}
