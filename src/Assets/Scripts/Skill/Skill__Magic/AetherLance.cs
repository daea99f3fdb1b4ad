/*
 * Spawns a lance at the launch attach point with all its mesh renderers hidden, then reveals its
 * parts outward. A radius from the origin grows by `lanceGrowSpeed` per second, and each part
 * inside it is shown with a summon effect. After `lanceFullLengthTime` the same sweep hides the
 * parts at `lanceBreakSpeed`, then the lance is destroyed.
 */
using System.Collections;
using UnityEngine;

namespace NsSkill
{
    public class AetherLance : Skill
    {
        public float lanceLength;
        public GameObject lanceObject;
        public GameObject lancePartSummonEffect;
        public float lanceFullLengthTime;
        public float lanceGrowSpeed = 10;
        public float lanceBreakSpeed = 20;

        public override void SkillEffect()
        {
            StartCoroutine(LanceCoroutine());
        }

        IEnumerator LanceCoroutine()
        {
            Vector3 originPos = owner.GetAttach(launchTransform).position;
            GameObject lance = Instantiate(lanceObject, originPos, owner.rot);

            MeshRenderer[] meshRenderers = lance.GetComponentsInChildren<MeshRenderer>();
            foreach (var mr in meshRenderers)
            {
                mr.enabled = false;
            }

            // The radius is a distance from `originPos`; with a grow speed of 10 and a length of
            // 5, the reveal takes about half a second.
            float radius = 0;
            //Affixing pros growing
            while (radius < lanceLength)
            {
                radius += Time.deltaTime * lanceGrowSpeed;

                foreach (var mr in meshRenderers)
                {
                    Vector3 mrPos = mr.transform.position;

                    // The enabled check makes each part show its effect once per sweep.
                    if (!mr.enabled && Vector3.Distance(mrPos, originPos) < radius)
                    {
                        Effect.Create(lancePartSummonEffect, mrPos, 0, true);
                        mr.enabled = true;
                    }
                }

                // Waits one frame so the growth follows frame time.
                yield return null;
            }

            //Wait some time
            yield return new WaitForSeconds(lanceFullLengthTime);

            //Affixing pros breaking
            radius = 0;
            while (radius < lanceLength)
            {
                radius += Time.deltaTime * lanceBreakSpeed;

                foreach (var mr in meshRenderers)
                {
                    Vector3 mrPos = mr.transform.position;

                    // Only parts that were shown are hidden again, each with the same effect.
                    if (mr.enabled && Vector3.Distance(mrPos, originPos) < radius)
                    {
                        Effect.Create(lancePartSummonEffect, mrPos, 0, true);
                        mr.enabled = false;
                    }
                }

                yield return null;
            }

            // Destroyed only after the break sweep has run.
            Destroy(lance);
        }
    }
}
