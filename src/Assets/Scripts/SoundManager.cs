/*
 * Looks up audio clips by name in a list filled in the inspector, and the first clip with a
 * matching name wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField] List<AudioClip> Clip;
    
    /// <summary>
    /// The found clip is assigned to the given source; if no name matches, the source's clip is
    /// left unchanged.
    /// </summary>
    public void GimmeSound(string Name, AudioSource Source) 
    {
        foreach(AudioClip song in Clip)
        {
            if(song.name == Name)
            {
                Source.clip = song;
                break;
            }
        }
    
    }

    public AudioClip GimmeClip(string Name)
    {
        // Stays null when no clip name matches.
        AudioClip NewClip = null;
        foreach(AudioClip song in Clip)
        {
            if(song.name == Name)
            {
                NewClip = song;
                break;
            }
        }
        return NewClip;
    
    }

}
