/*
 * Plays one-shot sound effects. A caller names a category, a position and a volume, and
 * AudioTrigger spawns a copy of audioObject there, picks a random clip from the array for that
 * category and hands it to the copy's ControlAudio to play. The spawned object removes itself once
 * its clip stops, so each call needs no follow-up and sounds can overlap. Other components reach
 * this one through FindObjectOfType or an inspector reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class AudioManager : MonoBehaviour
{
    public GameObject audioObject;

    //Audio clips 
    public AudioClip[] footSteps;
    public AudioClip[] jumpAudio;
    public AudioClip[] deathAudio;
    public AudioClip[] groundedAudio;
    public AudioClip[] checkPointAudio;
    public AudioClip[] hookpointAudio;
    public AudioClip[] liftClips;
    public AudioClip[] diamondClips;
    public AudioClip[] damageTaken;
    public AudioClip[] Enemydie;
    public AudioClip[] projectiles;
    public AudioClip[] enemyproj;

    /// <summary>
    /// The values are explicit, and Unity stores a serialized enum field as its number, so
    /// renumbering would change which sound a saved SoundFXCat field selects.
    /// </summary>
    public enum SoundFXCat
    {
        FootStep = 0,
        Jump = 1,
        Death = 2,
        Enemy = 3,
        HitGround = 4,
        HitHook = 5,
        Flag= 6,
        Lift = 7,
        PickupDiamond = 8,
        enemyDeath = 9,
        projectile = 10,
        Damage =11,
        Enemyproj = 12,
    }
    public void AudioTrigger(SoundFXCat audioType, Vector3 audioPosition, float volume)
    {
        // audioObject must carry a ControlAudio component, because the assignments below use it
        // without a check.
        GameObject audio =Instantiate(audioObject, audioPosition, Quaternion.identity);

        ControlAudio controlaudio = audio.GetComponent<ControlAudio>();

        // Integer Random.Range excludes its upper bound, so three clips give index 0, 1 or 2. An
        // empty array makes Random.Range(0, 0) return 0, and that index throws. Enemy has no case
        // here, so for it myClip keeps the prefab's value.
        switch (audioType)
        {
            case SoundFXCat.Death:
                controlaudio.myClip = deathAudio[Random.Range(0, deathAudio.Length)];
                break;
            case SoundFXCat.Flag:
                controlaudio.myClip = checkPointAudio[Random.Range(0, checkPointAudio.Length)];
                break;
            case SoundFXCat.FootStep:
                controlaudio.myClip = footSteps[Random.Range(0, footSteps.Length)];
                break;
            case SoundFXCat.HitGround:
                controlaudio.myClip = groundedAudio[Random.Range(0, groundedAudio.Length)];
                break;

            case SoundFXCat.Jump:
                controlaudio.myClip = jumpAudio[Random.Range(0, jumpAudio.Length)];
                break;
            case SoundFXCat.PickupDiamond:
                controlaudio.myClip = diamondClips[Random.Range(0, diamondClips.Length)];
                break;
            case SoundFXCat.Lift:
                controlaudio.myClip = liftClips[Random.Range(0, liftClips.Length)];
                break;
            case SoundFXCat.HitHook:
                controlaudio.myClip = hookpointAudio[Random.Range(0, hookpointAudio.Length)];
                break;
            case SoundFXCat.enemyDeath:
                controlaudio.myClip = Enemydie[Random.Range(0, Enemydie.Length)];
                break;
            case SoundFXCat.projectile:
                controlaudio.myClip = projectiles[Random.Range(0, projectiles.Length)];
                break;
            case SoundFXCat.Enemyproj:
                controlaudio.myClip = enemyproj[Random.Range(0, enemyproj.Length)];
                break;
            case SoundFXCat.Damage:
                controlaudio.myClip = damageTaken[Random.Range(0, damageTaken.Length)];
                break;
        }


        controlaudio.volume = volume;

        // The fields are set first because StartAudio copies them onto the AudioSource at that
        // moment.
        controlaudio.StartAudio();
    }
}
