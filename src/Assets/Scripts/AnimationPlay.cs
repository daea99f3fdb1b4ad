/*
 * Each frame, plays the named clip on this object's Animation component with a 0.3 s crossfade if
 * it is not already playing, with speed capped at 50.
 */
using UnityEngine;

public class AnimationPlay : MonoBehaviour
{
    public string animationName;
    public float animationSpeed;

    void Update()
    {
        if(GetComponent<Animation>() != null && GetComponent<Animation>()[animationName])
        {
            GetComponent<Animation>()[animationName].speed = Mathf.Min(animationSpeed,50);
            if(!GetComponent<Animation>().IsPlaying(animationName))
            {
                GetComponent<Animation>().CrossFade(animationName, 0.3f);
            }
        }
    }
}
