/*
 * Manages the single pending random prop. Its index is saved under "RandomPropIndex", with -1
 * meaning none. Start and OnEnable restore GameData.randomProp from randomPropInfos, and Update
 * shows the label and background only while a prop is pending. GetRandomProp rolls a new prop,
 * saves it, writes its description and spawns an effect. PropSelectedInfo applies the prop in the
 * next run and clears both the saved index and GameData.
 */
using UnityEngine;

public class RandomProp : MonoBehaviour {

    public static RandomProp instance;

    public PropInfo[] randomPropInfos;

    public GameObject BackGround;

    public UILabel infoLabel;

    public GameObject changeEffect;

    public void Init()
    {
        instance = this;
    }

    void Start()
    {
        InitRandomProp();
        Update();
    }

    void OnEnable()
    {
        InitRandomProp();
        Update();
    }

    void Update()
    {
        if(GameData.randomProp != null)
        {
            if(infoLabel.gameObject.activeInHierarchy == false)
            {
                infoLabel.gameObject.SetActive(true);

            }
            if (BackGround.gameObject.activeInHierarchy == false)
            {
                BackGround.gameObject.SetActive(true);

            }
        }
        else
        {
            if (infoLabel.gameObject.activeInHierarchy == true)
            {
                infoLabel.gameObject.SetActive(false);

            }
            if (BackGround.gameObject.activeInHierarchy == true)
            {
                BackGround.gameObject.SetActive(false);

            }
        }
    }

    void InitRandomProp()
    {
        // Any saved value other than -1 is used directly as an index, so it must stay within
        // randomPropInfos.
        GameData.randomPropIndex = CommonUtil.GetDataInt("RandomPropIndex", -1);

        if (GameData.randomPropIndex != -1)
        {
            GameData.randomProp = randomPropInfos[GameData.randomPropIndex];
        }
        else
        {
            GameData.randomProp = null;
        }
    }

    public void GetRandomProp()
    {
        // The integer Random.Range excludes its upper bound, so with 6 entries it picks 0 to 5. A
        // new roll replaces any pending prop.
        GameData.randomPropIndex = Random.Range(0, randomPropInfos.Length);
        CommonUtil.SetDataInt("RandomPropIndex", GameData.randomPropIndex);

        GameData.randomProp = randomPropInfos[GameData.randomPropIndex];

        UpdateLabel();


        ShowChangeEffect();
    }

    void ShowChangeEffect()
    {
        // Spawned at this object's position, rotated -90 degrees about z.
        Instantiate(changeEffect, gameObject.transform.position, Quaternion.Euler(0, 0, -90));

    }


    void UpdateLabel()
    {
        // Runs Update first so the label is active before its text is set.
        Update();

        string str = string.Empty;

        // Each type's text includes the prop's value. For Weapon, the value is an index into
        // WeaponSelectController's weapons and supplies the weapon's name.
        switch(GameData.randomProp.type)
        {
            case PropType.Coin:
                str = "单局金币数量提升" + GameData.randomProp.value + "倍";
                break;
            case PropType.StartSprint:
                str = "开局冲刺" + GameData.randomProp.value + "秒";
                break;
            case PropType.Nitrogen:
                str = "开局氮气罐储备量增加" + GameData.randomProp.value + "%";
                break;
            case PropType.Performance:
                str = "单局提升赛车所有属性" + GameData.randomProp.value + "%";
                break;
            case PropType.RevivalSprint:
                str = "重置后加速" + GameData.randomProp.value + "秒";
                break;
            case PropType.Weapon:
                str = "本局免费使用" + "<" + WeaponSelectController.instance.weapons[(int)GameData.randomProp.value].weaponName + ">" + "道具";
                break;
        }

        infoLabel.text = str;
        
    }

}
