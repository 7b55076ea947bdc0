/*
 * An unchanging description of a data file: its kind, location, source id and origin. These are
 * set once through the constructor and exposed with private setters. No argument is checked, so
 * null or empty values are kept as given.
 */
using System;

namespace WelreLio.Shared.Access.Updaters
{
    public class DataFileDescriptor
    {
        public DataFileKind Kind
        {
            get;
            private set;
        }

        public String Location
        {
            get;
            private set;
        }

        public Guid SourceId
        {
            get;
            private set;
        }

        public DataFileOrigin Origin
        {
            get;
            private set;
        }

        public DataFileDescriptor(DataFileKind kind, String location, Guid sourceId, DataFileOrigin origin)
        {
            Kind = kind;
            Location = location;
            SourceId = sourceId;
            Origin = origin;
        }
    }
}
