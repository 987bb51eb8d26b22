using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The seasons and their levels: their figures (names, map, type, laps, rivals, star tasks, stars needed, prices)
/// from the Levels data file, their live state (locked, new, record, rank, tasks done) from GameData.seasonDatas. Each season is a
/// child object holding a SeasonData and, below it, a LevelData per level; the shown season is
/// UserAllInfo.seasonShowIndex.
/// </summary>
public class SeasonShowController : MonoBehaviour
{
    public SeasonData[] seasons;

    void Awake()
    {
        JArray data = JArray.Parse(Resources.Load<TextAsset>("Levels").text);
        seasons = new SeasonData[data.Count];
        for (int s = 0; s < data.Count; s++)
        {
            seasons[s] = Child<SeasonData>(transform, "Season" + s, data[s]);
            seasons[s].seasonIndex = s;
            seasons[s].isLock = GameData.seasonDatas[s].isLock;
            JArray levels = (JArray)data[s]["levels"];
            for (int l = 0; l < levels.Count; l++)
            {
                LevelData level = Child<LevelData>(seasons[s].transform, "Level" + l, levels[l]);
                LevelSaveData save = GameData.seasonDatas[s].levelDatas[l];
                level.seasonIndex = s;
                level.levelIndex = l;
                level.isLock = save.isLock;
                level.isNew = save.isNew;
                level.recordTime = save.recordTime;
                level.playerRank = save.playerRank;
                for (int t = 0; t < level.tasks.Length; t++)
                {
                    level.tasks[t].isFinished = save.tasks[t].isFinished;
                }
            }
        }
    }

    static T Child<T>(Transform parent, string name, JToken figures) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        T component = go.AddComponent<T>();
        JObject fields = (JObject)figures.DeepClone();
        fields.Remove("levels");
        JsonConvert.PopulateObject(fields.ToString(), component);
        return component;
    }

    public SeasonData SelectedSeason()
    {
        return seasons[UserAllInfo.allInfo.seasonShowIndex];
    }

    /// <summary>
    /// The season the player looks at becomes the shown one.
    /// </summary>
    public void Select(int index)
    {
        UserAllInfo.allInfo.seasonShowIndex = index;
        CommonUtil.SetDataInt("SeasonShowIndex", index);
    }
}
