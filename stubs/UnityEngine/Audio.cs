// Stand-in for the Unity engine, which is not here: sound without a device. A source keeps its play
// position in seconds and prints what it plays and stops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => samples / (float)frequency;

        // The host makes blank clips of a given length.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop, playOnAwake = true;
        float level = 1, head;

        public bool isPlaying { get; private set; }
        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        public int timeSamples { get => (int)(head * clip.frequency); set => head = value / (float)clip.frequency; }

        // A forward play starts from the beginning; a negative pitch plays backwards from timeSamples.
        public void Play()
        {
            if (clip == null)
                return;
            if (pitch >= 0)
                head = 0;
            isPlaying = true;
            Tell("plays");
        }

        public void Stop()
        {
            if (isPlaying)
                Tell("stops");
            isPlaying = false;
            head = 0;
        }

        void Tell(string what) => Engine.Print($"{gameObject.name} {what} {clip.name} (pitch {pitch:0.###}, volume {volume:0.###})");

        internal void Advance(float seconds)
        {
            if (!isPlaying)
                return;
            head += seconds * pitch;
            if (head >= 0 && head < clip.length)
                return;
            if (loop)
                head = (head % clip.length + clip.length) % clip.length;
            else
            {
                isPlaying = false;
                head = 0;
            }
        }
    }
}
