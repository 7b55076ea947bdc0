/*
 * Sets a decimal metadata flag on thoughts, under a key built from the brain id and one fixed
 * field constant, to 0 or 1. The base class flips the flag on the single selected thought. Its two
 * subclasses force the flag to 0 or to 1 on every thought in the brain's collection, using a
 * background task that reports progress. SetVisibility is the single place where every route
 * writes the flag. It updates the entry already in the thought's metadata dictionary, or else
 * looks up a stored row, creates one if none exists, and saves it through the brain.
 */
using System.Threading.Tasks;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using System;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Thought.KeepVisibleWhenParent")]
    public class _x__xx_xxxxx______xx_x_x : _xxxxxxx_x__xxxx___xx
    {

        /// <summary>
        /// Three modes drive SetVisibility: the first member flips the current value, the second
        /// always writes 0 and the third always writes 1.
        /// </summary>
        public enum _xxxxxxxx_x__x_xx__xxxx_
        {
            _x___x_xx_x_______x_____,
            __x_x____xxx_xxx_xx____,
            _x_xx______x______x_xx_,
        }

        /// <summary>
        /// Enabled only when the base flag holds and the visibility check below also passes.
        /// </summary>
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            return _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__ && ___x__x_xxx_x_x_xx_x_(context);
        }

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            return (_xxxxxxx_x__xxxx___xx.____xx__xxx_xxx_x______ &&
                    (_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x as WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx).Kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.__x_xx__x_xxxxx____x_);
        }

        /// <summary>
        /// Returns false only when the thought already holds this key with a value of exactly 1. A
        /// missing key or any other value, such as 0 or 2, returns true.
        /// </summary>
        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            var metadata =
                ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)
                 _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._xx__xxx_xxxx___x_x__xx())
                 .____x_xx_xxxxx_x____x(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.Id);
            // The key is derived exactly as in SetVisibility, so this lookup reads the same entry
            // that SetVisibility writes.
            var id = WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxx_x__x__x_xxx___xxx.__xx_xx__x_xx_xx__xxx___
                (_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxx_x__x__x_xxx___xxx.__xxxx__xx__xx_xx_xxxxx_._xx_x_x_xxxxxxxx_x_x_xx);
            if (metadata.___xx___x___x_xxx_xx___x.ContainsKey(id))
            {
                if (metadata.___xx___x___x_xxx_xx___x[id].DecimalValue == (decimal)1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Fetches the selected thought by its Id from the brain's thought collection, so the flag
        /// is set on that stored object rather than on the selection itself.
        /// </summary>
        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            var metadata =
            ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)
             _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._xx__xxx_xxxx___x_x__xx())
             .____x_xx_xxxxx_x____x(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.Id);
            __x___x_xxxxxx_xxx_x__xx(_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx, metadata);
        }

        /// <summary>
        /// Always uses the first mode, so each call flips the flag: 1 becomes 0, and anything else
        /// becomes 1.
        /// </summary>
        public static void __x___x_xxxxxx_xxx_x__xx(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brain, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought)
        {
            SetVisibility(brain, thought, _xxxxxxxx_x__x_xx__xxxx_._x___x_xx_x_______x_____);
        }

        /// <summary>
        /// The work runs in Task.Run and is passed to EnableExceptionLogging; this method returns
        /// at once without waiting for the thoughts to be updated.
        /// </summary>
        protected static void ApplyToAllThoughts(_xxxxxxxx_x__x_xx__xxxx_ mode)
        {
            WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(() =>
            {
                var children =
                    ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)
                     _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._xx__xxx_xxxx___x_x__xx())
                     ._x__xx_xx_xxxxx_xxx_xxx();
                // The id obtained here is handed back to the same object at the end of the task,
                // so the two calls bracket the whole batch.
                var id = _xxxxx_____x_xxxx___x.__x__x__xxxx__xxx_x___x_._x_xx_xx__x__xxx___x__
                    (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("8óéæø³çÃÓ×§®\u00A0²\u008A\u008A\u0099\u0098\u009AlbY}yMzPJZ(9", "ÌK\u0010RrÚÎëh"), 0, false));
                var operationReporter = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__;
                var parentBrainOperation = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx
                        ._xxx_xxxxxxx_x_x_____x_
                        (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u001B\u0012\u0006\u0007\u001BRÀâðöøÏÃÓí«º¹µ²\u0080»\u009B\u009FlYqe{KX", "{<n3ø\u0005¥Úã\u0084"), 0, false),
                            _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_,
                            _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_,
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x._xxxxx_x_x__xx_x_x_,
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.__x_xx___xx__x_x_x__x_);
                // Reported once before the loop, so the operation shows up before any thought has
                // been changed.
                operationReporter._xxx______xxx_____xxxxx_(parentBrainOperation);
                int count = 0;
                // When the collection is empty the loop never runs, so the division below is never
                // reached with a count of zero.
                foreach (var child in children)
                {
                    SetVisibility(_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx, child, mode);
                    count++;
                    // Progress is computed in double and then truncated: 3 of 8 gives 37.5,
                    // reported as 37, and the last child always gives 100.
                    parentBrainOperation.___xx___x__xxx_x___xx_x = (int)((double)count / children.Count * 100);
                    _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(parentBrainOperation);
                }
                // The final status is set only after every child has been processed, then reported
                // with the same operation object.
                parentBrainOperation.____x_x__x_x_xx_x_xxx_x = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.__xx__xxx___x__xxx__xx__;
                operationReporter._xxx______xxx_____xxxxx_(parentBrainOperation);
                // The second mode selects one text with argument 0; any other mode selects a
                // different text with argument 1.
                var idThoughtId = mode == _xxxxxxxx_x__x_xx__xxxx_.__x_x____xxx_xxx_xx____ ? WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("²\u0085\u009Foc:XJH^P[!\u001A:)\u0008\n\u0003\u0013*ìîüÉÁÕËÛÈ", "5}\u000F/8\u0090"), 0, false) : WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("I`xII\0vT\"$6=;0\u0004\u0007\u0012àåõÀöÀÂãÛ³\u00AD¡¢", "G\rÐåbå\r\u0006º\u0093\u0091«*"), 1, false);
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_
                            (idThoughtId,
                            _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_,
                            _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_,
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x._x___xxx__xx_xx___xxxx_,
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_._xx_x__x___xxxx_xx_x));
                // Ends the bracket opened with this id at the start of the task, after all
                // thoughts and reports are done.
                _xxxxx_____x_xxxx___x.__x__x__xxxx__xxx_x___x_._x_x__x__xx__xxx_x_xx_xx(id);
                return;
            }));
        }

        /// <summary>
        /// Every write path in these classes ends here, whether it comes from the single-thought
        /// command or from the batch.
        /// </summary>
        protected static void SetVisibility(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brain, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, _xxxxxxxx_x__x_xx__xxxx_ mode)
        {
            var id = WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxx_x__x__x_xxx___xxx.__xx_xx__x_xx_xx__xxx___(brain.____x_xxxx_____xxx_xxxx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxx_x__x__x_xxx___xxx.__xxxx__xx__xx_xx_xxxxx_._xx_x_x_xxxxxxxx_x_x_xx);

            // If the thought already carries the key in memory, that entry is changed and saved
            // directly, without a lookup in storage.
            if (thought.___xx___x___x_xxx_xx___x.ContainsKey(id))
            {
                int oKValue;
                if (mode == _xxxxxxxx_x__x_xx__xxxx_._x___x_xx_x_______x_____)
                {
                    // Flipping treats only exactly 1 as set: a value of 1 gives 0, while 0 or any
                    // other value gives 1.
                    oKValue =
                        thought.___xx___x___x_xxx_xx___x[id].DecimalValue == (decimal)1 ? 0 : 1;
                }
                else if (mode == _xxxxxxxx_x__x_xx__xxxx_.__x_x____xxx_xxx_xx____)
                {
                    oKValue = (int)0;
                }
                else
                {
                    oKValue = (int)1;
                }
                // The in-memory entry is changed first and the same object is then passed to the
                // brain to save, so both stay in step.
                thought.___xx___x___x_xxx_xx___x[id].DecimalValue = (decimal)oKValue;
                brain._xx_____x________x_xxxx_(thought.___xx___x___x_xxx_xx___x[id]);
                return;
            }
            else
            {
                // Called with the field constant before the stored row is looked up, on the path
                // where the thought has no entry for the key.
                brain._x___x___xxxxx___x__x_
                    (WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxx_x__x__x_xxx___xxx.__xxxx__xx__xx_xx_xxxxx_._xx_x_x_xxxxxxxx_x_x_xx);
                var metadataInDb =
                brain._______x_xxxx__xx__xxxxx(
                    ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)thought).Id,
                    id);
                // No stored row exists, so a new one is built with a value chosen from the mode
                // alone.
                if (metadataInDb == null)
                {
                    // There is no prior value to flip here, so the first mode falls to the else
                    // branch and writes 1, the same result as flipping an absent value.
                    int OKValue;
                    if (mode == _xxxxxxxx_x__x_xx__xxxx_.__x_x____xxx_xxx_xx____)
                    {
                        OKValue = 0;
                    }
                    else
                    {
                        OKValue = 1;
                    }
                    // A new row needs its own Guid, welrelio id, the field id, the source id and
                    // the source kind. It also gets creation and modification times in UTC.
                    metadataInDb = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__
                    {
                        Id = Guid.NewGuid()
                    };
                    ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)metadataInDb).BrainId = brain.____x_xxxx_____xxx_xxxx_;
                    ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)metadataInDb).CreationDateTime = DateTime.UtcNow;
                    ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)metadataInDb).ModificationDateTime = DateTime.UtcNow;
                    metadataInDb.FieldDefinitionId = id;
                    metadataInDb.SourceId =
                        ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)thought).Id;
                    metadataInDb.SourceType = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__.__x___x_xx_x_x___xx__x__)2; //Thought
                    metadataInDb.DecimalValue = OKValue;
                }
                else
                {
                    // An existing stored row follows the same three-way rule as the in-memory
                    // entry above.
                    int decimalvalue;
                    if (mode == _xxxxxxxx_x__x_xx__xxxx_._x___x_xx_x_______x_____)
                    {
                        decimalvalue = metadataInDb.DecimalValue == (decimal)1 ? 0 : 1;
                    }
                    else if (mode == _xxxxxxxx_x__x_xx__xxxx_.__x_x____xxx_xxx_xx____)
                    {
                        decimalvalue = 0;
                    }
                    else
                    {
                        decimalvalue = 1;
                    }
                    metadataInDb.DecimalValue = decimalvalue;
                }
                // Both the new row and the updated existing row are saved through this one call.
                brain._xx_____x________x_xxxx_(metadataInDb);
            }
        }

        /// <summary>
        /// Each character is XORed with (keyChar + i * 7) % 255, because % binds tighter than ^.
        /// Running the method again with the same key restores the input. Only the first four key
        /// characters are used, so the key needs at least four. For example, if those four
        /// characters sum to 300, index 2 is XORed with (300 + 14) % 255 = 59.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The four code points are added as int and then cast to char, which keeps only the
            // low 16 bits of the sum.
            var keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            var temp = encoded.ToCharArray();
            for (var i = 0; i < temp.Length; i++)
            {
                temp[i] = (char)(temp[i] ^ (keyChar + i * 7) % 255);
            }
            return new string(temp);
        }
    }

    [__xx_____xx____x__xx__xx("Thought.AllTypesVisibleWhenParent")]
    public class ___xx_x_x_x__x_xxx_xx_ : _x__xx_xxxxx______xx_x_x
    {
        /// <summary>
        /// Unlike the base class, this class does not depend on the selected thought's kind; it
        /// requires only the two brain-level flags.
        /// </summary>
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            return
                _xxxxxxx_x__xxxx___xx._xx________xx_xx_xx_xxxx &&
                _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__;
        }

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // Always true, so this batch command never hides itself based on the current
            // selection.
            return true;
        }

        /// <summary>
        /// Always false, so this command never reports the per-thought state that the base class
        /// checks.
        /// </summary>
        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            return false;
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // Uses the second mode, writing 0 to every thought in the collection.
            _x__xx_xxxxx______xx_x_x.ApplyToAllThoughts(_xxxxxxxx_x__x_xx__xxxx_.__x_x____xxx_xxx_xx____);
        }
    }

    [__xx_____xx____x__xx__xx("Thought.AllTypesNotVisibleWhenParent")]
    public class __x___x_x_xxxxx___xxx_x : _x__xx_xxxxx______xx_x_x
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            return
                _xxxxxxx_x__xxxx___xx._xx________xx_xx_xx_xxxx &&
                _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__;
        }

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            return true;
        }

        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            return false;
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // Uses the third mode, writing 1 to every thought in the collection.
            _x__xx_xxxxx______xx_x_x.ApplyToAllThoughts(_xxxxxxxx_x__x_xx__xxxx_._x_xx______x______x_xx_);
        }
    }
}
