/*
 * Timed object that fires its owning skill's second effect. `CreateBlast` instantiates a prefab,
 * adds this component if missing, and sets the owner, skill, life and optional scale. `Update`
 * counts life down on unpaused frames; once it drops below zero, the object is hidden and
 * `SecondEffect` is called.
 */
using UnityEngine;

namespace NsSkill
{
    public class BlastObject : MonoBehaviour
    {
        private float life;

        [HideInInspector]
        public Entity owner;

        [HideInInspector]
        public Skill owningSkill;

        [HideInInspector]
        public float radius = 1f;

        private void Awake()
        {
        }

        private void Update()
        {
            if (GameC.paused)
            {
                return;
            }

            life -= Time.deltaTime;

            // `Remove` disables this component first, so `Update` stops and `SecondEffect` is
            // called only once.
            if (life < 0)
            {
                Remove();
                Effect();
            }
        }

        private void Effect()
        {
            owningSkill.SecondEffect();
        }

        private void Remove()
        {
            enabled = false;

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }

            // The object lives at least 0.1 seconds; particles with start lifetimes of 0.5 and 1.2
            // keep it for 1.2 seconds so emitted particles can fade.
            float max = 0.1f;

            foreach (var renderer in GetComponentsInChildren<MeshRenderer>())
            {
                renderer.enabled = false;
            }

            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
            {
                ps.enableEmission = false;

                if (ps.startLifetime > max)
                {
                    max = ps.startLifetime;
                }
            }

            Destroy(gameObject, max);
        }

        public static BlastObject CreateBlast(Skill Source, GameObject BlastPrefab, float Life, Vector3 Position, Quaternion Dir, float Radius, bool MultiplySizeByRadius)
        {
            GameObject blastBody = Instantiate(BlastPrefab, Position, Dir);
            BlastObject blast = blastBody.AddComponentIfMissing<BlastObject>();

            blast.owningSkill = Source;
            // A life of zero or less triggers on the first unpaused frame.
            blast.life = Life;
            blast.owner = Source.owner;

            if (MultiplySizeByRadius)
            {
                // Sets the scale to `Radius` on every axis, replacing the prefab's own scale.
                blast.transform.localScale = Radius * Vector3.one;
            }

            return blast;
        }
    }
}
