/*
 * Swaps the level music for a death track when the watched death component reports a death, and
 * restores it on revive. Deaths that will show the Valhalla sequence leave the music alone, and
 * isActive makes sure only a swap this component made is undone.
 */
using UnityEngine;

public class DeathMusicController : MonoBehaviour {

    [SerializeField]
    VikingDeath death;
    [SerializeField]
    public AudioSource levelMusicSource;
    [SerializeField]
    AudioClip deathMusic;
    [SerializeField]
    FlyToValhallaBase valhalla;

    bool isActive = false;

    /// <summary>
    /// OnEnable subscribes to the death component's events, so it has to be found here first.
    /// </summary>
    void Awake()
    {
        if (death == null)
        {
            death = FindObjectOfType<VikingDeath>();
        }
        if (valhalla == null)
        {
            valhalla = FindObjectOfType<FlyToValhallaBase>();
        }
    }


    void OnEnable()
    {
        death.OnDeath += PlayDeathMusic;
        death.OnRevive += ReturnLevelMusic;
        
    }

    void OnDisable()
    {
        death.OnDeath -= PlayDeathMusic;
        death.OnRevive -= ReturnLevelMusic;
    }

    void PlayDeathMusic(StoryEventName deathEvent)
    {
        if (valhalla != null && valhalla.WillShowValhalla()) {
            return;
        }
        Singleton<AudioManager>.Instance.ChangeMusic(deathMusic, 1f, playNext: true);
        isActive = true;
    }

    void ReturnLevelMusic()
    {
        if (isActive) {
            Singleton<AudioManager>.Instance.ResetMusic(playNext: true);
            isActive = false;
        }
    }
}
