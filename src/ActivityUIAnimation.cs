/*
 * Component exposing a public AnimationDoOver method with an empty body.
 */
using UnityEngine;


    public class ActivityUIAnimation : MonoBehaviour
    {
    
        public void AnimationDoOver()
        {
    
        }
    }
