/*
 * Sound names for the Level089 classes, passed as strings to AudioManager.PlaySound.
 */
namespace Game.Levels.Level089
{
    public enum Level089SoundId
    {
        Down,
        Tap,
        Error,
        Success,
        Toggle,
        OpenDoors
    }

    public enum Level089SpriteId
    {

    }
}
