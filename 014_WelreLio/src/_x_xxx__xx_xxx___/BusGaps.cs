// Gap: what the brain bus (BusParams, EntityEviction, BusEvents) is handed and names, declared nowhere: the reason a refresh is
// posted for (only the default reason that BusParams.Create gives is named), and the eviction record that the sync
// server's Orion eviction feed sends (Vulcan.Model.Orion.EvictorDto), with the members BusParams.FromEvictor and
// EntityEviction.FromDto read.
using System;
using System.Collections.Generic;

namespace WelreLio._x_xxx__xx_xxx___
{
    public enum _x_x______xx_xxx_x__x_x
    {
        __xx_xxx_____x_____x__x,
    }

    // The arguments of the bus's posted messages and statuses (BusEvents.PostMessage / PostStatus); no built file reads
    // a member of them.
    public class BusMessageEventArgs : EventArgs
    {
    }

    public class BusStatusEventArgs : EventArgs
    {
    }
}

namespace Vulcan.Model.Orion
{
    public class EvictorDto
    {
        public class EntityEvictionDto
        {
            public Guid Id { get; set; }

            public bool Delete { get; set; }
        }

        public Guid BrainId { get; set; }

        public WelreLio._x_xxx__xx_xxx___._x_x______xx_xxx_x__x_x Reason { get; set; }

        public List<EntityEvictionDto> Thoughts { get; set; } = new List<EntityEvictionDto>();

        public List<EntityEvictionDto> Links { get; set; } = new List<EntityEvictionDto>();

        public List<EntityEvictionDto> Attachments { get; set; } = new List<EntityEvictionDto>();

        public List<EntityEvictionDto> CalendarEvents { get; set; } = new List<EntityEvictionDto>();

        public bool NeedsBrainAttachmentsRefresh { get; set; }

        public bool NeedsBrainSettingsRefresh { get; set; }

        public bool RefreshAllContent { get; set; }

        public bool IsNotesOnlyChange { get; set; }

        public List<Guid> SourceIdsNeedingContentRefresh { get; set; } = new List<Guid>();

        public bool NeedsTabNameRefresh { get; set; }

        public bool NeedsTypesRefresh { get; set; }

        public bool NeedsTagsRefresh { get; set; }

        public bool NeedsWallpaperRefresh { get; set; }

        public bool NeedsPinsRefresh { get; set; }
    }
}
