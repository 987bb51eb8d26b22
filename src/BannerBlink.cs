using UnityEngine;

public class BannerBlink : MonoBehaviour {

    public Material mat;

    float r, g, b;

	// Use this for initialization
	void Start () {
        // Random phases keep the banners out of sync. Each channel ping-pongs between 0 and 1
        // every 0.5 s.
        r = Random.value;
        g = Random.value;
        b = Random.value;
	}
	
	// Update is called once per frame
	void Update () {
        float r1 = Mathf.PingPong(Time.time * 2 + r, 1);
        float g1=Mathf.PingPong(Time.time*2+g,1);
        float b1=Mathf.PingPong(Time.time*2+b,1);
       mat.color=new Color(r1,g1,b1);
	}
}
