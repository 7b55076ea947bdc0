/*
 * Combines a local store (the `___x_x_xx__x___x_______x` member) with a service object
 * (`_x_x___xx__x__xx___xxxxx`) to look up, create, link and list objects. The thought-loading path
 * asks the local store first, sends only the still-missing ids to the service, puts what comes
 * back into the store and returns results in the order of the requested ids. A locked, timed load
 * fills a store-wide collection when a flag on it is still false. Most other public members
 * forward to the service with the same fixed first argument, wrapping single ids into one-element
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;

namespace WelreLio.jalrotro;

public abstract partial class _x_x___xxxxx_x_x___x_xxx
{
    /// <summary>
    /// Every message string in the class goes through this helper, which hands the text and its key
    /// to the shared table decoder.
    /// </summary>
    private static string __xx__xxx__xxxxx__xx_x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Asks the service for an object of the given type, id, name and value, passing the fixed
    /// option values shown. It returns the object only when the call succeeds and carries one.
    /// Otherwise it picks one of two error messages depending on a flag in the response data.
    /// </summary>
    public
        _xx_xx_______xx___xx_x__
        _x_xxx_x_x_xx_x_x___x_
    (
        Guid  id
        ,
        _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_
        objectType
        ,
        string                 name
        ,
        string                 value
    )
    {
        _xx____x_x__x_xxxx____xx
        response =
            _x_x___xx__x__xx___xxxxx
            .__xx_jalrotro__x__x(
                __xx_xxxx__xxxx_x__xxx_
                ,
                objectType
                ,
                id
                ,
                name
                ,
                value
                ,
                __xxx_x_xxxx_x_xx_xx_xx_.__xx__valleren__x_ //createDoesNotExist
                ,
                false //createExists
                ,
                false // addToGraph
                ,
                _x__xxxxxxx__x__xx_x__.Unknown);
        
        // The && short-circuits, so the response data is read only after Succeeded() is true.
        if(
            response.Succeeded()
            &&
            response.Data._______xx_xxx___x_xxx != null
            ){
            
            return
                _xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(
                    response.Data._______xx_xxx___x_xxx);
        }
        
        // The null-conditional makes this check false when there is no response data, so that case
        // falls through to the second, general error.
        if(response.Data?.__xxx_________xx_xx___xx == true)
        {
            return
                ServiceResultBase<_xx_xx_______xx___xx_x__>
                .CreateError(
                    new string[]
                    {
                        __xx__xxx__xxxxx__xx_x_("\r'.\0\u000B\u0007\u001B\u0018êÿ²øÌÕËÔØºê´\u00A0¶\u0095\u0099\u0087", "\u0092èzV¶g5Ò\\ê")
                    });
        }
        return
            ServiceResultBase<_xx_xx_______xx___xx_x__>
            .CreateError(
                new string[]
                {
                    __xx__xxx__xxxxx__xx_x_("^~OAQ_b=?w=\u0017\t\u0012\u000Eä¨î¶óÁÜ\u0092Ø´³¯¶´\u008E\u008F\u009F\u008C", "\u0006Æ\r>·\u0085Nc")
                });
    }

    /// <summary>
    /// Gets an id order from a member object, loads those thoughts, then sorts them to match that
    /// order before the post-processing call. An unsuccessful load yields an empty list rather than
    /// an error.
    /// </summary>
    public
        List<___xxxxx_x_xx___xx__xx_>
        __x_xx_xxxx_xxx_x_xx_x()
    {
        List<Guid> orderedIds = ___x_xx_xx_xx__x_x_xx__
            .___xx_xxxx__xx_xxx_x____();

        var response =
            _x_xx_x_______x___xx_x_(
                orderedIds,
                _x__x_________xx__x_x__x
            );

        if(response.Succeeded())
        {
            // IndexOf gives each thought its position in orderedIds, and OrderBy sorts by it. For
            // ids [X, Y] and loaded thoughts [Y, X], the keys are 1 and 0, giving [X, Y].
            var thoughts = response.Thoughts.OrderBy(
                thought =>
                {
                    var index =
                        orderedIds.IndexOf(
                            thought.Id);

                    return index;
                }).ToList();

            __xx_xx_x__x__xxx__xx_xx(thoughts);

            return thoughts;
        }
        return new List<___xxxxx_x_xx___xx__xx_>();
    }

    /// <summary>
    /// Same steps as the method above, but the id order comes from a list kept on the local store.
    /// A failed load returns an empty list.
    /// </summary>
    public
        List<___xxxxx_x_xx___xx__xx_>
        ______x____x________x__x()
    {
        var response =
            _x_xx_x_______x___xx_x_
                (___x_x_xx__x___x_______x.__xx__xxxxxx___xxx_x_,
                _x__x_________xx__x_x__x);

        if(response.Succeeded())
        {
            var
                thoughts =
                    response
                        .Thoughts
                        .OrderBy(thought =>
                            ___x_x_xx__x___x_______x.__xx__xxxxxx___xxx_x_
                                .IndexOf(thought.Id)
                        )
                        .ToList();

            __xx_xx_x__x__xxx__xx_xx(thoughts);

            return thoughts;
        }
        return new();
    }

    /// <summary>
    /// Looks ids up in the local store first and asks the service only for those still missing. For
    /// example, with thoughtIds [A, B, C] and only B in the store, the service is asked for {A, C}.
    /// The combined list [B, A, C] is then rebuilt as [A, B, C].
    /// </summary>
    public __x__xxx__xx_x___xx___xx
        _x_xx_x_______x___xx_x_
            (IEnumerable<Guid> thoughtIds,
            bool               option )
    {
        // The set drops duplicate ids, so each id is requested at most once, even if thoughtIds
        // repeats it.
        var missingIds = new HashSet<Guid>(thoughtIds);

        var
            thoughts
                =
                new
                    List
                    <___xxxxx_x_xx___xx__xx_
                    >();
        thoughts.AddRange(
            ___x_x_xx__x___x_______x
                ._x_xxxxx___x_x_x__x__(
                    missingIds,
                    option));

        foreach(var thought in thoughts)
            missingIds.Remove(thought.Id);

        // On a full store hit, the list comes back in the store's order, not the order of
        // thoughtIds. The two callers above re-sort it themselves.
        if(missingIds.Count == 0)
        {
            return __x__xxx__xx_x___xx___xx._x____x_x_xxxx____xxx_x_(thoughts);
        }

        var response =
            _x_x___xx__x__xx___xxxxx
            ._xx___x_x__xx___xx___x__(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                missingIds,
                option
            );

        // A failed service call returns the service response itself, and any thoughts already
        // found in the store are not returned.
        if(!response.Succeeded())
        {
            return response;
        }

        // Runs the locked one-time load before the service results are added to the store.
        _____xxxx__x____xx____();

        ____xxx_xx______xx_xxxx_();

        ___x_x_xx__x___x_______x
            .__xxx_xx_x_x__xx_x__x__x(response.Thoughts);

        thoughts.AddRange(response.Thoughts);

        var orderedThoughts =
            new List<___xxxxx_x_xx___xx__xx_>();

        // Walks thoughtIds in the caller's order. An id with no loaded thought is skipped, and an
        // id repeated in thoughtIds adds the same thought again. SingleOrDefault throws if two
        // loaded thoughts share that Id.
        foreach(var thtId in thoughtIds)
        {
            var
                thought
                =
                thoughts.SingleOrDefault(
                    candidate =>
                        candidate.Id == thtId);


            if(thought != null)
            {
                orderedThoughts.Add(thought);
            }
        }
        return
            __x__xxx__xx_x___xx___xx
            ._x____x_x_xxxx____xxx_x_(orderedThoughts);
    }

    /// <summary>
    /// Fetches all items for the stored key and keeps only those whose Type is the first of the two
    /// values used here.
    /// </summary>
    public _x___x___x_xxxx__xxxx__[]
    _xxxx_x_xx______x_x___()
    {
        List<
            _x___x___x_xxxx__xxxx__
        > items =
            ___xx__xxxxxxxxxx___x_x_(__xx_xxxx__xxxx_x__xxx_)
            .Item.ToList();

        return items .Where(item =>
                item.Type
                ==
                __x_xx_xxxx___x_x_____x_
                    ._xx___x___x___x_xx__x
            )
            .ToArray();
    }

    /// <summary>
    /// Same fetch as the method above, but keeps only items of the other Type value.
    /// </summary>
    public _x___x___x_xxxx__xxxx__[]
    _x_xx__x_xxx__xx_x_____x()
    {
        List<
            _x___x___x_xxxx__xxxx__
        > items =
            ___xx__xxxxxxxxxx___x_x_(__xx_xxxx__xxxx_x__xxx_)
            .Item.ToList();

        return items .Where(
                item =>
                item.Type
                ==
                __x_xx_xxxx___x_x_____x_
                    ._x_______x_xx____x_
            )
            .ToArray();
    }

    /// <summary>
    /// Each member from here on forwards to the service with the same fixed first argument and
    /// returns the service result unchanged.
    /// </summary>
    public
        __x_xx___x__x____x_x___
        _x_xxxxx_xxx___x__x_
    (Guid id)
        =>
            ( _x_x___xx__x__xx___xxxxx. ___xx_x_xx__x_x__xx__xxx(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                id)
            );

    public
        __xx____x__xxxx_xx_xxxx
        _xxx__x_xxx_x_x__x___xx_()
        =>
        _x_x___xx__x__xx___xxxxx.__xxxxx__x_xx_x_xx_xx_(
            _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___);

    public
        __xx____x__xxxx_xx_xxxx
        _xx_xx__x_xxx__x___x(
            Guid id)
        =>
            _x_x___xx__x__xx___xxxxx._xxxx___x_xxxx___x__x_x_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                id);


    /// <summary>
    /// Wraps the single objectId into a one-element list so the call reaches the same service
    /// method as the list overload below.
    /// </summary>
    public
        __x_xx___x__x____x_x___
        _x_xx_x__x__xxxxxxx___xx
    (
        Guid objectId,
        Guid thoughtId
    )
        =>
            (_x_x___xx__x__xx___xxxxx. ____xx_xx__xxx_xxxx_x_x_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                new List<Guid>()
                {
                    objectId
                },
                thoughtId));

    public
        __x_xx___x__x____x_x___
        ___xx_xx_xxxxxxx___x(
            List<System.Guid> objectIds,
            Guid thoughtId)
        =>
            _x_x___xx__x__xx___xxxxx. ____xx_xx__xxx_xxxx_x_x_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                objectIds,
                thoughtId);

    public
        __x_xx___x__x____x_x___
        _x_xx_x__x__xxxxxxx___xx(
            Guid objectId,
            string itemId,
            bool whenDoesNotExist)
    {
        List<
            System.Guid
        > objectIds =
            new();

        // A default Guid is left out, so the service then receives an empty object list together
        // with itemId.
        if(objectId != default)
        {
            objectIds
                .Add(objectId);

        }

        return
            _x_x___xx__x__xx___xxxxx.____xx_xx__xxx_xxxx_x_x_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                objectIds,
                itemId,
                whenDoesNotExist);
    }

    public
        __x_xx___x__x____x_x___
        ___xx_xx_xxxxxxx___x(
            List<System.Guid> objectIds,
            string itemId,
            bool whenDoesNotExist)
        =>
            _x_x___xx__x__xx___xxxxx. ____xx_xx__xxx_xxxx_x_x_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                objectIds,
                itemId,
                whenDoesNotExist);


    /// <summary>
    /// The single id is wrapped into a one-element list for the service method that also serves the
    /// list overload below.
    /// </summary>
    public
        __xx____x__xxxx_xx_xxxx
        _____x_x_x_x___x__xx_x__(
            Guid objectId
            , Guid linkerId)
        =>
            _x_x___xx__x__xx___xxxxx.__x_____x__x_xx_x___xx(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                new List<Guid>()
                {
                    objectId
                },
                linkerId);


    public
        __xx____x__xxxx_xx_xxxx
        _x_x_x__x_____x_xx___(List<
            System.Guid
        > objectIds ,
            Guid friendId)
        =>

            _x_x___xx__x__xx___xxxxx.__x_____x__x_xx_x___xx(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                objectIds ,
                friendId);


    public
        __x_xx___x__x____x_x___
        _xxxx_xxxx_x___xxx_x_x(
            List<System.Guid>  objectIds       ,
            Guid thoughtId)
        =>
            (_x_x___xx__x__xx___xxxxx. _xx____x_xx_xxxxx_x_xxx_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                objectIds,  
                thoughtId ) );

    public
        __x_xx___x__x____x_x___
        ___xxxx__x__xxxx_____xxx(
            Guid thingId ,
            Guid faceId)
        =>
            _x_x___xx__x__xx___xxxxx. _xx____x_xx_xxxxx_x_xxx_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                new List<Guid>()
                {
                    thingId
                },
                faceId);


    /// <summary>
    /// Guid.Empty turns into an empty list instead of a list holding an empty id, the same rule
    /// used for objectId above.
    /// </summary>
    public
         __x_xx___x__x____x_x___
         ___xxxx__x__xxxx_____xxx(
             Guid thingId ,
             string tag,
             bool whenDoesNotExist)
        =>
            (_x_x___xx__x__xx___xxxxx. _xx____x_xx_xxxxx_x_xxx_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                ( ( thingId == Guid.Empty )
                      ? new List<Guid>(){}
                      : new List<Guid>(){thingId}
                ),
                tag,
                whenDoesNotExist));

    public
        __x_xx___x__x____x_x___
        _xxxx_xxxx_x___xxx_x_x(
            List<System.Guid> objectIds,
            string tag,                          
            bool whenDoesNotExist)
        =>
            (_x_x___xx__x__xx___xxxxx. _xx____x_xx_xxxxx_x_xxx_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                objectIds,
                tag,
                whenDoesNotExist));


    public // many to one
    __xx____x__xxxx_xx_xxxx
    _x_xx_xxxxx___xxxx_x__(
        Guid objectId
    )
        =>
            _x_x___xx__x__xx___xxxxx._xxx_xx_x_x_____x__xxx_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                new List<Guid>()
                {
                    objectId
                });

    public // many to many
    __xx____x__xxxx_xx_xxxx
    ___x_xxxx__x___xxxxx_x(
        List<Guid> objectIds
    )
        =>
            _x_x___xx__x__xx___xxxxx._xxx_xx_x_x_____x__xxx_(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                objectIds);


    /// <summary>
    /// Makes sure the locked load has run before returning the store-wide collection.
    /// </summary>
    public ___x_x_x_xxxx____x__x_x_
        __x_x_x_xx_xx_xxx__x___x()
    {
        _____xxxx__x____xx____();

        return ___x_x_xx__x___x_______x._xx_xxxx__xx_xx__xx__x_;
    }


    /// <summary>
    /// The lock lets only one caller run the check and load at a time, and later callers then see
    /// the updated flag. If the flag is still false after a failed load, the next call tries again.
    /// </summary>
    private void _____xxxx__x____xx____()
    {
        lock(__xxx__xx_xx_x_x___x____)
        {
            if(!___x_x_xx__x___x_______x._xx_xxxx__xx_xx__xx__x_.__x_x___xxxx_xx_xx_____x) {
                
                // The stopwatch covers only the service call, and its elapsed milliseconds go into
                // the log message.
                var stopwatch = 
                    Stopwatch.StartNew();
                
                var response =
                    _x_x___xx__x__xx___xxxxx._x__x_xxxxx___xxx_x_(
                        __xx_xxxx__xxxx_x__xxx_);
                
                // The message is logged whether the call succeeded or not, together with a value
                // read from the store and the elapsed time.
                __xxx___xxx_xxx_xx_____x.__xxx___x_x_x_xxxxx__xxx(
                    WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                        string.Concat(
                            __xx__xxx__xxxxx__xx_x_("\u0081»º\u0086\u008C\u0094×\u008Anba|J]\u0010CG5)s.\u0013\r\nV\u001Bëù²", "X\u007FÎ'^z\u000E"),
                            $"{___x_x_xx__x___x_______x._x_x_xxx_xx__xx__x_x._x__x___x___x____xxxx___}",
                            __xx__xxx__xxxxx__xx_x_("Ùhf/", "ÃdelïüKè±2§.Ðý"),
                            $"{stopwatch.ElapsedMilliseconds}")),
                    1768);
                
                // Only a successful response's item is handed to the store, so a failure leaves
                // the store as it was.
                if(response.Succeeded()){
                    
                    ___x_x_xx__x___x_______x.____x_x_x_x_xx__xx_x__(
                         response.Item);
                }
            }
        }
    }

    /// <summary>
    /// Runs the class's own preparation step first, then returns a property of the local store.
    /// </summary>
    public
        _xx__x_xx___x_x__xx_x_x
        ___xx_x_____xxx_xx_x___()
    {
        __xx_x_x_x__xxx_xxxx_();

        return ___x_x_xx__x___x_______x
            .___x_xxx___xxxx_xx___xx;
    }
}
