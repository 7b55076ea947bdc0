/*
 * Holds one change subscription (a kind, the target, parent and brain ids that kind needs, a
 * callback and a delay) and decides whether an incoming change matches it. Each static factory
 * sets one kind and its ids, then Initialize gives the subscription a fresh Id, its name, latency
 * and callback. DelayMilliseconds is only filled when the Latency setter runs, which Initialize
 * does. The instance and static Matches share one test, and the stored Kind decides which ids it
 * compares.
 */
using System;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public class ChangeSubscription
    {
        /// <summary>
        /// Written only by the Latency setter. The property has no getter, so callers see the level
        /// only through DelayMilliseconds.
        /// </summary>
        private LatencyLevel latency;

        public Guid Id { get; set; }

        public Guid TargetId { get; set; }

        public Guid ParentId { get; set; }

        public Guid BrainId { get; set; }

        public _____x_x_x__x_____xxxx Kind { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The constructor sets this to -1; HasProgress decides which values count as in progress.
        /// </summary>
        public int Progress { get; set; }

        public LatencyLevel Latency
        {
            set
            {
                latency = value;
                // Levels map to milliseconds as None 0, Immediate 1, Short 500, Medium 2000 and
                // Long 3000. Any value cast outside the five named levels keeps this default of 1.
                int delay = 1;
                switch (latency)
                {
                    case LatencyLevel.None:
                        delay = 0;
                        break;
                    case LatencyLevel.Immediate:
                        delay = 1;
                        break;
                    case LatencyLevel.Short:
                        delay = 500;
                        break;
                    case LatencyLevel.Medium:
                        delay = 2000;
                        break;
                    case LatencyLevel.Long:
                        delay = 3000;
                        break;
                }
                DelayMilliseconds = delay;
            }
        }

        /// <summary>
        /// The private setter means only assigning Latency changes this. A subscription made with
        /// the public constructor and no latency keeps 0.
        /// </summary>
        public int DelayMilliseconds { get; private set; }

        /// <summary>
        /// True only for 0 through 99. The initial -1 and any value of 100 or more both report no
        /// progress; for example, Progress 100 gives false.
        /// </summary>
        public bool HasProgress { get { return Progress > -1 && Progress < 100; } }

        public ChangeSubscription() { Progress = -1; }
        public _x_xx_x___xx_xx___x_x__ Callback { get; set; }
        public int Order { get; set; }
        public _x_xx_x___xx_xx___x_x__ SecondaryCallback { get; set; }

        /// <summary>
        /// Passes this subscription to the static Matches, where the meaning of each null argument
        /// is handled.
        /// </summary>
        public bool Matches(System.Guid brainId, System.Nullable<System.Guid> targetId,
                            System.Nullable<System.Guid> parentId,
                            System.Nullable<_____x_x_x__x_____xxxx> kind)
        {
            return Matches(this, brainId, targetId, parentId, kind);
        }

        public enum LatencyLevel
        {
            None = 0, Immediate = 1, Short = 2, Medium = 3, Long = 4
        }

        public static ChangeSubscription CreateForAll(string name,
                                                      LatencyLevel latency,
                                                      _x_xx_x___xx_xx___x_x__ callback)
        {
            // This kind matches every change whatever its ids, so no id fields are set.
            return Initialize(new ChangeSubscription() { Kind = _____x_x_x__x_____xxxx.___xx___x_x__xxxxxx_xxx_ },
                              name, latency, callback);
        }
        public static ChangeSubscription CreateForTarget(string name, Guid targetId,
                                                         LatencyLevel latency,
                                                         _x_xx_x___xx_xx___x_x__ callback)
        {
            return Initialize(new ChangeSubscription()
                              {
                                  Kind = _____x_x_x__x_____xxxx._xxx_x_x__xx__xx_x_x_xxx,
                                  TargetId = targetId
                              }, name, latency, callback);
        }
        /// <summary>
        /// Sets the same fields as CreateForTarget and differs only in Kind. Matches treats both
        /// kinds alike by comparing TargetId alone.
        /// </summary>
        public static ChangeSubscription CreateForRelatedTarget(string name, Guid targetId,
                                                                LatencyLevel latency,
                                                                _x_xx_x___xx_xx___x_x__ callback)
        {
            return Initialize(new ChangeSubscription()
                              {
                                  Kind = _____x_x_x__x_____xxxx.____xx_xx__xxxx__xxxx__x,
                                  TargetId = targetId
                              }, name, latency, callback);
        }
        /// <summary>
        /// A match needs both ParentId and BrainId to equal the incoming values.
        /// </summary>
        public static ChangeSubscription CreateForParentInBrain(string name, Guid parentId, Guid brainId,
                                                                LatencyLevel latency,
                                                                _x_xx_x___xx_xx___x_x__ callback)
        {
            return Initialize(new ChangeSubscription()
                              {
                                  Kind = _____x_x_x__x_____xxxx.__xxx_x__x__xxx___xxx__x,
                                  ParentId = parentId,
                                  BrainId = brainId
                              }, name, latency, callback);
        }
        public static ChangeSubscription CreateForBrain(string name, Guid brainId,
                                                        LatencyLevel latency,
                                                        _x_xx_x___xx_xx___x_x__ callback)
        {
            return Initialize(new ChangeSubscription()
                              {
                                  Kind = _____x_x_x__x_____xxxx.__x_x____x_xx__xx_xxx___,
                                  BrainId = brainId
                              }, name, latency, callback);
        }

        /// <summary>
        /// Common tail of every factory. Latency goes through its setter so DelayMilliseconds is
        /// computed here. Order and SecondaryCallback stay at their defaults.
        /// </summary>
        private static ChangeSubscription Initialize(ChangeSubscription subscription, string name,
                                                     LatencyLevel latency,
                                                     _x_xx_x___xx_xx___x_x__ callback)
        {
            subscription.Id = Guid.NewGuid();
            subscription.Name = name;
            subscription.Latency = latency;
            subscription.Callback = callback;
            return subscription;
        }

        /// <summary>
        /// When kind is given, it must equal the stored Kind first; a null kind skips that check.
        /// The stored Kind then picks which ids to compare, and any other Kind returns false.
        /// brainId is only read for the two brain-scoped kinds.
        /// </summary>
        public static bool Matches(ChangeSubscription subscription, Guid brainId,
                                   Guid? targetId,
                                   Guid? parentId,
                                   _____x_x_x__x_____xxxx? kind)
        {
            if (kind.HasValue && subscription.Kind != kind.Value)
            {
                return false;
            }
            if (subscription.Kind == _____x_x_x__x_____xxxx.___xx___x_x__xxxxxx_xxx_)
            {
                return true;
            }
            // Comparing a Guid with a Guid? is lifted, so a null targetId never equals the stored
            // id. For example, with TargetId A, Matches(b, null, null, null) falls through every
            // branch to false.
            if (subscription.Kind == _____x_x_x__x_____xxxx._xxx_x_x__xx__xx_x_x_xxx
                && subscription.TargetId == targetId)
            {
                return true;
            }
            if (subscription.Kind == _____x_x_x__x_____xxxx.__xxx_x__x__xxx___xxx__x
                && subscription.ParentId == parentId
                && subscription.BrainId == brainId)
            {
                return true;
            }
            if (subscription.Kind == _____x_x_x__x_____xxxx.__x_x____x_xx__xx_xxx___
                && subscription.BrainId == brainId)
            {
                return true;
            }
            if (subscription.Kind == _____x_x_x__x_____xxxx.____xx_xx__xxxx__xxxx__x
                && subscription.TargetId == targetId)
            {
                return true;
            }
            return false;
        }

    }
}
