using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_
{
    /// <summary>
    ///     Look dictionary for Thoughts that will be used by multiple services for accessing Thought objects from thought ids
    /// </summary>
    public abstract class ThoughtLookUp<TThought> where TThought : _x_xx_x____x__x_x______, IKeyedItem<Guid>, ITypedEntity
    {
        #region Variables
        /// <summary>
        /// Lookup table mapping thought ids to thought objects.
        /// </summary>
        private Dictionary<Guid, TThought> _lookup;

        /// <summary>
        /// DataSet if used as a LookUp set
        /// </summary>
        private _xx_xx_x_xxxxx_xx__xx_x_<TThought, System.Guid>
            _dataSet;

        /// <summary>
        /// Method for applying values of the source thought to the target thought
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        protected abstract void _xxxxxxxx___x__xx__x(TThought source, TThought target);

        /// <summary>
        /// DataSet if used as a LookUp set
        /// </summary>
        public _xx_xx_x_xxxxx_xx__xx_x_<TThought, System.Guid>
            _x_xx_x__xx_x_
        {
            get
            {
                return _dataSet;
            }
        }

        /// <summary>
        /// Determine if Thought look up was filled from a data set
        /// </summary>
        public bool _xxx__xx___xxxx________ { get; private set; }

        public int _xx__x_x___xxxxx_xx___x
        {
            get
            {
                if (!_xxx__xx___xxxx________)
                {
                    return 0;
                }

                return _lookup.Count;
            }
        }
        #endregion Variables

        #region Sync

        private object _sync = new object();
        #endregion Sync

        public ThoughtLookUp()
        {
            ___xx__x_x___x__x____x_();
        }

        public void ___xx__x_x___x__x____x_()
        {
            _lookup = new Dictionary<Guid, TThought>();
            _dataSet = new _xx_xx_x_xxxxx_xx__xx_x_<TThought, Guid>();
            _xxx__xx___xxxx________ = false;
        }

        #region DataSet Support

        /// <summary>
        ///     Method for using ThoughtLookUp with Database
        /// </summary>
        public void ___xxxxx_xxx___xx__xx_x(
            _xx_xx_x_xxxxx_xx__xx_x_<TThought, Guid> rootSet)
        {
            //Lock dictionary while finding all thoughts with ids
            lock (_sync)
            {
                _xxx__xx___xxxx________ = true;
                _dataSet = rootSet;

                //Create look up dictionary
                _lookup = new Dictionary<Guid, TThought>();

                //Create queue for traversing links
                var queue = new Queue<_xx_xx_x_xxxxx_xx__xx_x_<TThought, Guid>>();

                //Add root set to queue
                queue.Enqueue(rootSet);

                //Process all sets in queue until empty
                while (queue.Count > 0)
                {
                    //Remove set from queue
                    var current = (_x__xx__xxx_xx__x___x_<TThought>)queue.Dequeue();
                    TThought parent = current._xx__xxx__xx_xxx_x_xx_x;

                    foreach (_xx_xx_x_xxxxx_xx__xx_x_<TThought, Guid> child in
                        current.__x_x_xxxxx_xxx__x_____x)
                    {
                        //Get thought from linked set
                        TThought thought = ((_x__xx__xxx_xx__x___x_<TThought>)child)._xx__xxx__xx_xxx_x_xx_x;

                        if (_lookup.ContainsKey(
                            (thought as _x_xx_x____x__x_x______).Id))
                        {
                            Logger.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(DecodeString("íÌß¯£²ø«\u0094\u0088\u0091Ûwxt}?BH@^!=53~HL\u001A\u001DïçýÿóÃ\u008BÑÀ£«§¶ü\u008F\u0083\u009F\u0093.", "°5\u009F)\u00AD³>Æ"), Array.Empty<object>()), 63);
                        }
                        else
                        {
                            //Apply parent values to thought
                            _xxxxxxxx___x__xx__x(parent, thought);

                            //Add thought to dictionary
                            _lookup.Add(
                                (thought as _x_xx_x____x__x_x______).Id,
                                thought);

                            //Add linked set to queue
                            queue.Enqueue(child);
                        }
                    }
                }
            }
        }
        #endregion DataSet support

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = value.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        #region Methods
        /// <summary>
        ///     Method for using ThoughtLookUp without Database 
        /// </summary>       
        public void _xxxxxxxx___x__xx__x(TThought thought)
        {
            TThought typeThought = default(TThought);
            if (thought.TypeId.HasValue)
            {
                if (!thought.TypeId.Value.Equals(Guid.Empty))
                {
                    if (!_lookup.ContainsKey(thought.TypeId.Value))
                        return;                    

                    typeThought = _lookup[thought.TypeId.Value];                   
                }
            }

            _xxxxxxxx___x__xx__x(typeThought, thought);
        }


        /// <summary>
        ///     Retrieve list of Thoughts
        /// </summary>
        public List<TThought> __xx__x____x_______x__x()
        {
            return _lookup.Values.ToList();
        }

        /// <summary>
        ///     Determine if Thought with GUID is in Thought look up table
        /// </summary>
        public bool __x__xxx__xx_xxxx_x____x(Guid id)
        {
            return _lookup.ContainsKey(id);
        }

        /// <summary>
        ///     Retrieve Thought by GUID from Thought look up table
        /// </summary>
        public TThought _xxx__x_xx___xxxx___xxxx(Guid id)
        {
            if (_lookup.ContainsKey(id))
            {
                return _lookup[id];
            }

            return default(TThought);
        }

        #endregion Methods

        private static readonly ILogger Logger = ___x__xxxxxx_x_x_xx_xx.GetLogger(DecodeString("õÀÊôÏ¥¢¼÷£\u0088\u009C\u0090ÒIdv|L\tzG]-98=1\u0012C=\u000FçäÄåûÀ", ""));
    }

    public class _xxxxx___xx__xxx_x__xx__ : ThoughtLookUp<_xxxxxx____x_x__x__xxxxx>
    {
        protected override void _xxxxxxxx___x__xx__x(_xxxxxx____x_x__x__xxxxx source, _xxxxxx____x_x__x__xxxxx target)
        {
            target._xx_xxxxx_x_xxx_______x = target.Name;
            target._x__xxxxx_x_xxx_x_____x = target.________xx_xx_xx____x_;
            target.__x_x_xx__xx_xxx__xxxxx_ = target.Thickness;
            target.____x_xxxx__x_x_x___ = target.Direction;

            if (source != null)
            {
                if (string.IsNullOrEmpty(target._xx_xxxxx_x_xxx_______x))
                {
                    target._xx_xxxxx_x_xxx_______x = source._xx_xxxxx_x_xxx_______x;
                }

                if (!target._x__xxxxx_x_xxx_x_____x.HasValue)
                {
                    target._x__xxxxx_x_xxx_x_____x = source._x__xxxxx_x_xxx_x_____x;
                }

                if (target.__x_x_xx__xx_xxx__xxxxx_ == -1)
                {
                    target.__x_x_xx__xx_xxx__xxxxx_ = source.__x_x_xx__xx_xxx__xxxxx_;
                }

                if (target.____x_xxxx__x_x_x___ == -1)
                {
                    target.____x_xxxx__x_x_x___ = source.____x_xxxx__x_x_x___;
                }
            }
        }
    }
}
