/*
 * Sound names for the Level088 classes, passed as strings to AudioManager.PlaySound.
 */
namespace Game.Levels.Level088
{
    public enum Level088SoundId
    {
        Creak,
        Break,
        Shot,
        Bridge,
        OpenDoors
    }

    public enum Level088SpriteId
    {

    }
}
