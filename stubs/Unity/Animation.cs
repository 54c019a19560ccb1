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

namespace UnityEngine
{
    // The events of an object's animation clips, from its view file ("animationEvents"): each method is sent to the
    // object (SendMessage) the given seconds after the object starts, as an Animator's clip events are.
    public class AnimationEvents : MonoBehaviour
    {
        public List<string> methods = new List<string>();
        public List<float> times = new List<float>();

        void Start()
        {
            for (int i = 0; i < methods.Count; i++)
            {
                StartCoroutine(Fire(methods[i], times[i]));
            }
        }

        System.Collections.IEnumerator Fire(string method, float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SendMessage(method, null);
        }
    }
}
