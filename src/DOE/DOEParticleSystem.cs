/*
 * Spawns pooled copies of particle prefabs and animates each copy with its own DOTween tweens,
 * built from the serialized tween creators of each DOEParticle entry. DOECommit walks types and
 * pairs each entry by index with a PoolOfParticles, which in turn pairs each prefab with a Pool of
 * instances. Every instance gets one tween per creator, and all of them go into the shared tweens
 * list. The longest creator duration becomes maxDuration, which the animation controller reads as
 * the run length. Play, restart, rewind, complete and kill then act on the whole list at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RC2;
using DG.Tweening;

namespace DOE
{
    [AddComponentMenu("DOE/DOEParticleSystem")]
    public class DOEParticleSystem : MonoBehaviour, IDOEExecutable
    {

        [SerializeField]
        public List<DOEParticle> types = new List<DOEParticle>();

        /// <summary>
        /// Longest creator Duration over all particles, recomputed by each DOECommit; the
        /// controller reads it through a lambda, so a later commit changes the reported duration.
        /// </summary>
        float maxDuration;

        DOEControllerOfAnimationProcess<DOEParticleSystem> controller;
        DOEAbstractManager sourceCache;

        /// <summary>
        /// Tweens of every pooled particle, made with auto-kill off so they survive completion and
        /// can be replayed or rewound.
        /// </summary>
        List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// One entry per element of types, matched by index and kept across commits so pooled
        /// instances are reused.
        /// </summary>
        List<PoolOfParticles> pools = new List<PoolOfParticles>();

        public DOEAbstractManager Source
        {
            get { return sourceCache; }
            set { sourceCache = value; }
        }

        void Awake()
        {
            // OnEnable is also handed to SequenceInitializer at the last priority, so the commit
            // check can run from that sequence as well as from Unity's enable.
            SequenceInitializer.AddInitialization(SequenceInitializer.Priority.last, "(658335) DOEParticleSystem name:" + name, OnEnable);

            controller = new DOEControllerOfAnimationProcess<DOEParticleSystem>(this);
            controller.Duration = () => { return maxDuration; };
            controller.ComplateTween = DOEComplate;
        }

        void OnEnable()
        {
            // Commits only when some entry of types has no pool yet, as on the first enable or
            // after types grew; later enables keep the existing tweens.
            if (pools.Count < types.Count)
            {
                DOECommit();
            }
        }

        public void DOEPlay()
        {
            // A refused run leaves the current tweens going.
            if (!controller.TryRun())
            {
                return;
            }

            foreach (Tween tween in tweens)
            {
                tween.Play();
            }
        }

        public void DOERestart()
        {
            if (!controller.TryRun())
            {
                return;
            }

            foreach (Tween tween in tweens)
            {
                tween.Restart(true);
            }
        }

        public void DOERewind()
        {
            controller.ForceStop();
            foreach (Tween tween in tweens)
            {
                tween.Rewind(true);
            }
        }

        public void DOEComplate()
        {
            foreach (Tween tween in tweens)
            {
                tween.Complete();
            }
        }

        public void DOEKill()
        {
            foreach (Tween tween in tweens)
            {
                // Rewinding before Kill(false) puts each particle back at its start values, and
                // false kills without jumping to the end.
                tween.Rewind(true);
                tween.Kill(false);
            }
            tweens.Clear();
        }


        public void DOECommit()
        {
            // Old tweens are cleared first because each commit appends a fresh set for every
            // particle.
            DOEKill();

            maxDuration = 0;
            for (int i = 0; i < types.Count; i++)
            {
                DOEParticle type = types[i];
                PoolOfParticles pool;
                if (pools.Count <= i)
                {
                    pool = new PoolOfParticles(type);
                    pools.Add(pool);
                }
                else
                {
                    pool = pools[i];
                }

                maxDuration = Mathf.Max(maxDuration, pool.InitPools(tweens));
            }

            // Rewinding leaves the new tweens paused at their start, ready for DOEPlay or
            // DOERestart.
            DOERewind();
        }

        [Serializable]
        public class DOEParticle : DOEListOfTweenCreators
        {
            [SerializeField]
            public List<MonoBehaviour> Prefabs = new List<MonoBehaviour>();

            [SerializeField]
            public uint CountOfParticles;

            public override string Name
            {
                get
                {
                    if (Prefabs.Count == 0 || Prefabs[0] == null)
                        return "None";
                    else
                        return Prefabs[0].name;
                }
            }

            public float Init(List<Tween> tweens, MonoBehaviour particle)
            {
                float duration = 0;

                if (creators == null)
                {
                    // Creators are built once from serializableData and then shared by every
                    // particle of this type; while the static reader is null, LoadTweenCreators
                    // makes its own.
                    LoadTweenCreators(reader);
                }

                foreach (DOETweenCreator creator in creators)
                {
                    duration = Mathf.Max(duration, creator.Duration);
                    // Each CreateTween call makes a tween for this particle alone, so values
                    // chosen at creation, such as a ranged move's endpoint, belong to this
                    // particle.
                    tweens.Add(creator.CreateTween(particle).SetAutoKill(false));
                }

                return duration;
            }

            static DOEDataReader reader;
        }
        private class PoolOfParticles
        {

            DOEParticle type;

            List<Pool<MonoBehaviour>> pools = new List<Pool<MonoBehaviour>>();

            public PoolOfParticles(DOEParticle type)
            {
                this.type = type;
            }

            public float InitPools(List<Tween> tweens)
            {
                float duration = 0;

                for (int i = 0; i < type.Prefabs.Count; i++)
                {
                    Pool<MonoBehaviour> pool;
                    MonoBehaviour prefab = type.Prefabs[i];
                    if (pools.Count <= i)
                    {
                        pool = new Pool<MonoBehaviour>(prefab, true);
                        pools.Add(pool);
                    }
                    else
                    {
                        pool = pools[i];
                    }

                    // Each prefab's pool is set to CountOfParticles; with 2 prefabs, a count of 5
                    // and 3 creators, one commit adds 2 × 5 × 3 = 30 tweens if each pool yields 5
                    // items.
                    pool.Count = (int)type.CountOfParticles;


                    foreach (MonoBehaviour item in pool)
                    {
                        // Resetting the local position puts every instance back at the parent's
                        // origin, so moves start from the emitter even after an earlier run.
                        item.transform.localPosition = Vector3.zero;
                        duration = Mathf.Max(duration, type.Init(tweens, item));
                    }
                }

                return duration;
            }
        }
    }
}
