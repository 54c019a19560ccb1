// Stand-in for UnityEngine.Animator and ParticleSystem (engine stand-in, see README): they hold their state, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        string stateName;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
            this.stateName = stateName;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        int particleCount;

        public void Emit(int count)
        {
            particleCount += count;
        }
    }
}
