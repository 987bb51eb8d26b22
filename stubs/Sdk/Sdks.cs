// Stand-ins for the outside SDKs the game calls: Umeng (analytics and feedback), UMCOM (community) and
// ChartboostSDK (more-apps ads). They show nothing; opening feedback writes a line to the log. Not the SDKs' code.
namespace Umeng
{
    public static class GA
    {
        public enum BonusSource { Task, Spree, Level }

        public static void Event(string eventId) { }
        public static void Buy(string item, int amount, double price) { }
        public static void Use(string item, int amount, double price) { }
        public static void Bonus(double coin, BonusSource source) { }
        public static void Bonus(string item, int amount, double price, BonusSource source) { }
        public static void StartLevel(string level) { }
        public static void FinishLevel(string level) { }
        public static void FailLevel(string level) { }
    }

    public static class Analytics
    {
        /// <summary>Opens the SDK's feedback page: here a line in the log.</summary>
        public static void FeedBackStart() { UnityEngine.Debug.Log("Umeng: feedback opened"); }
    }
}

namespace UMCOM
{
    /// <summary>The community SDK's entry; the game imports the namespace only.</summary>
    public static class UMCommunity { }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public string name;
        public static CBLocation locationFromName(string name) { return new CBLocation { name = name }; }
    }

    public static class Chartboost
    {
        public static void showMoreApps(CBLocation location) { }
    }
}
