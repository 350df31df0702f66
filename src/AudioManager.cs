/*
 * Plays one-shot sounds through the shared Source and sets volumes on individualAudioSources from
 * the global sound and music switches. PlayAudio maps a sound name, and premiumCarAudioPlay maps a
 * number, to an entry in clips. Both play that clip unless the current state is CarSelect.
 * checkAudio turns the switches into volume 0 or 1. Each method catches and ignores any exception,
 * so a too-short clips array or a missing reference gives silence instead of an error.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource Source;
    /// <summary>
    /// Index positions are fixed by the methods below: 0–9 for named sounds and 10–19 for numbered
    /// cases, so 20 entries are needed for every case to play.
    /// </summary>
    public AudioClip[] clips;
    public AudioSource[] individualAudioSources;

    /// <summary>
    /// Any name not listed, including null, falls through to clips[9]. Sound off returns before the
    /// clip is changed.
    /// </summary>
    public void PlayAudio(string s)
    {
        try
        {
            if (!Global.isSoundOn)
            {
                return;
            }
            if (s == "CameraDeath")
            {
                Source.clip = clips[0];
            }
            else if (s == "Chip")
            {
                Source.clip = clips[1];
            }
            else if (s == "CollisionDeath")
            {
                Source.clip = clips[2];
            }
            else if (s == "Menu")
            {
                Source.clip = clips[3];
            }
            else if (s == "Move")
            {
                Source.clip = clips[4];
            }
            else if (s == "SuctionDeath")
            {
                Source.clip = clips[5];
            }
            else if (s == "FloatingBody")
            {
                Source.clip = clips[6];
            }
            else if (s == "Hover")
            {
                Source.clip = clips[7];
            }
            else if (s == "Rumble")
            {
                Source.clip = clips[8];
            }
            else
            {
                Source.clip = clips[9];
            }

            // In CarSelect the clip is still swapped, but Play is skipped.
            if (Global.CurrentSateId.ID != StateID.CarSelect)
            {
                Source.Play();
            }
        }
        catch (System.Exception)
        {
        }
    }

    public void checkAudio()
    {
        try
        {
            for (int i = 0; i < individualAudioSources.Length; i++)
            {
                // Sources 1, 2 and 32 follow the music switch; all others follow the sound switch.
                // For example, with music off and sound on, source 2 gets volume 0 and source 0
                // gets 1.
                if (i == 1 || i == 2 || i == 32)
                {
                    if (Global.isMusicOn)
                    {
                        individualAudioSources[i].volume = 1;
                    }
                    else
                    {
                        individualAudioSources[i].volume = 0;
                    }
                }
                else
                {
                    if (Global.isSoundOn)
                    {
                        individualAudioSources[i].volume = 1f;
                    }
                    else
                    {
                        individualAudioSources[i].volume = 0;
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Numbers without a case, for example 4, play clips[2], the same clip PlayAudio uses for
    /// CollisionDeath.
    /// </summary>
    public void premiumCarAudioPlay(int a)
    {
        try
        {
            if (!Global.isSoundOn)
            {
                return;
            }
            switch (a)
            {
                case 3:
                    {
                        Source.clip = clips[12];
                        break;
                    }
                case 5:
                    {
                        Source.clip = clips[11];
                        break;
                    }
                case 9:
                    {
                        Source.clip = clips[13];
                        break;
                    }
                case 11:
                    {
                        Source.clip = clips[15];
                        break;
                    }
                case 16:
                    {
                        Source.clip = clips[10];
                        break;
                    }
                case 19:
                    {
                        Source.clip = clips[14];
                        break;
                    }
                case 20:
                    {
                        Source.clip = clips[16];
                        break;
                    }
                case 21:
                    {
                        Source.clip = clips[17];
                        break;
                    }
                case 22:
                    {
                        Source.clip = clips[18];
                        break;
                    }
                case 23:
                    {
                        Source.clip = clips[19];
                        break;
                    }
                default:
                    {
                        Source.clip = clips[2];
                        break;
                    }
            }

            if (Global.CurrentSateId.ID != StateID.CarSelect)
            {
                Source.Play();
            }
        }
        catch (System.Exception)
        {
        }
    }
}
