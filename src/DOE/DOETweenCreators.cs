/*
 * Turns flat float arrays into tween creators and back, and makes DOTween tweens from those
 * creators. Each DOEData holds a creator type tag and a float list; LoadTweenCreators picks a
 * creator from the Makers table by that tag, points a DOEDataReader at the floats and lets the
 * creator's Translate pull its fields in order. DOEDataWriter has the same calls but appends, so
 * one Translate method describes both directions and the order it visits fields is the storage
 * layout. CreateTween then builds the tween for a target and applies either a named ease or a
 * custom curve.
 */
using System;
using UnityEngine;
using DG.Tweening;
using RC2;

namespace DOE
{
    [Serializable]
    public class DOEListOfTweenCreators
    {
        /// <summary>
        /// Происходит десериализация.
        /// Field согласно документации не поддерживает 
        /// сериализацию
        /// Так как поле требуго только для работы алгоритма 
        /// такая реализация допустима
        /// </summary>
        [NonSerialized]
        public DOETweenCreator[] creators;

        /// <summary>
        /// Saved form of the creators, one entry per creator, rebuilt into creators by
        /// LoadTweenCreators.
        /// </summary>
        [SerializeField]
        public DOEData[] serializableData = new DOEData[0];

        public virtual string Name
        {
            get
            {
                return "None";
            }
        }

        public void LoadTweenCreators(DOEDataReader reader = null)
        {
            // The array is replaced rather than merged, so after this call creators matches
            // serializableData one to one.
            creators = new DOETweenCreator[serializableData.Length];
            if (reader == null)
            {
                reader = new DOEDataReader();
            }
            for (int i = 0; i < serializableData.Length; i++)
            {
                var data = serializableData[i];
                // Make indexes Makers by the enum's integer value, so the position of each maker
                // must follow the order of DOETweenCreatorTypes.
                var creator = DOETweenCreators.Make(data.Type);
                // The reader is rewound for each entry because every entry has its own float array
                // starting at index zero.
                reader.Reset(data);
                creator.Translate(reader);
                creators[i] = creator;
            }
        }
    }

    [Serializable]
    public class DOEData
    {

        [SerializeField]
        public DOETweenCreatorTypes Type;

        [SerializeField]
        public bool forSave;

        [SerializeField]
        public float[] Data;
    }

    public class DOEDataReader : DOEDataProcessor
    {

        float[] data;

        /// <summary>
        /// Index of the next float; each read call advances it by the number of floats it takes,
        /// and reading past the array end throws IndexOutOfRangeException.
        /// </summary>
        int floatPointer;

        public void Reset(DOEData data)
        {
            this.data = data.Data;
            Reset();
        }

        public void Reset()
        {
            floatPointer = 0;
        }

        /// <summary>
        /// The name argument is ignored here; it lets reader and writer share one set of calls so
        /// Translate can drive either.
        /// </summary>
        public void Float(string name, ref float value)
        {
            value = data[floatPointer++];
        }

        public void RangFloat(string name, ref float value1, ref float value2)
        {
            value1 = data[floatPointer++];
            value2 = data[floatPointer++];
        }

        public void Vector2(string name, ref Vector2 value)
        {
            value.x = data[floatPointer++];
            value.y = data[floatPointer++];
        }


        public void Vector3(string name, ref Vector3 value)
        {
            value.x = data[floatPointer++];
            value.y = data[floatPointer++];
            value.z = data[floatPointer++];
        }

        public void Color(string name, ref Color value)
        {
            value.r = data[floatPointer++];
            value.g = data[floatPointer++];
            value.b = data[floatPointer++];
            value.a = data[floatPointer++];
        }

        public void Ears(string name, ref Ease ease, string curveName, ref AnimationCurve curve)
        {
            // The ease is stored as a float and cast back; only Ease.INTERNAL_Custom is followed
            // by curve data, a key count and then four floats per key in the order time, value,
            // inTangent, outTangent. A two-key curve therefore takes 1 + 1 + 8 = 10 floats. For
            // other eases the curve argument is left unchanged.
            ease = (Ease)data[floatPointer++];
            if (ease == Ease.INTERNAL_Custom)
            {
                curve = new AnimationCurve();
                int countOfKeys = (int)data[floatPointer++];
                for (int i = 0; i < countOfKeys; i++)
                {
                    curve.AddKey(new Keyframe(
                        data[floatPointer++],
                        data[floatPointer++],
                        data[floatPointer++],
                        data[floatPointer++]));
                }
            }
        }
    }

    public class DOEDataWriter : DOEDataProcessor
    {

        /// <summary>
        /// Grows as Translate visits fields; Reset clears it before another creator is written.
        /// </summary>
        System.Collections.Generic.List<float> data = new System.Collections.Generic.List<float>();

        public void Reset()
        {
            data.Clear();
        }

        public void Float(string name, ref float value)
        {
            data.Add(value);
        }

        public void RangFloat(string name, ref float value1, ref float value2)
        {
            data.Add(value1);
            data.Add(value2);
        }

        public void Vector2(string name, ref Vector2 value)
        {
            data.Add(value.x);
            data.Add(value.y);
        }

        public void Vector3(string name, ref Vector3 value)
        {
            data.Add(value.x);
            data.Add(value.y);
            data.Add(value.z);
        }

        public void Color(string name, ref Color value)
        {
            data.Add(value.r);
            data.Add(value.g);
            data.Add(value.b);
            data.Add(value.a);
        }

        public void Ears(string name, ref Ease ease, string curveName, ref AnimationCurve curve)
        {
            data.Add((float)ease);
            if (ease == Ease.INTERNAL_Custom)
            {
                if (curve == null)
                {
                    // A missing curve is written as a straight line from (0,0) to (1,1), and since
                    // it is passed by ref the caller's field receives that curve too.
                    curve = AnimationCurve.Linear(0, 0, 1, 1);
                }
                int countOfKeys = curve.length;
                // The key count is stored as a float so the reader can take it from the same array
                // and cast it back to int.
                data.Add(countOfKeys);
                for (int i = 0; i < countOfKeys; i++)
                {
                    Keyframe key = curve[i];
                    data.Add(key.time);
                    data.Add(key.value);
                    data.Add(key.inTangent);
                    data.Add(key.outTangent);
                }
            }
        }

        public float[] ToArray()
        {
            // Returns a new array, so later writes do not alter data already stored in a DOEData.
            return data.ToArray();
        }
    }

    public static class DOETweenCreators
    {
        public delegate DOETweenCreator MakeCreator();

        /// <summary>
        /// Position in this array is the creator type: Make calls the entry at (int)type, and an
        /// out-of-range type throws.
        /// </summary>
        public static readonly MakeCreator[] Makers = new MakeCreator[]
        {
            () => new DOERangMove(),
            () => new DOERangLocalMove(),
            () => new DOERangRotate(),
            () => new DOERangLocalRotate(),
            () => new DOERangScale(),
            () => new DOERangFade(),
            () => new DOEFade(),
            () => new DOEScale(),
        };

        public static DOEDataTranslator[] Translators
        {
            get
            {
                // Built on first access with one instance from each maker; these instances are
                // separate from the ones Make returns.
                if (translatorsCache == null)
                {
                    translatorsCache = new DOEDataTranslator[Makers.Length];
                    for (int i = 0; i < Makers.Length; i++)
                    {
                        translatorsCache[i] = Makers[i]();
                    }
                }
                return translatorsCache;
            }
        }

        static DOEDataTranslator[] translatorsCache = null;

        public static DOETweenCreator Make(DOETweenCreatorTypes type)
        {
            return Makers[(int)type]();
        }
    }

    [Serializable]
    public abstract class DOETweenCreator : DOEDataTranslator
    {
        /// <summary>
        /// Starts as an empty action so it can be invoked without a null check.
        /// </summary>
        public Action OnChange = () => { return; };

        public float Duration;
        public Ease Ease;
        public AnimationCurve Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

        public virtual void Translate(DOEDataProcessor p)
        {
            // Duration and ease data come first in every creator's layout; subclasses add their
            // fields after calling base.
            p.Float("Duration", ref Duration);
            p.Ears("Ears", ref Ease, "Curve", ref Curve);
        }


        public abstract DOETweenCreatorTypes Type
        {
            get;
        }

        protected abstract Tween createTween(MonoBehaviour target);

        public Tween CreateTween(MonoBehaviour target)
        {
            Tween tween = createTween(target);

            // A custom ease uses Curve instead of a named ease; any other value is applied as the
            // ease itself.
            if (Ease == Ease.INTERNAL_Custom)
            {
                tween.SetEase(Curve);
            }
            else
            {
                tween.SetEase(Ease);
            }

            return tween;
        }
    }

    public abstract class DOERangVector : DOETweenCreator
    {
        protected Vector3 from;
        protected Vector3 to;

        public override void Translate(DOEDataProcessor p)
        {
            // Layout for ranged vectors: Duration, ease data, then From and To as three floats
            // each; with a named ease that is 1 + 1 + 3 + 3 = 8 floats.
            base.Translate(p);
            p.Vector3("From", ref from);
            p.Vector3("To", ref to);
        }
    }

    [Serializable]
    public class DOERangMove : DOERangVector
    {

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.RandMove;
            }
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            // The end position comes from RC2Utill.GetRandomVector3(from, to) when the tween is
            // made and stays fixed for that tween, so restarting replays the same world-space
            // target.
            return target.transform.DOMove(RC2Utill.GetRandomVector3(from, to), Duration);
        }
    }

    [Serializable]
    public class DOERangLocalMove : DOERangVector
    {

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.RandLocalMove;
            }
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            // Same as DOERangMove but the end position is in the parent's local space.
            return target.transform.DOLocalMove(RC2Utill.GetRandomVector3(from, to), Duration);
        }
    }
}
