/*
 * Sound names for the Level087 classes, passed as strings to AudioManager.PlaySound.
 */
namespace Game.Levels.Level087
{
    public enum Level087SoundId
    {
        Creak,
        Open,
        OpenDoors,
        Wind
    }

    public enum Level087SpriteId
    {

    }
}
