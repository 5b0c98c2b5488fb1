// Stand-in for the Unity engine's AudioClip and AudioSource, written for this project from its
// callers: not Unity's code. No sound is made: a playing source counts its samples on with
// unscaled time and stops at the clip's end; Play and a Stop of a playing source print a line.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => (float)samples / frequency;

        // A silent placeholder of the given length.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double sample;

        public int timeSamples
        {
            get { return (int)sample; }
            set { sample = value; }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource: play " + clip.name + " from sample " + timeSamples);
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Debug.Log("AudioSource: stop " + clip.name + " at sample " + timeSamples);
            }
            isPlaying = false;
        }

        internal void Advance(float seconds)
        {
            if (isPlaying)
            {
                sample += seconds * clip.frequency;
                if (sample >= clip.samples)
                {
                    sample = clip.samples;
                    Stop();
                }
            }
        }
    }
}
