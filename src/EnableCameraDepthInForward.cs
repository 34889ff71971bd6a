using UnityEngine;

// for forward rendering, forcing depth texture to be rendered.
// deferred rendering does this anyways, so does not need this script

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Set ();

	}
	
	void Set(){
		// Only switches from None, so a depth mode that is already set is kept.
		if (camera.depthTextureMode == DepthTextureMode.None)
			camera.depthTextureMode = DepthTextureMode.Depth;
	}

}
