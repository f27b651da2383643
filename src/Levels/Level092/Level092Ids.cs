namespace Game.Levels.Level092
{
    public enum Level092SoundId
    {
        /// <summary>
        /// The names are the clip names AudioManager plays.
        /// </summary>
        ClickDown,
        ClickUp
    }
}
