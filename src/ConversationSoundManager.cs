using UnityEngine;

/// <summary>
/// Plays the characters' voice lines of the animation scenes (Scean4_AniScript's animation events)
/// on this object's own AudioSource, apart from the effect sounds. It is EffectSoundManager under
/// the name the scenes use: a new line cuts off the one playing, and the background music is
/// lowered while it plays.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ConversationSoundManager : EffectSoundManager
{
    public void PlayConversationSound(AudioClip clip)
    {
        PlayEffectSound(clip);
    }
}
