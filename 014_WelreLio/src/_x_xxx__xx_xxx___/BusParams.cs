/*
 * Collects what must be refreshed after a change to one brain: evictions for thoughts, links,
 * attachments and calendar events, a content refresh scoped to source ids or to everything, and
 * several area flags. Objects come only from Create or FromEvictor, since the constructor is
 * private. The With methods then set flags or add entries on that same object and return it for
 * chaining, and HasChanges reports whether anything was requested before the object is handed to
 * listeners inside BrainBusEventArgs.
 */
namespace WelreLio._x_xxx__xx_xxx___;

using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

public sealed class BusParams
{
    /// <summary>
    /// Set once at construction; the single-argument Create supplies a fixed default value.
    /// </summary>
    public _x_x______xx_xxx_x__x_x Reason { get; }

    public System.Guid BrainId { get; }
    public bool NeedsBrainAttachmentsRefresh { get; private set; }
    public bool NeedsBrainSettingsRefresh { get; private set; }
    public bool RefreshAllContent { get; private set; }
    /// <summary>
    /// True when at least one source id was added or RefreshAllContent is set;
    /// NeedsContentRefreshFor answers the same question for one source.
    /// </summary>
    public bool NeedsContentRefresh { get { return _sourceIdsNeedingContentRefresh.Count > 0 || RefreshAllContent; } }
    /// <summary>
    /// These sets are exposed directly, so callers can add to them; because EntityEviction compares
    /// by Id only, a second entry with the same Id is dropped and the first entry's Delete flag
    /// stays.
    /// </summary>
    public System.Collections.Generic.HashSet<EntityEviction> Thoughts { get; private set; } = new System.Collections.Generic.HashSet<EntityEviction>();
    public System.Collections.Generic.HashSet<EntityEviction> Links { get; private set; } = new System.Collections.Generic.HashSet<EntityEviction>();
    public System.Collections.Generic.HashSet<EntityEviction> Attachments { get; private set; } = new System.Collections.Generic.HashSet<EntityEviction>();
    public System.Collections.Generic.HashSet<EntityEviction> CalendarEvents { get; private set; } = new System.Collections.Generic.HashSet<EntityEviction>();
    /// <summary>
    /// Holds the value from the last WithContentRefresh call, not a combination of all calls.
    /// </summary>
    public bool IsNotesOnlyChange { get; private set; }
    public bool NeedsContentRefreshFor(System.Guid sourceId) { return RefreshAllContent || _sourceIdsNeedingContentRefresh.Contains(sourceId); }
    /// <summary>
    /// Returns a new copy on every read, so changes to the result never reach the private set.
    /// </summary>
    public System.Collections.Generic.HashSet<System.Guid> SourceIdsNeedingContentRefresh => new(_sourceIdsNeedingContentRefresh);
    private System.Collections.Generic.HashSet<System.Guid> _sourceIdsNeedingContentRefresh = new System.Collections.Generic.HashSet<System.Guid>();
    public bool NeedsTabNameRefresh { get; private set; }
    public bool NeedsTypesRefresh { get; private set; }
    public bool NeedsTagsRefresh { get; private set; }
    public bool NeedsWallpaperRefresh { get; private set; }
    public bool NeedsPinsRefresh { get; private set; }

    private BusParams(System.Guid brainId, _x_x______xx_xxx_x__x_x reason)
    {
        BrainId = brainId;
        Reason = reason;
    }

    public bool HasChanges()
    {
        // Reason and IsNotesOnlyChange are not checked, so an object that only carries those still
        // reports no changes.
        return NeedsPinsRefresh || NeedsBrainSettingsRefresh || NeedsContentRefresh || NeedsTabNameRefresh || NeedsTypesRefresh || NeedsTagsRefresh || NeedsWallpaperRefresh || NeedsBrainAttachmentsRefresh || Thoughts.Count > 0 || Links.Count > 0 || Attachments.Count > 0 || CalendarEvents.Count > 0;
    }

    /// <summary>
    /// Turns a tombstone into a deletion entry; attachments also force a full content refresh, as
    /// WithDeletedAttachments does, and any other entity type is ignored without error.
    /// </summary>
    public void AddDeletedEntity(WelreLio.Core.Model.Tombstone entity)
    {
        switch (entity.Type)
        {
            case WelreLio.Core.Model.Tombstone.EntityType.Attachment: Attachments.Add(new EntityEviction(entity.Id, true)); WithContentRefresh(null, false); break;
            case WelreLio.Core.Model.Tombstone.EntityType.Link: Links.Add(new EntityEviction(entity.Id, true)); break;
            case WelreLio.Core.Model.Tombstone.EntityType.Thought: Thoughts.Add(new EntityEviction(entity.Id, true)); break;
        }
    }

    public static BusParams Create(System.Guid brainId)
    {
        return new BusParams(brainId, _x_x______xx_xxx_x__x_x.__xx_xxx_____x_____x__x);
    }

    public static BusParams Create(System.Guid brainId, _x_x______xx_xxx_x__x_x reason)
    {
        return new BusParams(brainId, reason);
    }

    public static BusParams FromEvictor(Vulcan.Model.Orion.EvictorDto evictor)
    {
        // The object initializer runs after the private constructor and replaces each default
        // empty set with one built from the DTO; duplicate Ids in the DTO collapse into their
        // first entry.
        return new BusParams(evictor.BrainId, evictor.Reason) { Thoughts = new System.Collections.Generic.HashSet<EntityEviction>(evictor.Thoughts.Select(EntityEviction.FromDto)), Links = new System.Collections.Generic.HashSet<EntityEviction>(evictor.Links.Select(EntityEviction.FromDto)), Attachments = new System.Collections.Generic.HashSet<EntityEviction>(evictor.Attachments.Select(EntityEviction.FromDto)), CalendarEvents = new System.Collections.Generic.HashSet<EntityEviction>(evictor.CalendarEvents.Select(EntityEviction.FromDto)), NeedsBrainAttachmentsRefresh = evictor.NeedsBrainAttachmentsRefresh, NeedsBrainSettingsRefresh = evictor.NeedsBrainSettingsRefresh, RefreshAllContent = evictor.RefreshAllContent, IsNotesOnlyChange = evictor.IsNotesOnlyChange, _sourceIdsNeedingContentRefresh = new System.Collections.Generic.HashSet<System.Guid>(evictor.SourceIdsNeedingContentRefresh), NeedsTabNameRefresh = evictor.NeedsTabNameRefresh, NeedsTypesRefresh = evictor.NeedsTypesRefresh, NeedsTagsRefresh = evictor.NeedsTagsRefresh, NeedsWallpaperRefresh = evictor.NeedsWallpaperRefresh, NeedsPinsRefresh = evictor.NeedsPinsRefresh };
    }

    public BusParams WithSettingsRefresh()
    {
        NeedsBrainSettingsRefresh = true;
        return this;
    }

    public BusParams WithWallpaperRefresh()
    {
        NeedsWallpaperRefresh = true;
        return this;
    }

    /// <summary>
    /// A null sourceId means refresh everything; otherwise the id joins the scoped set. Example:
    /// WithContentRefresh(a, true) followed by WithAttachments(b) leaves a in the set, sets
    /// RefreshAllContent and turns IsNotesOnlyChange back to false, because the later call
    /// overwrites the flag.
    /// </summary>
    public BusParams WithContentRefresh(System.Guid? sourceId, bool isNotesOnlyChange)
    {
        if (sourceId is null)
        {
            RefreshAllContent = true;
        }
        else
        {
            _sourceIdsNeedingContentRefresh.Add((System.Guid)sourceId);
        }
        IsNotesOnlyChange = isNotesOnlyChange;
        return this;
    }

    public BusParams WithTabNameRefresh()
    {
        NeedsTabNameRefresh = true;
        return this;
    }

    public BusParams WithTypesRefresh()
    {
        NeedsTypesRefresh = true;
        return this;
    }

    public BusParams WithTagsRefresh()
    {
        NeedsTagsRefresh = true;
        return this;
    }

    public BusParams WithPinsRefresh()
    {
        NeedsPinsRefresh = true;
        return this;
    }

    public BusParams WithBrainAttachmentsRefresh()
    {
        NeedsBrainAttachmentsRefresh = true;
        return this;
    }

    // ── Content refresh methods ───────────────────────────────────────────────

    public BusParams WithThoughts(params System.Guid[] thoughtIds)
    {
        // An Id that is already present keeps its existing entry:
        // WithDeletedThoughts(x).WithThoughts(x) leaves x marked with Delete set to true.
        foreach (var t in thoughtIds)
            Thoughts.Add(new EntityEviction(t));
        return this;
    }

    public BusParams WithDeletedThoughts(params System.Guid[] thoughtIds)
    {
        foreach (var t in thoughtIds)
            Thoughts.Add(new EntityEviction(t, true));
        return this;
    }

    public BusParams WithLinks(params System.Guid[] linkIds)
    {
        foreach (var t in linkIds)
            Links.Add(new EntityEviction(t));
        return this;
    }

    public BusParams WithDeletedLinks(params System.Guid[] linkIds)
    {
        foreach (var t in linkIds)
            Links.Add(new EntityEviction(t, true));
        return this;
    }

    public BusParams WithAttachments(params System.Guid[] attachmentIds)
    {
        foreach (var t in attachmentIds)
            Attachments.Add(new EntityEviction(t));
        WithContentRefresh(null, false); // attachments are handled as content
        return this;
    }

    public BusParams WithDeletedAttachments(params System.Guid[] attachmentIds)
    {
        foreach (var t in attachmentIds)
            Attachments.Add(new EntityEviction(t, true));
        WithContentRefresh(null, false); // attachments are handled as content
        return this;
    }

    /// <summary>
    /// Unlike attachments, calendar event entries leave the content refresh state untouched.
    /// </summary>
    public BusParams WithCalendarEvents(params System.Guid[] calendarEventIds)
    {
        foreach (var t in calendarEventIds)
            CalendarEvents.Add(new EntityEviction(t));
        return this;
    }

    public BusParams WithDeletedCalendarEvents(params System.Guid[] calendarEventIds)
    {
        foreach (var t in calendarEventIds)
            CalendarEvents.Add(new EntityEviction(t, true));
        return this;
    }
}
