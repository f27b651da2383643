namespace Game.Levels.Level086
{
    public enum Level086SoundId
    {
        /// <summary>
        /// The names are the clip names AudioManager plays.
        /// </summary>
        Toggle,
        Unlock,
        OpenDoors
    }
}
