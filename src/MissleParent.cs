using UnityEngine;

/// <summary>
/// A missile fired by the player: it flies on along the track and hurts the first rider ahead it reaches, or is gone
/// after its life time.
/// </summary>
public class MissleParent : MonoBehaviour
{
    public float speed = 60;
    public float lifeTime = 5;
    public float reach = 3;

    Transform[] wayPoints;
    int wayPoint;
    float age;

    public void SetWayPoints(Transform[] points, int current)
    {
        wayPoints = points;
        wayPoint = current;
    }

    void Update()
    {
        transform.position += new Vector3(0, 0, speed * Time.deltaTime);
        age += Time.deltaTime;
        foreach (DerbyAPISpace.RacerRecord racer in GameStaticData.raceManager.Racers)
        {
            if (racer && !racer.IsHuman && racer.gameObject.activeSelf && Vector3.Distance(racer.transform.position, transform.position) <= reach)
            {
                racer.GetComponent<MotorInput>().Hurt();
                Destroy(gameObject);
                return;
            }
        }
        if (age >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}
