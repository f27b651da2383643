/*
 * Sound names for the Level090 classes, passed as strings to AudioManager.PlaySound.
 */
namespace Game.Levels.Level090
{
    public enum Level090SoundId
    {
        Tap,
        Spin,
        Success,
        Toggle,
        OpenDoors
    }

    public enum Level090SpriteId
    {

    }
}
