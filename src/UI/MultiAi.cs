namespace UI
{
    /// <summary>
    /// A multiplayer rival the server hands out (GetMultiAi): its name, experience and avatar.
    /// </summary>
    public class MultiAi
    {
        public string nickname;
        public float exp;
        public int icon;
    }
}
