/*
 * Sets the camera's per-layer cull distances once at start.
 */
using UnityEngine;

public class LayerCull : MonoBehaviour {

	[System.Serializable]
	public class LayerCullData
	{
		public string name;
		public int layer;
		public int distance;
	}
	

	
	public LayerCullData[] layercull;
	public float bias = 1;
	
	
	// Use this for initialization
	void Start () {
		// There is one slot per Unity layer. A listed layer outside 0 to 31 throws, and unlisted
		// layers stay 0, which means the far plane.
		float[] distances= new float[32];
		for(int i =0; i< layercull.Length; i++)
		{
			distances[layercull[i].layer]=layercull[i].distance*bias;
        }
        camera.layerCullDistances = distances;
	}
	
}
