public enum Level091SoundId
{
    /// <summary>
    /// The names are the clip names AudioManager plays.
    /// </summary>
    Toggle,
    Success,
    OpenDoors
}
