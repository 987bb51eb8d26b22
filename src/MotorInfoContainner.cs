/*
 * Publishes the player and AI bike prefab lists through GameStaticData.motorInfo for scene setup.
 * It also offers an editor context-menu command that fills every AI level preset with a fixed
 * torque ladder.
 */
using UnityEngine;

public class MotorInfoContainner : MonoBehaviour {

	public GameObject[] playerMotors;
	public GameObject[] AiMotors;
    public AIMotorAttributeAll[] aiLevelPrefab;


	// Use this for initialization
	void Start () {
        GameStaticData.motorInfo = this;
	}

    [ContextMenu("set ai motor")]
    void SetAiMotor()
    {
        float torquebase = 60;
        float torqueOffset = 10;
        float nitroTorqueOffset = 10;
        // Level i gets a speed torque of 60 + 10i, with nitro torque 10 above that. For example,
        // level 2 has 80 and 90 in nearPlayerAttribute.
        for(int i =0;i<aiLevelPrefab.Length;i++)
        {
            aiLevelPrefab[i].nearPlayerAttribute.speedTorque = torquebase + torqueOffset * i;
            aiLevelPrefab[i].nearPlayerAttribute.nitroTorque = torquebase + torqueOffset * i + nitroTorqueOffset;
            aiLevelPrefab[i].nearPlayerAttribute.brakeTorque = 1000;
            aiLevelPrefab[i].nearPlayerAttribute.maxSteerAngle = 42;
            aiLevelPrefab[i].nearPlayerAttribute.attackNear = .2f;
            aiLevelPrefab[i].nearPlayerAttribute.attackMid = .05f;
            aiLevelPrefab[i].nearPlayerAttribute.attackFar = .01f;

            // afterPlayerAttribute runs 10 torque higher and beforePlayerAttribute 10 lower, so
            // level 2 gets 90/100 and 70/80. Brake and steer stay fixed at 1000 and 42 in all
            // three presets.
            aiLevelPrefab[i].afterPlayerAttribute.speedTorque = torquebase + torqueOffset * i + 10;
            aiLevelPrefab[i].afterPlayerAttribute.nitroTorque = torquebase + torqueOffset * i + nitroTorqueOffset + 10;
            aiLevelPrefab[i].afterPlayerAttribute.brakeTorque = 1000;
            aiLevelPrefab[i].afterPlayerAttribute.maxSteerAngle = 42;
            aiLevelPrefab[i].afterPlayerAttribute.attackNear = .1f;
            aiLevelPrefab[i].afterPlayerAttribute.attackMid = .02f;
            aiLevelPrefab[i].afterPlayerAttribute.attackFar = .005f;

            aiLevelPrefab[i].beforePlayerAttribute.speedTorque = torquebase + torqueOffset * i - 10;
            aiLevelPrefab[i].beforePlayerAttribute.nitroTorque = torquebase + torqueOffset * i + nitroTorqueOffset - 10;
            aiLevelPrefab[i].beforePlayerAttribute.brakeTorque = 1000;
            aiLevelPrefab[i].beforePlayerAttribute.maxSteerAngle = 42;
            aiLevelPrefab[i].beforePlayerAttribute.attackNear = .1f;
            aiLevelPrefab[i].beforePlayerAttribute.attackMid = .03f;
            aiLevelPrefab[i].beforePlayerAttribute.attackFar = .01f;
        }

    }

}
