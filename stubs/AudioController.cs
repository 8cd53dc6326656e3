// Stand-in for the audio toolkit and the sound device: prints the id of each sound played.
using UnityEngine;

public static class AudioController
{
    public static void Play(string id)
    {
        Debug.Log("Sound: " + id);
    }
}
