/*
 * Hides the coin when an object with a Player-tagged root touches it, reports the pickup, and
 * restores the coin five seconds later. While a magnet is active, the coin is pulled toward the
 * player.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    public GameObject coin;
    public FollowTrans effect;
    public Vector3 originPos;

	// Use this for initialization
	void Start () {
        originPos = transform.position;
	}

    void OnTriggerEnter(Collider other)
    {
        if (coin.activeSelf == true && other.transform.root.tag == "Player")
        {
            coin.SetActive(false);
            if (effect != null)
            {
                effect.target = other.transform;
                effect.gameObject.SetActive(true);
            }
            PlayExeMessage.instance.CollectGetCoin();
            // Reset also moves the coin back to originPos, which undoes any magnet pull.
            Invoke("Reset", 5);
        }
    }

    void Reset()
    {
        transform.position = originPos;
        coin.SetActive(true);
        if (effect != null && effect.gameObject != null)
        {
            effect.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (GameStaticData.magnet && GameStaticData.player && Vector3.Distance(GameStaticData.player.transform.position, transform.position) < 20)
        {
            // Within 20 units the coin moves 40% of the remaining gap each frame.
            transform.position = Vector3.Lerp(transform.position, GameStaticData.player.transform.position, .4f);
        }
    }

}
