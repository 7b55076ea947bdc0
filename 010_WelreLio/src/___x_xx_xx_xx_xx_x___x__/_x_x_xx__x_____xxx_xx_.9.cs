/*
 * Pulls one sync event for a given version from a shared service member and turns it into a single
 * ChangeSet that is published through ChangeNotifier only when at least one branch added
 * something. Thought events and link events are filtered by version sign and then sorted by kind.
 * Removed, changed and moved thoughts, link changes and several boolean flags on the sync event
 * each add their own entry. Forgotten thoughts are split by a lookup: those it finds are reported
 * as changed, and the others are handed to a separate method after publishing. The remaining
 * methods upload an asset, store a setting, find a thought's Notes path, or load a thought through
 * the same service member.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyncEvent = WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____.__x___xxx________x_x__;
using SyncEventResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____.__x___xxx________x_x__>;
using SyncEventResultCheck = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____.__x___xxx________x_x__>>;
using EventData = WelreLio._xxx_____xx_x_x_xx__x._xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx;
using LinkEventData = WelreLio._xxx_____xx_x_x_xx__x._xxxx_xxxx_xx___xx_xx_xx.__xxx________x__xx_____;
using EventDataBase = WelreLio._xxx_____xx_x_x_xx__x._xxxx_xxxx_xx___xx_xx_xx._xxxxxx____xxxxx_x_xxxx_;
using EventKind = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x___x_x__xxxx_xxxxx;
using LinkEventKind = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxx_xxx__x_xx____xx__x;
using ChangeSet = WelreLio._xxx_____xx_x_x_xx__x._xx_xxx_xxx___x_xx_x___x;
using ChangeNotifier = WelreLio._xxx_____xx_x_x_xx__x.__xx_x_xx__x_xx___x__x__;
using ChangeSetEvent = WelreLio._xxx_____xx_x_x_xx__x.__xx___x__x_x__x_x_x_x_x;
using OfflineAssetPath = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x;
using OfflineAssetPathListResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<System.Collections.Generic.List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>>;
using OfflineAssetPathListResultCheck = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<System.Collections.Generic.List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>>>;
using AssetPathScope = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x;
using AssetPathType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x;
using AssetUpload = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x____x__xx____x_xx_xx_;
using OperationResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_x______x___xx_xxx__xx;
using BrainSettingKey = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.BrainSettingKey;
using ThoughtResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x.__x__x__xx_xx__xxx____x_>;
using ThoughtLoadKind = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._______x_x_xx_xxxx___x_x;

#nullable disable

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public abstract partial class _x_x_xx__x_____xxx_xx_
    {
        public void _xx____xxxx___xx_x_____(int version)
        {
            SyncEventResult result;
            // The fetch runs inside the disposable scope returned here, and that scope is closed
            // before any event is processed.
            using (_______x_x__x__xx_xxx_x_.___xx_x_x__x_xx_xx_xxxx_(null))
            {
                result = __xxxxxxx____x___xxx.______x_x__xxxxx_____x_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, version);
            }
            // A failed check ends the method without building or publishing anything.
            if (!((SyncEventResultCheck)result)._xxx___x_x__x_x__x_x__x_())
                return;
            SyncEvent syncEvent = result.Item;
            ChangeSet changes = ChangeSet.__xx_xx__x_x___x_x_____x(__x_xxx__xxx_xx_x__x___);
            bool changed = false;
            IEnumerable<EventData> thoughtEvents;
            IEnumerable<LinkEventData> linkEvents;
            // A negative version selects events by one flag on the base data, and any other
            // version by a second flag. Both queries are lazy, so every later Any or Where
            // enumerates the sync event's collections again.
            if (version < 0)
            {
                thoughtEvents = syncEvent.____x____xx____xxxxx_.Where(e => ((EventDataBase)e)._x_x_xx______x_x_x____x_);
                linkEvents = syncEvent.______x______x_x_xx_x.Where(e => ((EventDataBase)e)._x_x_xx______x_x_x____x_);
            }
            else
            {
                thoughtEvents = syncEvent.____x____xx____xxxxx_.Where(e => ((EventDataBase)e)._x_xxxx_x__x__xxxx_x_x__);
                linkEvents = syncEvent.______x______x_x_xx_x.Where(e => ((EventDataBase)e)._x_xxxx_x__x__xxxx_x_x__);
            }

            // Moved thoughts are also counted by the Changed-or-Moved branch below. This loop only
            // computes a path from each moved thought's ID and passes it on, before the change set
            // is published.
            foreach (EventData movedEvent in thoughtEvents.Where(e => e._xx______xx__xxxxxx____x == EventKind.Moved))
            {
                string path = __x_x_xx__x_xx__x___x__x(((EventDataBase)movedEvent)._x______x_xx_x_x_xx____);
                __x___x____x_xxxxxxx__x(path);
            }

            // The Any guard keeps the change set from receiving an empty array. For example,
            // events Removed(A), Changed(B) and Moved(C) give [A] here and [B, C] in the next
            // branch.
            if (thoughtEvents.Any(e => e._xx______xx__xxxxxx____x == EventKind.Removed))
            {
                changes._xx_xx__x___xx_xx___x(thoughtEvents.Where(e => e._xx______xx__xxxxxx____x == EventKind.Removed).Select(e => ((EventDataBase)e)._x______x_xx_x_x_xx____).ToArray());
                changed = true;
            }

            // Changed and Moved are merged into one call, so moved thoughts are reported exactly
            // like edited ones.
            if (thoughtEvents.Any(e => e._xx______xx__xxxxxx____x == EventKind.Changed || e._xx______xx__xxxxxx____x == EventKind.Moved))
            {
                changes.___x_xx_xx_x_xx_xx(thoughtEvents.Where(e => e._xx______xx__xxxxxx____x == EventKind.Changed || e._xx______xx__xxxxxx____x == EventKind.Moved).Select(e => ((EventDataBase)e)._x______x_xx_x_x_xx____).ToArray());
                changed = true;
            }

            // These two item collections are not filtered by version. Each entry adds its ID as
            // soon as the collection is non-empty.
            if (syncEvent.___x_______xxx___xx___x_.Any())
            {
                changes._xx_x____xx____x_xx_xx(syncEvent.___x_______xxx___xx___x_.Select(item => item._x______x_xx_x_x_xx____).ToArray());
                changed = true;
            }

            if (syncEvent._x_xxxx_____________x_.Any())
            {
                changes.__x_x___xxx_x____x_x__x_(syncEvent._x_xxxx_____________x_.Select(item => item._x______x_xx_x_x_xx____).ToArray());
                changed = true;
            }

            // Link events go through the same version filter as thought events. Only the Removed
            // and Changed link kinds contribute.
            if (linkEvents.Any(e => e.__x_x_x__x_x_x_xxxxx_x == LinkEventKind.Removed))
            {
                changes._x_x_xxxx__x_xx_xxxx___(linkEvents.Where(link => link.__x_x_x__x_x_x_xxxxx_x == LinkEventKind.Removed).Select(link => ((EventDataBase)link)._x______x_xx_x_x_xx____).ToArray());
                changed = true;
            }

            if (linkEvents.Any(e => e.__x_x_x__x_x_x_xxxxx_x == LinkEventKind.Changed))
            {
                changes._xxxxxxxxx__xxx_xxx_x__x(linkEvents.Where(link => link.__x_x_x__x_x_x_xxxxx_x == LinkEventKind.Changed).Select(link => ((EventDataBase)link)._x______x_xx_x_x_xx____).ToArray());
                changed = true;
            }

            // Each boolean flag triggers one parameterless change-set call and marks the set as
            // changed. The flags are independent, so several can apply in one sync.
            if (syncEvent.__x_xxxxx___x_xxx____xxx)
            {
                changes._xx___xx__x_x_xxx____();
                changed = true;
            }

            if (syncEvent._xxxxxx__x_x_xxxx_x_xx__)
            {
                changes._____x__x__xxxx___xxxx_();
                changed = true;
            }

            if (syncEvent.__x_x_____x_xx_xx___xxxx)
            {
                changes.___xx_x__x_x_x_x__x_xxx_();
                changed = true;
            }

            if (syncEvent._x_xxxx___xxx________xxx)
            {
                // This call is given a null Guid and false rather than any value from the sync
                // event.
                changes.___x__xxxxxx_x_xxx_x____(default(Guid?), false);
                changed = true;
            }

            if (syncEvent.__xxx_________xxx____x)
            {
                changes._x__x__xxx___x__x_xx_xx();
                changed = true;
            }

            if (syncEvent._x_xx_x___x_xxxx__x_x_)
            {
                changes.___xx__xx_x_x___x_x_xx();
                changed = true;
            }

            // A forgotten thought that the lookup (with false) reports as present is added as
            // changed, one single-element array per event. For example, three forgotten events
            // with two found produce two separate calls here.
            foreach (EventData forgottenEvent in thoughtEvents.Where(e => e._xx______xx__xxxxxx____x == EventKind.Forgotten))
            {
                if (_x_x_xxx__xx__xx__x_xxx_.__xxx__x_xx_xxx_x_xxxxx_(((EventDataBase)forgottenEvent)._x______x_xx_x_x_xx____, false))
                {
                    changes.___x_xx_xx_x_xx_xx(new Guid[1]
                    {
                        ((EventDataBase)forgottenEvent)._x______x_xx_x_x_xx____
                    });
                    changed = true;
                }
            }

            // The set is built even when nothing applies, but it is only published if some branch
            // set the changed flag.
            if (changed)
                ChangeNotifier.___x_xx_xx__xxxx__x_x(new ChangeSetEvent(changes));

            // This runs after publishing, so subscribers have already seen the change set. The
            // lookup is called again here, and only forgotten thoughts it does not find reach the
            // method below; in the example above, that is the third one.
            foreach (EventData missingEvent in thoughtEvents.Where(e => e._xx______xx__xxxxxx____x == EventKind.Forgotten))
            {
                if (!_x_x_xxx__xx__xx__x_xxx_.__xxx__x_xx_xxx_x_xxxxx_(((EventDataBase)missingEvent)._x______x_xx_x_x_xx____, false))
                    _xx_x_x__x_______x__x__(((EventDataBase)missingEvent)._x______x_xx_x_x_xx____, false, false);
            }
        }

        public OfflineAssetPath _x_x_xxx_xxxxxxxxx__x_x_(Guid thoughtId)
        {
            // Asks for paths in every scope, with true as the last argument, and returns null when
            // the list result fails its check.
            OfflineAssetPathListResult result = _____xxx__x__xx__x___x_(thoughtId, AssetPathScope.All, true);
            if (!((OfflineAssetPathListResultCheck)result)._xxx___x_x__x_x__x_x__x_())
                return null;
            // Returns the first Notes-type path in list order, or null if there is none.
            return result.Item.FirstOrDefault(path => path.Type == AssetPathType.Notes);
        }

        public OperationResult _x_xxx______xxxx_x_xx_(AssetUpload asset, FileStream stream)
        {
            // The project metadata list is read fresh on every call and passed to the upload
            // together with the asset and stream.
            var projectMetadataList = ___x__xx__xx__x__x_x().______x__x_xxx__xxx__xx;
            OperationResult result = __xxxxxxx____x___xxx.__xxxx__x_xx_xxx____x_x_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, projectMetadataList, asset, stream);
            // The follow-up path refresh and the notification on the shared object run whether or
            // not the upload succeeded. The caller only learns the outcome from the returned
            // result.
            __x___x____x_xxxxxxx__x(__x_xxxxx___xx_xx_x_xxxx(false));
            _x_x_xxx__xx__xx__x_xxx_.___x_x_x_____x______x__x.__xx______x__xx__xx__xx(_xx_______xxx_xxxx___x);
            return result;
        }

        public OperationResult __x__x__xx__x__x_x___x__(BrainSettingKey key, string value)
        {
            var projectMetadataList = ___x__xx__xx__x__x_x().______x__x_xxx__xxx__xx;
            // Uses the same pattern as the upload, minus the path refresh: save the setting,
            // notify the shared object with the same field, then return the result unchanged.
            OperationResult result = __xxxxxxx____x___xxx._xx___xx__xxx_x_x_xx__(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, projectMetadataList, key, value);
            _x_x_xxx__xx__xx__x_xxx_.___x_x_x_____x______x__x.__xx______x__xx__xx__xx(_xx_______xxx_xxxx___x);
            return result;
        }

        public ThoughtResult _xx___xx_x___x_xxxx__x__(Guid thoughtId, ThoughtLoadKind kind, bool includeHidden = false, bool forceReload = false)
        {
            // The load runs inside the same kind of disposable scope as the sync fetch. The result
            // is computed before the scope is disposed, and includeHidden and forceReload default
            // to false.
            using (_______x_x__x__xx_xxx_x_.___xx_x_x__x_xx_xx_xxxx_(null))
                return __xxxxxxx____x___xxx._x_x__xx__xx__________(__x_xxx__xxx_xx_x__x___, thoughtId, kind, includeHidden, forceReload);
        }
    }
}
