// Stand-in for the outside racing kit the race scripts drive (namespace DerbyAPISpace): a race on a straight
// track along +z. Once its human racer's bike is set, the racers are put on the grid; StartRace counts down
// 3, 2, 1; then the race clock runs and each
// racer's lap and standing follow how far it has come along the track (the game's own scripts move the bikes);
// the race is finished when the human racer completes the laps. Not the kit's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DerbyAPISpace
{
    /// <summary>A racer as the race counts it: its lap (from 1), its standing (from 1) and the distance it has come.</summary>
    public class RacerDetail
    {
        public float RacerLap = 1;
        public float RacerStanding = 1;
        public float RacerDistance;
    }

    /// <summary>The race's record of one racer, on the racer's object.</summary>
    public class RacerRecord : MonoBehaviour
    {
        public RacerDetail RacerDetail = new RacerDetail();
        public bool IsHuman;
        internal float startZ;
    }

    public class RaceManager : MonoBehaviour
    {
        public GameObject HumanRacerPrefab;
        public GameObject[] AIRacerPrefab = new GameObject[7];
        public int RacePlayers;
        public int RaceLaps;
        /// <summary>Metres a lap; the grid's lanes are this far apart on x.</summary>
        public float LapLength = 1000;
        public float LaneWidth = 4;
        public int CountdownFrom = 3;

        public int CurrentCount;
        public float TimeTotal;
        public bool IsRaceReady;
        public bool IsRaceStarted;
        public bool IsRaceFinished;

        public readonly List<RacerRecord> Racers = new List<RacerRecord>();

        float countdown;
        float startedAt;

        /// <summary>Starts the countdown.</summary>
        public void StartRace()
        {
            countdown = CountdownFrom;
            CurrentCount = CountdownFrom;
            IsRaceReady = true;
        }

        void Spawn(GameObject prefab, int lane, bool human)
        {
            GameObject racer = (GameObject)Instantiate(prefab, transform.position + new Vector3(lane * LaneWidth, 0, 0), Quaternion.identity);
            RacerRecord record = racer.AddComponent<RacerRecord>();
            racer.SetActive(true);
            record.IsHuman = human;
            record.startZ = racer.transform.position.z;
            Racers.Add(record);
        }

        void Update()
        {
            if (Racers.Count == 0 && HumanRacerPrefab != null)
            {
                // The human racer and RacePlayers - 1 AI racers, on the grid.
                Spawn(HumanRacerPrefab, 0, true);
                for (int i = 0; i < RacePlayers - 1; i++)
                {
                    Spawn(AIRacerPrefab[i], i + 1, false);
                }
            }
            if (IsRaceReady && !IsRaceStarted)
            {
                countdown -= Time.deltaTime;
                CurrentCount = Mathf.Max(0, Mathf.CeilToInt(countdown));
                if (countdown <= 0)
                {
                    IsRaceStarted = true;
                    startedAt = Time.unscaledTime;
                }
                return;
            }
            if (!IsRaceStarted || IsRaceFinished)
            {
                return;
            }
            TimeTotal = Time.unscaledTime - startedAt;
            foreach (RacerRecord racer in Racers)
            {
                if (racer)
                {
                    racer.RacerDetail.RacerDistance = racer.transform.position.z - racer.startZ;
                    racer.RacerDetail.RacerLap = Mathf.Min(RaceLaps, Mathf.FloorToInt(racer.RacerDetail.RacerDistance / LapLength) + 1);
                }
            }
            List<RacerRecord> order = Racers.Where(r => r).OrderByDescending(r => r.RacerDetail.RacerDistance).ToList();
            for (int i = 0; i < order.Count; i++)
            {
                order[i].RacerDetail.RacerStanding = i + 1;
            }
            RacerRecord human = Racers.FirstOrDefault(r => r && r.IsHuman);
            if (human && human.RacerDetail.RacerDistance >= RaceLaps * LapLength)
            {
                IsRaceFinished = true;
            }
        }
    }
}
