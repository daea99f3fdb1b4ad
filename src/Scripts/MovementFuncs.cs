/*
 * Static helpers that move and turn entities on the ground plane. Move does the work, and the
 * other movers build a flat direction and pass it on.
 */
using UnityEngine;

public static class MovementFuncs
{
    public static void Move(Entity ent, Vector3 dir, float speed = 0, bool rotate = true, float rotSpeed = 0.3f, bool useAnim = true, bool useMod = true, bool useTime = true)
    {
        // Speed defaults to 0, so callers must pass one; speed 4 with a 1.5 speed mod gives 6 and
        // a run animation speed of 1.5.
        speed = speed * (useMod ? ent.buffManager.GetMod(enBuffMod.speed) : 1);
        // Frame time is capped at 0.3 seconds, so one long frame cannot move an entity more than
        // 0.3 times its speed.
        ent.transform.Translate(dir.normalized * speed * (useTime ? Mathf.Min(Time.deltaTime, 0.3f) : 1), Space.World);
        if (rotate)
        {
            RotateToDirection(ent, dir, useTime, rotSpeed);
        }
        if (useAnim) ent.Animate(enAnimID.run, 0.2f, speed / 4);
    }

    public static void BasicMovement(Entity ent, Vector3 movementDir)
    {
        Move(ent, movementDir, ent.moveSpeed);
    }

    public static void MoveTowards(Entity ent, Vector3 target, float speed = 0, bool useTime = true, float rotSpeed = 0.3f)
    {
        var dir = target - ent.pos;
        // Height is dropped so the entity neither climbs nor tilts toward the target.
        dir.y = 0;
        Move(ent, dir, speed, true, rotSpeed, true, true, useTime);
    }

    public static void RotateToPoint(this Entity ent, Vector3 target, bool useTime = false, float rotSpeed = 0.3f)
    {
        var dir = target - ent.pos;
        dir.y = 0;
        RotateToDirection(ent, dir, useTime, rotSpeed);
    }


    public static void RotateToDirection(Entity ent, Vector3 dir, bool useTime = false, float rotSpeed = 0.3f)
    {
        // A zero vector gives no facing, so the rotation is left unchanged.
        if (dir == Vector3.zero) return;
        // With useTime, each call covers rotSpeed of the remaining turn, a fixed fraction per call
        // rather than per second.
        if (useTime)
            ent.transform.rotation = Quaternion.Slerp(ent.transform.rotation, Quaternion.LookRotation(dir), rotSpeed);
        else
            ent.transform.rotation = Quaternion.LookRotation(dir);
    }
}
