/*
 * Maps animation IDs to clip names on a legacy Animation component and attach-point IDs to bones
 * under a named armature, then plays clips by ID. Init is the entry point: it finds the Animation
 * and armature, marks the skinned gear found under this object as equipped, and builds both lookup
 * tables through virtual methods that subclasses override with their own rig's names. Animate and
 * AnimationIsPlaying then read the clip-name table, and the attach table falls back to this
 * object's own transform for any slot it cannot resolve.
 */
using UnityEngine;
using NsModel;

/// <summary>
/// One entry per enAnimID, holding the clip name to play and an effect time; AnimationHelper keeps
/// these in an array indexed by the enum's integer value.
/// </summary>
[System.Serializable]
public struct AnimationData
{
    public enAnimID id;
    public float effectTime;
    public string animationName;

    public AnimationData(enAnimID Id, string AnimationName, float EffectTime = 0)
    {
        id = Id;
        animationName = AnimationName;
        effectTime = EffectTime;
    }
}

public class AnimationHelper : MonoBehaviour
{
    public Entity owner;

    [HideInInspector]
    public AnimationData[] animationDatas;
    [HideInInspector]
    public Transform[] attachs;

    public string armatureName = "Armature";
    /// <summary>
    /// Child of the Animation's object with the name in armatureName; if it is not found it stays
    /// null, and every bone lookup then throws and falls back to this object's transform.
    /// </summary>
    protected Transform armature;
    public SkinnedMeshRenderer skinnedMeshCopyTarget;
    public bool allowSkinnedGearParts = false;
    public SkinnedGear[] defaultSkin;
    public Animation animations;
	//for backwards compatibility of unitys legacy animation system
	public float runSpeedMultiplier = 1;

    /// <summary>
    /// SetAnimNames must run before the run-state lookup at the end, because animationDatas does
    /// not exist until it is built there.
    /// </summary>
    public void Init(Entity Owner)
    {
        owner = Owner;
        if(!animations)
            animations = GetComponentInChildren<Animation>();
        if(!armature && animations)
            armature = animations.transform.Find(armatureName);
        defaultSkin = GetComponentsInChildren<SkinnedGear>();
        // Includes a SkinnedGear on this object itself as well as those on its children.
        foreach(var des in defaultSkin)
            des.equipped = true;
        SetAnimNames();
        SetAttachTransforms();
        // If the run clip exists, it is set to loop; the conditional skips the indexer entirely
        // when no Animation component was found.
        AnimationState runState = animations ? animations[animationDatas[(int)enAnimID.run].animationName] : null;
        if(runState != null)
        {
            runState.wrapMode = WrapMode.Loop;
        }
    }
    public virtual void SetAnimNames()
    {
        // A fresh array is built on each call, so any earlier mapping is discarded; enum values
        // the switch does not list get Stand. Subclasses call this first and then overwrite chosen
        // IDs through SetAnim.
        int size = System.Enum.GetValues(typeof(enAnimID)).Length;
        animationDatas = new AnimationData[size];
        foreach (enAnimID anim in System.Enum.GetValues(typeof(enAnimID)))
        {
            //check if the enum anim value has an animation set in the model
            //if so convert the name of that animation to a string and set it in arrayElement[i]
            //now as you get an anim ID from the enum, that will give you the name of the animation that is associated with it
            switch (anim)
            {
                case enAnimID.melee_1:
                    SetAnim(anim, "Attack_1", 0); break;
                case enAnimID.melee_2:
                    SetAnim(anim, "Attack_2", 0); break;
                case enAnimID.melee_stab:
                    SetAnim(anim, "Attack_1", 0); break;
                case enAnimID.melee_big:
                    SetAnim(anim, "Attack_1", 0); break;
                case enAnimID.ranged_1:
                    SetAnim(anim, "Attack_1", 0); break;
                case enAnimID.ranged_2:
                    SetAnim(anim, string.Empty, 0); break;
                case enAnimID.ranged_3:
                    SetAnim(anim, string.Empty, 0); break;
                case enAnimID.idle:
                    SetAnim(anim, "Stand", 0); break;
                case enAnimID.stunned:
                    SetAnim(anim, "Stand", 0); break;
                case enAnimID.stand:
                    SetAnim(anim, "Stand", 0); break;
                case enAnimID.run:
                    SetAnim(anim, "Run", 0); break;
                case enAnimID.walk:
                    SetAnim(anim, "Walk",0); break;
                case enAnimID.dash:
                    SetAnim(anim, "Run",0); break;
                case enAnimID.death:
                    SetAnim(anim, "Death",0); break;
                case enAnimID.decay:
                    SetAnim(anim, string.Empty,0); break;
                case enAnimID.channel:
                    SetAnim(anim, "Attack_1",0); break;
                case enAnimID.shoot:
                    SetAnim(anim, "Attack_1",0); break;
                default:
                    SetAnim(anim, "Stand", 0);
                    break;
            }
        }
    }

    /// <summary>
    /// Overwrites the slot for value, so the last call for an ID wins. Run clips are also set to
    /// loop here when the Animation component has a clip of that name.
    /// </summary>
    protected void SetAnim(enAnimID value, string animName, float effectTime = 0)
    {
        AnimationData data = new AnimationData(value, animName, effectTime);
        animationDatas[(int)value] = data;
        if(value == enAnimID.run)
        {
            if(animations && animations[data.animationName])
                animations[data.animationName].wrapMode = WrapMode.Loop;
        }
    }
    public virtual void SetAttachTransforms()
    {
        // Repeats Init's lookups so that this method also works when called on its own.
        if(!animations)
            animations = GetComponentInChildren<Animation>();
        if(!armature && animations)
            armature = animations.transform.Find(armatureName);
        int size = System.Enum.GetValues(typeof(enAttach)).Length;
        attachs = new Transform[size];
        foreach(enAttach attach in System.Enum.GetValues(typeof(enAttach)))
        {
            // If armature is null, Find throws; the empty catch swallows the exception and the
            // null check below gives the slot this object's transform. A bone path that does not
            // exist returns null and ends up with the same fallback.
            try
            {
                switch (attach)
                {
                    case enAttach.origin:
                        attachs[(int)attach] = transform;
                        break;
                    case enAttach.chest:
                        attachs[(int)attach] = armature.Find("Pelvis/Spine0");
                        break;
                    case enAttach.leftHand:
                        attachs[(int)attach] = armature.Find("WristIK_L");
                        break;
                    case enAttach.rightHand:
                        attachs[(int)attach] = armature.Find("WristIK_R");
                        break;
                    case enAttach.shield:
                        attachs[(int)attach] = armature.Find("WristIK_L/Attach_Shield");
                        break;
                    case enAttach.leftFoot:
                        attachs[(int)attach] = armature.Find("FootIK_L");
                        break;
                    case enAttach.rightFoot:
                        attachs[(int)attach] = armature.Find("FootIK_R");
                        break;
                    case enAttach.head:
                        attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head");
                        break;
                    case enAttach.weapon:
                        attachs[(int)attach] = armature.Find("WristIK_R");
                        break;
                    default:
                        attachs[(int)attach] = transform;
                        break;
                }
            }
            catch { }
            
            if (attachs[(int)attach] == null)
            {
                attachs[(int)attach] = transform;
            }
        }
    }

    //do this because we need to get the animation state to see how close it is to the end
    public bool AnimationIsPlaying(enAnimID anim)
    {
        // Unlike Animate, this does not check animations first, so Init must have found an
        // Animation component.
        var name = animationDatas[(int)anim].animationName;
        return animations.IsPlaying(name);
    }
    /// <summary>
    /// If there is no Animation component or no clip with the mapped name, it logs and returns
    /// without changing anything.
    /// </summary>
    public virtual void Animate(enAnimID anim, float fadeTime = 0.2f, float animSpeed = 1f, bool fromStart = false)
    {
        var name = animationDatas[(int)anim].animationName;
        if(animations == null || !animations[name])
        {
            Debug.Log("Animation " + anim.ToString() + " for " + gameObject.name +" not found. Animation Name: " + name);
            return;
        }
        // Run speed is scaled by runSpeedMultiplier and passed to AnimateRun, which starts the
        // clip with a fixed 0.2 s fade.
        if(anim == enAnimID.run)
        {
            animSpeed *= runSpeedMultiplier;
            AnimateRun(animSpeed);
        }
        // Clamped to 0..50, e.g. 60 becomes 50 and -1 becomes 0. The speed is set even when the
        // clip is already playing, so it takes effect at once.
        animations[name].speed = Mathf.Clamp(animSpeed, 0, 50);
        // A clip that is already playing is left alone unless fromStart is set; then every
        // animation is stopped and the clip is faded in again from its beginning.
        if(!animations.IsPlaying(name))
        {
            animations.CrossFade(name, fadeTime);
        }
        else
        {
            if (fromStart)
            {
                animations.Stop();
                animations.CrossFade(name, fadeTime);
            }
        }
    }

    /// <summary>
    /// Uses the same speed clamp as Animate but a fixed 0.2 s fade; it is reached only from
    /// Animate, after the clip has been checked to exist.
    /// </summary>
    void AnimateRun(float animSpeed)
    {
        var name = animationDatas[(int)enAnimID.run].animationName;
        animations[name].speed = Mathf.Clamp(animSpeed, 0, 50);
        if (!animations.IsPlaying(name))
        {
            animations.CrossFade(name,0.2f);
        }
    }
}
