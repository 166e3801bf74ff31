using UnityEngine;
using UnityEngine.UI;

public class CanvasControl : MonoBehaviour {

	void Awake () {

		CanvasScaler Scaler = GetComponent<CanvasScaler> ();

		float WScale = Screen.width / Scaler.referenceResolution.x;
		float HScale = Screen.height / Scaler.referenceResolution.y;

		// If the screen is relatively wider than the reference, match height (1), otherwise width
		// (0). E.g. 2436x1125 over 1334x750 gives 1.83 > 1.5, so 1.
		Scaler.matchWidthOrHeight = WScale > HScale ? 1f:0f;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
